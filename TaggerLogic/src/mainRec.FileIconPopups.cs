/*
 * Builds F# async workflows out of small function objects for two UI actions: handling a click on
 * an empty area of a file panel, and showing a popup after an item's tags change. Each Bind* class
 * holds a computation and a binder, and when the async is started it runs the computation and
 * feeds the result to the binder; MakeAsync wraps these so nothing runs until the async is
 * started. For the popup, TagListPopupHandler takes a tag list, loads an icon only for file items
 * via FileIconLoader, then hands the optional icon to UntaggedPopupHandler. UntaggedPopupHandler
 * picks the popup text from how many tags are in akStrL. The Shared static instances carry no
 * state and are reused.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    internal sealed partial class EmptyUnitAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Yields an async that completes at once with unit through the shared continuation, so a
        /// chain ending here discards whatever the earlier step produced.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(MiscBeforeDb.CompletedUnitContinuation.SharedInstance);
        }

        /// <summary>
        /// Holds no fields, so this single instance is reused by every caller.
        /// </summary>
        internal static readonly EmptyUnitAsync3 UnitAsyncStarterShared = new EmptyUnitAsync3();
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder, continuing on
    /// the caller's activation context.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation and routes success to binder, so binder only runs after
            // computation has completed successfully.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Turns a file panel into an async that runs the panel's empty-area click action and then
    /// finishes with unit.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelEmptyClickHandler : FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal FilePanelEmptyClickHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(wnd_file_panel fp)
        {
            // This only builds the click action's async; the action runs when the returned async
            // is started, not when Invoke is called.
            FSharpAsync<Unit> clickAction = mainSplit1.file_panel_cliccato_nel_vuoto(fp);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = EmptyUnitAsync3.UnitAsyncStarterShared;
            // Sequencing the click action with the empty continuation keeps the result type Unit
            // whatever the action returns.
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitAsync6(clickAction, continuation));
        }

        internal static readonly FilePanelEmptyClickHandler FilePanelClickHandlerShared = new FilePanelEmptyClickHandler();
    }

    /// <summary>
    /// Async body that succeeds at once with the option captured in value, without any further
    /// work.
    /// </summary>
    [Serializable]
    internal sealed class ImageOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ImageSource> value;

        [DebuggerNonUserCode]
        internal ImageOptionSuccess(FSharpOption<ImageSource> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<ImageSource>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Maps an icon result tuple to an async option that holds the image.
    /// </summary>
    [Serializable]
    internal sealed class ImageTupleToOption : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>>
    {
        [DebuggerNonUserCode]
        internal ImageTupleToOption()
        {
        }

        public override FSharpAsync<FSharpOption<ImageSource>> Invoke(Tuple<ImageSource, bool> iconResult)
        {
            // Only the image is kept; the tuple's bool is ignored, and the image is wrapped in
            // Some whatever that flag is.
            ImageSource icon = iconResult.Item1;
            FSharpOption<ImageSource> someIcon = FSharpOption<ImageSource>.Some(icon);
            return AsyncPrimitives.MakeAsync<FSharpOption<ImageSource>>(new mainRec.ImageOptionSuccess(someIcon));
        }

        internal static readonly ImageTupleToOption ImageTupleToOptionShared = new ImageTupleToOption();
    }

    /// <summary>
    /// Runs an icon-tuple computation and passes its result to a mapper that turns it into an image
    /// option.
    /// </summary>
    [Serializable]
    internal sealed class BindImageTupleAsync : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<ImageSource, bool>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder;

        [DebuggerNonUserCode]
        internal BindImageTupleAsync(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ImageSource>, Tuple<ImageSource, bool>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Same shape as ImageOptionSuccess, used by FileIconLoader to succeed with the option it chose
    /// for non-file items.
    /// </summary>
    [Serializable]
    internal sealed class NoImageOptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ImageSource> value;

        [DebuggerNonUserCode]
        internal NoImageOptionSuccess(FSharpOption<ImageSource> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<ImageSource>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Delayed body that loads an icon for one item; it captures singoloCt so the choice is made
    /// when the async runs.
    /// </summary>
    [Serializable]
    internal sealed class FileIconLoader : FSharpFunc<Unit, FSharpAsync<FSharpOption<ImageSource>>>
    {
        public ctInDbFormat singoloCt;

        [DebuggerNonUserCode]
        internal FileIconLoader(ctInDbFormat singoloCt)
        {
            this.singoloCt = singoloCt;
        }

        public override FSharpAsync<FSharpOption<ImageSource>> Invoke(Unit unitVar)
        {
            ctInDbFormat item = this.singoloCt;
            // Url and generic items get no icon; any other case goes down the file branch.
            if (!(item is ctInDbFormat.CtUrl) && !(item is ctInDbFormat.CtGen))
            {
                ctInDbFormat.CtFile fileCt = (ctInDbFormat.CtFile)this.singoloCt;
                fileInDbFormat file = fileCt.Item;
                // Asks for a large icon of the file; the tuple it produces is later reduced to
                // Some(image) by ImageTupleToOption.
                FSharpAsync<Tuple<ImageSource, bool>> iconAsync = MiscBeforeDb.iconOfFileAux(file, MiscBeforeDb.iconSize.Large, true, false);
                FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> toOption = ImageTupleToOption.ImageTupleToOptionShared;
                return AsyncPrimitives.MakeAsync<FSharpOption<ImageSource>>(new mainRec.BindImageTupleAsync(iconAsync, toOption));
            }
            // In F#, a null FSharpOption is None, so the popup gets no icon for url and generic
            // items.
            FSharpOption<ImageSource> noIcon = null;
            return AsyncPrimitives.MakeAsync<FSharpOption<ImageSource>>(new mainRec.NoImageOptionSuccess(noIcon));
        }
    }

    /// <summary>
    /// Continuation passed to the single-tag popup; it does nothing but return Misc.noActionA().
    /// </summary>
    [Serializable]
    internal sealed class NoActionAfterSingle : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAfterSingle()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAfterSingle NoActionAfterSingleShared = new NoActionAfterSingle();
    }

    /// <summary>
    /// Continuation passed to the untagged popup; it behaves the same as NoActionAfterSingle.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAfterUntagged : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAfterUntagged()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAfterUntagged NoActionAfterUntaggedShared = new NoActionAfterUntagged();
    }

    /// <summary>
    /// Shows the info popup once the optional icon is known; akStrL picks the message, tabbles is
    /// passed on to the popup.
    /// </summary>
    [Serializable]
    internal sealed class UntaggedPopupHandler : FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>>
    {
        public FSharpList<phTag> akStrL;

        public ctInDbFormat singoloCt;

        public FSharpList<phTag> tabbles;

        [DebuggerNonUserCode]
        internal UntaggedPopupHandler(FSharpList<phTag> akStrL, ctInDbFormat singoloCt, FSharpList<phTag> tabbles)
        {
            this.akStrL = akStrL;
            this.singoloCt = singoloCt;
            this.tabbles = tabbles;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<ImageSource> ic)
        {
            // Display name comes from the url description, the generic description, or the file
            // name without its folder.
            string itemName;
            ctInDbFormat item = this.singoloCt;
            if (item is ctInDbFormat.CtUrl)
            {
                ctInDbFormat.CtUrl urlCt = (ctInDbFormat.CtUrl)this.singoloCt;
                itemName = urlCt.Item.luDesc;
            }
            else if (item is ctInDbFormat.CtGen)
            {
                ctInDbFormat.CtGen genCt = (ctInDbFormat.CtGen)this.singoloCt;
                itemName = genCt.Item.lgDesc;
            }
            else
            {
                ctInDbFormat.CtFile fileCt = (ctInDbFormat.CtFile)this.singoloCt;
                fileInDbFormat file = fileCt.Item;
                // Path.GetFileName drops the directory, so "C:\docs\a.txt" is shown as "a.txt".
                itemName = Path.GetFileName(file.fiPath);
            }
            // A non-null TailOrNull means akStrL is not empty; an empty F# list has a null tail.
            if (this.akStrL.TailOrNull != null)
            {
                FSharpList<phTag> tags = this.akStrL;
                // True only for a one-element list: for [t] the tail is the empty list, whose tail
                // is null. For [a; b] the tail is [b], whose tail is not null, so control falls
                // through to the generic message.
                if (tags.TailOrNull.TailOrNull == null)
                {
                    phTag tag = tags.HeadOrDefault;
                    // With exactly one tag, "(F)" in the text is replaced by the item name and
                    // "(T)" by that tag's pgName. The popup has no buttons, uses normal kind and
                    // color, and shows the icon if there is one.
                    popup.showPopup3(sd(Resource1.infoLong), sd(Resource1.detached1_2r2).Replace("(F)", itemName).Replace("(T)", tag.pgName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorNormal, ic, this.tabbles, mainRec.NoActionAfterSingle.NoActionAfterSingleShared);
                    // The popup has already been requested by this point; the returned async is
                    // Zero and finishes with unit.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            // Used when akStrL is empty or has two or more tags; only "(F)" is replaced, with the
            // item name.
            popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.untaggedAsRequested).Replace("(F)", itemName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorNormal, ic, this.tabbles, mainRec.NoActionAfterUntagged.NoActionAfterUntaggedShared);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs the icon-loading computation and then passes the optional icon to the popup handler.
    /// </summary>
    [Serializable]
    internal sealed class BindIconThenPopupAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<ImageSource>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindIconThenPopupAsync(FSharpAsync<FSharpOption<ImageSource>> computation, FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The popup handler runs only after the icon async has produced its option, so the
            // popup gets the loaded icon.
            return AsyncPrimitives.Bind<Unit, FSharpOption<ImageSource>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Called with the tag list to show in the popup; it builds the load-icon-then-show-popup chain
    /// for one item.
    /// </summary>
    [Serializable]
    internal sealed class TagListPopupHandler : FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>
    {
        public FSharpList<phTag> akStrL;

        public ctInDbFormat singoloCt;

        [DebuggerNonUserCode]
        internal TagListPopupHandler(FSharpList<phTag> akStrL, ctInDbFormat singoloCt)
        {
            this.akStrL = akStrL;
            this.singoloCt = singoloCt;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<phTag> tabbles)
        {
            // Delay wraps FileIconLoader so the icon is not loaded until the async is started, and
            // is loaded again on every start.
            FSharpAsync<FSharpOption<ImageSource>> iconAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ImageSource>>(new mainRec.FileIconLoader(this.singoloCt));
            // A new handler is made per call because it captures this call's tabbles along with
            // the stored akStrL and item.
            FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> popupHandler = new mainRec.UntaggedPopupHandler(this.akStrL, this.singoloCt, tabbles);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindIconThenPopupAsync(iconAsync, popupHandler));
        }
    }

    /// <summary>
    /// Runs an async that produces a tag list and passes the list to binder, which can be a
    /// TagListPopupHandler.
    /// </summary>
    [Serializable]
    internal sealed class BindTagListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<phTag>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindTagListAsync(FSharpAsync<FSharpList<phTag>> computation, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<phTag>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Async body that succeeds at once with the captured image option.
    /// </summary>
    [Serializable]
    internal sealed class ImageOptionResponse : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ImageSource> value;

        [DebuggerNonUserCode]
        internal ImageOptionResponse(FSharpOption<ImageSource> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<ImageSource>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same mapping as ImageTupleToOption: keeps the tuple's image as Some and ignores its bool,
    /// finishing through ImageOptionResponse.
    /// </summary>
    [Serializable]
    internal sealed class ImageTupleSomeMapper : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>>
    {
        [DebuggerNonUserCode]
        internal ImageTupleSomeMapper()
        {
        }

        public override FSharpAsync<FSharpOption<ImageSource>> Invoke(Tuple<ImageSource, bool> iconResult)
        {
            ImageSource icon = iconResult.Item1;
            FSharpOption<ImageSource> someIcon = FSharpOption<ImageSource>.Some(icon);
            return AsyncPrimitives.MakeAsync<FSharpOption<ImageSource>>(new mainRec.ImageOptionResponse(someIcon));
        }

        internal static readonly ImageTupleSomeMapper ImageTupleSomeMapperShared = new ImageTupleSomeMapper();
    }

    /// <summary>
    /// Runs an icon-tuple computation and passes the result to a binder that yields an image
    /// option, like BindImageTupleAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindTupleImageOption : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<ImageSource, bool>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder;

        [DebuggerNonUserCode]
        internal BindTupleImageOption(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<FSharpOption<ImageSource>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ImageSource>, Tuple<ImageSource, bool>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Async body that succeeds at once with the captured image option, like ImageOptionResponse.
    /// </summary>
    [Serializable]
    internal sealed class ImageOptionReply : FSharpFunc<AsyncActivation<FSharpOption<ImageSource>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<ImageSource> value;

        [DebuggerNonUserCode]
        internal ImageOptionReply(FSharpOption<ImageSource> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ImageSource>> ctxt)
        {
            return AsyncActivation<FSharpOption<ImageSource>>.Success(ctxt, value);
        }
    }
}

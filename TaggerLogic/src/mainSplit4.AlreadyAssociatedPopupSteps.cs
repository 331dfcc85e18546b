/*
 * Builds the asynchronous steps that tell the user that files are already associated with tags,
 * plus small helpers that open or locate a file and then finish with no result. Each step is an F#
 * function object, and each Bind*Activation pairs a first computation with the function that
 * receives its result. When it is run, TagCtsMaybeRecursiveContinuation checks how many items it
 * holds: none ends at once, two or more show a summary popup, and exactly one starts a chain. That
 * chain fetches the item's tags, then its icon, then its description, and finally shows a popup
 * naming the item. Each continuation copies the values it was given into the next one, so later
 * steps see the same user, tag lists and item.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainSplit4
{
    internal sealed partial class LocateFileContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs the locate step first and only then the empty unit step, so the returned async
        /// completes after locateFileInTabblesNewWin has finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> fSharpAsync = mainRec.locateFileInTabblesNewWin(this.fi, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.EmptyUnitAsync.EmptyUnitAsyncInstance;
            // MakeAsync does not start anything here; the bind runs only when the caller starts or
            // awaits the returned async.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit4.BindUnitAsyncStep(fSharpAsync, binder));
        }
    }

    /// <summary>
    /// Activation body that completes at once with the unit result, used to end a chain without
    /// further work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# represents unit as null at runtime, so null is the unit value passed to the
            // success continuation here.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        /// <summary>
        /// One shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly mainSplit4.ReturnUnitActivation SuccessInstance = new mainSplit4.ReturnUnitActivation();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async that completes immediately,
    /// used as the final step after an action whose result is not needed.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg12)
        {
            // Reuses the shared success activation rather than allocating a new one for each call.
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit4.ReturnUnitActivation.SuccessInstance);
        }
        internal static readonly mainSplit4.UnitAsyncFactory UnitAsyncInstance = new mainSplit4.UnitAsyncFactory();
    }

    /// <summary>
    /// Activation that runs a unit computation and then passes its unit result to the binder; the
    /// result of the binder becomes the result of the whole async.
    /// </summary>
    [Serializable]
    internal sealed class BindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs the computation under the caller's activation context, so cancellation and
            // exceptions from either part reach the same continuations.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation that opens the captured file with openFileWithExplorer and then completes with
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class OpenFileAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public fileInDbFormat fi;

        [DebuggerNonUserCode]
        internal OpenFileAction(fileInDbFormat fi)
        {
            this.fi = fi;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The open action is only built here; it runs when the async made below is started.
            FSharpAsync<Unit> fSharpAsync = mainSplit1.openFileWithExplorer(this.fi);
            // Binding to the unit factory makes the returned async finish after the open step
            // completes, with nothing more done.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.UnitAsyncFactory.UnitAsyncInstance;
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit4.BindActivation(fSharpAsync, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores its argument and returns Misc.noActionA(), for places that need a
    /// unit-to-async function that does nothing.
    /// </summary>
    [Serializable]
    internal sealed class NoActionFunction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionFunction()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly mainSplit4.NoActionFunction NoActionInstance = new mainSplit4.NoActionFunction();
    }

    /// <summary>
    /// Behaves the same as NoActionFunction, with its own shared instance.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAltFunction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAltFunction()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly mainSplit4.NoActionAltFunction NoActionAltInstance = new mainSplit4.NoActionAltFunction();
    }

    /// <summary>
    /// Last step of the single-item chain; it receives the description string of the item and picks
    /// which already-associated popup to show.
    /// </summary>
    [Serializable]
    internal sealed class AlreadyAssociatedPopupContinuation : FSharpFunc<string, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data, passed on unchanged to ShowAlreadyAssociatedPopup.
        /// </summary>
        public userData uid;
        /// <summary>
        /// Tag list whose length selects the message: exactly one tag lets the message name that
        /// tag.
        /// </summary>
        public FSharpList<phTag> akStrL;
        /// <summary>
        /// When this list is empty the popup is shown here; otherwise the work is handed to
        /// ShowAlreadyAssociatedPopup.
        /// </summary>
        public FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble;
        /// <summary>
        /// The single item whose tags, icon and description were loaded by the earlier steps.
        /// </summary>
        public ctInDbFormat singoloCt;
        /// <summary>
        /// Tags read earlier for singoloCt, shown inside the popup.
        /// </summary>
        public FSharpList<phTag> tabbles;
        /// <summary>
        /// Optional icon for the item, which may be None if the icon step produced none.
        /// </summary>
        public FSharpOption<ImageSource> ic;

        [DebuggerNonUserCode]
        internal AlreadyAssociatedPopupContinuation(userData uid, FSharpList<phTag> akStrL, FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble, ctInDbFormat singoloCt, FSharpList<phTag> tabbles, FSharpOption<ImageSource> ic)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.fileNormaliCheHannoAumentatoILoroTabble = fileNormaliCheHannoAumentatoILoroTabble;
            this.singoloCt = singoloCt;
            this.tabbles = tabbles;
            this.ic = ic;
        }

        /// <summary>
        /// ctName is the string produced by ItemDescriptionAsync for singoloCt; it fills the "(F)"
        /// placeholder.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(string ctName)
        {
            // A null TailOrNull marks an empty F# list, so this branch runs when
            // fileNormaliCheHannoAumentatoILoroTabble has no elements.
            if (this.fileNormaliCheHannoAumentatoILoroTabble.TailOrNull == null)
            {
                if (this.akStrL.TailOrNull != null)
                {
                    FSharpList<phTag> fSharpList = this.akStrL;
                    // After a non-empty check, a null tail of the tail means the list has exactly
                    // one element; with two or more tags the code falls through to the generic
                    // message below.
                    if (fSharpList.TailOrNull.TailOrNull == null)
                    {
                        phTag headOrDefault = fSharpList.HeadOrDefault;
                        // Both placeholders are filled: if ctName is "a.txt" and the tag's pgName
                        // is "work", each "(F)" becomes "a.txt" and each "(T)" becomes "work" in
                        // the localized text.
                        popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc5_2).Replace("(F)", ctName).Replace("(T)", headOrDefault.pgName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorNormal, this.ic, this.tabbles, mainSplit4.NoActionAsync.NoActionAsyncInstance);
                        // The popup call is made at once, not awaited, so the step itself finishes
                        // straight away with an empty async.
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }
                // Reached when akStrL is empty or has two or more tags, so only the item name is
                // filled in.
                popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc6_3).Replace("(F)", ctName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorNormal, this.ic, this.tabbles, mainSplit4.NoActionUnitAsync.NoActionUnitAsyncInstance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // When fileNormaliCheHannoAumentatoILoroTabble has items, the already-loaded icon,
            // tags and name go to ShowAlreadyAssociatedPopup, with null as the last argument.
            return mainSplit4.ShowAlreadyAssociatedPopup(this.uid, this.akStrL, this.singoloCt, this.tabbles, this.ic, ctName, null);
        }
    }

    /// <summary>
    /// Activation that runs a string-producing computation and feeds the string to the binder.
    /// </summary>
    [Serializable]
    internal sealed class BindStringActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<string> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindStringActivation(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, string>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Third link of the single-item chain; it receives the icon option and goes on to fetch the
    /// item's description.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWithImageContinuation : FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<phTag> akStrL;
        public FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble;
        public ctInDbFormat singoloCt;
        public FSharpList<phTag> tabbles;

        [DebuggerNonUserCode]
        internal ContinueWithImageContinuation(userData uid, FSharpList<phTag> akStrL, FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble, ctInDbFormat singoloCt, FSharpList<phTag> tabbles)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.fileNormaliCheHannoAumentatoILoroTabble = fileNormaliCheHannoAumentatoILoroTabble;
            this.singoloCt = singoloCt;
            this.tabbles = tabbles;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<ImageSource> ic)
        {
            // Delay defers building the description computation until the bind actually runs it,
            // so no work is done when this async is only created.
            FSharpAsync<string> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new mainSplit4.ItemDescriptionAsync(this.singoloCt));
            // The icon just received is captured here alongside the earlier values, so the final
            // popup step has all of them.
            FSharpFunc<string, FSharpAsync<Unit>> binder = new mainSplit4.AlreadyAssociatedPopupContinuation(this.uid, this.akStrL, this.fileNormaliCheHannoAumentatoILoroTabble, this.singoloCt, this.tabbles, ic);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit4.BindStringActivation(computation, binder));
        }
    }

    /// <summary>
    /// Activation that runs the icon computation and feeds its option result to the binder.
    /// </summary>
    [Serializable]
    internal sealed class BindImageOptionActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<ImageSource>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindImageOptionActivation(FSharpAsync<FSharpOption<ImageSource>> computation, FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<ImageSource>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second link of the single-item chain; it receives the merged tags of the item and goes on to
    /// load its icon.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWithTagsContinuation : FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<phTag> akStrL;
        public FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble;
        public ctInDbFormat singoloCt;

        [DebuggerNonUserCode]
        internal ContinueWithTagsContinuation(userData uid, FSharpList<phTag> akStrL, FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble, ctInDbFormat singoloCt)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.fileNormaliCheHannoAumentatoILoroTabble = fileNormaliCheHannoAumentatoILoroTabble;
            this.singoloCt = singoloCt;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<phTag> tabbles)
        {
            // The icon load is delayed in the same way as the description load, so it starts only
            // when this step's bind runs.
            FSharpAsync<FSharpOption<ImageSource>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ImageSource>>(new mainSplit4.LoadFileIconAsync(this.singoloCt));
            // The received tag list becomes the tabbles value carried to the popup steps.
            FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Unit>> binder = new mainSplit4.ContinueWithImageContinuation(this.uid, this.akStrL, this.fileNormaliCheHannoAumentatoILoroTabble, this.singoloCt, tabbles);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit4.BindImageOptionActivation(computation, binder));
        }
    }

    /// <summary>
    /// Activation that runs the tag-fetching computation and feeds the tag list to the binder.
    /// </summary>
    [Serializable]
    internal sealed class BindTagListActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<phTag>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindTagListActivation(FSharpAsync<FSharpList<phTag>> computation, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder)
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
    /// Entry step that chooses, from the number of items in ctsFileSingoli, between doing nothing,
    /// running the single-item popup chain, or showing a summary popup.
    /// </summary>
    [Serializable]
    internal sealed class TagCtsMaybeRecursiveContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<phTag> akStrL;
        public FSharpList<ctInDbFormat> ctsFileSingoli;
        public FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble;

        [DebuggerNonUserCode]
        internal TagCtsMaybeRecursiveContinuation(userData uid, FSharpList<phTag> akStrL, FSharpList<ctInDbFormat> ctsFileSingoli, FSharpList<ctInDbFormat> fileNormaliCheHannoAumentatoILoroTabble)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.ctsFileSingoli = ctsFileSingoli;
            this.fileNormaliCheHannoAumentatoILoroTabble = fileNormaliCheHannoAumentatoILoroTabble;
        }

        /// <summary>
        /// The unit argument is ignored; all input comes from the captured fields.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            FSharpList<ctInDbFormat> fSharpList = this.ctsFileSingoli;
            // An empty item list produces no popup and no database call.
            if (fSharpList.TailOrNull == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Exactly one item: its tags are fetched first, and the icon, description and popup
            // steps follow in order through the continuations.
            if (fSharpList.TailOrNull.TailOrNull == null)
            {
                ctInDbFormat headOrDefault = fSharpList.HeadOrDefault;
                // The tag query is given a one-element list holding only that item, plus a label
                // string that is passed through to getTagsOfCtsMerged.
                FSharpAsync<FSharpList<phTag>> computation = dbFunctionsWithTransactions.getTagsOfCtsMerged("6 tagCtsMaybeRecursiveAndCreateRulesAndPopup", FSharpList<ctInDbFormat>.Cons(headOrDefault, FSharpList<ctInDbFormat>.Empty));
                FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder = new mainSplit4.ContinueWithTagsContinuation(this.uid, this.akStrL, this.fileNormaliCheHannoAumentatoILoroTabble, headOrDefault);
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit4.BindTagListActivation(computation, binder));
            }
            FSharpList<phTag> fSharpList3;
            phTag headOrDefault2;
            // From here on there are two or more items, so the popup refers to no single item and
            // gets no icon or tag list.
            if (this.fileNormaliCheHannoAumentatoILoroTabble.TailOrNull == null)
            {
                if (this.akStrL.TailOrNull != null)
                {
                    fSharpList3 = this.akStrL;
                    // The same one-tag test as above: exactly one tag lets the message name it
                    // through the "(T)" placeholder.
                    if (fSharpList3.TailOrNull.TailOrNull == null)
                    {
                        headOrDefault2 = fSharpList3.HeadOrDefault;
                        // Unlike the single-item path, this uses showPopup with only a title, a
                        // message and an empty action list.
                        popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc7_2).Replace("(T)", headOrDefault2.pgName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }
                // Reached with an empty akStrL or with two or more tags, so the message has no
                // placeholders filled.
                popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc4_3), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // fileNormaliCheHannoAumentatoILoroTabble is not empty here, which selects the
            // already_assoc10/11 texts in place of 7/4.
            if (this.akStrL.TailOrNull != null)
            {
                fSharpList3 = this.akStrL;
                if (fSharpList3.TailOrNull.TailOrNull == null)
                {
                    headOrDefault2 = fSharpList3.HeadOrDefault;
                    // Names the single tag in the message chosen for the case where
                    // fileNormaliCheHannoAumentatoILoroTabble has items.
                    popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc10_2).Replace("(T)", headOrDefault2.pgName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            // Last fallback: several items, a non-empty fileNormaliCheHannoAumentatoILoroTabble,
            // and a tag count other than one.
            popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.already_assoc11_2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Activation that sequences two unit computations, built the same way as BindActivation: the
    /// computation runs first, then the binder receives its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
}

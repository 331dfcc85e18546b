/*
 * Builds the small WPF icon element shown for a tag, as an F# async computation that yields a
 * FrameworkElement. The nested classes are F# function objects of two kinds. The Unit-taking
 * builders, such as TabbleIconElementBuilder and NucleusRoundFactory, do their UI setup as soon as
 * Invoke runs and then return an async. The AsyncActivation-taking classes are bodies for
 * AsyncPrimitives.MakeAsync: they either bind a Unit step to a follow-on function or hand a
 * finished element to the success continuation. Because controls and images are created inside
 * Invoke, they belong to the thread that calls Invoke, not the thread that later runs the async.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2
{
    /// <summary>
    /// Lets an already built async act as the Unit-to-async function that AsyncPrimitives.Bind
    /// expects as its second argument.
    /// </summary>
    [Serializable]
    internal sealed class ComputationPassThrough : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        /// <summary>
        /// Hidden from debugger variable windows; Invoke returns this same async on every call, so
        /// nothing is rebuilt per call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrameworkElement> computation2;

        [DebuggerNonUserCode]
        internal ComputationPassThrough(FSharpAsync<FrameworkElement> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Body for MakeAsync: Bind runs computation1 in the caller's activation context, and when it
    /// yields Unit, calls part2 and continues with the async it returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Completes an async in one step: Invoke passes the stored element straight to the
    /// activation's success continuation.
    /// </summary>
    [Serializable]
    internal sealed class SuccessFrameworkElement : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal SuccessFrameworkElement(FrameworkElement value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Picks an icon element for the tag in lab. Favorites, computer and workspace tags each get a
    /// 16 by 16 Image. Any other tag gets the element from create_defaultClickedFromUI.
    /// </summary>
    [Serializable]
    internal sealed class TabbleIconElementBuilder : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        /// <summary>
        /// Supplies the three special tags that lab is compared against.
        /// </summary>
        public userData uid;

        /// <summary>
        /// Read only in the default branch, where it is passed to create_defaultClickedFromUI.
        /// </summary>
        public initTabbleElementData dat;

        public phTag lab;

        [DebuggerNonUserCode]
        internal TabbleIconElementBuilder(userData uid, initTabbleElementData dat, phTag lab)
        {
            this.uid = uid;
            this.dat = dat;
            this.lab = lab;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
        {
            // Tags are tested in a fixed order: favorites, then computer, then workspace. The same
            // local is reused for each special tag, and the first match returns, so a tag equal to
            // two special tags takes the earlier branch.
            phTag labTabbleFavorites = uid.udFavoritesTag;
            // Compares through phTag's Equals overload that takes F#'s generic equality comparer,
            // not by reference.
            if (lab.Equals  (labTabbleFavorites, LanguagePrimitives.GenericEqualityComparer))
            {
                // The fixed 16 by 16 size keeps the element icon-sized whether or not a Source is
                // set below.
                Image GIFimage = new Image();
                GIFimage.Width = 16d;
                GIFimage.Height = 16d;
                // F# represents a None option as null. So when no system icon is found, the Image
                // keeps no Source and shows as an empty 16 by 16 area.
                FSharpOption<BitmapSource> icon_favorites = c_icon_of_path._SystemIcon(true, ShellApi.CSIDL.FAVORITES);
                if (icon_favorites != null)
                {
                    BitmapSource thumb_icons_favorites = icon_favorites.Value;
                    GIFimage.Source = thumb_icons_favorites;
                }

                // Zero completes with Unit at once. Binding it to a Delay keeps the image step
                // lazy, so the wrapper object is only invoked once the returned async is started.
                FSharpAsync<Unit> favoritesStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                FSharpAsync<FrameworkElement> favoritesImage = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new ImageAsyncWrapper(GIFimage));
                // The returned async runs favoritesStep, then gets favoritesImage back through the
                // pass-through and runs it. The Image already exists by then.
                return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncContinuation(favoritesStep, new ComputationPassThrough(favoritesImage)));
            }

            labTabbleFavorites = uid.udComputerTag;
            if (lab.Equals(labTabbleFavorites, LanguagePrimitives.GenericEqualityComparer))
            {
                Image GIFimage = new Image();
                GIFimage.Width = 16d;
                GIFimage.Height = 16d;
                // Same steps as the favorites branch, but the icon is the shell's drives folder,
                // CSIDL.DRIVES.
                FSharpOption<BitmapSource> icon_computer = c_icon_of_path._SystemIcon(true, ShellApi.CSIDL.DRIVES);
                if (icon_computer != null)
                {
                    BitmapSource thumb_icons_computer = icon_computer.Value;
                    GIFimage.Source = thumb_icons_computer;
                }

                FSharpAsync<Unit> computerStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                FSharpAsync<FrameworkElement> computerImage = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new ImageAsyncProvider(GIFimage));
                return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncContinuation(computerStep, new ComputationPassThrough(computerImage)));
            }

            labTabbleFavorites = uid.udWorkspaceTag;
            if (lab.Equals(labTabbleFavorites, LanguagePrimitives.GenericEqualityComparer))
            {
                Image GIFimage = new Image();
                GIFimage.Width = 16d;
                GIFimage.Height = 16d;
                // This check runs during Invoke, before any async is built, and names the missing
                // field in the message given to fail2.
                if (Globals.gBitmapTabblesLogo16 == null)
                {
                    fail2<Unit>("gBitmapTabblesLogo16 = null ");
                }

                FSharpAsync<Unit> workspaceStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                FSharpAsync<FrameworkElement> workspaceImage = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new ImageAsyncWrapper(GIFimage));
                return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncContinuation(workspaceStep, new ComputationPassThrough(workspaceImage)));
            }

            // Any tag that is none of the three special tags gets the default element, built right
            // away.
            FrameworkElement defaultElement = mainSplit2.create_defaultClickedFromUI(dat, null);
            // No Zero step or Delay here: MakeAsync only delivers an element that already exists.
            return AsyncPrimitives.MakeAsync<FrameworkElement>(new SuccessFrameworkElement(defaultElement));
        }
    }

    /// <summary>
    /// Same bind body as BindAsyncContinuation: runs computation, then the async that binder
    /// returns, in the same activation context.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationToBinder : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

        [DebuggerNonUserCode]
        internal BindComputationToBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Final step of the internet-icon path: InternetIconBrushSetter uses it to deliver the
    /// finished control to the success continuation.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResultElement : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal SuccessResultElement(FrameworkElement value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Second step of NucleusRoundFactory's async. It runs when that async is started, not when the
    /// factory is invoked.
    /// </summary>
    [Serializable]
    internal sealed class InternetIconBrushSetter : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        public ucTabbleNucleusRound uc;

        [DebuggerNonUserCode]
        internal InternetIconBrushSetter(ucTabbleNucleusRound uc)
        {
            this.uc = uc;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
        {
            // Wraps the shared gIconInternetSmall image. Freezing makes the brush read-only, so
            // later changes throw, and lets WPF use it from threads other than the one that made
            // it.
            var br = new ImageBrush(Globals.gIconInternetSmall);
            br.Freeze();
            uc.itnBrushIcon = br;
            // Upcast so every builder in this file yields the same FrameworkElement result type.
            FrameworkElement framework_icon = uc;
            return AsyncPrimitives.MakeAsync<FrameworkElement>(new SuccessResultElement(framework_icon));
        }
    }

    /// <summary>
    /// Same role as ComputationPassThrough; NucleusRoundFactory uses it to make brushStep the
    /// bind's continuation.
    /// </summary>
    [Serializable]
    internal sealed class FrameworkAsyncPassThrough : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrameworkElement> computation2;

        [DebuggerNonUserCode]
        internal FrameworkAsyncPassThrough(FSharpAsync<FrameworkElement> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind body for NucleusRoundFactory: runs the Zero check step, then the brush step returned by
    /// part2.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncSequence : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Builds a round nucleus control in the tag's text color, shrunk for icon use, whose icon
    /// brush is set only when the returned async runs.
    /// </summary>
    [Serializable]
    internal sealed class NucleusRoundFactory : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        public initTabbleElementData dat;

        [DebuggerNonUserCode]
        internal NucleusRoundFactory(initTabbleElementData dat)
        {
            this.dat = dat;
        }
        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
        {
            // The control is made and configured synchronously in Invoke. Only the brush
            // assignment is deferred.
            var uc = new ucTabbleNucleusRound();
            uc.itnHandVisible = false;
            // The layout transform shrinks the whole nucleus to 15 percent on both axes. For
            // example, a 100-unit-wide layout takes 15 units, and layout space shrinks with it.
            uc.itnLayoutTransformScaleWholeNucleus.ScaleX = 0.15;
            uc.itnLayoutTransformScaleWholeNucleus.ScaleY = 0.15;
            uc.itnSelected = false;
            // Collapsed rather than hidden, so the short text takes no layout space in the shrunk
            // nucleus.
            uc.gridShortText.Visibility = Visibility.Collapsed;
            // Converts the tag's text color from dat into a WPF color for the nucleus.
            uc.itnColor = Tabbles_decl.windowsColorOfColor(dat.uiuTextColor);

            // The null check runs during Invoke. The brush is made later, when the async runs,
            // which reads gIconInternetSmall a second time.
            if (Globals.gIconInternetSmall == null)
            {
                fail2<Unit>("gIconInternetSmall= null " );
            }
            FSharpAsync<Unit> checkStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<FrameworkElement> brushStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new InternetIconBrushSetter(uc));
            // The async first runs checkStep, then brushStep, which sets the brush and yields the
            // control.
            return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncSequence(checkStep, new FrameworkAsyncPassThrough(brushStep)));
        }
    }

    /// <summary>
    /// Another bind body of the same shape: runs computation, then continues with the async that
    /// binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delivers the control from ApplyIconBrush to the success continuation.
    /// </summary>
    [Serializable]
    internal sealed class SuccessValueReturn : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FrameworkElement value;

        [DebuggerNonUserCode]
        internal SuccessValueReturn(FrameworkElement value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncActivation<FrameworkElement>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Works like InternetIconBrushSetter, but uses a brush supplied by the caller instead of one
    /// built from gIconInternetSmall.
    /// </summary>
    [Serializable]
    internal sealed class ApplyIconBrush : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        public ucTabbleNucleusRound uc;

        public System.Windows.Media.ImageBrush br;

        [DebuggerNonUserCode]
        internal ApplyIconBrush(ucTabbleNucleusRound uc, System.Windows.Media.ImageBrush br)
        {
            this.uc = uc;
            this.br = br;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
        {
            // Freezes the caller's brush, so the caller cannot change it afterwards; any attempt
            // to modify it throws.
            br.Freeze();
            uc.itnBrushIcon = br;
            FrameworkElement framework_icon = uc;
            return AsyncPrimitives.MakeAsync<FrameworkElement>(new SuccessValueReturn(framework_icon));
        }
    }

    /// <summary>
    /// Returns the stored async for every Unit argument, so it can be the continuation of a bind.
    /// </summary>
    [Serializable]
    internal sealed class AsyncPassThrough : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrameworkElement> computation2;

        [DebuggerNonUserCode]
        internal AsyncPassThrough(FSharpAsync<FrameworkElement> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind body that runs computation1, then continues with the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncPipeline : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2;

        [DebuggerNonUserCode]
        internal BindAsyncPipeline(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class InitDataAsyncFunc : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
    {
        /// <summary>
        /// Holds the constructor's dat argument as given, under a different name from the dat
        /// fields of the other builders.
        /// </summary>
        public initTabbleElementData InitData;

        [DebuggerNonUserCode]
        internal InitDataAsyncFunc(initTabbleElementData dat)
        {
            this.InitData = dat;
        }
   }
}

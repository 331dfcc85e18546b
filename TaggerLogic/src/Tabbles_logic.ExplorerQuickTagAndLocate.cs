/*
 * Builds F# async workflows for requests that come from the file explorer: quick-tagging or
 * untagging an element, locating a file in a new window, and opening a tabble in the search
 * desktop. Each workflow is made of small FSharpFunc objects. A Bind class pairs a first
 * computation with a binder, an action class takes the bound result and starts the matching
 * mainRec or database call, and a shared singleton returning a completed unit async ends the
 * chain. The actions keep the user data in a field captured at construction, so one instance
 * carries the same uid through every step of its workflow.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Data.Linq;
using System.Xml.Linq;
using System.ServiceModel.Syndication;
using Xceed.Wpf.Toolkit;
using System.Windows;
using Microsoft.FSharp.Control;
using System.Windows.Controls;
using TaggerLibCSharp;
using Ztring = System.String;

public static partial class Tabbles_logic
{
    [Serializable]
    internal sealed partial class ElementTagsFetcher : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>>>
    {
        /// <summary>
        /// User data captured at construction; every field here is fixed once the function object
        /// is built.
        /// </summary>
        public Tabbles_decl.userData uid;

        public XElement elementoDaGestire;

        public bool categorize;

        /// <summary>
        /// Captures the inputs for the fetch, whose async result is an optional triple (tag list,
        /// int, bool) of exactly the type QuickTagOrUntagAction.Invoke consumes.
        /// </summary>
        internal ElementTagsFetcher(Tabbles_decl.userData uid, XElement elementoDaGestire, bool categorize)
        {
            this.uid = uid;
            this.elementoDaGestire = elementoDaGestire;
            this.categorize = categorize;
        }
    }

    [Serializable]
    internal sealed class NoOpAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stateless, so one shared instance serves every caller.
        /// </summary>
        internal static readonly NoOpAsync NoOpInstance = new NoOpAsync();

        /// <summary>
        /// Passed as the last argument to popup.showPopup3 when a selection is invalid.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
    }

    [Serializable]
    internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stateless; CompletedUnitAsync, SucceedUnitAsync and CompletedStepAsync behave
        /// identically, and each workflow below uses its own one.
        /// </summary>
        internal static readonly CompletedUnitAsync CompletedUnitInstance = new CompletedUnitAsync();

        /// <summary>
        /// Finishes the activation at once with unit, which F# represents as null, so the enclosing
        /// async completes without doing further work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync2 ReturnUnitInstance = new ReturnUnitAsync2();

        public override FSharpAsync<Unit> Invoke(Unit _arg192)
        {
            // Wraps the immediate completion in an FSharpAsync so it can serve as the final
            // binder, making the bound chain end with unit.
            return AsyncPrimitives.MakeAsync(CompletedUnitAsync.CompletedUnitInstance);
        }
    }

    [Serializable]
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// First step of the chain; it runs before binder.
        /// </summary>
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind runs computation in the given activation and, once it succeeds,
        /// passes its unit result to binder, whose async continues in the same context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class QuickTagOrUntagAction : FSharpFunc<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data forwarded to mainRec.uiQuickTagOrUntagCts.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal QuickTagOrUntagAction(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Handles the result of the element fetch. An F# None arrives as null, and a Some carrying
        /// an empty tag list is rejected too; both show an error popup and return Zero, which
        /// completes without tagging.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>> mInfo)
        {
            if (mInfo == null)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.tabblesCannotManageDoubleSlash), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Item1 is the tag list, Item2 the int that identifies the explorer window, and Item3
            // a flag whose negation is passed on.
            var value = mInfo.Value;
            int item = value.Item2;
            FSharpList<Tabbles_decl.ctInDbFormat> item2 = value.Item1;
            bool item3 = value.Item3;
            // An F# list is empty exactly when TailOrNull is null. For example, Some([], 3, true)
            // stops here with the invalid-selection popup and no tagging.
            if (item2.TailOrNull == null)
            {
                popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.selection_invalid), FSharpList<Tuple<Ztring, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoOpAsync.NoOpInstance);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Item3 is inverted before the call: for Some([t], 3, true) the call gets [t],
            // Wcq_explorer_window(3), false and uid.
            FSharpAsync<Unit> computation = mainRec.uiQuickTagOrUntagCts(item2, Misc.whoCalledQuickCategorize.NewWcq_explorer_window(item), !item3, uid);

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnUnitAsync2.ReturnUnitInstance;
            // The tagging computation runs first, then ReturnUnitAsync2 completes the chain with
            // unit.
            return AsyncPrimitives.MakeAsync(new BindUnitAsync2(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindOptionTagsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async producing the optional fetch result; QuickTagOrUntagAction is the binder type that
        /// matches it.
        /// </summary>
        public FSharpAsync<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>> computation;

        public FSharpFunc<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>, FSharpAsync<Unit>> binder;

        internal BindOptionTagsAsync(FSharpAsync<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>> computation, FSharpFunc<FSharpOption<Tuple<FSharpList<Tabbles_decl.ctInDbFormat>, int, bool>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then hands the option, None included, to binder.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class SucceedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SucceedUnitAsync SucceedUnitInstance = new SucceedUnitAsync();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class ReturnSucceededAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnSucceededAsync ReturnSucceededInstance = new ReturnSucceededAsync();

        public override FSharpAsync<Unit> Invoke(Unit _arg194)
        {
            return AsyncPrimitives.MakeAsync(SucceedUnitAsync.SucceedUnitInstance);
        }
    }

    [Serializable]
    internal sealed class BindUnitChainAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitChainAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same sequencing as the other Bind classes: computation first, then binder with its
            // unit result.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class LocateFileAction : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data giving the organization recorded in the file key and passed to the locate
        /// call.
        /// </summary>
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Path stored in the fileInDbFormat built on each Invoke.
        /// </summary>
        public Ztring path;

        internal LocateFileAction(Tabbles_decl.userData uid, Ztring path)
        {
            this.uid = uid;
            this.path = path;
        }

        /// <summary>
        /// The bool from the preceding async arrives as diresi and goes into the file record.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool diresi)
        {
            // The record combines the path, this machine's name, the user's organization and
            // diresi, so the same path on another machine yields a different record.
            Tabbles_decl.fileInDbFormat fid = new Tabbles_decl.fileInDbFormat(path, Environment.MachineName, uid.udOrganization, diresi);
            FSharpAsync<Unit> computation = mainRec.locateFileInTabblesNewWin(fid, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnSucceededAsync.ReturnSucceededInstance;
            // Locating runs first, then ReturnSucceededAsync ends the chain.
            return AsyncPrimitives.MakeAsync(new BindUnitChainAsync(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;

        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the bool-producing computation, then passes its value to binder, e.g. a
            // LocateFileAction or InitTabbleFromExplorerAction.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class ShowTagsOfSubordinateUsersGetter : FSharpFunc<Unit, bool>
    {
        internal static readonly ShowTagsOfSubordinateUsersGetter ShowTagsInstance = new ShowTagsOfSubordinateUsersGetter();

        /// <summary>
        /// Reads the global setting at each call rather than at construction, so a change between
        /// building and running the workflow is seen.
        /// </summary>
        public override bool Invoke(Unit unitVar0)
        {
            return Misc.gShowTagsOfSubordinateUsers;
        }
    }

    [Serializable]
    internal sealed class CompletedStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly CompletedStepAsync CompletedStepInstance = new CompletedStepAsync();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class ReturnCompletedStepAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnCompletedStepAsync ReturnCompletedStepInstance = new ReturnCompletedStepAsync();

        public override FSharpAsync<Unit> Invoke(Unit _arg197)
        {
            return AsyncPrimitives.MakeAsync(CompletedStepAsync.CompletedStepInstance);
        }
    }

    [Serializable]
    internal sealed class BindUnitSequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitSequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class ActivateSearchDesktopAction : FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal ActivateSearchDesktopAction(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Receives the list produced by uiInitOrUpdateTabbleElementGetData and opens its first
        /// element in the search desktop.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.logicalTabbleWithInitData> lti)
        {
            // Only the head of the list is used, even though the fetch was given a one-element
            // list.
            Tabbles_decl.logicalTabbleWithInitData logicalTabbleWithInitData = ListUtils.headSafe2("vflkjvfjvdfk", lti);
            // Opens with origin Htwa_from_ground_floor(Htwagf_none), passing null for the first
            // and fourth arguments.
            FSharpAsync<Unit> computation = mainRec.activateSearchDesktop(null, logicalTabbleWithInitData, Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none), null, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnCompletedStepAsync.ReturnCompletedStepInstance;
            // The desktop activation runs first, then ReturnCompletedStepAsync completes with
            // unit.
            return AsyncPrimitives.MakeAsync(new BindUnitSequenceAsync(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindLogicalTabblesAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation;

        public FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder;

        internal BindLogicalTabblesAsync(FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the tabble data fetch and passes the resulting list to binder, normally an
            // ActivateSearchDesktopAction.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class InitTabbleFromExplorerAction : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        /// <summary>
        /// The single tabble to initialize or update when the function is invoked.
        /// </summary>
        public Tabbles_decl.phTabble Tabble;

        internal InitTabbleFromExplorerAction(Tabbles_decl.userData uid, Tabbles_decl.phTabble Tabble)
        {
            this.uid = uid;
            this.Tabble = Tabble;
        }

        /// <summary>
        /// The bool from the preceding async decides whether subordinate users' tags are included
        /// in the fetch.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool includeTagsOfSubord)
        {
            // Wraps Tabble in a one-element list for the fetch; the string argument is passed
            // through unchanged.
            FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation = dbFunctionsWithTransactions.uiInitOrUpdateTabbleElementGetData(includeTagsOfSubord, "onMessaggioRicevutoDaExplorerCheAttivaLaMainWindow", FSharpList<Tabbles_decl.phTabble>.Cons(Tabble, FSharpList<Tabbles_decl.phTabble>.Empty));
            // A new ActivateSearchDesktopAction receives the same uid, so the activation uses the
            // user data this action was built with.
            FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder = new ActivateSearchDesktopAction(uid);
            return AsyncPrimitives.MakeAsync(new BindLogicalTabblesAsync(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindBoolTagsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;

        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindBoolTagsAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the bool computation first, then lets binder continue with its value.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CompletedFalseAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal static readonly CompletedFalseAsync CompletedFalseInstance = new CompletedFalseAsync();

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            // Completes with false at once, giving an async bool that performs no work.
            return AsyncActivation<bool>.Success(ctxt, false);
        }
    }

    [Serializable]
    internal sealed partial class FileExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        /// <summary>
        /// Path held with filesi for the check; the function produces an async bool.
        /// </summary>
        public Ztring pathFull;

        public bool filesi;
    }
}

/*
 * Builds, as hand-written closure classes, the F# async steps that decide whether and how to show
 * a popup after tagging rules have been applied to a single file. PopupGateComputation reads a
 * disabled flag through critSec. PopupIconStarter stops if that flag or suppressPopups is set;
 * otherwise it extracts a large icon, and IconReadyHandler picks the popup, if any. Each
 * *BindContinuation holds a computation and a binder and passes both to AsyncPrimitives.Bind,
 * which runs the computation and feeds its result to the binder, so each await is its own class.
 * AppliedRuleContext assembles the button list and the file's current tags for the one-click
 * tagging popup.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using System.Transactions;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Interop;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using PopupButton = System.Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>;


public static partial class mainSplit4
{
    internal sealed partial class AppliedRuleContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Wraps one action as a one-element button list whose label is the resource text passed
        /// through Tabbles_decl.sd. Delay means building the list does not run the action; it runs
        /// only when the button's async is started. A list of one lets each optional button be
        /// either this or the empty list, so all of them can be appended the same way.
        /// </summary>
        private static FSharpList<PopupButton> SingleButton(string resourceText, FSharpFunc<Unit, FSharpAsync<Unit>> action)
        {
            var body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(action);
            return FSharpList<PopupButton>.Cons(new PopupButton(Tabbles_decl.sd(resourceText), body), FSharpList<PopupButton>.Empty);
        }

        /// <summary>
        /// Builds the popup buttons, then loads the file's current tags from the database and hands
        /// both to OneClickTaggingPopup; nothing runs until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each added tag is mapped through QuotedTagNameSelector and the results are joined
            // with ", ". The same string goes to the undo step and to the popup.
            string addedTagNames = ListUtils.aggregateStringList(", ", ListModule.Map<Tabbles_decl.logicalTagWithColor, string>(QuotedTagNameSelector.Instance, arg.argAddedSytador));
            string path = arg.argFi.fiPath;

            // Undo and add-further are always present, while each of the next five depends on a
            // mainSplit1 flag and becomes an empty list when that flag is off.
            var undo = SingleButton(TaggerLibCSharp.Resource1.undoThisAction_2, new PendingUntagState(arg, nome, addedTagNames));
            var addFurther = SingleButton(TaggerLibCSharp.Resource1.addFurtherTabbles2, new QuickTagFileStep(arg, uid));

            var locateInTabbles = mainSplit1.gOneClickPopupShowLocateInTabbles
                ? SingleButton(TaggerLibCSharp.Resource1.locateInTabbles, new LocateFileStep(arg, uid))
                : FSharpList<PopupButton>.Empty;

            var locateInExplorer = mainSplit1.gOneClickPopupShowLocateInExplorer
                ? SingleButton(TaggerLibCSharp.Resource1.locateExplorer, new OpenExplorerSelectStep(path))
                : FSharpList<PopupButton>.Empty;

            // Open is offered only for files, never for directories, even when its flag is set.
            var openFile = (mainSplit1.gOneClickPopupShowOpenFile && !arg.argFi.fiIsDir)
                ? SingleButton(TaggerLibCSharp.Resource1.open_, new OpenFileExplorerStep(arg))
                : FSharpList<PopupButton>.Empty;

            var history = mainSplit1.gOneClickPopupShowHistory
                ? SingleButton(TaggerLibCSharp.Resource1.history, RestoreWindowAsync.RestoreWindowInstance)
                : FSharpList<PopupButton>.Empty;

            var copyPath = mainSplit1.gOneClickPopupShowCopyToClipboard
                ? SingleButton(TaggerLibCSharp.Resource1.copypa, new CopyPathToClipboard(path))
                : FSharpList<PopupButton>.Empty;

            // The disable button is unconditional, so every popup offers a way to turn these
            // popups off.
            var disablePopups = SingleButton(TaggerLibCSharp.Resource1.disableThesePopups, DisablePopupsAndContinue.DisablePopupsInstance);

            // The append order fixes the on-screen order: add-further, undo, the optional buttons
            // in this sequence, then disable last; swapping operands reorders the popup.
            var buttons =
                Operators.op_Append(addFurther,
                Operators.op_Append(undo,
                Operators.op_Append(locateInTabbles,
                Operators.op_Append(locateInExplorer,
                Operators.op_Append(openFile,
                Operators.op_Append(history,
                Operators.op_Append(copyPath, disablePopups)))))));

            // The file is wrapped as one ctInDbFormat in a one-element list because
            // getTagsOfCtsMerged takes a list of them.
            var fileCt = Tabbles_decl.ctInDbFormat.NewCtFile(arg.argFi);
            FSharpAsync<FSharpList<Tabbles_decl.phTag>> tags = dbFunctionsWithTransactions.getTagsOfCtsMerged(
                "11 applyRulesToSingleFileAndShowPopup",
                FSharpList<Tabbles_decl.ctInDbFormat>.Cons(fileCt, FSharpList<Tabbles_decl.ctInDbFormat>.Empty));
            FSharpFunc<FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>> showPopup = new OneClickTaggingPopup(arg, Icon, nome, addedTagNames, buttons);
            // BindTagsResult runs the tag query first and passes its result list to showPopup, so
            // the popup gets the tags read at that moment.
            return AsyncPrimitives.MakeAsync<Unit>(new BindTagsResult(tags, showPopup));
        }
    }

    /// <summary>
    /// Continuation that completes its async at once with unit; null stands for Unit on the C#
    /// side.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedUnitContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitContinuation Instance = new CompletedUnitContinuation();
    }

    [Serializable]
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsync2()
        {
        }

        /// <summary>
        /// Ignores its argument and returns an async that finishes immediately with unit; it ends
        /// the chain after ShowFileCreatedAsync. It holds no state, so one shared Instance serves
        /// every use.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg17)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitContinuation.Instance);
        }

        internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
    }

    /// <summary>
    /// Bind step for two unit asyncs: computation runs, then binder is called with its result and
    /// the async that binder returns is run.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal UnitBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Last step of the gate chain, called once the icon is known; it decides which popup, if any,
    /// to show.
    /// </summary>
    [Serializable]
    internal sealed class IconReadyHandler : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;
        public Misc.onlyShowAddedTags ShowAddedMode;
        public Tabbles_decl.userData uid;

        internal IconReadyHandler(Tabbles_decl.appliedRuleGrouped arg, Misc.onlyShowAddedTags ShowAddedMode, Tabbles_decl.userData uid)
        {
            this.arg = arg;
            this.ShowAddedMode = ShowAddedMode;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> _arg3)
        {
            // Only the image is used; the bool in the tuple is ignored.
            var ic = _arg3.Item1;
            if (object.Equals(ic, Globals.g_generic_file_icon))
            { // no image; wait for icon extraction in autotag / autoruletag  mechanism
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // When HasVisiblePopups(null) is true, the one-click tagging popup is shown directly
            // unless AnyPopupVisible(null) is also true, or only added tags should be shown and
            // none were added.
            if (HasVisiblePopups(null))
            {
                if (AnyPopupVisible(null))
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // TailOrNull is null only on an empty F# list, so this tests that the rule added
                // no tags.
                if (ShowAddedMode.Tag == Misc.onlyShowAddedTags.OnlyShowAddedTagsYes.Tag && arg.argAddedSytador.TailOrNull == null)
                {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // A direct synchronous call; the async returned after it is an empty Zero, so
                // nothing later in the chain waits on the popup.
                ShowOneClickTaggingPopup(ic, arg);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Only the last path segment titles the popup, e.g. a path ending in \docs\a.txt gives
            // a.txt.
            var fileName = System.IO.Path.GetFileName(arg.argFi.fiPath);
            // No tags were added here. A popup still appears, but only when ShowAddedMode is
            // OnlyShowAddedTagsNo (popups also for rules that add nothing).
            if (arg.argAddedSytador.TailOrNull == null)
            {
                if (ShowAddedMode.Tag == Misc.onlyShowAddedTags.OnlyShowAddedTagsNo.Tag)
                {
                    return BuildSingleFileCreatedPopup(arg, uid, ic, fileName, null);
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Tags were added, so the file-created popup is shown regardless of ShowAddedMode;
            // binding to ReturnUnitAsync2 makes the result a plain unit async.
            var showPopup = ShowFileCreatedAsync(arg, uid, ic, fileName, null);
            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindContinuation(showPopup, ReturnUnitAsync2.Instance));
        }
    }

    /// <summary>
    /// Bind step that runs the icon extraction and passes its (image, bool) result to the handler.
    /// </summary>
    [Serializable]
    internal sealed class IconBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<ImageSource, bool>> computation;
        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder;

        internal IconBindContinuation(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<ImageSource, bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second step of the chain; it receives the disabled flag read by PopupGateComputation.
    /// </summary>
    [Serializable]
    internal sealed class PopupIconStarter : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;
        public Misc.onlyShowAddedTags ShowAddedMode;
        public bool suppressPopups;
        public Tabbles_decl.userData uid;

        internal PopupIconStarter(Tabbles_decl.appliedRuleGrouped arg, Misc.onlyShowAddedTags ShowAddedMode, bool suppressPopups, Tabbles_decl.userData uid)
        {
            this.arg = arg;
            this.ShowAddedMode = ShowAddedMode;
            this.suppressPopups = suppressPopups;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(bool autoTaggingPopupsAreTemporarilyDisabled)
        {
            // Either flag stops here, before any icon extraction, so no icon work is done while
            // popups are off.
            if (autoTaggingPopupsAreTemporarilyDisabled || suppressPopups)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // A large icon is requested; the two bool arguments are passed through as given.
            var ic = MiscBeforeDb.iconOfFileAux(arg.argFi, MiscBeforeDb.iconSize.Large, false, true);
            FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> onIcon = new IconReadyHandler(arg, ShowAddedMode, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new IconBindContinuation(ic, onIcon));
        }
    }

    /// <summary>
    /// Bind step that runs an async bool and passes the value to the binder.
    /// </summary>
    [Serializable]
    internal sealed class BoolBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BoolBindContinuation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the chain; invoking it only builds the async, and the disabled flag is read
    /// when that async runs.
    /// </summary>
    [Serializable]
    internal sealed class PopupGateComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;
        public Misc.onlyShowAddedTags ShowAddedMode;
        public bool suppressPopups;
        public Tabbles_decl.userData uid;

        internal PopupGateComputation(Tabbles_decl.appliedRuleGrouped arg, Misc.onlyShowAddedTags ShowAddedMode, bool suppressPopups, Tabbles_decl.userData uid)
        {
            this.arg = arg;
            this.ShowAddedMode = ShowAddedMode;
            this.suppressPopups = suppressPopups;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // critSec returns an async bool, which is bound below rather than read here.
            var autoTaggingPopupsAreTemporarilyDisabled = Tabbles_decl.critSec<bool>(IsOneClickPopupDisabled.Instance);
            FSharpFunc<bool, FSharpAsync<Unit>> next = new PopupIconStarter(arg, ShowAddedMode, suppressPopups, uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BoolBindContinuation(autoTaggingPopupsAreTemporarilyDisabled, next));
        }
    }

    [Serializable]
    internal sealed partial class BindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Same shape as the other bind continuations: computation runs first, then binder receives
        /// its unit result.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}

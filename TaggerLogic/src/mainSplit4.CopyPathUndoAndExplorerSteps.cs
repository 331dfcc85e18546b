using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.VisualBasic;
using TaggerLibCSharp;

public static partial class mainSplit4
{
    /// <summary>
    /// Deferred bind for a bool-producing async. Nothing runs at construction. When the wrapping
    /// async is started, Invoke hands the activation context to AsyncPrimitives.Bind, which runs
    /// computation, feeds its bool to binder and continues with the async the binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindBoolContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Async whose bool result is passed to binder. It is started once each time this
        /// continuation is invoked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        /// <summary>
        /// Receives the bool from computation and chooses the follow-up async, such as a failure
        /// popup when the clipboard write did not succeed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindBoolContinuation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Cancellation and exceptions travel through ctxt, so a failure in computation reaches the
        /// caller's handlers and the binder is not called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that copies a file's full path to the clipboard. The path is captured once, so every
    /// run of the returned async uses the same string.
    /// </summary>
    [Serializable]
    internal sealed class CopyPathAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string fiFullPath;

        [DebuggerNonUserCode]
        internal CopyPathAction(string fiFullPath)
        {
            this.fiFullPath = fiFullPath;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The clipboard write is retried inside setClipboardTextWithRetryText, which yields a
            // bool result. The binder ClipboardFailurePopup2 receives that bool and decides what to show.
            FSharpAsync<bool> computation = Misc.setClipboardTextWithRetryText(fiFullPath);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = mainSplit4.ClipboardFailurePopup2.ClipboardFailureInstance;
            // MakeAsync keeps the bind lazy: the clipboard result is only awaited and handed to
            // ClipboardFailurePopup2 when the returned async is started.
            return AsyncPrimitives.MakeAsync(new mainSplit4.BindBoolContinuation(computation, binder));
        }
    }

    /// <summary>
    /// Stateless step that forwards to Misc.noActionA. Because it holds no state, the single shared
    /// Instance can be reused wherever a do-nothing action is required.
    /// </summary>
    [Serializable]
    internal sealed class NoActionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly mainSplit4.NoActionStep Instance = new mainSplit4.NoActionStep();
    }

    /// <summary>
    /// Maps a coloured logical tag to its name wrapped in double quotes, e.g. pgName Work gives
    /// "Work" including the quotes. Quotes already inside the name are left as they are, and a null
    /// name yields just the two quote characters.
    /// </summary>
    [Serializable]
    internal sealed class QuotedTagNameSelector : FSharpFunc<Tabbles_decl.logicalTagWithColor, string>
    {
        [DebuggerNonUserCode]
        internal QuotedTagNameSelector()
        {
        }

        public override string Invoke(Tabbles_decl.logicalTagWithColor x)
        {
            return "\"" + x.ltcLt.pgName + "\"";
        }

        internal static readonly mainSplit4.QuotedTagNameSelector Instance = new mainSplit4.QuotedTagNameSelector();
    }

    /// <summary>
    /// Shows the "auto-tagging undone" popup. The resource text is filled by replacing every "(F)"
    /// with nome and then every "(T)" with tabblesStr. Because of that order, any "(T)" that nome
    /// itself contains is also replaced by tabblesStr.
    /// </summary>
    [Serializable]
    internal sealed class ShowUndoneMessage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string nome;

        public string tabblesStr;

        [DebuggerNonUserCode]
        internal ShowUndoneMessage(string nome, string tabblesStr)
        {
            this.nome = nome;
            this.tabblesStr = tabblesStr;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            // The popup is shown synchronously while Invoke runs, before any async is returned.
            // The empty list means the popup carries no extra labelled actions.
            popup.showPopup(Tabbles_decl.sd(Resource1.undone), Tabbles_decl.sd(Resource1.autoTaggingUndone_2).Replace("(F)", this.nome).Replace("(T)", this.tabblesStr), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>());
            // Zero is an already-completed unit async, so the workflow continues as soon as the
            // popup call returns.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same deferred-bind pattern as BindBoolContinuation, but for a unit result. ShowUndoneMessage
    /// runs as the binder after the post-untag refresh finishes.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that receives the outcome of untagging one file. A permission failure produces
    /// an error popup and ends the workflow. Any other outcome refreshes state for ltagsAdded and
    /// then shows the undone message built from nome and tabblesStr.
    /// </summary>
    [Serializable]
    internal sealed class UntagResultHandler : FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>>
    {
        public string nome;

        public string tabblesStr;

        public FSharpList<Tabbles_decl.phTag> ltagsAdded;

        [DebuggerNonUserCode]
        internal UntagResultHandler(string nome, string tabblesStr, FSharpList<Tabbles_decl.phTag> ltagsAdded)
        {
            this.nome = nome;
            this.tabblesStr = tabblesStr;
            this.ltagsAdded = ltagsAdded;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.untagResultSingleFile res)
        {
            dbFunctionsWithTransactions.untagResultSingleFile untagResultSingleFile = res;
            // The general "no permission to untag" case is tested first. A per-tag denial is
            // tested next, and every remaining case of the union is treated as success.
            if (untagResultSingleFile is dbFunctionsWithTransactions.untagResultSingleFile._UrNoPermissionToUntagInGeneral)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.untaggingNotDoneYouDontHavePermissionToUntagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            if (untagResultSingleFile is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)
            {
                // The cast cannot fail because of the type test just above. The denied tag's name
                // is substituted for every "{T}" in the error text.
                string forWhichYouDontHavePermission = ((dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission)res)._tagForWhichYouDontHavePermission;
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.untaggingNotDoneInsufficientPermissions2).Replace("{T}", forWhichYouDontHavePermission), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Aks are explicitly not updated here. The undone popup is bound after
            // afterUntagTaggables, so the user sees it only once that refresh has completed.
            FSharpAsync<Unit> computation = MiscAfterDb.afterUntagTaggables(Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, this.ltagsAdded);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit4.ShowUndoneMessage(this.nome, this.tabblesStr);
            return AsyncPrimitives.MakeAsync(new mainSplit4.BindUnitContinuation(computation, binder));
        }
    }

    /// <summary>
    /// Deferred bind that starts the untag async and passes its untagResultSingleFile to a handler
    /// such as UntagResultHandler, continuing with whichever async the handler returns.
    /// </summary>
    [Serializable]
    internal sealed class BindUntagResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUntagResult(FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation, FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder)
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
    internal sealed partial class PendingUntagState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Applied rule whose auto-tagging this state refers to. Together with nome and tabblesStr
        /// it is fixed at construction and not reassigned in the code here.
        /// </summary>
        public Tabbles_decl.appliedRuleGrouped arg;

        /// <summary>
        /// Text that replaces "(F)" in the undone message when passed on to ShowUndoneMessage.
        /// </summary>
        public string nome;

        /// <summary>
        /// Text that replaces "(T)" in the undone message, for example the quoted, joined tag
        /// names.
        /// </summary>
        public string tabblesStr;

        [DebuggerNonUserCode]
        internal PendingUntagState(Tabbles_decl.appliedRuleGrouped arg, string nome, string tabblesStr)
        {
            this.arg = arg;
            this.nome = nome;
            this.tabblesStr = tabblesStr;
        }
    }

    /// <summary>
    /// Finishes an async chain at once by reporting success to ctxt. Null is the runtime value of
    /// F# unit, so no result object is allocated.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit4.CompletedUnitStep Instance = new mainSplit4.CompletedUnitStep();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns a fresh async built on CompletedUnitStep.
    /// This ends a bind chain with a plain unit result, like a trailing return () in an F# async
    /// block.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitAsyncSelector : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitAsyncSelector()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            return AsyncPrimitives.MakeAsync(mainSplit4.CompletedUnitStep.Instance);
        }

        internal static readonly mainSplit4.CompletedUnitAsyncSelector Instance = new mainSplit4.CompletedUnitAsyncSelector();
    }

    /// <summary>
    /// Deferred bind used by QuickTagFileStep. It runs the quick-tag async and then
    /// CompletedUnitAsyncSelector, so the chain's result is unit once tagging has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that opens quick tagging for the single file named by the applied rule. It acts for the
    /// user in uid, and the popup-message caller kind is passed through.
    /// </summary>
    [Serializable]
    internal sealed class QuickTagFileStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal QuickTagFileStep(Tabbles_decl.appliedRuleGrouped arg, Tabbles_decl.userData uid)
        {
            this.arg = arg;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Cons onto Empty gives a one-element list containing only the CtFile entry for
            // arg.argFi, so exactly one file is tagged or untagged.
            FSharpList<Tabbles_decl.ctInDbFormat> cts = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtFile(this.arg.argFi), FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            // The false argument and WcqPopupMessage are passed straight to uiQuickTagOrUntagCts,
            // which decides how they affect its behaviour.
            FSharpAsync<Unit> computation = mainRec.uiQuickTagOrUntagCts(cts, Misc.whoCalledQuickCategorize.WcqPopupMessage, false, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.CompletedUnitAsyncSelector.Instance;
            return AsyncPrimitives.MakeAsync(new mainSplit4.BindUnitStep(computation, binder));
        }
    }

    /// <summary>
    /// Behaves the same as CompletedUnitStep: it reports unit success immediately through the
    /// activation context.
    /// </summary>
    [Serializable]
    internal sealed class CompletedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit4.CompletedStep Instance = new mainSplit4.CompletedStep();
    }

    /// <summary>
    /// Binder counterpart of CompletedStep. It discards its unit input and returns an async that
    /// completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedAsyncProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg12)
        {
            return AsyncPrimitives.MakeAsync(mainSplit4.CompletedStep.Instance);
        }

        internal static readonly mainSplit4.CompletedAsyncProvider Instance = new mainSplit4.CompletedAsyncProvider();
    }

    /// <summary>
    /// Deferred bind for LocateFileStep. It starts the locate async and then the completed-async
    /// binder, so the outer workflow resumes only after locating has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindExplorerStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindExplorerStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that locates the rule's file in a new Tabbles window for user uid, and is complete once
    /// mainRec.locateFileInTabblesNewWin's async completes.
    /// </summary>
    [Serializable]
    internal sealed class LocateFileStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal LocateFileStep(Tabbles_decl.appliedRuleGrouped arg, Tabbles_decl.userData uid)
        {
            this.arg = arg;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = mainRec.locateFileInTabblesNewWin(this.arg.argFi, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.CompletedAsyncProvider.Instance;
            return AsyncPrimitives.MakeAsync(new mainSplit4.BindExplorerStep(computation, binder));
        }
    }

    /// <summary>
    /// Step that opens Windows Explorer with the given file selected. It launches the process and
    /// returns without waiting for Explorer.
    /// </summary>
    [Serializable]
    internal sealed class OpenExplorerSelectStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string fiFullPath;

        [DebuggerNonUserCode]
        internal OpenExplorerSelectStep(string fiFullPath)
        {
            this.fiFullPath = fiFullPath;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Null becomes an empty string and every double quote is removed before the path is
            // wrapped in quotes, so the path cannot end the quoted argument early. For example,
            // C:\a\b"x".txt becomes explorer /select,"C:\a\bx.txt".
            string commandAndArgs = "explorer /select,\"" + (this.fiFullPath ?? string.Empty).Replace("\"", string.Empty) + "\"";
            // With Wait false, Shell returns as soon as the process starts and Timeout is ignored.
            // The step's async is therefore already complete on return.
            int processId = Interaction.Shell(commandAndArgs, AppWinStyle.NormalFocus, Wait: false, Timeout: -1);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Completes the activation with unit, like CompletedUnitStep. It is the terminal step for the
    /// open-file chain.
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit4.SuccessUnitStep Instance = new mainSplit4.SuccessUnitStep();
    }

    /// <summary>
    /// Binder that discards the unit from openFileWithExplorer and returns an async that simply
    /// succeeds with unit.
    /// </summary>
    [Serializable]
    internal sealed class SuccessAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SuccessAsyncProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            return AsyncPrimitives.MakeAsync(mainSplit4.SuccessUnitStep.Instance);
        }

        internal static readonly mainSplit4.SuccessAsyncProvider Instance = new mainSplit4.SuccessAsyncProvider();
    }

    /// <summary>
    /// Deferred bind for OpenFileExplorerStep. It runs openFileWithExplorer and then
    /// SuccessAsyncProvider, so the step finishes only after that async does.
    /// </summary>
    [Serializable]
    internal sealed class BindOpenFileStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindOpenFileStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that opens the rule's file through mainSplit1.openFileWithExplorer. The applied rule is
    /// captured once, so repeated runs always open the same argFi.
    /// </summary>
    [Serializable]
    internal sealed class OpenFileExplorerStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped arg;

        [DebuggerNonUserCode]
        internal OpenFileExplorerStep(Tabbles_decl.appliedRuleGrouped arg)
        {
            this.arg = arg;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = mainSplit1.openFileWithExplorer(this.arg.argFi);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.SuccessAsyncProvider.Instance;
            return AsyncPrimitives.MakeAsync(new mainSplit4.BindOpenFileStep(computation, binder));
        }
    }
}

/*
 * Applies all rules to one file asynchronously, then reacts to the outcome. ApplyRulesToFileAsync
 * holds the file record, task-list item, abort check, user data and popup settings. When invoked,
 * it builds the applyAllRulesToFile3 computation and binds its result to PopupCheckHandler through
 * AsyncBindStep12, so the handler runs only once rule application yields a result.
 * PopupCheckHandler branches on the result tag: a rule needing a popup leads to a bool check and
 * then TaggingPopupHandler, permission or drive failures show an error popup, and other tags
 * finish with an empty async.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    internal sealed partial class PopupCheckHandler : FSharpFunc<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.applyAllRulesToSingleFileRes arL)
        {
            // Only tags 2, 4, 5 and 6 get handling; any other tag falls to default and returns
            // Zero with no popup.
            switch (arL.Tag)
            {
                case 2:
                    {
                        var popupNeeded = (dbFunctionsWithTransactions.applyAllRulesToSingleFileRes.Aar2RulePopupNeeded)arL;
                        Tabbles_decl.appliedRuleGrouped rule = popupNeeded.item;
                        // Delay means CreatedPopupCheck, built from the creation date and the
                        // grouped rule, runs only when the returned async is started, not when
                        // this handler is invoked.
                        FSharpAsync<bool> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new CreatedPopupCheck(dateCreated, rule));
                        // The check's bool result is passed to this handler, which gets the
                        // added-only setting, the suppress flag and the same rule.
                        FSharpFunc<bool, FSharpAsync<Unit>> handler = new TaggingPopupHandler(ShowAddedOnly, suppressPopups, rule);
                        // MakeAsync over BindBoolComputation chains the check and the handler into
                        // one async, so the handler waits for the check.
                        return AsyncPrimitives.MakeAsync<Unit>(new BindBoolComputation(check, handler));
                    }
                case 4:
                    {
                        var notApplied = (dbFunctionsWithTransactions.applyAllRulesToSingleFileRes.Aar2RuleNotAppliedPermission)arL;
                        string target = notApplied.item;
                        // The error popup is shown synchronously during Invoke, before the Zero
                        // async is returned, and every {T} in the message is replaced by the
                        // target.
                        popup.showPopupNoLists(
                            Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
                            Tabbles_decl.sd(TaggerLibCSharp.Resource1.taggingNotDoneInsufficientPermissions2).Replace("{T}", target),
                            Tabbles_decl.popupKind.PkNormal,
                            Misc.popupColor.PopupColorError);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                case 5:
                    // The popup here is also shown during Invoke; the returned Zero does nothing
                    // further.
                    popup.showPopupNoLists(
                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.taggingNotDoneYouDontHavePermissionToTagFiles),
                        Tabbles_decl.popupKind.PkNormal,
                        Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 6:
                    popup.showPopupNoLists(
                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
                        Tabbles_decl.sd(TaggerLibCSharp.Resource1.taggingNotDoneDriveForbidden),
                        Tabbles_decl.popupKind.PkNormal,
                        Misc.popupColor.PopupColorError);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                default:
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Binds a rule-application result computation to a handler inside a given async activation;
    /// both fields are set only by the constructor.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep12 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes> computation;
        public FSharpFunc<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes, FSharpAsync<Unit>> binder;

        internal AsyncBindStep12(FSharpAsync<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes> computation, FSharpFunc<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind runs computation in ctxt and feeds its result to binder, whose
            // async continues the same activation.
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.applyAllRulesToSingleFileRes>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Captures everything needed to process one file, so it can be invoked later as a unit-taking
    /// function producing an async.
    /// </summary>
    [Serializable]
    internal sealed class ApplyRulesToFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<DateTime> dateCreated;
        public Tabbles_decl.fileInDbFormat FileRecord;
        public TaggerLibCSharp.ucTaskListItem task_list_item;
        public Misc.onlyShowAddedTags ShowAddedOnly;
        public bool suppressPopups;
        /// <summary>
        /// Passed straight to applyAllRulesToFile3, which receives it as its abort check.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        public Tabbles_decl.userData uid;

        internal ApplyRulesToFileAsync(FSharpOption<DateTime> dateCreated, Tabbles_decl.fileInDbFormat FileRecord, TaggerLibCSharp.ucTaskListItem task_list_item, Misc.onlyShowAddedTags ShowAddedOnly, bool suppressPopups, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, Tabbles_decl.userData uid)
        {
            this.dateCreated = dateCreated;
            this.FileRecord = FileRecord;
            this.task_list_item = task_list_item;
            this.ShowAddedOnly = ShowAddedOnly;
            this.suppressPopups = suppressPopups;
            this.mustAbort = mustAbort;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The rule computation is created here, when Invoke runs, with AfterCtsTaggedInstance
            // as its first argument.
            FSharpAsync<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes> applyRules = dbFunctionsWithTransactions.applyAllRulesToFile3(AfterCtsTaggedFunc.AfterCtsTaggedInstance, FileRecord, task_list_item, mustAbort, uid);
            // Only the date and the two popup settings go to the handler; the file, task item,
            // abort check and user data are used by rule application alone.
            FSharpFunc<dbFunctionsWithTransactions.applyAllRulesToSingleFileRes, FSharpAsync<Unit>> handleResult = new PopupCheckHandler(dateCreated, ShowAddedOnly, suppressPopups);
            // MakeAsync defers the bind until the returned async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep12(applyRules, handleResult));
        }
    }
}

/*
 * Builds the rule editor's save and close actions as chains of F# async functions.
 * SaveRuleWorkflow first awaits the computation from Tabbles_decl.disp and then runs
 * RuleSearchState. RuleSearchState reads the editor window's checkboxes and date fields, passes
 * them with the stored rule data to dbAddRule, and hands the result to RuleAddedHandler. Each
 * Bind* step class holds a computation and a binder: when started, it runs the computation and
 * feeds the unit result to the binder in the same async context. CloseEditWindowAndRefresh and
 * CloseEditWindowAndRefreshNext close the window when invoked, then return an async that refills
 * the rules list box and completes with unit.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class editRule
{
    internal sealed partial class RuleSearchState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs only when invoked as the binder in SaveRuleWorkflow, that is, after the dispatch
        /// computation has completed, so every window read below happens after that step. It
        /// returns an async that runs dbAddRule and then RuleAddedHandler on its result, and
        /// nothing reaches the database until that async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            bool inFilePath = Misc.nullableIsTrue(wed.chkInFilePath.IsChecked);
            bool inFileName = Misc.nullableIsTrue(wed.chkInFileName.IsChecked);
            bool inFileContent = Misc.nullableIsTrue(wed.chkInFileContent.IsChecked);
            bool wholeWord = Misc.nullableIsTrue(wed.chkWholeWord.IsChecked);
            bool wholeWordNeg = Misc.nullableIsTrue(wed.chkWholeWordNeg.IsChecked);
            bool inFilePathNeg = Misc.nullableIsTrue(wed.chkInFilePathNeg.IsChecked);
            bool inFileNameNeg = Misc.nullableIsTrue(wed.chkInFileNameNeg.IsChecked);
            bool inFileContentNeg = Misc.nullableIsTrue(wed.chkInFileContentNeg.IsChecked);
            bool regexpInContent = Misc.nullableIsTrue(wed.chkRegexpInContent.IsChecked);
            // The content-regexp flag is always wrapped in Some, so dbAddRule never receives None
            // here: an unchecked box gives Some false.
            FSharpOption<bool> useRegexpInContent = FSharpOption<bool>.Some(regexpInContent);

            // When the date-filter box is not checked, all six parts are None, since null is how
            // F# represents None. When it is checked, each part is parsed on its own, so one bad
            // field yields None only for that part. For example, start month "3", day "14" and
            // year "abc" give Some 3, Some 14 and None.
            FSharpOption<int> startMonth = IsDateFilterOn() ? ParseSelectedItem(wed.cmbFileDateStartMonth) : null;
            FSharpOption<int> startDay = IsDateFilterOn() ? ParseSelectedItem(wed.cmbFileDateStartDay) : null;
            FSharpOption<int> startYear = IsDateFilterOn() ? TryParseInt(wed.txtFileDateStartYear.Text) : null;
            FSharpOption<int> endMonth = IsDateFilterOn() ? ParseSelectedItem(wed.cmbFileDateEndMonth) : null;
            FSharpOption<int> endDay = IsDateFilterOn() ? ParseSelectedItem(wed.cmbFileDateEndDay) : null;
            FSharpOption<int> endYear = IsDateFilterOn() ? TryParseInt(wed.txtFileDateEndYear.Text) : null;

            // The date parts are read as month, day, year but passed as day, month, year, so the
            // argument order here must be kept. Building addRule does not run it.
            FSharpAsync<dbFunctionsWithTransactions.addRuleResult> addRule = dbFunctionsWithTransactions.dbAddRule(
                ruleNameSpecificato, useRegexpInContent, pathSpecificato, regExpSpecificata, tabbleSpecificati,
                patternSpecificati, patternEndSpecificato, patternSpecificatiNeg, true, uid.udUid,
                wholeWord, inFilePath, inFileName, inFileContent,
                wholeWordNeg, inFilePathNeg, inFileNameNeg, inFileContentNeg,
                startDay, startMonth, startYear, endDay, endMonth, endYear, del);
            FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> onAdded = RuleAddedHandler.Instance;
            // Wraps the add computation and the handler in RuleAddBinder and turns them into an
            // async value with MakeAsync. Neither part runs until that async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new RuleAddBinder(addRule, onAdded));
        }

        /// <summary>
        /// Evaluated once for each of the six date reads. IsChecked is a bool?, so an indeterminate
        /// (null) state counts as off, the same as false.
        /// </summary>
        private bool IsDateFilterOn()
        {
            return wed.fileDateAndTheFileWas.IsChecked == true;
        }

        /// <summary>
        /// Returns None when nothing is selected. Otherwise the selected item must be a
        /// ComboBoxItem whose Content is a string. Any other item type or content throws
        /// InvalidCastException, because this cast sits outside TryParseInt's catch.
        /// </summary>
        private static FSharpOption<int> ParseSelectedItem(Selector combo)
        {
            if (combo.SelectedItem == null)
            {
                return null;
            }
            string text = (string)((ComboBoxItem)combo.SelectedItem).Content;
            return TryParseInt(text);
        }

        /// <summary>
        /// Every exception from int.Parse is caught, whether from null, bad format or overflow. So
        /// "42" gives Some 42, while "", "4x2" or "99999999999" give None.
        /// </summary>
        private static FSharpOption<int> TryParseInt(string text)
        {
            try
            {
                return FSharpOption<int>.Some(int.Parse(text));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// When started with a context, runs computation and then calls binder with its unit result,
    /// continuing in the same context. SaveRuleWorkflow uses it to order the dispatch step before
    /// the rule save.
    /// </summary>
    [Serializable]
    internal sealed class BindSaveRuleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindSaveRuleStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Holds the rule data gathered by the editor. When invoked, it returns an async that runs the
    /// dispatch step first and only then runs the save.
    /// </summary>
    [Serializable]
    internal sealed class SaveRuleWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndEditRule wed;
        public Tabbles_decl.userData uid;
        public FSharpOption<string> ruleNameSpecificato;
        public FSharpList<string> patternSpecificati;
        public FSharpList<string> patternSpecificatiNeg;
        public FSharpOption<Tabbles_decl.rulePath> pathSpecificato;
        public FSharpOption<string> regExpSpecificata;
        public FSharpList<Tabbles_decl.phTag> tabbleSpecificati;
        public FSharpOption<string> patternEndSpecificato;
        /// <summary>
        /// Passed unchanged as the last argument of dbAddRule.
        /// </summary>
        public FSharpOption<Tabbles_decl.logicalRule> del;

        internal SaveRuleWorkflow(TaggerLibCSharp.wndEditRule wed, Tabbles_decl.userData uid, FSharpOption<string> ruleNameSpecificato, FSharpList<string> patternSpecificati, FSharpList<string> patternSpecificatiNeg, FSharpOption<Tabbles_decl.rulePath> pathSpecificato, FSharpOption<string> regExpSpecificata, FSharpList<Tabbles_decl.phTag> tabbleSpecificati, FSharpOption<string> patternEndSpecificato, FSharpOption<Tabbles_decl.logicalRule> del)
        {
            this.wed = wed;
            this.uid = uid;
            this.ruleNameSpecificato = ruleNameSpecificato;
            this.patternSpecificati = patternSpecificati;
            this.patternSpecificatiNeg = patternSpecificatiNeg;
            this.pathSpecificato = pathSpecificato;
            this.regExpSpecificata = regExpSpecificata;
            this.tabbleSpecificati = tabbleSpecificati;
            this.patternEndSpecificato = patternEndSpecificato;
            this.del = del;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // disp() is called right away, but its async runs only when the returned workflow
            // starts. RuleSearchState receives every field now yet reads the window only later,
            // when the bind invokes it.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> saveRule = new RuleSearchState(wed, uid, ruleNameSpecificato, patternSpecificati, patternSpecificatiNeg, pathSpecificato, regExpSpecificata, tabbleSpecificati, patternEndSpecificato, del);
            return AsyncPrimitives.MakeAsync<Unit>(new BindSaveRuleStep(dispatch, saveRule));
        }
    }

    /// <summary>
    /// Completes the given context at once with unit (null is the unit value). It holds no state,
    /// so the single Instance is shared.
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

    /// <summary>
    /// Ignores its input and returns an async that completes at once with unit. It is the last
    /// binder in CloseEditWindowAndRefresh's chain.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitContinuation.Instance);
        }

        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();
    }

    /// <summary>
    /// Runs the list-box refill and then the binder in the same context, so
    /// CloseEditWindowAndRefresh's async completes only after the refill has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindFillRulesStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindFillRulesStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// The window closes as soon as Invoke is called, before the returned async starts. Only the
    /// rules list refill is deferred.
    /// </summary>
    [Serializable]
    internal sealed class CloseEditWindowAndRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndEditRule wed;
        public FSharpFunc<Tabbles_decl.logicalRule, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> uiEditRuleWithDialog;
        public Tabbles_decl.userData uid;

        internal CloseEditWindowAndRefresh(TaggerLibCSharp.wndEditRule wed, FSharpFunc<Tabbles_decl.logicalRule, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, Tabbles_decl.userData uid)
        {
            this.wed = wed;
            this.uiEditRuleWithDialog = uiEditRuleWithDialog;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            wed.Close();
            // Refills the list from uid with uiEditRuleWithDialog as the per-rule edit action.
            // Creating this async does not yet run it.
            FSharpAsync<Unit> fillRules = rulesDialog.fillListboxWithRules(uiEditRuleWithDialog, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> done = ReturnUnitAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindFillRulesStep(fillRules, done));
        }
    }

    /// <summary>
    /// Follows the same contract as the other step classes: starts computation and passes its unit
    /// result to binder within the given context.
    /// </summary>
    [Serializable]
    internal sealed class BindRefreshRulesStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindRefreshRulesStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Completes the context at once with unit. It is stateless, so the single Instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class CompletedRefreshContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedRefreshContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedRefreshContinuation Instance = new CompletedRefreshContinuation();
    }

    /// <summary>
    /// Final binder of CloseEditWindowAndRefreshNext: once the refill has finished, it yields an
    /// async that completes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class CompletedRefreshAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal CompletedRefreshAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedRefreshContinuation.Instance);
        }

        internal static readonly CompletedRefreshAsync Instance = new CompletedRefreshAsync();
    }

    [Serializable]
    internal sealed class BindCloseAndRefreshStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindCloseAndRefreshStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Takes the same steps as CloseEditWindowAndRefresh and differs only in its final binder and
    /// step class. The window closes on Invoke, and the refill runs when the returned async starts.
    /// </summary>
    [Serializable]
    internal sealed class CloseEditWindowAndRefreshNext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndEditRule wed;
        public FSharpFunc<Tabbles_decl.logicalRule, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> uiEditRuleWithDialog;
        public Tabbles_decl.userData uid;

        internal CloseEditWindowAndRefreshNext(TaggerLibCSharp.wndEditRule wed, FSharpFunc<Tabbles_decl.logicalRule, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> uiEditRuleWithDialog, Tabbles_decl.userData uid)
        {
            this.wed = wed;
            this.uiEditRuleWithDialog = uiEditRuleWithDialog;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            wed.Close();
            FSharpAsync<Unit> fillRules = rulesDialog.fillListboxWithRules(uiEditRuleWithDialog, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> done = CompletedRefreshAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindCloseAndRefreshStep(fillRules, done));
        }
    }

    /// <summary>
    /// Another step with the same contract: it runs computation, then binder, inside the given
    /// async context.
    /// </summary>
    [Serializable]
    internal sealed class BindRefreshCompleteStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindRefreshCompleteStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }
}

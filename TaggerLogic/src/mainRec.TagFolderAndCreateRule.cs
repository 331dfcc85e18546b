/*
 * Builds F# async steps that tag a folder, optionally add a rule on its path, report the result in
 * a popup, and ask the user how folders should be tagged. TagSingleFolderBody drives the chain: it
 * runs TagFolderContinuation first, then AddRuleOnPathAsync, whose (bool, rule option) outcome
 * goes through RuleOutcomeToTabblesAsync to ShowRuleDialogAsync. ShowRuleDialogAsync returns the
 * tagging result unchanged. AddRuleOnPathAsync yields (false, None) when CreateRuleNow is not
 * CrnYes; otherwise it binds addRuleOnPath2 to ClearCacheAndWrapRule, which yields (false, Some
 * rule). AskHowToTagFolderBody asks the user, or reuses a choice it was given, and packs the
 * answers into a folderCatResult. Each FSharpFunc subclass keeps its inputs in fields set by its
 * constructor and does its work only when invoked.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
public static partial class mainRec
{
    /// <summary>
    /// An async body that completes at once with the tuple stored at construction.
    /// AddRuleOnPathAsync uses it to return (false, None) without calling the database when no rule
    /// is to be created.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RuleOutcomeSuccess : FSharpFunc<AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>, AsyncReturn>
    {
        /// <summary>
        /// The (flag, rule option) tuple handed to the continuation. It is set once by the
        /// constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> value;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RuleOutcomeSuccess(global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> value) { this.value = value; }
        
        /// <summary>
        /// Hands value straight to the success continuation of ctxt. Nothing is awaited here.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>> ctxt) {
            return AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as RuleOutcomeSuccess. ClearCacheAndWrapRule uses it to return the (false,
    /// Some rule) tuple once a rule has been produced.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RuleOutcomeSuccessAlt : FSharpFunc<AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> value;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RuleOutcomeSuccessAlt(global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> value) { this.value = value; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>> ctxt) {
            return AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The continuation that receives the rule produced by addRuleOnPath2. It calls
    /// clearRulesCache, then returns (false, Some rule) as an async that is already complete. The
    /// one shared Instance holds no state, so it serves every call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ClearCacheAndWrapRule : FSharpFunc<global::Tabbles_decl.logicalRule, FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ClearCacheAndWrapRule() { }
           
        public override FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>> Invoke(global::Tabbles_decl.logicalRule idNewRule)
        {
            // Runs synchronously after addRuleOnPath2 has produced its rule and before the outcome
            // reaches RuleOutcomeToTabblesAsync. Whatever this clears is therefore cleared before
            // the popup step runs.
            global::dbFunctionsWithTransactions.clearRulesCache.Invoke((global::Microsoft.FSharp.Core.Unit)null);
            FSharpOption<global::Tabbles_decl.logicalRule> someRule = FSharpOption<global::Tabbles_decl.logicalRule>.Some(idNewRule);
            // The flag is false and the option is Some. ShowRuleDialogAsync therefore skips its
            // already-exists branch and shows the new-rule popup for this rule.
            global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> outcome = new global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>(false, someRule);
            return AsyncPrimitives.MakeAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>(new RuleOutcomeSuccessAlt(outcome));
        }
        internal static readonly ClearCacheAndWrapRule Instance = new global::mainRec.ClearCacheAndWrapRule();
    }
    
    /// <summary>
    /// Runs computation and passes the resulting logicalRule to binder. It then continues in the
    /// async that binder returns, with the same ctxt, so the final tuple reaches the caller's
    /// continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindRuleAsync : FSharpFunc<AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::Tabbles_decl.logicalRule> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<global::Tabbles_decl.logicalRule, FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindRuleAsync(FSharpAsync<global::Tabbles_decl.logicalRule> computation, FSharpFunc<global::Tabbles_decl.logicalRule, FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>> binder) { this.computation = computation; this.binder = binder; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>> ctxt) {
            return AsyncPrimitives.Bind<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>, global::Tabbles_decl.logicalRule>(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// The delayed body that decides, from dbContext.CreateRuleNow, whether to add a rule on the
    /// folder's path with the tags in akStrL. It yields the (flag, rule option) outcome.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddRuleOnPathAsync : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>>
    {
        /// <summary>
        /// Only udUid is read; it is the last argument of addRuleOnPath2.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Only CreateRuleNow is read from this.
        /// </summary>
        public global::MiscAfterDb2.dct.t dbContext;
        /// <summary>
        /// fiPath and fiMachineName are passed to addRuleOnPath2 to place the rule.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folder;
        /// <summary>
        /// Passed unchanged to addRuleOnPath2.
        /// </summary>
        public FSharpList<global::Tabbles_decl.phTag> akStrL;
               
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AddRuleOnPathAsync(global::Tabbles_decl.userData uid, global::MiscAfterDb2.dct.t dbContext, global::Tabbles_decl.fileInDbFormat folder, FSharpList<global::Tabbles_decl.phTag> akStrL) { this.uid = uid; this.dbContext = dbContext; this.folder = folder; this.akStrL = akStrL; }
        
        public override FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            global::MiscAfterDb2.dct.createRuleNow createRule = dbContext.CreateRuleNow;
            
            // Any case other than CrnYes ends here with (false, None). That includes the CrnNo
            // that AskHowToTagFolderBody builds when its rule question is answered No. No rule is
            // added, and ShowRuleDialogAsync later shows no popup for it.
            if (!(createRule is global::MiscAfterDb2.dct.createRuleNow.CrnYes))
            {
                // A null FSharpOption is F#'s None.
                FSharpOption<global::Tabbles_decl.logicalRule> noRule = null;
                global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> noOutcome = new global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>(false, noRule);
                return AsyncPrimitives.MakeAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>(new RuleOutcomeSuccess(noOutcome));
            }

            global::MiscAfterDb2.dct.createRuleNow.CrnYes createYes = (global::MiscAfterDb2.dct.createRuleNow.CrnYes)createRule;
            // The bool carried by CrnYes becomes the first argument of addRuleOnPath2.
            // AskHowToTagFolderBody builds only CrnYes(false), so on that path the value is false.
            bool ruleFlag = createYes.item;

            // addRuleOnPath2 returns an async. BindRuleAsync runs it before ClearCacheAndWrapRule
            // sees its rule.
            FSharpAsync<global::Tabbles_decl.logicalRule> addRule = global::dbFunctionsWithTransactions.addRuleOnPath2(ruleFlag, folder.fiPath, folder.fiMachineName, akStrL, uid.udUid);
            FSharpFunc<global::Tabbles_decl.logicalRule, FSharpAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>> afterAdd = mainRec.ClearCacheAndWrapRule.Instance;

            return AsyncPrimitives.MakeAsync<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>>(new BindRuleAsync(addRule, afterAdd));
        }
    }
    
    /// <summary>
    /// Returns the builder's Zero, an async that completes with unit and does nothing. Instance is
    /// shared because the class holds no state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyUnitAsync2 : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EmptyUnitAsync2() { }
        
        public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            return DefaultAsyncBuilder.Zero();
        }
        internal static readonly EmptyUnitAsync2 Instance = new global::mainRec.EmptyUnitAsync2();
    }
    
    /// <summary>
    /// Ignores its argument of any type TResult and returns a delayed empty async, so it can follow
    /// any computation in a bind when only completion matters. Static fields of generic classes
    /// exist once per closed type, so each TResult gets its own Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DelayedEmptyAsync<TResult> : FSharpFunc<TResult, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DelayedEmptyAsync() { }
        
        public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(TResult res)
        {
            return DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(global::mainRec.EmptyUnitAsync2.Instance);
        }
        internal static readonly DelayedEmptyAsync<TResult> Instance = new global::mainRec.DelayedEmptyAsync<TResult>();
    }

    /// <summary>
    /// An async body that completes at once with unit. A null Unit is F#'s () value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<global::Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessReturn() { }
        
        public override AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
        }
        internal static readonly UnitSuccessReturn Instance = new global::mainRec.UnitSuccessReturn();
    }
    
    /// <summary>
    /// Wraps UnitSuccessReturn in MakeAsync, giving a new async on each call that finishes at once
    /// with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitAsyncFactory() { }
        
        public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::mainRec.UnitSuccessReturn.Instance);
        }
        internal static readonly UnitAsyncFactory Instance = new global::mainRec.UnitAsyncFactory();
    }

    /// <summary>
    /// Runs computation, then the async that binder returns for its unit result. ctxt completes
    /// with binder's unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<global::Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindUnitAsync2(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) { this.computation = computation; this.binder = binder; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Returns Misc.noActionA() on each call. ShowRuleDialogAsync passes Instance as the last
    /// argument of showPopup3.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NoActionAsyncFunc : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal NoActionAsyncFunc() { }
        
        public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg)
        {
            return global::Misc.noActionA();
        }
        internal static readonly NoActionAsyncFunc Instance = new global::mainRec.NoActionAsyncFunc();
    }
    
    /// <summary>
    /// Completes at once with the increasedTabblesImmediately value captured at construction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IncreasedTabblesSuccess : FSharpFunc<AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
    {
        public global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IncreasedTabblesSuccess(global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately) { this.foldersWhichIncreasedTheirTabblesImmediately = foldersWhichIncreasedTheirTabblesImmediately; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately> ctxt) {
            return AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately>.Success(ctxt, foldersWhichIncreasedTheirTabblesImmediately);
        }
    }
    
    /// <summary>
    /// Builds, on each call, an async that finishes at once with the stored value.
    /// ShowRuleDialogAsync wraps it in Delay so the value is produced only after the popup step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IncreasedTabblesAsyncFactory : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        public global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IncreasedTabblesAsyncFactory(global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately) { this.foldersWhichIncreasedTheirTabblesImmediately = foldersWhichIncreasedTheirTabblesImmediately; }
        
        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<global::MiscAfterDb2.increasedTabblesImmediately>(new IncreasedTabblesSuccess(foldersWhichIncreasedTheirTabblesImmediately));
        }
    }
    
    /// <summary>
    /// A bind continuation that ignores the unit from the first step and returns the async it was
    /// given. That async therefore starts only after the first step completes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnStoredComputation : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnStoredComputation(FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> computation2) { this.computation2 = computation2; }
        
        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }
    
    /// <summary>
    /// Runs computation1, then continues with the async that part2 returns, so the overall result
    /// is part2's value. ShowRuleDialogAsync uses it to run its notice before returning the
    /// tagged-folders value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindUnitToTabblesAsync : FSharpFunc<AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindUnitToTabblesAsync(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>> part2) { this.computation1 = computation1; this.part2 = part2; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately> ctxt) {
            return AsyncPrimitives.Bind<global::MiscAfterDb2.increasedTabblesImmediately, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }
    
    /// <summary>
    /// A delayed body that shows at most one popup about the rule outcome. It then yields
    /// foldersWhichIncreasedTheirTabblesImmediately unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowRuleDialogAsync : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        /// <summary>
        /// Passed to uiOpenRulesDialog for the edit button.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Only fiPath is read, to fill in the new-rule message.
        /// </summary>
        public global::Tabbles_decl.fileInDbFormat folder;
        /// <summary>
        /// Returned as it is; the popups do not change it.
        /// </summary>
        public global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately;
        /// <summary>
        /// Some when a rule was added. It selects the new-rule popup unless
        /// daiMsgRegolaGiàEsistente is true.
        /// </summary>
        public FSharpOption<global::Tabbles_decl.logicalRule> newRule;
        /// <summary>
        /// Taken from Item1 of the outcome tuple. When true, the ruleAlreadyExists popup is shown
        /// and newRule is not examined.
        /// </summary>
        public bool daiMsgRegolaGiàEsistente;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ShowRuleDialogAsync(global::Tabbles_decl.userData uid, global::Tabbles_decl.fileInDbFormat folder, global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately, FSharpOption<global::Tabbles_decl.logicalRule> newRule, bool daiMsgRegolaGiàEsistente) { this.uid = uid; this.folder = folder; this.foldersWhichIncreasedTheirTabblesImmediately = foldersWhichIncreasedTheirTabblesImmediately; this.newRule = newRule; this.daiMsgRegolaGiàEsistente = daiMsgRegolaGiàEsistente; }
        
        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // Every branch sets this to Zero. The popups appear while Invoke runs, that is when
            // the delayed body starts, not when notice itself runs.
            FSharpAsync<global::Microsoft.FSharp.Core.Unit> notice;
            
            if (daiMsgRegolaGiàEsistente)
            {
                // Shows an information popup with the ruleAlreadyExists text and an empty button
                // list.
                global::popup.showPopup(global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.infoLong), global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.ruleAlreadyExists), Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>.Empty);
                notice = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else if (newRule != null)
            {
                global::Tabbles_decl.logicalRule createdRule = newRule.Value;
                // The async returned by uiOpenRulesDialog, for the created rule and uid, is paired
                // with the editRule2 text as the popup's only button.
                FSharpAsync<global::Microsoft.FSharp.Core.Unit> editRule = global::mainRec.uiOpenRulesDialog(FSharpOption<global::Tabbles_decl.logicalRule>.Some(createdRule), uid);
                FSharpList<global::System.Tuple<string, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> buttons = FSharpList<global::System.Tuple<string, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>.Cons(new global::System.Tuple<string, FSharpAsync<global::Microsoft.FSharp.Core.Unit>>(global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.editRule2), editRule), Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>.Empty);
                string folderPath = folder.fiPath;
                // The resource text is expected to contain the literal marker (F). With fiPath
                // C:\Photos the message reads C:\Photos in its place. If the marker is absent, the
                // text is shown without the path.
                string message = global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.newTaggingRulesCreated_2).Replace("(F)", folderPath);
                global::popup.showPopup3(global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.infoLong), message, buttons, global::Tabbles_decl.popupKind.PkNormal, global::Misc.popupColor.PopupColorNormal, null, Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.phTag>.Empty, global::mainRec.NoActionAsyncFunc.Instance);
                notice = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // No already-exists flag and no rule: no popup is shown and the chain simply
                // continues.
                notice = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            
            // Delay keeps IncreasedTabblesAsyncFactory from running until the bind reaches this
            // step.
            FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> result = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::MiscAfterDb2.increasedTabblesImmediately>(new IncreasedTabblesAsyncFactory(foldersWhichIncreasedTheirTabblesImmediately));
            FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>> thenResult = new global::mainRec.ReturnStoredComputation(result);
            
            // notice runs first, then thenResult returns result. The caller therefore gets back
            // the same increasedTabblesImmediately value it supplied.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::MiscAfterDb2.increasedTabblesImmediately>(new BindUnitToTabblesAsync(notice, thenResult));
        }
    }
    
    /// <summary>
    /// Behaves like ReturnStoredComputation: it ignores the unit and returns the stored async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnTabblesComputation : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> computation2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnTabblesComputation(FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> computation2) { this.computation2 = computation2; }
        
        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }
    
    /// <summary>
    /// Runs the unit computation1 first and then the async that part2 returns. ctxt completes with
    /// that async's increasedTabblesImmediately value, as in BindUnitToTabblesAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindTabblesToUnitAsync : FSharpFunc<AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindTabblesToUnitAsync(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>> part2) { this.computation1 = computation1; this.part2 = part2; }
        
        public override AsyncReturn Invoke(AsyncActivation<global::MiscAfterDb2.increasedTabblesImmediately> ctxt) {
            return AsyncPrimitives.Bind<global::MiscAfterDb2.increasedTabblesImmediately, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class RuleOutcomeToTabblesAsync : FSharpFunc<global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>>, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        /// <summary>
        /// Passed on to ShowRuleDialogAsync for the edit-rule button.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        public global::MiscAfterDb2.dct.t dbContext;
        public global::Tabbles_decl.fileInDbFormat folder;
        /// <summary>
        /// The tagging result from TagSingleFolderBody's first step. It is carried through so the
        /// chain ends with this value.
        /// </summary>
        public global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RuleOutcomeToTabblesAsync(global::Tabbles_decl.userData uid, global::MiscAfterDb2.dct.t dbContext, global::Tabbles_decl.fileInDbFormat folder, global::MiscAfterDb2.increasedTabblesImmediately foldersWhichIncreasedTheirTabblesImmediately) { this.uid = uid; this.dbContext = dbContext; this.folder = folder; this.foldersWhichIncreasedTheirTabblesImmediately = foldersWhichIncreasedTheirTabblesImmediately; }

        /// <summary>
        /// Receives (rule already existed, new rule) from AddRuleOnPathAsync and shows the outcome.
        /// </summary>
        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::System.Tuple<bool, FSharpOption<global::Tabbles_decl.logicalRule>> outcome)
        {
            // Item2, the rule option, becomes newRule, and Item1 becomes daiMsgRegolaGiàEsistente;
            // the constructor takes them in reversed order. Delay holds back the popups until the
            // chain reaches this step.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::MiscAfterDb2.increasedTabblesImmediately>(new ShowRuleDialogAsync(uid, folder, foldersWhichIncreasedTheirTabblesImmediately, outcome.Item2, outcome.Item1));
        }
    }

    /// <summary>
    /// Body of tagSingleFolderOrScheduleForTagging: tags the folder (or queues its recursive
    /// tagging) as chosen, then creates the rule on it if asked, and yields what was tagged at once.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TagSingleFolderBody : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>
    {
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Passed to TagFolderContinuation and to AddRuleOnPathAsync, which reads its
        /// CreateRuleNow.
        /// </summary>
        public global::MiscAfterDb2.dct.t dc;
        public global::Tabbles_decl.fileInDbFormat folder;
        public FSharpList<global::Tabbles_decl.phTag> akStrL;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TagSingleFolderBody(global::Tabbles_decl.userData uid, global::MiscAfterDb2.dct.t dc, global::Tabbles_decl.fileInDbFormat folder, FSharpList<global::Tabbles_decl.phTag> akStrL) { this.uid = uid; this.dc = dc; this.folder = folder; this.akStrL = akStrL; }

        public override FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // The default async builder used for every step below.
            var b = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Tagging is delayed, so it starts only when the returned async runs, and it finishes
            // before any rule work begins.
            FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately> tagFolder = b.Delay(new TagFolderContinuation(dc, folder, akStrL));
            // The lambda receives the tagging result as increased and passes it to
            // RuleOutcomeToTabblesAsync. The rule is added only after tagging has finished. The
            // value returned at the end is what tagging produced, even when no rule is created and
            // the outcome is (false, None).
            return b.Bind(tagFolder, FSharpFunc<global::MiscAfterDb2.increasedTabblesImmediately, FSharpAsync<global::MiscAfterDb2.increasedTabblesImmediately>>.FromConverter(increased =>
                b.Bind(b.Delay(new AddRuleOnPathAsync(uid, dc, folder, akStrL)), new RuleOutcomeToTabblesAsync(uid, dc, folder, increased))));
        }
    }

    /// <summary>
    /// Body of maybeShowDialogThatAsksHowToTagThisFolder. A choice kept from an earlier folder is
    /// reused without asking. Otherwise the user is asked whether a rule on the folder tags the
    /// files added to it later (No: CrnNo), then whether the tags also go to what the folder holds
    /// now (Yes: the whole folder, in a background task; No: only the folder), and, when folders
    /// remain, whether they get the same choice. Cancel gives None.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AskHowToTagFolderBody : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<global::MiscAfterDb2.folderCatResult>>>
    {
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Some when a choice was kept from earlier; in that case no dialog is shown.
        /// </summary>
        public FSharpOption<global::MiscAfterDb2.dct.t> whatToDoForThisFolder;
        /// <summary>
        /// The count shown in the last question. At 0 or below, that question is skipped and
        /// nothing is kept.
        /// </summary>
        public int howManyFoldersRemain;
        public global::Tabbles_decl.fileInDbFormat folder;
        public FSharpList<global::Tabbles_decl.phTag> akStrL;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AskHowToTagFolderBody(global::Tabbles_decl.userData uid, FSharpOption<global::MiscAfterDb2.dct.t> whatToDoForThisFolder, int howManyFoldersRemain, global::Tabbles_decl.fileInDbFormat folder, FSharpList<global::Tabbles_decl.phTag> akStrL) { this.uid = uid; this.whatToDoForThisFolder = whatToDoForThisFolder; this.howManyFoldersRemain = howManyFoldersRemain; this.folder = folder; this.akStrL = akStrL; }

        public override FSharpAsync<FSharpOption<global::MiscAfterDb2.folderCatResult>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            if (whatToDoForThisFolder != null)
            {
                // The kept choice is used as this folder's choice and is returned again as the
                // third field. The result keeps carrying it, just as when the user answers Yes to
                // doing the same for the rest.
                return DefaultAsyncBuilder.Return(FSharpOption<global::MiscAfterDb2.folderCatResult>.Some(new global::MiscAfterDb2.folderCatResult(folder, whatToDoForThisFolder.Value, whatToDoForThisFolder)));
            }
            // The dialogs are shown in the continuation, after the async from Tabbles_decl.disp()
            // has completed.
            return DefaultAsyncBuilder.Bind(global::Tabbles_decl.disp(), FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<global::MiscAfterDb2.folderCatResult>>>.FromConverter(_ =>
            {
                string caption = global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.applyRuleNow);
                // If the user cancels here, apply is also Cancel. The second dialog is skipped and
                // None is returned.
                global::System.Windows.MessageBoxResult rule = global::TaggerLibCSharp.MessageBox.Show("Files added to " + folder.fiPath + " later get the same tags through a rule. Create the rule?", caption, null, global::System.Windows.MessageBoxButton.YesNoCancel, false);
                global::System.Windows.MessageBoxResult apply = rule == global::System.Windows.MessageBoxResult.Cancel ? rule : global::TaggerLibCSharp.MessageBox.Show(global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.doYouWantToApplyRuleNow), caption, null, global::System.Windows.MessageBoxButton.YesNoCancel, false);
                if (apply == global::System.Windows.MessageBoxResult.Cancel)
                {
                    // None means the user cancelled, so no choice is built.
                    return DefaultAsyncBuilder.Return<FSharpOption<global::MiscAfterDb2.folderCatResult>>(null);
                }
                // Two traces: answering No then Yes gives (NewArnYesRecursive with both options
                // null, CrnNo); answering Yes then No gives (ArnYesSimple, NewCrnYes(false)).
                global::MiscAfterDb2.dct.t choice = new global::MiscAfterDb2.dct.t(
                    apply == global::System.Windows.MessageBoxResult.Yes ? global::MiscAfterDb2.dct.applyRuleNow.NewArnYesRecursive(new global::MiscAfterDb2.dct.tagFolderRecOptions(null, null)) : global::MiscAfterDb2.dct.applyRuleNow.ArnYesSimple,
                    rule == global::System.Windows.MessageBoxResult.Yes ? global::MiscAfterDb2.dct.createRuleNow.NewCrnYes(false) : global::MiscAfterDb2.dct.createRuleNow.CrnNo);
                // The && short-circuits, so with 0 folders left no third dialog appears. With 3
                // left, the question reads "Do the same for the other 3 folders?".
                bool sameForTheRest = howManyFoldersRemain > 0 && global::TaggerLibCSharp.MessageBox.Show("Do the same for the other " + howManyFoldersRemain + " folders?", caption, null, global::System.Windows.MessageBoxButton.YesNo, false) == global::System.Windows.MessageBoxResult.Yes;
                // The choice is kept as the third field only when the user answers Yes to the last
                // question; otherwise that field is None.
                return DefaultAsyncBuilder.Return(FSharpOption<global::MiscAfterDb2.folderCatResult>.Some(new global::MiscAfterDb2.folderCatResult(folder, choice, sameForTheRest ? FSharpOption<global::MiscAfterDb2.dct.t>.Some(choice) : null)));
            }));
        }
    }
}

/*
 * Decides asynchronously whether a logicalRule's text patterns match a file, built as a chain of
 * F# async closure objects whose fields capture the values each step needs. PatternSearchAsync
 * starts the chain. An empty pattern list matches at once. Otherwise NameSearchAsync runs, then
 * PathSearchAsync, then CombinedSearchAsync, each later step created inside the binder of the
 * earlier one through AsyncPrimitives.Bind wrappers. Those binders carry the earlier booleans
 * forward as constructor fields. Name and path are both checked before anything is combined, and
 * the content check is called only when neither matched. Small continuation classes end a step
 * with a fixed or captured bool, and the stateless ones are shared through static fields.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

using static Tabbles_decl;
using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using FSharpUtils = Microsoft.FSharp.Core.ExtraTopLevelOperators;



#pragma warning disable 1718

public static partial class dbFunctionsWithTransactions
{
    #region Transaction-aware database functions

    /// <summary>
    /// Async body that runs a unit-valued computation and then hands control to binder, so binder's
    /// bool becomes the result of the whole; SearchRuleAsync wraps one of these with MakeAsync.
    /// </summary>
    [SerializableAttribute]
    internal sealed class AsyncBindUnitToBool : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<bool>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindUnitToBool(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;

        }
        /// <summary>
        /// Bind starts computation on ctxt and, once it completes, invokes binder with unit; the
        /// continuation in ctxt then receives the bool produced by binder's async.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

    }
    /// <summary>
    /// Step that first awaits Tabbles_decl.bg() and only afterwards runs TextSearchAfterBackground
    /// with the same rule and text, so the ordering is enforced by binding rather than by
    /// sequential calls.
    /// </summary>
    [SerializableAttribute]
    internal sealed class SearchRuleAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public logicalRule ru;
        public string txtLower;
        [DebuggerNonUserCode]
        internal SearchRuleAsync(logicalRule ru, string txtLower)
        {
            this.ru = ru;
            this.txtLower = txtLower;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // The binder object is built here, but its Invoke runs only after bg() has completed.
            FSharpFunc<Unit, FSharpAsync<bool>> binder = new TextSearchAfterBackground(this.ru, this.txtLower);
            return AsyncPrimitives.MakeAsync(new AsyncBindUnitToBool(computation, binder));
        }

    }
    /// <summary>
    /// Completes the async immediately with false; it holds no state, so the single shared Instance
    /// is reused by every NameSearchAsync that skips name matching.
    /// </summary>
    [SerializableAttribute]
    internal sealed class FalseContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal FalseContinuation()
        {

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly FalseContinuation Instance = new FalseContinuation();
    }
    /// <summary>
    /// Name step of the chain: the bool it produces arrives in PathThenContentFunc.Invoke as
    /// trovatoInName.
    /// </summary>
    [SerializableAttribute]
    internal sealed class NameSearchAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public logicalRule ru;
        public string fnLower;
        [DebuggerNonUserCode]
        internal NameSearchAsync(logicalRule ru, string fnLower)
        {
            this.ru = ru;
            this.fnLower = fnLower;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // When the rule does not ask for name search, the step yields false rather than ending
            // the chain, so the later steps still receive a bool for the name.
            if (this.ru.ruPatterns.rpnSearchInName)
            {
                // Matches the rule's patterns against fnLower through
                // anyString_occursin_aString_in_listFun and passes that bool on unchanged.
                return anyString_occursin_aString_in_listFun(this.ru, this.fnLower);
            }
            return AsyncPrimitives.MakeAsync(FalseContinuation.Instance);
        }

    }
    /// <summary>
    /// Completes with false; used by PathSearchAsync when the rule does not search in the path,
    /// through the shared NoPathMatchAsync instance.
    /// </summary>
    [SerializableAttribute]
    internal sealed class PathNoMatchContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal PathNoMatchContinuation()
        {

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly PathNoMatchContinuation NoPathMatchAsync = new PathNoMatchContinuation();
    }
    /// <summary>
    /// Path step: it runs after the name result is known, and its bool arrives in
    /// CombinedSearchFunc.Invoke as trovatoInPath.
    /// </summary>
    [SerializableAttribute]
    internal sealed class PathSearchAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public logicalRule ru;
        public string fPathInDbFormatLower;
        [DebuggerNonUserCode]
        internal PathSearchAsync(logicalRule ru, string fPathInDbFormatLower)
        {
            this.ru = ru;
            this.fPathInDbFormatLower = fPathInDbFormatLower;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Same gating as the name step: with rpnSearchInPath off the result is false, not an
            // early exit.
            if (this.ru.ruPatterns.rpnSearchInPath)
            {
                return anyString_occursin_aString_in_listFun(this.ru, this.fPathInDbFormatLower);
            }
            return AsyncPrimitives.MakeAsync(PathNoMatchContinuation.NoPathMatchAsync);
        }

    }
    /// <summary>
    /// Returns its argument unchanged; ContentSearchAsync uses it as the per-element formatter when
    /// it renders rpnPatterns into its failure message.
    /// </summary>
    [SerializableAttribute]
    internal sealed class IdentityStringFunc : FSharpFunc<string, string>
    {
        [DebuggerNonUserCode]
        internal IdentityStringFunc()
        {

        }
        public override string Invoke(string a) => a;

        internal static readonly IdentityStringFunc Instance = new IdentityStringFunc();
    }
    /// <summary>
    /// Completes with a bool fixed at construction; ContentSearchAsync uses it to return whatever
    /// fail2 produced.
    /// </summary>
    [SerializableAttribute]
    internal sealed class ReturnBoolContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool value;
        [DebuggerNonUserCode]
        internal ReturnBoolContinuation(bool value)
        {
            this.value = value;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, this.value);
        }

    }
    /// <summary>
    /// Completes with trov; BoolToAsyncFunc creates a new instance for each result it wraps.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BoolResultContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool trov;
        [DebuggerNonUserCode]
        internal BoolResultContinuation(bool trov)
        {
            this.trov = trov;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, this.trov);
        }

    }
    /// <summary>
    /// Binder that lifts an already computed bool back into an async, so binding a search to it
    /// leaves the value unchanged: a content search that yields true completes with true.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BoolToAsyncFunc : FSharpFunc<bool, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal BoolToAsyncFunc()
        {

        }
        public override FSharpAsync<bool> Invoke(bool trov)
        {
            return AsyncPrimitives.MakeAsync(new BoolResultContinuation(trov));
        }

        internal static readonly BoolToAsyncFunc WrapBoolAsync = new BoolToAsyncFunc();
    }
    /// <summary>
    /// Runs computation and feeds its bool to binder; paired with BoolToAsyncFunc, the overall
    /// result equals that of computation.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        [DebuggerNonUserCode]
        internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

    }
    /// <summary>
    /// Completes with false; shared by ContentSearchAsync when content search is not requested by
    /// the rule.
    /// </summary>
    [SerializableAttribute]
    internal sealed class NoContentMatchContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal NoContentMatchContinuation()
        {

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly NoContentMatchContinuation NoContentMatchAsync = new NoContentMatchContinuation();
    }
    /// <summary>
    /// Content step: checks the rule's patterns against text passed in already prepared, through
    /// fileContentPrecalcLower; it does not read the file itself.
    /// </summary>
    [SerializableAttribute]
    internal sealed class ContentSearchAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule ru;
        public string fPathInDbFormatLower;
        [DebuggerNonUserCode]
        internal ContentSearchAsync(FSharpOption<string> fileContentPrecalcLower, logicalRule ru, string fPathInDbFormatLower)
        {
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.ru = ru;
            this.fPathInDbFormatLower = fPathInDbFormatLower;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // With rpnSearchInContent off, the result is false whatever fileContentPrecalcLower
            // holds, so a missing content value only matters when content search is requested.
            if (this.ru.ruPatterns.rpnSearchInContent)
            {
                FSharpAsync<bool> computation;
                // F# represents None as null, so this branch is the case where no content was
                // supplied; fail2 gets a message naming the patterns and the file path, and
                // whatever bool it returns becomes this step's result.
                if (this.fileContentPrecalcLower == null)
                {
                    bool tmp = Tabbles_decl.fail2<bool>(new StringBuilder().Append((object)"should have precomputed file content: ").Append(ListUtils.string_of_list<string>(this.ru.ruPatterns.rpnPatterns, IdentityStringFunc.Instance)).Append((object)", file = ").Append(this.fPathInDbFormatLower).ToString());
                    return AsyncPrimitives.MakeAsync(new ReturnBoolContinuation(tmp));
                }
                FSharpOption<string> opt = this.fileContentPrecalcLower;
                // Value is read only after the None case has returned above.
                string content = (string)opt.Value;
                // The same pattern test used for name and path, applied to the supplied content
                // string.
                computation = anyString_occursin_aString_in_listFun(this.ru, content);
                FSharpFunc<bool, FSharpAsync<bool>> binder =  BoolToAsyncFunc.WrapBoolAsync;
                return AsyncPrimitives.MakeAsync(new BindBoolAsync(computation, binder));
            }
            return AsyncPrimitives.MakeAsync(NoContentMatchContinuation.NoContentMatchAsync);
        }

    }
    /// <summary>
    /// Completes with true; its shared Instance is what CombinedSearchAsync returns on a name or
    /// path hit.
    /// </summary>
    [SerializableAttribute]
    internal sealed class MatchFoundContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal MatchFoundContinuation()
        {

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }

        internal static readonly MatchFoundContinuation Instance = new MatchFoundContinuation();
    }
    /// <summary>
    /// Final decision step: it holds both earlier results together with what is needed to fall back
    /// to the content check.
    /// </summary>
    [SerializableAttribute]
    internal sealed class CombinedSearchAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule ru;
        public string fPathInDbFormatLower;
        public bool trovatoInName;
        public bool trovatoInPath;
        [DebuggerNonUserCode]
        internal CombinedSearchAsync(FSharpOption<string> fileContentPrecalcLower, logicalRule ru, string fPathInDbFormatLower, bool trovatoInName, bool trovatoInPath)
        {
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.ru = ru;
            this.fPathInDbFormatLower = fPathInDbFormatLower;
            this.trovatoInName = trovatoInName;
            this.trovatoInPath = trovatoInPath;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // A name or path hit is enough, and the content is not examined. For example,
            // trovatoInName false and trovatoInPath true gives true without calling the content
            // function.
            if (this.trovatoInName || this.trovatoInPath)
            {
                return AsyncPrimitives.MakeAsync(MatchFoundContinuation.Instance);
              }
            // Only when both flags are false does the content check run, and its bool becomes the
            // answer; the last argument is passed as null.
            return anyFileContentMatches_aPatternNow(
                this.fileContentPrecalcLower,
                this.ru,
                this.fPathInDbFormatLower,
                null);
        }

    }
    /// <summary>
    /// Completes with the captured bool; BoolToLazyAsync creates one per result.
    /// </summary>
    [SerializableAttribute]
    internal sealed class FoundInLazyTreeResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool trovatoInUnoDeiTreLazy;
        [DebuggerNonUserCode]
        internal FoundInLazyTreeResult(bool trovatoInUnoDeiTreLazy)
        {
            this.trovatoInUnoDeiTreLazy = trovatoInUnoDeiTreLazy;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, this.trovatoInUnoDeiTreLazy);
        }

    }
    /// <summary>
    /// Binder that returns its bool unchanged as an async; a single instance is shared through the
    /// static WrapResultAsync.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BoolToLazyAsync : FSharpFunc<bool, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal BoolToLazyAsync()
        {

        }
        public override FSharpAsync<bool> Invoke(bool trovatoInUnoDeiTreLazy)
        {
            return AsyncPrimitives.MakeAsync(new FoundInLazyTreeResult(trovatoInUnoDeiTreLazy));
        }

        internal static readonly BoolToLazyAsync WrapResultAsync = new BoolToLazyAsync();
    }
    /// <summary>
    /// Runs the delayed CombinedSearchAsync and passes its bool through BoolToLazyAsync, so the
    /// chain's final value is exactly CombinedSearchAsync's result.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BindBoolLazyAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        [DebuggerNonUserCode]
        internal BindBoolLazyAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

    }
    /// <summary>
    /// Binder that receives the path result; trovatoInName was captured when PathThenContentFunc
    /// built it.
    /// </summary>
    [SerializableAttribute]
    internal sealed class CombinedSearchFunc : FSharpFunc<bool, FSharpAsync<bool>>
    {
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule ru;
        public string fPathInDbFormatLower;
        public bool trovatoInName;
        [DebuggerNonUserCode]
        internal CombinedSearchFunc(
            FSharpOption<string> fileContentPrecalcLower,
            logicalRule ru,
            string fPathInDbFormatLower,
            bool trovatoInName)
        {
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.ru = ru;
            this.fPathInDbFormatLower = fPathInDbFormatLower;
            this.trovatoInName = trovatoInName;

        }
        public override FSharpAsync<bool> Invoke(bool trovatoInPath)
        {
            // Delay means CombinedSearchAsync is constructed now, but its Invoke runs only when
            // the bound computation starts, by which point both name and path are known.
            FSharpAsync<bool> computation = FSharpUtils.DefaultAsyncBuilder.Delay(new CombinedSearchAsync(this.fileContentPrecalcLower, this.ru, this.fPathInDbFormatLower, this.trovatoInName, trovatoInPath));
            FSharpFunc<bool, FSharpAsync<bool>> binder =        BoolToLazyAsync.WrapResultAsync;
            return AsyncPrimitives.MakeAsync(new BindBoolLazyAsync(computation, binder));
        }

    }
    /// <summary>
    /// Runs the delayed path search and hands its bool to the CombinedSearchFunc binder.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BindBoolSearchAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        [DebuggerNonUserCode]
        internal BindBoolSearchAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

    }
    /// <summary>
    /// Binder that receives the name result: it starts the path search and forwards trovatoInName
    /// to CombinedSearchFunc.
    /// </summary>
    [SerializableAttribute]
    internal sealed class PathThenContentFunc : FSharpFunc<bool, FSharpAsync<bool>>
    {
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule ru;
        public string fPathInDbFormatLower;
        [DebuggerNonUserCode]
        internal PathThenContentFunc(FSharpOption<string> fileContentPrecalcLower, logicalRule ru, string fPathInDbFormatLower)
        {
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.ru = ru;
            this.fPathInDbFormatLower = fPathInDbFormatLower;

        }
        public override FSharpAsync<bool> Invoke(bool trovatoInName)
        {
            // The path is searched even when trovatoInName is already true; only the content step
            // is skipped after an earlier hit.
            FSharpAsync<bool> computation = FSharpUtils.DefaultAsyncBuilder.Delay(new PathSearchAsync(this.ru, this.fPathInDbFormatLower));
            FSharpFunc<bool, FSharpAsync<bool>> binder = new CombinedSearchFunc(this.fileContentPrecalcLower, this.ru, this.fPathInDbFormatLower, trovatoInName);
            return AsyncPrimitives.MakeAsync(new BindBoolSearchAsync(computation, binder));
        }

    }
    /// <summary>
    /// Runs the delayed name search and hands its bool to PathThenContentFunc.
    /// </summary>
    [SerializableAttribute]
    internal sealed class BindBoolPathAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        [DebuggerNonUserCode]
        internal BindBoolPathAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }

    }
    /// <summary>
    /// Entry of the chain for one rule and one file; it captures every value that later steps will
    /// need.
    /// </summary>
    [SerializableAttribute]
    internal sealed class PatternSearchAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpOption<string> fileContentPrecalcLower;
        public logicalRule ru;
        public string fnLower;
        public string fPathInDbFormatLower;
        [DebuggerNonUserCode]
        internal PatternSearchAsync(
            FSharpOption<string> fileContentPrecalcLower,
            logicalRule ru,
            string fnLower,
            string fPathInDbFormatLower)
        {
            this.fileContentPrecalcLower = fileContentPrecalcLower;
            this.ru = ru;
            this.fnLower = fnLower;
            this.fPathInDbFormatLower = fPathInDbFormatLower;

        }
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // TailOrNull is null only for the empty F# list, so a rule with no patterns matches
            // every file and none of its search flags are consulted.
            if (this.ru.ruPatterns.rpnPatterns.TailOrNull == null)
            {
                return AsyncPrimitives.MakeAsync(TrueContinuation.MatchedAsync);
            }
            // Name first, then path, then the combined decision; Delay keeps NameSearchAsync from
            // running until the returned async is started.
            FSharpAsync<bool> computation = FSharpUtils.DefaultAsyncBuilder.Delay(new NameSearchAsync(this.ru, this.fnLower));
            FSharpFunc<bool, FSharpAsync<bool>> binder = new PathThenContentFunc(this.fileContentPrecalcLower, this.ru, this.fPathInDbFormatLower);
            return AsyncPrimitives.MakeAsync(new BindBoolPathAsync(computation, binder));
        }

    }
    /// <summary>
    /// Completes with true; its shared MatchedAsync instance is returned by PatternSearchAsync when
    /// the pattern list is empty.
    /// </summary>
    [SerializableAttribute]
    internal sealed class TrueContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal TrueContinuation()
        {

        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }

        internal static readonly TrueContinuation MatchedAsync = new TrueContinuation();
    }
    [SerializableAttribute]
    internal sealed partial class BoolValueHolder : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        /// <summary>
        /// The bool carried by this continuation object; it is hidden from the debugger's variable
        /// view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool value;
    }
    #endregion

}


#pragma warning restore 1718

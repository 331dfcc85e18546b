/*
 * Evaluates ct rows read from the database one at a time, records which ones pass the search
 * filters, and gathers tag assignments for cts that passed. Each class is a closure object in an
 * F# async workflow. For each row, ProcessCtRow runs
 * terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp first, then StartCtFilterEvaluation runs
 * Tabbles_decl.bg, then EvaluateCtFilters builds the ct and a delayed pattern check, and
 * StoreCtIfPassesFilter acts on that check's boolean. The Bind-style classes each chain one async
 * into a binder through AsyncPrimitives.Bind. The dictionaries and sets are passed down by
 * reference, so every row's results accumulate in the same caller-owned collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class sqlServerInterop
{
    internal sealed partial class SaveCtThenContinue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs computation1 in this activation context and passes its unit result to part2, so
        /// part2's async starts only after computation1 completes.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that receives the filter check's boolean. EvaluateCtFilters creates one per
    /// row, capturing that row's idCt and ct along with the shared collections.
    /// </summary>
    [Serializable]
    internal sealed class StoreCtIfPassesFilter : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared with the caller and keyed by idCt; it receives only cts whose check returned
        /// true.
        /// </summary>
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        /// <summary>
        /// Shared with the caller; it receives every evaluated ct, whether or not that ct passed.
        /// </summary>
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
        public int idCt;
        public Tabbles_decl.ctInDbFormat Ct;

        internal StoreCtIfPassesFilter(Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, int idCt, Tabbles_decl.ctInDbFormat ct)
        {
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.idCt = idCt;
            this.Ct = ct;
        }

        /// <summary>
        /// Records a passing ct at once and returns a further async that adds the ct to the all-cts
        /// set. That insert happens only when the surrounding Bind runs the returned async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool passaFitroPatternServerSideEClientSide)
        {
            // When the check is false, the passing dictionary is left untouched, but the ct still
            // reaches the all-cts set below.
            if (passaFitroPatternServerSideEClientSide)
            {
                // The indexer is used rather than Add, so a repeated idCt overwrites the earlier
                // ct instead of throwing; the last row with that id wins.
                ctOfIdCtChePassaFiltri[idCt] = Ct;
            }
            // Zero completes immediately with unit and serves as the first step of the returned
            // chain.
            FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay defers AddCtToAllSet until the workflow reaches it, so building this chain
            // inserts nothing; HashSet ignores a value equal to one already present.
            FSharpAsync<Unit> addToAll = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AddCtToAllSet(allCtsInDbEvenIfTheyDontPassFilters, Ct));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ContinueWithComputation(addToAll);
            // SaveCtThenContinue runs first and then binds its result into next.
            return AsyncPrimitives.MakeAsync<Unit>(new SaveCtThenContinue(first, next));
        }
    }

    /// <summary>
    /// Chains the bool-returning filter check into its binder; EvaluateCtFilters supplies
    /// StoreCtIfPassesFilter as that binder.
    /// </summary>
    [Serializable]
    internal sealed class BindFilterResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal BindFilterResult(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Starts computation in ctxt, passes its bool to binder, and binder's async provides
            // the final unit result.
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Per-row step that turns SourceRow into a ct and assembles the check-then-store workflow for
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class EvaluateCtFilters : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// This class reads none of the filter inputs from here through the Neg_lower dictionary;
        /// it passes them unchanged to PatternMatchCheck.
        /// </summary>
        public bool searchInFileContent;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        /// <summary>
        /// Passed only to StoreCtIfPassesFilter, not to the check.
        /// </summary>
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
        /// <summary>
        /// The row must hold an idCt column with a boxed int, plus whatever columns ctOfDataRow
        /// reads.
        /// </summary>
        public DataRow SourceRow;

        internal EvaluateCtFilters(bool searchInFileContent, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower, HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, DataRow sourceRow)
        {
            this.searchInFileContent = searchInFileContent;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.SourceRow = sourceRow;
        }

        /// <summary>
        /// Runs when BindCtFilterStep invokes this binder, so the row is read only after the
        /// preceding bg step completes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // This unboxing cast throws InvalidCastException if the column is DBNull or holds
            // anything other than an int.
            int idCt = (int)SourceRow["idCt"];
            // The current machine name is wrapped in Some and passed to ctOfDataRow together with
            // the row.
            FSharpOption<string> machineName = FSharpOption<string>.Some(Environment.MachineName);
            Tabbles_decl.ctInDbFormat ct = ctOfDataRow(machineName, SourceRow);
            // Delay defers PatternMatchCheck until Bind starts it. The same idCt and ct go to both
            // the check and the store step, so the stored ct is always the one that was checked.
            FSharpAsync<bool> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new PatternMatchCheck(searchInFileContent, patterns, patternsNeg, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, dicFilesCheMatchanoIlPattern_lower, dicFilesCheMatchanoIlPatternNeg_lower, idCt, ct));
            FSharpFunc<bool, FSharpAsync<Unit>> store = new StoreCtIfPassesFilter(ctOfIdCtChePassaFiltri, allCtsInDbEvenIfTheyDontPassFilters, idCt, ct);
            // The check runs first, and its boolean is handed to store.
            return AsyncPrimitives.MakeAsync<Unit>(new BindFilterResult(check, store));
        }
    }

    /// <summary>
    /// Chains a unit async into a unit binder. StartCtFilterEvaluation uses it so that
    /// Tabbles_decl.bg runs before EvaluateCtFilters.
    /// </summary>
    [Serializable]
    internal sealed class BindCtFilterStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindCtFilterStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-row step that puts the Tabbles_decl.bg workflow in front of the filter evaluation.
    /// </summary>
    [Serializable]
    internal sealed class StartCtFilterEvaluation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same fields as EvaluateCtFilters and copies them through unchanged, so the
        /// next closure can be built.
        /// </summary>
        public bool searchInFileContent;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
        public DataRow SourceRow;

        internal StartCtFilterEvaluation(bool searchInFileContent, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower, HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, DataRow sourceRow)
        {
            this.searchInFileContent = searchInFileContent;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.SourceRow = sourceRow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Obtained anew on every Invoke, so each row gets its own instance of this async.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> evaluate = new EvaluateCtFilters(searchInFileContent, patterns, patternsNeg, ctOfIdCtChePassaFiltri, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, dicFilesCheMatchanoIlPattern_lower, dicFilesCheMatchanoIlPatternNeg_lower, allCtsInDbEvenIfTheyDontPassFilters, SourceRow);
            // EvaluateCtFilters.Invoke runs only after background completes.
            return AsyncPrimitives.MakeAsync<Unit>(new BindCtFilterStep(background, evaluate));
        }
    }

    /// <summary>
    /// Chains the row's terminaSe check into StartCtFilterEvaluation.
    /// </summary>
    [Serializable]
    internal sealed class ContinueAfterFilterStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ContinueAfterFilterStart(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-row entry point. Given a DataRow, it returns the workflow terminaSe check, then bg, then
    /// evaluate, then store.
    /// </summary>
    [Serializable]
    internal sealed class ProcessCtRow : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Applied to unit before each row. If its async raises, the Bind chain stops and that row
        /// is never evaluated.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public bool searchInFileContent;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;

        internal ProcessCtRow(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, bool searchInFileContent, FSharpList<string> patterns, FSharpList<string> patternsNeg, Dictionary<int, Tabbles_decl.ctInDbFormat> ctOfIdCtChePassaFiltri, Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide, Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg, Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower, HashSet<Tabbles_decl.ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.searchInFileContent = searchInFileContent;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.ctOfIdCtChePassaFiltri = ctOfIdCtChePassaFiltri;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
        }

        /// <summary>
        /// Each call builds a fresh chain for r. The collections are shared across calls, so
        /// results from all rows land in the same dictionary and set.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(DataRow r)
        {
            // null is the runtime form of F#'s unit value, so this applies the function to ().
            FSharpAsync<Unit> checkStillAllowed = ApplyDefaultAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> start = new StartCtFilterEvaluation(searchInFileContent, patterns, patternsNeg, ctOfIdCtChePassaFiltri, dicCtPassesPatternServerSide, dicCtPassesPatternServerSideNeg, dicCtPassesOtherFilterServerSide, dicFilesCheMatchanoIlPattern_lower, dicFilesCheMatchanoIlPatternNeg_lower, allCtsInDbEvenIfTheyDontPassFilters, r);
            // start is invoked only after checkStillAllowed completes.
            return AsyncPrimitives.MakeAsync<Unit>(new ContinueAfterFilterStart(checkStillAllowed, start));
        }
    }

    /// <summary>
    /// Per-row step for tag rows. It keeps an assignment only when the row's idCt is among the cts
    /// that passed filtering.
    /// </summary>
    [Serializable]
    internal sealed class CollectTagAssignment : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// F# immutable set of the idCts that passed, queried with SetModule.Contains.
        /// </summary>
        public FSharpSet<int> idCtNelDbChePassanoIFiltri;
        /// <summary>
        /// Shared output list. Each matching row appends one entry, so duplicate rows produce
        /// duplicate entries.
        /// </summary>
        public List<tagAndWhoAssignedIt> tagAndWhos;
        public DataRow SourceRow;

        internal CollectTagAssignment(FSharpSet<int> idCtNelDbChePassanoIFiltri, List<tagAndWhoAssignedIt> tagAndWhos, DataRow sourceRow)
        {
            this.idCtNelDbChePassanoIFiltri = idCtNelDbChePassanoIFiltri;
            this.tagAndWhos = tagAndWhos;
            this.SourceRow = sourceRow;
        }

        /// <summary>
        /// All work happens synchronously inside Invoke: the row is read and the list mutated here.
        /// The returned async does nothing more.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Both ids are unboxed before the membership test, so a DBNull in either column throws
            // even for a row that would be skipped.
            int idTag = (int)SourceRow["idTag"];
            int idCt = (int)SourceRow["idCt"];
            // Example: with the set {3, 7}, a row with idCt 7 is appended and a row with idCt 5 is
            // ignored.
            if (SetModule.Contains<int>(idCt, idCtNelDbChePassanoIFiltri))
            {
                // A DBNull column becomes None, which is null at runtime; otherwise the value is
                // cast to string and wrapped in Some.
                FSharpOption<string> whoTagged = SourceRow.IsNull("userNameEmailWhoTagged")
                    ? null
                    : FSharpOption<string>.Some((string)SourceRow["userNameEmailWhoTagged"]);
                // Follows the same None/Some pattern as above; the cast throws if the column holds
                // something other than a DateTime.
                FSharpOption<DateTime> whenTagged = SourceRow.IsNull("whenTagged")
                    ? null
                    : FSharpOption<DateTime>.Some((DateTime)SourceRow["whenTagged"]);
                // The constructor takes idTag, who, when and idCt, in that order.
                tagAndWhos.Add(new tagAndWhoAssignedIt(idTag, whoTagged, whenTagged, idCt));
            }
            // Returns an already completed unit async, since the list has already been updated
            // above.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains a unit async into a unit binder through Bind, with the same shape as
    /// BindCtFilterStep.
    /// </summary>
    [Serializable]
    internal sealed class BindTagCollection : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindTagCollection(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class TagCollectionState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The passing-idCt set and the shared output list, with r as the current row, matching the
        /// state that CollectTagAssignment holds.
        /// </summary>
        public FSharpSet<int> idCtNelDbChePassanoIFiltri;
        public List<tagAndWhoAssignedIt> tagAndWhos;
        public DataRow r;
    }
}

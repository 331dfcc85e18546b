/*
 * Builds the F# async step objects for two jobs: loading tabbles from database rows, and checking
 * cts against positive and negative patterns. Each class stores its inputs as fields.
 * AsyncPrimitives.MakeAsync and Bind chain the steps so that a first async (a row check, or
 * Tabbles_decl.bg()) completes before the stored binder runs. State is shared through dictionaries
 * and a hash set that the caller owns and these steps fill in place. A ct passes a pattern if a
 * server-side result says so, or if it is a file whose lowercased path is in that pattern's set.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Tabbles_decl;

public static partial class sqlServerInterop
{
    #region ///GET TABBLES

    internal sealed partial class RegisterTabbleFromRow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stores references to the caller's dictionaries, not copies, so every row processed with
        /// the same pair writes into one shared lookup.
        /// </summary>
        internal RegisterTabbleFromRow(
            Dictionary<int, phTabble> tabbleOfIdTag,
            Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble,
            DataRow r)
        {
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
            this.Row = r;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg17)
        {
            // A None result means the row yields no tabble data, so the row is skipped and neither
            // dictionary changes.
            FSharpOption<logicalTabbleWithInitData> ot = tabbleInitDataOfDataRow(Row);
            if (ot != null)
            {
                logicalTabbleWithInitData informazioneCompleta = ot.Value;
                // The indexer is used instead of Add, so a later row for the same tabble replaces
                // the earlier entry rather than throwing.
                tabbleWithInitDataOfTabble[informazioneCompleta.ltiLt] = informazioneCompleta;

                phTabble tabble = informazioneCompleta.ltiLt;
                // A row with a null idTag still records its tabble above but cannot be found by
                // id. A repeated idTag replaces the tabble stored before it.
                if (!Row.IsNull("idTag"))
                {
                    int idTag = (int)Row["idTag"];
                    tabbleOfIdTag[idTag] = tabble;
                }
            }

            // All work here is synchronous dictionary updates, so an empty async is enough to
            // satisfy the binder signature.
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder, using
    /// AsyncPrimitives.Bind on the given activation context. It has the same shape as AsyncBindStep
    /// and AsyncBindStepNeg.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-row step that turns each DataRow into an async. The async first runs
    /// terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp and only then registers the row's tabble.
    /// The same two dictionaries are shared by every row this instance handles.
    /// </summary>
    [Serializable]
    internal sealed class ProcessDataRow : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        public Dictionary<int, phTabble> tabbleOfIdTag;
        public Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble;

        internal ProcessDataRow(
            FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp,
            Dictionary<int, phTabble> tabbleOfIdTag,
            Dictionary<phTabble, logicalTabbleWithInitData> tabbleWithInitDataOfTabble)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.tabbleOfIdTag = tabbleOfIdTag;
            this.tabbleWithInitDataOfTabble = tabbleWithInitDataOfTabble;
        }

        public override FSharpAsync<Unit> Invoke(DataRow r)
        {
            // null is the value of F# unit here. A new check async is created for every row rather
            // than shared between rows.
            FSharpAsync<Unit> check = sqlServerInterop.ApplyDefaultAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> registerTabble = new RegisterTabbleFromRow(tabbleOfIdTag, tabbleWithInitDataOfTabble, r);
            // The check is the first computation of the bind. If it fails or is cancelled, the
            // binder never runs and the row leaves both dictionaries untouched.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncStep(check, registerTabble));
        }
    }

    #endregion


    /// <summary>
    /// Lowercases with the invariant culture, so strings compare the same way whatever the current
    /// culture is. A null argument throws NullReferenceException.
    /// </summary>
    internal static class LowerCaseHelper
    {
        internal static string Invoke(string pa)
        {
            return pa.ToLowerInvariant();
        }
    }

    [Serializable]
    internal sealed partial class PatternFileMatcher : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool searchInFileContent;
        /// <summary>
        /// Maps a pattern to a set of lowercased file paths. CtPatternFilter reads it using the
        /// pattern as the key and the file's ToLowerInvariant path as the member.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public string PatternName;

        internal PatternFileMatcher(bool searchInFileContent, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower, string pn)
        {
            this.searchInFileContent = searchInFileContent;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.PatternName = pn;
        }
    }

    /// <summary>
    /// Same bind shape as BindAsyncStep: computation runs first, then binder receives its unit
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Turns a pattern name into an async that first runs Tabbles_decl.bg() and then a
    /// PatternFileMatcher for that name. All names share one searchInFileContent flag and one
    /// dictionary.
    /// </summary>
    [Serializable]
    internal sealed class PatternFileSearch : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public bool searchInFileContent;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;

        internal PatternFileSearch(bool searchInFileContent, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower)
        {
            this.searchInFileContent = searchInFileContent;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
        }

        public override FSharpAsync<Unit> Invoke(string pn)
        {
            // A new bg async and a new matcher are built for each pattern name, so each name gets
            // its own bound pair.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> matcher = new PatternFileMatcher(searchInFileContent, dicFilesCheMatchanoIlPattern_lower, pn);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(background, matcher));
        }
    }

    /// <summary>
    /// Same as LowerCaseHelper: invariant-culture lowercasing, which throws on null.
    /// </summary>
    internal static class LowerInvariantHelper
    {
        internal static string Invoke(string pa)
        {
            return pa.ToLowerInvariant();
        }
    }

    [Serializable]
    internal sealed partial class NegPatternFileMatcher : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool searchInFileContent;
        /// <summary>
        /// Kept apart from the positive map, so a path recorded under a pattern here is not counted
        /// as a positive match.
        /// </summary>
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public string PatternName;

        internal NegPatternFileMatcher(bool searchInFileContent, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower, string pn)
        {
            this.searchInFileContent = searchInFileContent;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.PatternName = pn;
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindStep, used by the negative-pattern search step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepNeg : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStepNeg(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Negative counterpart of PatternFileSearch. For each pattern name it runs Tabbles_decl.bg()
    /// and then a NegPatternFileMatcher that shares the negative map.
    /// </summary>
    [Serializable]
    internal sealed class NegPatternFileSearchStep : FSharpFunc<string, FSharpAsync<Unit>>
    {
        public bool searchInFileContent;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;

        internal NegPatternFileSearchStep(bool searchInFileContent, Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower)
        {
            this.searchInFileContent = searchInFileContent;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
        }

        public override FSharpAsync<Unit> Invoke(string pn)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> matcher = new NegPatternFileMatcher(searchInFileContent, dicFilesCheMatchanoIlPatternNeg_lower, pn);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStepNeg(background, matcher));
        }
    }


    #region GETCTS POSITIVE PATTERNS

    /// <summary>
    /// Predicate over server-side results. It is true only when PatternText equals TargetName
    /// exactly and PassesFlag is set.
    /// </summary>
    internal sealed class NameMatcher
    {
        public string TargetName;

        public NameMatcher(string pa)
        {
            this.TargetName = pa;
        }

        internal bool Invoke(ctPassesPatternServerSide ris)
        {
            // string.Equals(string, string) compares ordinally and is case-sensitive, so "Doc"
            // does not match "doc" here. This differs from the lowercased path comparison.
            if (string.Equals(ris.PatternText, TargetName))
            {
                return ris.PassesFlag;
            }
            return false;
        }
    }

    /// <summary>
    /// Decides whether one ct passes one pattern. Either a server-side result names that exact
    /// pattern and passes, or the ct is a file whose lowercased path is in the pattern's set.
    /// </summary>
    internal sealed class CtPatternFilter
    {
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public ctInDbFormat Content;
        public FSharpList<ctPassesPatternServerSide> risultatiFiltriServer;

        public CtPatternFilter(
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower,
            ctInDbFormat ct,
            FSharpList<ctPassesPatternServerSide> risultatiFiltriServer)
        {
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.Content = ct;
            this.risultatiFiltriServer = risultatiFiltriServer;
        }

        internal bool Invoke(string pattern)
        {
            // Any on the F# list stops at the first matching result. An empty list gives false.
            bool passesBecauseOfPatternServerSide_ = risultatiFiltriServer.Any(new NameMatcher(pattern).Invoke);

            bool passesBecauseOfDingl;
            // Only file cts can match through the path sets. Every other ctInDbFormat case counts
            // as false here.
            if (Content is ctInDbFormat.CtFile file)
            {
                var pathFileLowerInvariant = file.Item.fiPath.ToLowerInvariant();
                // ContainsKey guards the indexer, which would throw KeyNotFoundException for a
                // pattern with no entry. The key is looked up as given, not lowercased. Example: a
                // key "*.txt" mapped to {"c:\\a.txt"} matches a file whose fiPath is "C:\\A.TXT",
                // because that path lowercases to "c:\\a.txt".
                passesBecauseOfDingl = dicFilesCheMatchanoIlPattern_lower.ContainsKey(pattern)
                                       && dicFilesCheMatchanoIlPattern_lower[pattern].Contains(pathFileLowerInvariant);
            }
            else
            {
                passesBecauseOfDingl = false;
            }

            // Both values are already computed, so the dictionary lookup runs even when the
            // server-side result passes. The result is their logical OR.
            if (passesBecauseOfPatternServerSide_) return true;

            return passesBecauseOfDingl;
        }
    }

    #endregion


    #region GET OTHER FILTERS

    /// <summary>
    /// Reads the passes flag of a non-pattern filter result, so it can serve as a predicate over
    /// such results.
    /// </summary>
    internal static class OtherFilterAccessor
    {
        internal static bool Invoke(ctPassesOtherFilterServerSide ris)
        {
            return ris.passes;
        }
    }

    #endregion


    #region GET CTS

    /// <summary>
    /// Reads NegPassesFlag of a negative-pattern result, so it can serve as a predicate over such
    /// results.
    /// </summary>
    internal static class NegPatternAccessor
    {
        internal static bool Invoke(ctPassesPatternServerSideNeg ris)
        {
            return ris.NegPassesFlag;
        }
    }

    /// <summary>
    /// Groups the inputs for one ct's negative-pattern decision: the negative path map, the ct, and
    /// its server-side negative results. It holds data only.
    /// </summary>
    internal sealed class NegPatternFilterData
    {
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public ctInDbFormat Content;
        public FSharpList<ctPassesPatternServerSideNeg> risultatiFiltriServerNeg;

        public NegPatternFilterData(
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower,
            ctInDbFormat ct,
            FSharpList<ctPassesPatternServerSideNeg> risultatiFiltriServerNeg)
        {
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.Content = ct;
            this.risultatiFiltriServerNeg = risultatiFiltriServerNeg;
        }
    }

    /// <summary>
    /// Async body that completes at once with the stored boolean. It lets a pattern decision that
    /// is already computed be returned from a bool async without more work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnPatternPassed : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool passaFiltriPattern;

        internal ReturnPatternPassed(bool passaFiltriPattern)
        {
            this.passaFiltriPattern = passaFiltriPattern;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, passaFiltriPattern);
        }
    }

    /// <summary>
    /// Async body that always succeeds with true. It holds no state, so the single Instance can be
    /// reused everywhere.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysTrueAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal AlwaysTrueAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }

        internal static readonly AlwaysTrueAsync Instance = new AlwaysTrueAsync();
    }

    [Serializable]
    internal sealed partial class PatternMatchCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public bool searchInFileContent;
        public FSharpList<string> patterns;
        public FSharpList<string> patternsNeg;
        public Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide;
        public Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg;
        public Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower;
        public Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower;
        public int CtId;
        public ctInDbFormat Content;

        /// <summary>
        /// Stores everything one ct's check needs: both pattern lists, the three int-keyed
        /// dictionaries of server-side results, both lowercased path maps, and the ct with its id.
        /// </summary>
        internal PatternMatchCheck(
            bool searchInFileContent,
            FSharpList<string> patterns,
            FSharpList<string> patternsNeg,
            Dictionary<int, FSharpList<ctPassesPatternServerSide>> dicCtPassesPatternServerSide,
            Dictionary<int, FSharpList<ctPassesPatternServerSideNeg>> dicCtPassesPatternServerSideNeg,
            Dictionary<int, FSharpList<ctPassesOtherFilterServerSide>> dicCtPassesOtherFilterServerSide,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPattern_lower,
            Dictionary<string, HashSet<string>> dicFilesCheMatchanoIlPatternNeg_lower,
            int idCt, ctInDbFormat ct)
        {
            this.searchInFileContent = searchInFileContent;
            this.patterns = patterns;
            this.patternsNeg = patternsNeg;
            this.dicCtPassesPatternServerSide = dicCtPassesPatternServerSide;
            this.dicCtPassesPatternServerSideNeg = dicCtPassesPatternServerSideNeg;
            this.dicCtPassesOtherFilterServerSide = dicCtPassesOtherFilterServerSide;
            this.dicFilesCheMatchanoIlPattern_lower = dicFilesCheMatchanoIlPattern_lower;
            this.dicFilesCheMatchanoIlPatternNeg_lower = dicFilesCheMatchanoIlPatternNeg_lower;
            this.CtId = idCt;
            this.Content = ct;
        }
    }

    /// <summary>
    /// Binder that records the stored ct in the shared set of all cts, with no filter applied.
    /// </summary>
    [Serializable]
    internal sealed class AddCtToAllSet : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters;
        public ctInDbFormat Content;

        internal AddCtToAllSet(HashSet<ctInDbFormat> allCtsInDbEvenIfTheyDontPassFilters, ctInDbFormat ct)
        {
            this.allCtsInDbEvenIfTheyDontPassFilters = allCtsInDbEvenIfTheyDontPassFilters;
            this.Content = ct;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // HashSet.Add ignores a ct equal to one already in the set, so running this again for
            // the same ct adds no duplicate.
            allCtsInDbEvenIfTheyDontPassFilters.Add(Content);
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns a prebuilt async, so a computation with no
    /// dependency on the previous step can follow it in a bind.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWithComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ContinueWithComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // The same computation2 instance is returned on every call. Each run of the chained
            // async runs it afresh.
            return computation2;
        }
    }

    [Serializable]
    internal sealed partial class SaveCtThenContinue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// computation1 and part2 follow the computation-then-binder pattern of BindAsyncStep, with
        /// part2 running after computation1.
        /// </summary>
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SaveCtThenContinue(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
    }

    #endregion

}

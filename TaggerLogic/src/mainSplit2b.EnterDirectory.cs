/*
 * Enters a directory in a file panel as a chain of async steps, where each closure's Invoke builds
 * the next step. EnterDirectoryBody checks the path and then delays BuildDirectoryTabble, which
 * makes a folder tabble for the path, records it in the visited-location history and, through
 * UpdateFormulaUsage, updates that formula's usage for the user. LoadPathTabbles then puts one
 * active tabble per path onto the panel and clears its selections and preview.
 * ResetFilterThenRefresh resets the filter before FilePanelToggleAsync returns to page zero and
 * rebuilds the window. The Bind and Sequence classes each run one computation and pass its result
 * to the next closure, and the panel's fields are shared mutable state written in this order.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class mainSplit2b
{
    internal sealed partial class FilePanelToggleAsync : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The bool from reset_filter_fp is ignored. curPage is set to 0 before the rebuild
        /// computation is even created, so any read of it during that rebuild sees 0 and not the
        /// page of the previous listing. UnitAsyncStep22.Instance runs once the rebuild completes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool _arg4)
        {
            FilePanel.curPage = 0;
            FSharpAsync<Unit> computation = animateAddressBarAndRebuildFileWindow(FilePanel, null, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncStep22.Instance;
            return AsyncPrimitives.MakeAsync(new BindUnitAsyncStep2(computation, binder));
        }
    }

    /// <summary>
    /// Async body that runs a bool computation, hands its result to binder and continues with the
    /// async binder returns. Here it carries the result of reset_filter_fp into
    /// FilePanelToggleAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind uses ctxt's continuations, so if computation fails or is cancelled, binder is
            // never invoked and the outcome goes straight to ctxt.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step after the preview panel is cleared: it resets the panel's filter and then hands over to
    /// the page reset and window rebuild.
    /// </summary>
    [Serializable]
    internal sealed class ResetFilterThenRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal ResetFilterThenRefresh(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.FilePanel = fp;
            this.uid = uid;
        }

        /// <summary>
        /// Nothing runs here yet. Both steps are only wrapped into an async that does the work when
        /// started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            FSharpAsync<bool> computation = Misc.reset_filter_fp(FilePanel);
            FSharpFunc<bool, FSharpAsync<Unit>> binder = new FilePanelToggleAsync(FilePanel, uid);
            return AsyncPrimitives.MakeAsync(new BindBoolAsync(computation, binder));
        }
    }

    /// <summary>
    /// Joins clearPreviewSidePanel to ResetFilterThenRefresh, so the filter is reset only after the
    /// preview has been cleared.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Replaces the panel's active tabbles with one per entry of pathsFull and clears the state
    /// tied to the old ones before the filter reset and refresh.
    /// </summary>
    [Serializable]
    internal sealed class LoadPathTabbles : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public FSharpOption<System.Windows.Point> mousePosFp;

        public Tabbles_decl.userData uid;

        /// <summary>
        /// Paths produced by getPathsToPath2 for the entered directory. Their count and order fix
        /// the count and order of the new active tabbles.
        /// </summary>
        public FSharpList<string> pathsFull;

        /// <summary>
        /// The same init data object is passed to the factory for every path.
        /// </summary>
        public Tabbles_decl.initTabbleElementData InitData;

        [DebuggerNonUserCode]
        internal LoadPathTabbles(TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Point> mousePosFp, Tabbles_decl.userData uid, FSharpList<string> pathsFull, Tabbles_decl.initTabbleElementData dat)
        {
            this.FilePanel = fp;
            this.mousePosFp = mousePosFp;
            this.uid = uid;
            this.pathsFull = pathsFull;
            this.InitData = dat;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            // MapIndexed hands CreateActiveTabbleFunc each path with its zero-based index. For
            // example, three paths yield three active tabbles built with indices 0, 1 and 2, and
            // an empty list leaves ats empty.
            FSharpList<Tabbles_decl.activeTabbleAndData> ats = ListModule.MapIndexed(new CreateActiveTabbleFunc(mousePosFp, uid, pathsFull, InitData), pathsFull);
            FilePanel.ats = ats;
            // Selections are emptied along with replacing ats, so none from the previous set of
            // tabbles carries over to the new one.
            FilePanel.sas = FSharpList<TaggerLibCSharp.TabbleSelection>.Empty;
            FilePanel.selected_cts = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
            // The preview clear comes first, and the filter reset waits for it through
            // BindUnitAsync3.
            FSharpAsync<Unit> computation = Misc0.clearPreviewSidePanel(FilePanel);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ResetFilterThenRefresh(FilePanel, uid);
            return AsyncPrimitives.MakeAsync(new BindUnitAsync3(computation, binder));
        }
    }

    /// <summary>
    /// Joins the usage update to LoadPathTabbles, so the panel changes only after the database
    /// update has completed.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Step after the history update: it updates the stored usage of the directory's formula for
    /// the user and then loads the path tabbles.
    /// </summary>
    [Serializable]
    internal sealed class UpdateFormulaUsage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public FSharpOption<System.Windows.Point> mousePosFp;

        public Tabbles_decl.userData uid;

        public FSharpList<string> pathsFull;

        public Tabbles_decl.initTabbleElementData InitData;

        /// <summary>
        /// The single-tabble formula built in BuildDirectoryTabble, so the history entry and the
        /// usage update concern the same formula.
        /// </summary>
        public Tabbles_decl.formulaWithData Formula;

        [DebuggerNonUserCode]
        internal UpdateFormulaUsage(TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Point> mousePosFp, Tabbles_decl.userData uid, FSharpList<string> pathsFull, Tabbles_decl.initTabbleElementData dat, Tabbles_decl.formulaWithData fk)
        {
            this.FilePanel = fp;
            this.mousePosFp = mousePosFp;
            this.uid = uid;
            this.pathsFull = pathsFull;
            this.InitData = dat;
            this.Formula = fk;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // formulaOfFormulaWithData passes only the formula part, without its init data,
            // together with the user's id.
            FSharpAsync<Unit> computation = dbFunctionsWithTransactions.update_usage_of_formula<int>(Tabbles_decl.formulaOfFormulaWithData(Formula), uid.udUid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LoadPathTabbles(FilePanel, mousePosFp, uid, pathsFull, InitData);
            return AsyncPrimitives.MakeAsync(new BindUnitThen(computation, binder));
        }
    }

    /// <summary>
    /// Joins updateVisitedLocationsHistory to UpdateFormulaUsage, so usage is updated only after
    /// the history step completes.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SequenceUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Builds a folder tabble for dirFullPath and starts the history, usage, load and refresh chain
    /// for it.
    /// </summary>
    [Serializable]
    internal sealed class BuildDirectoryTabble : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string dirFullPath;


        public TaggerLibCSharp.wnd_file_panel FilePanel;


        public FSharpOption<System.Windows.Point> mousePosFp;


        public Tabbles_decl.userData uid;


        [DebuggerNonUserCode]
        internal BuildDirectoryTabble(string dirFullPath, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Point> mousePosFp, Tabbles_decl.userData uid)
        {
            this.dirFullPath = dirFullPath;
            this.FilePanel = fp;
            this.mousePosFp = mousePosFp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // getPathsToPath2 starts from an empty list, so the result holds only what it derives
            // from dirFullPath.
            FSharpList<string> pathsFull = Misc.getPathsToPath2(dirFullPath, FSharpList<string>.Empty);
            // Init data shared by the directory formula and every new active tabble. It carries
            // the fixed name and option strings, the user's generic colour and the user's name.
            Tabbles_decl.initTabbleElementData dat = new Tabbles_decl.initTabbleElementData("---unused---", FSharpOption<string>.Some("--dir"), false, true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), false, null);
            // A folder shortcut bound to this machine's name and the user's id. dirFullPath fills
            // both path arguments.
            Tabbles_decl.phTabble phTabble = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsFolder(new Tabbles_decl.logicalFolderShortcut(Environment.MachineName, dirFullPath, uid.udUid, dirFullPath)));
            // Wraps the folder tabble and its init data as a single-tabble formula, which is the
            // value passed to both the history and the usage updates.
            Tabbles_decl.formulaWithData formulaToUpdate = Tabbles_decl.formulaWithData.NewFkdTabble(new Tabbles_decl.logicalTabbleWithInitData(phTabble, dat));
            FSharpAsync<Unit> computation = Misc.updateVisitedLocationsHistory(formulaToUpdate);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new UpdateFormulaUsage(FilePanel, mousePosFp, uid, pathsFull, dat, formulaToUpdate);
            return AsyncPrimitives.MakeAsync(new SequenceUnitAsync(computation, binder));
        }
    }

    /// <summary>
    /// Ignores its unit argument and hands back the stored computation as is, so the same delayed
    /// computation is returned each time it is invoked.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async that part2 returns. EnterDirectoryBody uses it to put
    /// the path check ahead of the directory work.
    /// </summary>
    [Serializable]
    internal sealed class SequenceParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Entry body for entering a directory: it checks the path and then runs the directory work as
    /// a delayed step.
    /// </summary>
    [Serializable]
    internal sealed class EnterDirectoryBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string dirFullPath;

        public TaggerLibCSharp.wnd_file_panel FilePanel;

        public FSharpOption<System.Windows.Point> mousePosFp;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal EnterDirectoryBody(string dirFullPath, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Point> mousePosFp, Tabbles_decl.userData uid)
        {
            this.dirFullPath = dirFullPath;
            this.FilePanel = fp;
            this.mousePosFp = mousePosFp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> result2;
            // A null path is reported through fail2 with a message. Either branch then sets an
            // empty async as the first part, and the directory work is still bound after it.
            if (object.Equals(dirFullPath, null))
            {
                Tabbles_decl.fail2<Unit>(" dirFullPath = null  fdi8irk,");
                FSharpAsyncBuilder defaultAsyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                result2 = defaultAsyncBuilder.Zero();
            }
            else
            {
                FSharpAsyncBuilder defaultAsyncBuilder2 = ExtraTopLevelOperators.DefaultAsyncBuilder;
                result2 = defaultAsyncBuilder2.Zero();
            }

            FSharpAsync<Unit> computation1 = result2;
            FSharpAsyncBuilder defaultAsyncBuilder3 = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Delay defers creating BuildDirectoryTabble's async until the sequence reaches it, so
            // getPathsToPath2 and the formula building happen when the async runs, not when Invoke
            // is called.
            FSharpAsync<Unit> computation2 = defaultAsyncBuilder3.Delay(new BuildDirectoryTabble(dirFullPath, FilePanel, mousePosFp, uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ReturnComputation3(computation2);
            return AsyncPrimitives.MakeAsync(new SequenceParts(computation1, part));
        }
    }

    /// <summary>
    /// Predicate that is true when the captured active tabble's current tab equals the given
    /// tabble.
    /// </summary>
    [Serializable]
    internal sealed class MatchesTabble : FSharpFunc<Tabbles_decl.phTabble, bool>
    {
        public Tabbles_decl.activeTabbleAndData ActiveTabble;

        [DebuggerNonUserCode]
        internal MatchesTabble(Tabbles_decl.activeTabbleAndData at)
        {
            this.ActiveTabble = at;
        }

        public override bool Invoke(Tabbles_decl.phTabble ak2)
        {
            // GenericEqualityComparer gives F# structural equality, so equal tabble values match
            // even when they are distinct objects.
            return ActiveTabble.atdAt.CurrentTab.Equals(ak2, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// True when the active tabble's current tab equals any key in TabbleKeys. An empty key list
    /// gives false.
    /// </summary>
    [Serializable]
    internal sealed class AnyTabbleMatches : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public FSharpList<Tabbles_decl.phTabble> TabbleKeys;

        [DebuggerNonUserCode]
        internal AnyTabbleMatches(FSharpList<Tabbles_decl.phTabble> aks)
        {
            this.TabbleKeys = aks;
        }

        public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
        {
            return SeqModule.Exists(new MatchesTabble(at), TabbleKeys);
        }
    }

    /// <summary>
    /// Orders logical tabbles by their ltiLt part alone. The init data is ignored, so two entries
    /// with the same tabble and different data compare as 0.
    /// </summary>
    [Serializable]
    internal sealed class LogicalTabbleComparer : OptimizedClosures.FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.logicalTabbleWithInitData, int>
    {
        [DebuggerNonUserCode]
        internal LogicalTabbleComparer()
        {
        }

        public override int Invoke(Tabbles_decl.logicalTabbleWithInitData lti1, Tabbles_decl.logicalTabbleWithInitData lti2)
        {
            return lti1.ltiLt.CompareTo(lti2.ltiLt);
        }

        /// <summary>
        /// A single shared instance, since the comparer holds no state.
        /// </summary>
        internal static readonly LogicalTabbleComparer Comparer = new LogicalTabbleComparer();
    }

    /// <summary>
    /// Turns an active tabble into a logical tabble that pairs its current tab with its data.
    /// </summary>
    [Serializable]
    internal sealed class ToLogicalTabbleConverter : FSharpFunc<Tabbles_decl.activeTabbleAndData, Tabbles_decl.logicalTabbleWithInitData>
    {
        [DebuggerNonUserCode]
        internal ToLogicalTabbleConverter()
        {
        }

        public override Tabbles_decl.logicalTabbleWithInitData Invoke(Tabbles_decl.activeTabbleAndData ak)
        {
            return new Tabbles_decl.logicalTabbleWithInitData(ak.atdAt.CurrentTab, ak.atdData);
        }

        internal static readonly ToLogicalTabbleConverter Converter = new ToLogicalTabbleConverter();
    }

    /// <summary>
    /// Async body that completes at once with unit, passed as null, through ctxt's success
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitActivation CompletedUnit = new ReturnUnitActivation();
    }

    /// <summary>
    /// Produces an async that finishes immediately with no effect, built on the shared
    /// CompletedUnit body.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnitActivation.CompletedUnit);
        }

        internal static readonly UnitAsyncFactory2 CompletedAsync = new UnitAsyncFactory2();
    }

    /// <summary>
    /// Runs computation and then the async that binder returns for its unit result. Failure or
    /// cancellation of computation skips binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class UpdateFormulaUsage2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User whose uid is available to this closure's steps.
        /// </summary>
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Formula carried by this closure together with its init data.
        /// </summary>
        public Tabbles_decl.formulaWithData Formula;
    }
}

/*
 * Builds deferred F# async workflows as closure objects for three jobs: untagging files under the
 * folders among a set of tags, deleting tabbles, and running a deletion step for each plugin or
 * rule. LoadMatchingFilesAsync splits its tag list into folders and non-folders, classifies the
 * folders asynchronously, and hands the resulting five lists to UntagFilesAndQueue through
 * AsyncBindFileLoad. TabbleDeleter removes the panels that show a given tabble from the global
 * panel list inside Tabbles_decl.critSec, then closes them through PanelCloser. The remaining
 * classes are small bind and continuation pieces that chain one async after another; nothing runs
 * until the returned async is started.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Windows.Automation.Peers;
using System.Windows.Interop;

public static partial class mainRec
{
    internal sealed partial class AsyncBindFileLoad : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBindFileLoad(FSharpAsync<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>> computation, FSharpFunc<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            // The computation and binder fields are declared in another part of this partial
            // class; both must be set before Invoke runs.
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation and passes its five-list result to binder, which produces the Unit
        /// async that finishes the workflow.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Calling Invoke builds the folder-untagging workflow for one set of tags, shown relative to
    /// an owner window.
    /// </summary>
    [Serializable]
    internal sealed class LoadMatchingFilesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Tags in database form; the entries for which SelectDirectory yields Some become folders,
        /// and the rest go to UntagFilesAndQueue.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public Window owner;
  
        [DebuggerNonUserCode]
        internal LoadMatchingFilesAsync(FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.phTag> akStrL, Window owner)
        {
            this.cts = cts;
            this.akStrL = akStrL;
            this.owner = owner;
        }

        /// <summary>
        /// The mapping, filtering and classification call happen eagerly when Invoke is called;
        /// only the bound continuation waits until the returned async runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<Tabbles_decl.fileInDbFormat> folders;
            // Each tag maps to an optional folder record, so the list has one entry per tag
            // whether or not it is a directory.
            FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>> folderOptions = ListModule.Map<Tabbles_decl.ctInDbFormat, FSharpOption<Tabbles_decl.fileInDbFormat>>(mainRec.SelectDirectory.Instance, cts);
            folders = Tabbles_decl.selsom(folderOptions);
            // The tags that IsNotDirectory accepts are kept apart so the continuation can handle
            // them without the folder classification.
            FSharpList<Tabbles_decl.ctInDbFormat> nonDirectoryCts = ListModule.Filter<Tabbles_decl.ctInDbFormat>(mainRec.IsNotDirectory.Instance, cts);
            // Classification starts from five empty lists and a null last argument; its result is
            // a tuple of three file lists, a string list and a tag list.
            FSharpAsync<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>> classification = mainRec.ClassifyUntaggingFoldersAsync(akStrL, owner, folders, FSharpList<Tabbles_decl.fileInDbFormat>.Empty, FSharpList<string>.Empty, FSharpList<Tabbles_decl.fileInDbFormat>.Empty, FSharpList<Tabbles_decl.fileInDbFormat>.Empty, FSharpList<Tabbles_decl.ctInDbFormat>.Empty, null);
            // The continuation keeps akStrL and the non-directory tags, so both halves of the
            // workflow work from the same tag input.
            FSharpFunc<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>> continuation = (FSharpFunc<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>>) new mainRec.UntagFilesAndQueue(akStrL, nonDirectoryCts);
            // MakeAsync wraps the bind, so classification runs first and its tuple is passed to
            // UntagFilesAndQueue only when the returned async is executed.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.AsyncBindFileLoad(classification, continuation));
        }
    }

    /// <summary>
    /// A two-argument step that takes one tabble and an accumulator and returns an async of the
    /// next accumulator, which suits a fold over tabbles.
    /// </summary>
    [Serializable]
    internal sealed class DeleteTabbleStep : OptimizedClosures.FSharpFunc<Tabbles_decl.phTabble, Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>>>
    {
        /// <summary>
        /// User data passed unchanged to every delete_one_tabble call made by this step.
        /// </summary>
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal DeleteTabbleStep(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// Unpacks the accumulator (count, three tabble lists) and passes each part positionally to
        /// delete_one_tabble; the order of the three lists must match that function's parameters.
        /// </summary>
        public override FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>>> Invoke(Tabbles_decl.phTabble akToDel, Tuple<int, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>, FSharpList<Tabbles_decl.phTabble>> tupledArg)
        {
            int deletedCount = tupledArg.Item1;
            FSharpList<Tabbles_decl.phTabble> notDeletedInGeneral = tupledArg.Item2;
            FSharpList<Tabbles_decl.phTabble> notDeleted = tupledArg.Item3;
            FSharpList<Tabbles_decl.phTabble> deleted = tupledArg.Item4;
            return dbFunctionsWithTransactions.delete_one_tabble(uid, akToDel, deletedCount, notDeletedInGeneral, notDeleted, deleted);
        }
    }

    /// <summary>
    /// Tests whether one active tabble entry currently shows the tabble to delete.
    /// </summary>
    [Serializable]
    internal sealed class TabbleEqualsPredicate : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public Tabbles_decl.phTabble akToDel;

        [DebuggerNonUserCode]
        internal TabbleEqualsPredicate(Tabbles_decl.phTabble akToDel)
        {
            this.akToDel = akToDel;
        }

        public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
        {
            // Uses F#'s generic equality comparer with the Equals overload instead of reference
            // equality, so two distinct tabble values with equal contents match.
            return at.atdAt.CurrentTab.Equals((object) akToDel, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// A file panel matches if any of its active tabbles currently shows akToDel.
    /// </summary>
    [Serializable]
    internal sealed class PanelContainsTabble : FSharpFunc<TaggerLibCSharp.wnd_file_panel, bool>
    {
        public Tabbles_decl.phTabble akToDel;

        [DebuggerNonUserCode]
        internal PanelContainsTabble(Tabbles_decl.phTabble akToDel)
        {
            this.akToDel = akToDel;
        }

        public override bool Invoke(TaggerLibCSharp.wnd_file_panel fp)
        {
            // Exists stops at the first match; a panel whose ats sequence is empty never matches.
            return SeqModule.Exists<Tabbles_decl.activeTabbleAndData>(new TabbleEqualsPredicate(akToDel), (IEnumerable<Tabbles_decl.activeTabbleAndData>) fp.ats);
        }
    }

    /// <summary>
    /// Removes from the global panel list every panel that shows akToDel and returns those panels;
    /// it is meant to run inside critSec, because it reads and then rewrites Misc.g_fps.
    /// </summary>
    [Serializable]
    internal sealed class TakePanelsForTabble : FSharpFunc<Unit, FSharpList<TaggerLibCSharp.wnd_file_panel>>
    {
        public Tabbles_decl.phTabble akToDel;

        [DebuggerNonUserCode]
        internal TakePanelsForTabble(Tabbles_decl.phTabble akToDel)
        {
            this.akToDel = akToDel;
        }

        public override FSharpList<TaggerLibCSharp.wnd_file_panel> Invoke(Unit unitVar0)
        {
            // Partition keeps the original order in both halves; Item1 holds the matches. Example:
            // g_fps = [A; B; C] with only B showing the tabble gives Item1 = [B] and Item2 = [A;
            // C].
            Tuple<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpList<TaggerLibCSharp.wnd_file_panel>> partition = ListModule.Partition<TaggerLibCSharp.wnd_file_panel>(new PanelContainsTabble(akToDel), Misc.g_fps);
            FSharpList<TaggerLibCSharp.wnd_file_panel> remaining = partition.Item2;
            FSharpList<TaggerLibCSharp.wnd_file_panel> toDelete = partition.Item1;
            // The global list is replaced before the matches are returned, so later readers no
            // longer see panels that are about to close; in the example, g_fps becomes [A; C] and
            // [B] is returned.
            Misc.g_fps = remaining;
            return toDelete;
        }
    }

    /// <summary>
    /// Closes every panel in the list it receives, then returns an empty async.
    /// </summary>
    [Serializable]
    internal sealed class PanelCloser : FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>>
    {

        [DebuggerNonUserCode]
        internal PanelCloser()
        {
        }

        /// <summary>
        /// The windows are closed when Invoke is called, that is, when the bind delivers the panel
        /// list, and not when the returned Zero async runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<TaggerLibCSharp.wnd_file_panel> fpsToDel)
        {
            FSharpList<TaggerLibCSharp.wnd_file_panel> remaining = fpsToDel;
            FSharpList<TaggerLibCSharp.wnd_file_panel> tail = remaining.TailOrNull;
            // The loop stops at the empty list, whose TailOrNull is null, so an empty input closes
            // nothing. Example: [P1; P2] closes P1 (tail [P2]), then P2 (tail []), and stops when
            // remaining is [] with a null tail.
            while (tail != null)
            {
                TaggerLibCSharp.wnd_file_panel fp = remaining.HeadOrDefault;
                ((Window) fp).Close();
                remaining = tail;
                tail = remaining.TailOrNull;
            }
            // Zero is the completed Unit async; all the work has already been done above.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The closer holds no state, so one shared instance serves every deletion.
        /// </summary>
        internal static readonly PanelCloser Instance = new PanelCloser();
    }

    /// <summary>
    /// Binds the panel-taking computation to PanelCloser, so the panels are closed only after they
    /// have left the global list.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPanels : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindPanels(FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation, FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Passes the list returned by computation to binder, whose async then finishes the
        /// workflow.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, FSharpList<TaggerLibCSharp.wnd_file_panel>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Maps one tabble to an async that removes and closes the panels showing it; the instance has
    /// no state, so the shared Instance is used.
    /// </summary>
    [Serializable]
    internal sealed class TabbleDeleter : FSharpFunc<Tabbles_decl.phTabble, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal TabbleDeleter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Tabbles_decl.phTabble akToDel)
        {
            // The global list is changed inside critSec, as its own async; the panels are closed
            // only after that async returns them.
            FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> takePanels = Tabbles_decl.critSec<FSharpList<TaggerLibCSharp.wnd_file_panel>>(new TakePanelsForTabble(akToDel));
            FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> closePanels = (FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>>) mainRec.PanelCloser.Instance;
            // Nothing happens until the returned async runs, then removal and closing happen in
            // that order.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.AsyncBindPanels(takePanels, closePanels));
        }

        internal static readonly TabbleDeleter Instance = new TabbleDeleter();
    }

    [Serializable]
    internal sealed partial class PluginNotifier : FSharpFunc<TaggerApi.IPlugin, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The tabbles captured for the per-plugin step; the Invoke that uses them is defined in
        /// another part of this class.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aks;

        [DebuggerNonUserCode]
        internal PluginNotifier(FSharpList<Tabbles_decl.phTabble> aks)
        {
            this.aks = aks;
        }
    }

    /// <summary>
    /// Builds an async that runs the PluginNotifier step once for each registered plugin.
    /// </summary>
    [Serializable]
    internal sealed class NotifyPluginsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.phTabble> aks;

        [DebuggerNonUserCode]
        internal NotifyPluginsAsync(FSharpList<Tabbles_decl.phTabble> aks)
        {
            this.aks = aks;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The async For runs the steps one after another in the order of
            // MiscBeforeDb.gPlugins; with no plugins it completes at once.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerApi.IPlugin>(MiscBeforeDb.gPlugins, new PluginNotifier(aks));
        }
    }

    /// <summary>
    /// Ignores its Unit input and returns the stored async, so an existing async can serve as the
    /// second half of a bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStoredAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnStoredAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// The same async instance is returned on every call.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then starts the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequence3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequence3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Binds on Unit, so computation1 passes no data to part2 and is used only to fix the
        /// order.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class DeleteRulesState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The tabbles and rules-deleted count captured by this continuation; its Invoke is defined
        /// in another part of this class.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aks;
        public int rulesDeleted;

        [DebuggerNonUserCode]
        internal DeleteRulesState(FSharpList<Tabbles_decl.phTabble> aks, int rulesDeleted)
        {
            this.aks = aks;
            this.rulesDeleted = rulesDeleted;
        }
    }

    /// <summary>
    /// Like ReturnStoredAsync, it gives back the stored async unchanged, whatever its Unit input.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSecondAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSecondAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion before part2 builds and runs the next async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class RuleDeletionState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State carried into this continuation: the tabbles, the count of deleted rules and two
        /// tabble lists; its Invoke is defined in another part of this class.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aks;
        public int rulesDeleted;
        public FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuffInGeneral;
        public FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuff;

        [DebuggerNonUserCode]
        internal RuleDeletionState(FSharpList<Tabbles_decl.phTabble> aks, int rulesDeleted, FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuffInGeneral, FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuff)
        {
            this.aks = aks;
            this.rulesDeleted = rulesDeleted;
            this.nonEliminatiPerPermessiInsuffInGeneral = nonEliminatiPerPermessiInsuffInGeneral;
            this.nonEliminatiPerPermessiInsuff = nonEliminatiPerPermessiInsuff;
        }
    }

    /// <summary>
    /// Returns computation2 for any Unit input, so a ready async can be chained after another.
    /// </summary>
    [Serializable]
    internal sealed class ReturnChainedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnChainedAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two Unit asyncs: part2 is called only after computation1 completes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceTwo : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceTwo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class DeleteTabblesContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Fields for a continuation over tabbles; the constructor and Invoke that set and read
        /// them are in another part of this class.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> Tabbles;
        public int rulesDeleted;
        public FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuffInGeneral;
        public FSharpList<Tabbles_decl.phTabble> nonEliminatiPerPermessiInsuff;
        public FSharpList<Tabbles_decl.phTabble> eliminati;
    }
}

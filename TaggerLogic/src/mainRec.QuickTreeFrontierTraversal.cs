/*
 * Walks a frontier of tabble paths one entry at a time, feeding each tabble toward the quick
 * dialog's TreeView through a chain of F# async closures built directly on AsyncPrimitives.
 * FrontierTraversalAsync takes the head of the frontier and the first tabble of its path, then
 * binds the stop check ahead of AddAkToTreeAsync. That step either skips the tabble by recursing
 * through addOneAkToTreeQuick on the remaining frontier, or runs the stop check again and
 * continues with TabbleNucleusCreationAsync. TabbleNucleusCreationAsync builds the tabble's
 * element and hands it, with its init data, to PlaceQuickTreeItem. The small bind classes only
 * sequence one async after another, while the larger closures copy the same dialog, tree and
 * filter state forward field by field.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Windows;
using TaggerLibCSharp;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Drawing.Imaging;
using Microsoft.FSharp.NativeInterop;
using PdfiumViewer;
using Xceed.Wpf.Toolkit;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Collections.Concurrent;
using Tags = System.Tuple<string, string, string, string, string, string, System.Collections.Generic.List<string>>; // description,author,title,manufacturer,person,record,keywords
using Db;
using System.Windows.Media.Animation;
using System.Web.UI;
using System.ServiceModel.Security;
using System.Security.Cryptography;
using System.Dynamic;
using Microsoft.VisualBasic;
using System.Windows.Media.Effects;
using System.Data.Linq;
using System.Transactions;
using System.Transactions.Configuration;
using System.Net.Mail;
using System.Windows.Forms;
using static Misc;

public static partial class mainRec
{
    /// <summary>
    /// Async body that runs computation, which yields a FrameworkElement, and then passes that
    /// element to binder. AsyncPrimitives.Bind does the sequencing inside the caller's activation
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class FrameworkElementBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Produces the tabble's UI element and runs first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<global::System.Windows.FrameworkElement> computation;
        /// <summary>
        /// Receives the element produced by computation and returns the next unit async.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<global::System.Windows.FrameworkElement, FSharpAsync<Unit>> binder;
        /// <summary>
        /// Both arguments are only stored here; nothing runs until Invoke is called with an
        /// activation context.
        /// </summary>
        [DebuggerNonUserCode]
        internal FrameworkElementBindAsync(FSharpAsync<global::System.Windows.FrameworkElement> computation, FSharpFunc<global::System.Windows.FrameworkElement, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Called by the F# async machinery once the wrapping async starts; the binder's async
        /// continues in the same context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Final step for one accepted tabble. It looks up the tabble's init data, builds its nucleus
    /// element asynchronously, and then continues with PlaceQuickTreeItem, which receives every
    /// captured field plus that init data.
    /// </summary>
    [Serializable]
    internal sealed class TabbleNucleusCreationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Invoked with unit between steps. Its async is bound ahead of each step, so the following
        /// step runs only after that async completes.
        /// </summary>
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        /// <summary>
        /// Holds stcrInitDataOfTabble, the per-tabble init data looked up in Invoke, and is
        /// forwarded unchanged to the next step.
        /// </summary>
        public Tabbles_decl.suggestedTabblesComputationResult treeData;
        public userData uid;
        public bool theTopmostTabbleHasBeenSelected;
        public global::System.Windows.Threading.DispatcherPriority dp;
        public string pat;
        public matching_criterion mc;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public global::System.Windows.Window dialog_win;
        public global::System.Windows.Style tviStyle;
        public bool ho_digitato_qualcosa;
        public uc_quick_tabble_selector ts;
        public arrange_mode_quick_dialog arm;
        public global::System.Windows.Controls.Panel wp_tabbles;
        public FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo;
        public global::System.Windows.Controls.TreeView tv;
        public QuickOpenDisableDropDownMenu disableDropdownMenu;
        /// <summary>
        /// Despite its name, this is the part of the frontier still to visit after ak's entry. The
        /// tail of ak's own path is held in path.
        /// </summary>
        public FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> rest;
        /// <summary>
        /// Entries of the frontier head's path that come after ak.
        /// </summary>
        public FSharpList<phTabble> path;
        /// <summary>
        /// Optional tree item paired with ak's path in the frontier, forwarded unchanged to
        /// PlaceQuickTreeItem.
        /// </summary>
        public FSharpOption<global::System.Windows.Controls.TreeViewItem> parent;
        /// <summary>
        /// The tabble this step handles: the first element of the frontier head's path.
        /// </summary>
        public phTabble ak;
        [DebuggerNonUserCode]
        internal TabbleNucleusCreationAsync(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.suggestedTabblesComputationResult treeData, userData uid, bool theTopmostTabbleHasBeenSelected, global::System.Windows.Threading.DispatcherPriority dp, string pat, matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, global::System.Windows.Window dialog_win, global::System.Windows.Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, global::System.Windows.Controls.Panel wp_tabbles, FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, global::System.Windows.Controls.TreeView tv, QuickOpenDisableDropDownMenu disableDropdownMenu, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> rest, FSharpList<phTabble> path, FSharpOption<global::System.Windows.Controls.TreeViewItem> parent, phTabble ak)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.treeData = treeData;
            this.uid = uid;
            this.theTopmostTabbleHasBeenSelected = theTopmostTabbleHasBeenSelected;
            this.dp = dp;
            this.pat = pat;
            this.mc = mc;
            this.kitsInAtb = kitsInAtb;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.dialog_win = dialog_win;
            this.tviStyle = tviStyle;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.ts = ts;
            this.arm = arm;
            this.wp_tabbles = wp_tabbles;
            this.fai_lampeggiare_bordo = fai_lampeggiare_bordo;
            this.tv = tv;
            this.disableDropdownMenu = disableDropdownMenu;
            this.rest = rest;
            this.path = path;
            this.parent = parent;
            this.ak = ak;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg273)
        {
            // Misc.itemDic looks up ak's init data once. The same value i is used to build the
            // element and is then captured by PlaceQuickTreeItem, so both see identical data.
            Tabbles_decl.initTabbleElementData i = Misc.itemDic<Tabbles_decl.phTabble, Tabbles_decl.initTabbleElementData>(treeData.stcrInitDataOfTabble, ak);
            // The element is produced when this async runs inside the bind below, after the lookup
            // has already happened.
            FSharpAsync<global::System.Windows.FrameworkElement> b = mainSplit2.uiCreateTabbleNucleusForLowMemoryOfAk(ak, uid, i);
            FSharpFunc<global::System.Windows.FrameworkElement, FSharpAsync<Unit>> c = new PlaceQuickTreeItem(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu, rest, path, parent, ak, i);
            // The caller gets one async that first creates the element and then places it through
            // c.
            return AsyncPrimitives.MakeAsync(new FrameworkElementBindAsync(b, c));
        }
    }

    /// <summary>
    /// Runs the stop-check async and then the binder, which builds the nucleus for ak. It is
    /// constructed at the end of AddAkToTreeAsync.Invoke, after ak has passed both skip tests.
    /// </summary>
    [Serializable]
    internal sealed class AddOrSkipAkAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AddOrSkipAkAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Decides whether one tabble, ak, goes on to nucleus creation. ak is skipped when it occurs
    /// again in path or when the text filter returns null; in both cases the traversal continues
    /// with the remaining frontier through addOneAkToTreeQuick. Otherwise the stop check runs again
    /// and TabbleNucleusCreationAsync follows.
    /// </summary>
    [Serializable]
    internal sealed class AddAkToTreeAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public Tabbles_decl.suggestedTabblesComputationResult treeData;
        public userData uid;
        public bool theTopmostTabbleHasBeenSelected;
        public global::System.Windows.Threading.DispatcherPriority dp;
        public string pat;
        public matching_criterion mc;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public global::System.Windows.Window dialog_win;
        public global::System.Windows.Style tviStyle;
        public bool ho_digitato_qualcosa;
        public uc_quick_tabble_selector ts;
        public arrange_mode_quick_dialog arm;
        public global::System.Windows.Controls.Panel wp_tabbles;
        public FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo;
        public global::System.Windows.Controls.TreeView tv;
        public QuickOpenDisableDropDownMenu disableDropdownMenu;
        /// <summary>
        /// The frontier left after ak's entry, handed to addOneAkToTreeQuick when ak is skipped and
        /// carried into later steps otherwise.
        /// </summary>
        public FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> rest;
        public FSharpList<phTabble> path;
        public FSharpOption<global::System.Windows.Controls.TreeViewItem> parent;
        public phTabble ak;
        [DebuggerNonUserCode]
        internal AddAkToTreeAsync(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.suggestedTabblesComputationResult treeData, userData uid, bool theTopmostTabbleHasBeenSelected, global::System.Windows.Threading.DispatcherPriority dp, string pat, matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, global::System.Windows.Window dialog_win, global::System.Windows.Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, global::System.Windows.Controls.Panel wp_tabbles, FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, global::System.Windows.Controls.TreeView tv, QuickOpenDisableDropDownMenu disableDropdownMenu, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> rest, FSharpList<phTabble> path, FSharpOption<global::System.Windows.Controls.TreeViewItem> parent, phTabble ak)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.treeData = treeData;
            this.uid = uid;
            this.theTopmostTabbleHasBeenSelected = theTopmostTabbleHasBeenSelected;
            this.dp = dp;
            this.pat = pat;
            this.mc = mc;
            this.kitsInAtb = kitsInAtb;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.dialog_win = dialog_win;
            this.tviStyle = tviStyle;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.ts = ts;
            this.arm = arm;
            this.wp_tabbles = wp_tabbles;
            this.fai_lampeggiare_bordo = fai_lampeggiare_bordo;
            this.tv = tv;
            this.disableDropdownMenu = disableDropdownMenu;
            this.rest = rest;
            this.path = path;
            this.parent = parent;
            this.ak = ak;
        }

        /// <summary>
        /// The two skip tests run in order: the path repeat first, then the text filter. The filter
        /// is therefore never called for a repeated tabble.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg270)
        {
            // The predicate built from ak is tested against every later entry of ak's own path.
            // Example: for a head path [A; B; A], ak is A and path is [B; A], so A is skipped and
            // the next frontier entry is processed.
            if (SeqModule.Exists<phTabble>(new TabbleEqualityPredicate(ak), path))
            {
                // Skipping means recursing on rest alone, so ak's path tail and parent item are
                // dropped along with ak.
                FSharpAsync<Unit> b = mainRec.addOneAkToTreeQuick(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, rest, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu);
                FSharpFunc<Unit, FSharpAsync<Unit>> c = ZeroAsyncFactory.Instance;
                return AsyncPrimitives.MakeAsync(new AsyncBindContinuation6(b, c));
            }
            else
            {
                // The filter is run on the one-element list [ak], with an empty second list, the
                // pattern, the matching criterion and the user's id. A null result sends ak down
                // the same skip path as a repeat.
                if (((object)dbFunctionsWithTransactions.tabbleMatchesTextFilterRec<int>(treeData, pat, mc, FSharpList<phTabble>.Cons(ak, FSharpList<phTabble>.Empty), FSharpList<phTabble>.Empty, uid.udUid)) == null)
                {
                    // Same recursion on the remaining frontier as the repeat branch, bound through
                    // a different continuation.
                    FSharpAsync<Unit> b = mainRec.addOneAkToTreeQuick(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, rest, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu);
                    FSharpFunc<Unit, FSharpAsync<Unit>> c = AsyncReturnUnitFactory.Instance;
                    return AsyncPrimitives.MakeAsync(new AsyncBindStep6(b, c));
                }
            }

            // Reached only when ak is not repeated in its path and the filter result is non-null.
            // The stop check runs again here, after the filter call and before any element is
            // built.
            FSharpAsync<Unit> stopCheck = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke((Microsoft.FSharp.Core.Unit)null);
            // Captures the full state, including rest, so that placement can continue the
            // traversal on the remaining frontier.
            FSharpFunc<Unit, FSharpAsync<Unit>> afterCheck = new TabbleNucleusCreationAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu, rest, path, parent, ak);
            // The nucleus step is bound after the stop check, so it starts only once that check's
            // async completes.
            return AsyncPrimitives.MakeAsync(new AddOrSkipAkAsync(stopCheck, afterCheck));
        }
    }

    /// <summary>
    /// Binds the stop check of one traversal step ahead of AddAkToTreeAsync.
    /// </summary>
    [Serializable]
    internal sealed class FrontierStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal FrontierStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// One step of the traversal over frontier, a list of pairs, each holding a tabble path and an
    /// optional parent TreeViewItem. Each call handles only the head pair and leaves the rest to
    /// later steps.
    /// </summary>
    [Serializable]
    internal sealed class FrontierTraversalAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public Tabbles_decl.suggestedTabblesComputationResult treeData;
        public userData uid;
        public bool theTopmostTabbleHasBeenSelected;
        /// <summary>
        /// Pending work, consumed from the head. An empty path inside a pair is reported through
        /// fail2 rather than skipped.
        /// </summary>
        public FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> frontier;
        public global::System.Windows.Threading.DispatcherPriority dp;
        public string pat;
        public matching_criterion mc;
        public FSharpList<ucTabbleTree> kitsInAtb;
        public FSharpFunc<phTabble, bool> akCompatibileConLObiettivo;
        public global::System.Windows.Window dialog_win;
        public global::System.Windows.Style tviStyle;
        public bool ho_digitato_qualcosa;
        public uc_quick_tabble_selector ts;
        public arrange_mode_quick_dialog arm;
        public global::System.Windows.Controls.Panel wp_tabbles;
        public FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo;
        public global::System.Windows.Controls.TreeView tv;
        public QuickOpenDisableDropDownMenu disableDropdownMenu;
        [DebuggerNonUserCode]
        internal FrontierTraversalAsync(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Tabbles_decl.suggestedTabblesComputationResult treeData, userData uid, bool theTopmostTabbleHasBeenSelected, FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> frontier, global::System.Windows.Threading.DispatcherPriority dp, string pat, matching_criterion mc, FSharpList<ucTabbleTree> kitsInAtb, FSharpFunc<phTabble, bool> akCompatibileConLObiettivo, global::System.Windows.Window dialog_win, global::System.Windows.Style tviStyle, bool ho_digitato_qualcosa, uc_quick_tabble_selector ts, arrange_mode_quick_dialog arm, global::System.Windows.Controls.Panel wp_tabbles, FSharpFunc<bordo_o_rett, FSharpFunc<double, FSharpFunc<flash_max_intensity, FSharpFunc<bool, Unit>>>> fai_lampeggiare_bordo, global::System.Windows.Controls.TreeView tv, QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.treeData = treeData;
            this.uid = uid;
            this.theTopmostTabbleHasBeenSelected = theTopmostTabbleHasBeenSelected;
            this.frontier = frontier;
            this.dp = dp;
            this.pat = pat;
            this.mc = mc;
            this.kitsInAtb = kitsInAtb;
            this.akCompatibileConLObiettivo = akCompatibileConLObiettivo;
            this.dialog_win = dialog_win;
            this.tviStyle = tviStyle;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.ts = ts;
            this.arm = arm;
            this.wp_tabbles = wp_tabbles;
            this.fai_lampeggiare_bordo = fai_lampeggiare_bordo;
            this.tv = tv;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        /// <summary>
        /// Performs the emptiness checks synchronously and starts no async work unless there is a
        /// head entry to handle.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg269)
        {
            // An F# list has a null tail only when it is empty, so an empty frontier ends the
            // traversal with a completed unit async.
            if (frontier.TailOrNull == null)
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Item1 of the head pair is the path; its first element is the tabble to handle now.
            FSharpList<phTabble> headPath = frontier.HeadOrDefault.Item1;
            // The path must be non-empty. If fail2 returns, the step completes with Zero, and the
            // remaining frontier is not visited.
            if (headPath.TailOrNull == null)
            {
                Tabbles_decl.fail2<Unit>("9rkemss");
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The names shift here: remainingFrontier becomes AddAkToTreeAsync's rest, and the
            // path tail becomes its path. Example: the frontier [([A; B], Some t1); ([C], None)]
            // gives ak = A, path = [B], parent = Some t1 and rest = [([C], None)].
            FSharpList<Tuple<FSharpList<phTabble>, FSharpOption<global::System.Windows.Controls.TreeViewItem>>> remainingFrontier = frontier.TailOrNull;
            FSharpList<phTabble> rest = headPath.TailOrNull;
            FSharpOption<global::System.Windows.Controls.TreeViewItem> parentItem = frontier.HeadOrDefault.Item2;
            phTabble ak = headPath.HeadOrDefault;
            // .NET represents unit as null, hence the null argument. The stop check is bound
            // before ak is examined at all.
            FSharpAsync<Unit> stopCheck = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke((Microsoft.FSharp.Core.Unit)null);
            FSharpFunc<Unit, FSharpAsync<Unit>> afterCheck = new AddAkToTreeAsync(terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, treeData, uid, theTopmostTabbleHasBeenSelected, dp, pat, mc, kitsInAtb, akCompatibileConLObiettivo, dialog_win, tviStyle, ho_digitato_qualcosa, ts, arm, wp_tabbles, fai_lampeggiare_bordo, tv, disableDropdownMenu, remainingFrontier, rest, parentItem, ak);
            // The caller receives an async that first runs the stop check and then the per-tabble
            // decision.
            return AsyncPrimitives.MakeAsync(new FrontierStepAsync(stopCheck, afterCheck));
        }
    }

    [Serializable]
    internal sealed partial class ContinueBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Holds the same pair as the other bind closures: a unit computation, run first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Receives the computation's unit result and returns the async to run next.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        /// <summary>
        /// Only stores the pair; sequencing happens when the closure is invoked with an activation
        /// context.
        /// </summary>
        [DebuggerNonUserCode]
        internal ContinueBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

}

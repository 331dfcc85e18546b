/*
 * Refills the quick tabble selector dialog through a chain of hand-built F# async closures.
 * QuickDialogWorkflow runs QuickFillTreeAsync for its unique id and then
 * RecentTabblesFillWorkflow. That stage reads the current user and keyboard-input setting, awaits
 * Tabbles_decl.disp, and hands off to QuickFillTreeStep. QuickFillTreeStep picks a matching
 * criterion from the selector's tag and then fills either a flat list view or a category tree,
 * depending on the arrange mode. The bind classes only sequence one unit computation into the
 * next, and TryWithAsyncWorkflow passes any exception from its computation to
 * HandleQuickFillCancelAsync.
 */
using System;
using Db;
using Microsoft.FSharp.Core;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Tabbles_decl;
using Microsoft.FSharp.Collections;

public static partial class mainSplit2
{
	internal partial class QuickFillTreeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Works out the filter text, whether it is non-empty, and the matching criterion, then
		/// chooses the flat or the tree fill. Tags 1 and 4 give gMcQuickTag, 3 gives gMcQuickUntag,
		/// and 0, 2 or any other value give gMcQuickOpen. For example, Tag 4 fails the test for 2,
		/// then fails the "!= 4" test and lands on gMcQuickTag.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit _arg3)
		{
			// The trimmed text box contents go through Misc.trasforma_pattern_togliendo_search,
			// and b records whether anything is left. Both values travel into the fill closures
			// together with the criterion c.
			string a = Misc.trasforma_pattern_togliendo_search(ts.txt_tabble.Text.Trim());
			bool b = a.Length > 0;
			Misc.matching_criterion c;
			if (ccsddt.Tag == 2)
			{
				c = MiscAfterDb.gMcQuickOpen;
			}
			else
			{
				if (ccsddt.Tag != 4)
				{
					if (ccsddt.Tag == 0)
					{
						c = MiscAfterDb.gMcQuickOpen;
					}
					else
					{
						if (ccsddt.Tag == 1)
						{
							c = MiscAfterDb.gMcQuickTag;
						}
						else if (ccsddt.Tag == 3)
						{
							c = MiscAfterDb.gMcQuickUntag;
						}
						else
						{
							c = MiscAfterDb.gMcQuickOpen;
						}
					}
				}
				else
				{
					c = MiscAfterDb.gMcQuickTag;
				}
			}

			// In flat mode the list view is shown and the tree is collapsed before the cached data
			// is checked. If there is no cached list, the dialog still switches views but nothing
			// is filled.
			if (arm is arrange_mode_quick_dialog.AmqFlat)
			{
				arrange_mode_quick_dialog.AmqFlat g = (arrange_mode_quick_dialog.AmqFlat)arm;
				compact_sort h = g.Item;
				ts.lv_recent_tabbles.Visibility = Visibility.Visible;
				ts.tv_cats.Visibility = Visibility.Collapsed;
				// An F# None option is null at runtime, so this null test is how a missing cached
				// flat-view list is detected.
				FSharpOption<FSharpList<logicalTabbleWithInitData>> i = Misc.gQuickDialogTabblesForFlatView;
				if (i != null)
				{
					FSharpOption<FSharpList<logicalTabbleWithInitData>> j = i;
					FSharpList<logicalTabbleWithInitData> k = j.Value;
					// QuickFillTreeAsync for the same unique id runs first. Only after it
					// completes does the continuation fill the list from the cached tabbles k,
					// using the compact_sort h taken from the arrange mode.
					FSharpAsync<Unit> l = QuickFillTreeAsync(myUniqueId, null);
					FSharpFunc<Unit, FSharpAsync<Unit>> m =
					  new RecentTabblesFillContinuation(riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm, myUniqueId,
					  terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, uid, ccsddt, a, b, c, h, k);
					return AsyncPrimitives.MakeAsync<Unit>(
					  new AsyncBindTreeFill(l, m));
				}
				else
				{
					// With no cached list, this returns the builder's empty workflow, which
					// completes without doing anything.
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}
			}
			else
			{
				// In tree mode the visibility is swapped the other way, and the style for tree
				// items is looked up by key from the selector's resources.
				ts.lv_recent_tabbles.Visibility = Visibility.Collapsed;
				ts.tv_cats.Visibility = Visibility.Visible;
				Style d = (Style)ts.FindResource("TreeViewItemStyleTreeFpanel");
				// critSec over AllTabblesProvider2.Instance yields an optional computation result.
				// AsyncOptionBind passes that option to QuickDialogFillAsync, which also receives
				// the tree style d along with the same filter text, flag and criterion.
				FSharpAsync<FSharpOption<suggestedTabblesComputationResult>> e = critSec(AllTabblesProvider2.Instance);
				FSharpFunc<FSharpOption<suggestedTabblesComputationResult>, FSharpAsync<Unit>> f =
				  new QuickDialogFillAsync(quickFillTreeBg, ts, dialog_win, arm,
				  terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, uid, ccsddt, a, b, c, d);
				return AsyncPrimitives.MakeAsync<Unit>(
				  new AsyncOptionBind(e, f));
			}
		}
	}

	/// <summary>
	/// Async bind node. When the F# async machinery starts it with an activation context, it runs
	/// computation first and then binder on its unit result.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindWorkflow2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	    public FSharpAsync<Unit> computation;

	    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

	    [System.Diagnostics.DebuggerNonUserCode]
	    internal AsyncBindWorkflow2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Second stage of the chain. It holds the two fill functions and the dialog context, and
	/// forwards them unchanged to QuickFillTreeStep.
	/// </summary>
	[Serializable]
	internal sealed class RecentTabblesFillWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Curried tree filler. Its arguments, in order, start with a termination continuation, the
		/// keyboard input mode, a suggested-tabbles result and the user, and end with a Style and a
		/// QuickOpenDisableDropDownMenu. It is only passed through here.
		/// </summary>
		public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

		/// <summary>
		/// Curried list filler. It takes, among its arguments, the compact_sort and the list of
		/// logical tabbles used by the flat view. It is passed through to QuickFillTreeStep
		/// unchanged.
		/// </summary>
		public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

		public uc_quick_tabble_selector TabbleSelector;

		public Window dialog_win;

		public arrange_mode_quick_dialog ArrangeMode;

		public long myUniqueId;

		/// <summary>
		/// Continuation handed on to the fill stages. QuickDialogWorkflow sets it to a
		/// RecentTabblesClosure built for the same unique id.
		/// </summary>
		public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;

		[System.Diagnostics.DebuggerNonUserCode]
		internal RecentTabblesFillWorkflow(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick)
		{
			this.quickFillTreeBg = quickFillTreeBg;
			this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
			this.TabbleSelector = ts;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arm;
			this.myUniqueId = myUniqueId;
			this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
		}

		/// <summary>
		/// The user and gCcs are read before the handler flag is checked. So a missing gCcs reaches
		/// fail2 even when the flag would have turned this stage into a no-op.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit _arg3)
		{
			userData a = Misc.getUid();
			FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera> b = Misc.QuickDialogSettings.gCcs;
			Misc.che_cosa_sto_digitando_da_tastiera c;
			if (b != null)
			{
				FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera> d = b;
				c = d.Value;
			}
			else
			{
				// When gCcs holds no value, fail2 is called with this message and its result is
				// used as c.
				c = fail2<Misc.che_cosa_sto_digitando_da_tastiera>("qcd not initialized");
			}
			// When Misc.g_disattiva_handler_txt_filter_quick is set, the stage returns an empty
			// workflow. QuickFillTreeStep is then never built and nothing is redrawn.
			if (Misc.g_disattiva_handler_txt_filter_quick)
			{
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				// Tabbles_decl.disp runs first. QuickFillTreeStep starts only after it completes
				// and receives the user and input mode read above.
				FSharpAsync<Unit> h = Tabbles_decl.disp();
				FSharpFunc<Unit, FSharpAsync<Unit>> i =
				  new QuickFillTreeStep(quickFillTreeBg,
					riempi_lista_tabble_recenti_per_dialog_bg, TabbleSelector, dialog_win, ArrangeMode,
					myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, a, c);
				return AsyncPrimitives.MakeAsync<Unit>(
				  new AsyncBindWorkflow2(h, i));
			}

		}
	}

	/// <summary>
	/// Same bind shape as AsyncBindWorkflow2. QuickDialogWorkflow uses it to run the first
	/// QuickFillTreeAsync before RecentTabblesFillWorkflow.
	/// </summary>
	[Serializable]
	internal sealed class RecentTabblesBindWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[System.Diagnostics.DebuggerNonUserCode]
		internal RecentTabblesBindWorkflow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	internal sealed class QuickDialogWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Entry point of the chain. In flat mode with a cached list, QuickFillTreeAsync runs here
		/// and again inside QuickFillTreeStep, both times with the same id and a null second
		/// argument.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The RecentTabblesClosure for myUniqueId becomes the termination continuation carried
			// through every later stage.
			FSharpFunc<Unit, FSharpAsync<Unit>> d =
			  new RecentTabblesClosure(myUniqueId);
			FSharpAsync<Unit> e = QuickFillTreeAsync(myUniqueId, null);
			FSharpFunc<Unit, FSharpAsync<Unit>> f =
			  new RecentTabblesFillWorkflow(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, TabbleSelector,
			  dialog_win, ArrangeMode, myUniqueId,
			  d);
			return AsyncPrimitives.MakeAsync<Unit>(
			  new RecentTabblesBindWorkflow(e, f));
		}

		/// <summary>
		/// Same curried tree filler as in RecentTabblesFillWorkflow. It is stored here only to be
		/// forwarded.
		/// </summary>
		public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg;

		public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg;

		public uc_quick_tabble_selector TabbleSelector;

		public Window dialog_win;

		public arrange_mode_quick_dialog ArrangeMode;

		public long myUniqueId;

		[System.Diagnostics.DebuggerNonUserCode]
		internal QuickDialogWorkflow(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<suggestedTabblesComputationResult, FSharpFunc<userData, FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg, FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView, FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg, uc_quick_tabble_selector ts, Window dialog_win, arrange_mode_quick_dialog arm, long myUniqueId)
		{
			this.quickFillTreeBg = quickFillTreeBg;
			this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
			this.TabbleSelector = ts;
			this.dialog_win = dialog_win;
			this.ArrangeMode = arm;
			this.myUniqueId = myUniqueId;
		}
	}

	/// <summary>
	/// Exception filter for TryWithAsyncWorkflow. It returns Some for every exception, so the
	/// filter itself never lets one through. Each exception is replaced by the workflow
	/// HandleQuickFillCancelAsync builds for it.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToAsyncHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		/// <summary>
		/// The handler keeps no state, so one shared instance serves every TryWithAsyncWorkflow.
		/// </summary>
		internal static readonly mainSplit2.ExceptionToAsyncHandler Instance = new mainSplit2.ExceptionToAsyncHandler();

		[System.Diagnostics.DebuggerNonUserCode]
		internal ExceptionToAsyncHandler()
		{
		}

		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(HandleQuickFillCancelAsync(x));
		}
	}

	/// <summary>
	/// Wraps a unit computation so that any exception it raises is passed to
	/// HandleQuickFillCancelAsync through ExceptionToAsyncHandler.
	/// </summary>
	[Serializable]
	internal sealed class TryWithAsyncWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
	    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	    public FSharpAsync<Unit> computation;

	    [System.Diagnostics.DebuggerNonUserCode]
	    internal TryWithAsyncWorkflow(FSharpAsync<Unit> computation)
	    {
	        this.computation = computation;
	    }

	    /// <summary>
	    /// TryWith runs computation in the given context. If computation faults, it runs the
	    /// workflow chosen by the handler in its place.
	    /// </summary>
	    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
	    {
	        return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToAsyncHandler.Instance);
	    }
	}
}

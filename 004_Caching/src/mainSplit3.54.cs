using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;

public static partial class mainSplit3
{
	internal sealed partial class FilePanelInitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FilePanel.dpOuter.Effect = null;
			// This must stay before the WindowStyle change below, because WPF rejects a bordered
			// window style while AllowsTransparency is true.
			FilePanel.AllowsTransparency = false;
			// WPF raises DragEnter and Drop on the tree only when AllowDrop is true, so the drop
			// handlers below depend on this.
			FilePanel.tv.AllowDrop = true;

			// resizing treeview vs tagpanel
			TreeView tree = FilePanel.tv;
			// Each handler added in this chain stays attached and nothing here removes it. Running
			// the chain again on the same window adds a second copy.
			RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TreeMouseMoveAdder(tree), new TreeMouseMoveRemover(tree), TreeMouseMoveHandlerFactory.Instance).AddHandler(new MouseEventHandler(new TreeMouseMoveHandler(FilePanel).Invoke));

			// drop
			tree = FilePanel.tv;
			RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new TreeDragEnterAdder(tree), new TreeDragEnterRemover(tree), TreeDragEnterHandlerFactory.Instance).AddHandler(new DragEventHandler(new TreeDragEnterHandler(FilePanel).Invoke));

			// drag
			tree = FilePanel.tv;
			RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TreeDragMoveAdder(tree), new TreeDragMoveRemover(tree), TreeDragMoveHandlerFactory.Instance).AddHandler(new MouseEventHandler(new TreeDragMoveHandler(FilePanel).Invoke));

			tree = FilePanel.tv;
			RuntimeHelpers.CreateEvent<DragEventHandler, DragEventArgs>(new TreeDropAdder(tree), new TreeDropRemover(tree), TreeDropHandlerFactory.Instance).AddHandler(new DragEventHandler(new TreeDropHandler(FilePanel).Invoke));

			FilePanel.WindowStyle = WindowStyle.SingleBorderWindow;
			FilePanel.ResizeMode = ResizeMode.CanResize;

			mainSplit2.onWindowStateChangedFp(FilePanel);

			FSharpAsync<Unit> positioned;
			FSharpOption<Point> savedPos = Misc.gPosFp;
			// With no saved position the window keeps its existing startup location. Both branches
			// yield an empty async, so the panel state step always runs.
			if (savedPos != null)
			{
				Point v = savedPos.Value;

				// Without Manual, a startup location such as CenterScreen overrides the saved Left
				// and Top when the window shows.
				FilePanel.WindowStartupLocation = WindowStartupLocation.Manual;

				FilePanel.Left = v.X;
				FilePanel.Top = v.Y;
				positioned = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				positioned = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}

			FSharpAsync<Unit> panelState = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PanelState(FilePanel, uid, defText));
			FSharpFunc<Unit, FSharpAsync<Unit>> next = new ThunkComputation(panelState);
			// The positioning step finishes first, then the panel state setup runs.
			return AsyncPrimitives.MakeAsync<Unit>(new ThunkBindStep(positioned, next));
		}
	}

	[Serializable]
	internal sealed class ReturnComputation7 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpAsync<Unit> computation2;

		internal ReturnComputation7(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		/// <summary>
		/// This ignores the unit argument and hands back the async built earlier, so it can serve
		/// as a bind continuation.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 in the current async context, then continues with part2 once it completes.
	/// </summary>
	[Serializable]
	internal sealed class BindThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;

		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		internal BindThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed class PanelLayoutAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_file_panel filePanel;

		public Tabbles_decl.userData uid;

		public string defText;

		internal PanelLayoutAsync(wnd_file_panel filePanel, Tabbles_decl.userData uid, string defText)
		{
			this.filePanel = filePanel;
			this.uid = uid;
			this.defText = defText;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// GridLength with a single number is in pixels, so a stored 250 gives a 250-pixel tree
			// column.
			filePanel.columnDefTree.Width = new GridLength(configFile.gWtSideTreeColumn);
			filePanel.columnDefPreview.Width = new GridLength(configFile.gWtPreviewColumn);
			filePanel.rowDefPreviewImg.Height = new GridLength(configFile.gHtImagePreviewSidePanelRow);

			FSharpAsync<Unit> __;

			// Only the PfTabbles form in PT_justShowFiles mode hides the preview; every other form
			// keeps it.
			if (Tabbles_decl.gProdForm is Tabbles_decl.prodForm.PfTabbles _P && _P.Item == Tabbles_decl.ProdFormTabbles.PT_justShowFiles)
			{
				filePanel.gridSplitterPreview.Visibility = Visibility.Collapsed;

				filePanel.gridPreviewPanel.Visibility = Visibility.Collapsed;

				// Collapsing the preview grid alone leaves the column at the configured width set
				// above. Forcing 0 lets the other columns take the space, so this must come after
				// that assignment.
				filePanel.columnDefPreview.Width = new GridLength(0);
				__ = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				__ = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}

			FSharpAsync<Unit> init = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FilePanelInitAsync(filePanel, uid, defText));
			FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnComputation7(init);
			// The preview layout adjustments finish before FilePanelInitAsync wires the tree and
			// positions the window.
			return AsyncPrimitives.MakeAsync<Unit>(new BindThen(__, next));
		}
	}

	[Serializable]
	internal sealed class BindComputation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;

		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindComputation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	internal sealed class ShowPanelAsync : FSharpFunc<Visibility, FSharpAsync<Unit>>
	{
		public wnd_file_panel filePanel;

		public Tabbles_decl.userData uid;

		public string defText;

		internal ShowPanelAsync(wnd_file_panel filePanel, Tabbles_decl.userData uid, string defText)
		{
			this.filePanel = filePanel;
			this.uid = uid;
			this.defText = defText;
		}

		public override FSharpAsync<Unit> Invoke(Visibility vis)
		{
			filePanel.imgOneClickTaggingPopupsDisabled.Visibility = vis;

			Duration dur = new Duration(TimeSpan.FromSeconds(0.01));

			var da = new DoubleAnimation();

			da.Duration = dur;
			da.To = 1.5;

			RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new WindowActivatedAdder(filePanel), new WindowActivatedRemover(filePanel), EventHandlerFactory.Instance).AddHandler(new EventHandler(new ShowNagHandler(filePanel).Invoke));

			// This drops selections and suggestions cached from any earlier use, so the panel
			// starts with nothing selected.
			filePanel.sas = FSharpList<TabbleSelection>.Empty;
			filePanel.ctsCached = FSharpList<Tabbles_decl.ctInDbFormat>.Empty;
			filePanel.SuggestedTabbles = null;

			// These labels start collapsed. Nothing in this chain shows them again.
			filePanel.lblSearchAllFilesInTabbles.Visibility = Visibility.Collapsed;
			filePanel.lblSearchAgainInTabbles.Visibility = Visibility.Collapsed;

			filePanel.lbl_no_files_here.Visibility = Visibility.Collapsed;

			filePanel.tiCombinableTabbles.Visibility = Visibility.Collapsed;

			Button ctl = filePanel.btnBack;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new PreviewMouseDownAdder(ctl), new PreviewMouseDownRemover(ctl), MouseButtonHandlerFactory3.Instance).AddHandler(new MouseButtonEventHandler(new BackButtonClickHandler(filePanel, uid).Invoke));

			TextBlock obj = filePanel.lbl_what_files_you_are_viewing;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new ViewingLabelClickAdder(obj), new ViewingLabelClickRemover(obj), ViewingLabelHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new ViewingLabelClickHandler(filePanel).Invoke));

			obj = filePanel.lblSearchAllFilesInTabbles;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new SearchAllFilesClickAdder(obj), new SearchAllFilesClickRemover(obj), SearchAllFilesHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new SearchAllFilesClickHandler(filePanel, uid).Invoke));

			obj = filePanel.lblSearchAgainInTabbles;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new SearchAgainClickAdder(obj), new SearchAgainClickRemover(obj), SearchAgainHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new SearchAgainClickHandler(filePanel, uid).Invoke));

			// The same initializer runs once for wpFiles and once for spFiles.
			ListUtils.iter2<Panel>(FSharpList<Panel>.Cons(filePanel.wpFiles, FSharpList<Panel>.Cons(filePanel.spFiles, FSharpList<Panel>.Empty)), new FilesPanelInitializer(filePanel));

			GridSplitter splitter = filePanel.gridSplitterTree;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new TreeSplitterMouseAdder(splitter), new TreeSplitterMouseRemover(splitter), TreeSplitterHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new TreeSplitterMouseHandler(filePanel).Invoke));

			splitter = filePanel.gridSplitterPreview;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new PreviewSplitterMouseAdder(splitter), new PreviewSplitterMouseRemover(splitter), PreviewSplitterHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new PreviewSplitterMouseHandler(filePanel).Invoke));

			splitter = filePanel.gridSplitterImagePreview;
			RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new ImageSplitterMouseAdder(splitter), new ImageSplitterMouseRemover(splitter), ImageSplitterHandlerFactory.Instance).AddHandler(new MouseButtonEventHandler(new ImageSplitterMouseHandler(filePanel).Invoke));

			// The layout step runs only after Dispatch completes, so the state reset and handlers
			// above are in place before column widths and window position are applied.
			FSharpAsync<Unit> dispatched = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<Unit>> layout = new PanelLayoutAsync(filePanel, uid, defText);
			return AsyncPrimitives.MakeAsync<Unit>(new BindComputation3(dispatched, layout));
		}
	}

	/// <summary>
	/// Passes the Visibility produced by computation on to binder, for example a ShowPanelAsync.
	/// </summary>
	[Serializable]
	internal sealed class BindVisibility : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Visibility> computation;

		public FSharpFunc<Visibility, FSharpAsync<Unit>> binder;

		internal BindVisibility(FSharpAsync<Visibility> computation, FSharpFunc<Visibility, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Visibility>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class AfterCrashCheck : FSharpFunc<Misc.successOrFailure, FSharpAsync<Unit>>
	{
		public wnd_file_panel filePanel;

		public Tabbles_decl.userData uid;

		public string defText;

		internal AfterCrashCheck(wnd_file_panel filePanel, Tabbles_decl.userData uid, string defText)
		{
			this.filePanel = filePanel;
			this.uid = uid;
			this.defText = defText;
		}
	}
}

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

    /// <summary>
    /// Adds a handler to MouseMove of the TreeView it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeMouseMoveAdder : FSharpFunc<MouseEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeMouseMoveAdder(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseMove += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseMove of the TreeView it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeMouseMoveRemover : FSharpFunc<MouseEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeMouseMoveRemover(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseMove -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TreeMouseMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal static readonly TreeMouseMoveHandlerFactory Instance = new TreeMouseMoveHandlerFactory();

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to DragEnter of the TreeView it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragEnterAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDragEnterAdder(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from DragEnter of the TreeView it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragEnterRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDragEnterRemover(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.DragEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a DragEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        internal static readonly TreeDragEnterHandlerFactory Instance = new TreeDragEnterHandlerFactory();

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to MouseLeave of the TreeView it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragMoveAdder : FSharpFunc<MouseEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDragMoveAdder(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseLeave of the TreeView it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragMoveRemover : FSharpFunc<MouseEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDragMoveRemover(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal static readonly TreeDragMoveHandlerFactory Instance = new TreeDragMoveHandlerFactory();

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to Drop of the TreeView it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDropAdder : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDropAdder(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.Drop += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from Drop of the TreeView it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeDropRemover : FSharpFunc<DragEventHandler, Unit>
    {
        public TreeView eventTarget;

        internal TreeDropRemover(TreeView eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(DragEventHandler eventDelegate)
        {
            this.eventTarget.Drop -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a DragEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TreeDropHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
    {
        internal static readonly TreeDropHandlerFactory Instance = new TreeDropHandlerFactory();

        public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
        {
            return new DragEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to MouseLeftButtonDown of the TextBlock it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ViewingLabelClickAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal ViewingLabelClickAdder(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseLeftButtonDown of the TextBlock it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ViewingLabelClickRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal ViewingLabelClickRemover(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ViewingLabelHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly ViewingLabelHandlerFactory Instance = new ViewingLabelHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to MouseLeftButtonDown of the TextBlock it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class SearchAllFilesClickAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal SearchAllFilesClickAdder(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseLeftButtonDown of the TextBlock it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class SearchAllFilesClickRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal SearchAllFilesClickRemover(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class SearchAllFilesHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly SearchAllFilesHandlerFactory Instance = new SearchAllFilesHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to MouseLeftButtonDown of the TextBlock it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class SearchAgainClickAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal SearchAgainClickAdder(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from MouseLeftButtonDown of the TextBlock it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class SearchAgainClickRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal SearchAgainClickRemover(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class SearchAgainHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly SearchAgainHandlerFactory Instance = new SearchAgainHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseLeftButtonUp of the GridSplitter it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeSplitterMouseAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal TreeSplitterMouseAdder(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseLeftButtonUp of the GridSplitter it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class TreeSplitterMouseRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal TreeSplitterMouseRemover(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class TreeSplitterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly TreeSplitterHandlerFactory Instance = new TreeSplitterHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseLeftButtonUp of the GridSplitter it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSplitterMouseAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal PreviewSplitterMouseAdder(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseLeftButtonUp of the GridSplitter it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSplitterMouseRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal PreviewSplitterMouseRemover(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSplitterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly PreviewSplitterHandlerFactory Instance = new PreviewSplitterHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// Adds a handler to PreviewMouseLeftButtonUp of the GridSplitter it holds: the add half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ImageSplitterMouseAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal ImageSplitterMouseAdder(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from PreviewMouseLeftButtonUp of the GridSplitter it holds: the remove half of an F# event over it.
    /// </summary>
    [Serializable]
    internal sealed class ImageSplitterMouseRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public GridSplitter eventTarget;

        internal ImageSplitterMouseRemover(GridSplitter eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.PreviewMouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Turns a curried F# handler (sender, then event args) into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ImageSplitterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly ImageSplitterHandlerFactory Instance = new ImageSplitterHandlerFactory();

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler((sender, args) => callback.Invoke(sender).Invoke(args));
        }
    }

    /// <summary>
    /// A move over the tree with the left button up ends a press on a tabble of the tree that never became a drag.
    /// </summary>
    [Serializable]
    internal sealed class TreeMouseMoveHandler
    {
        public wnd_file_panel fp;

        internal TreeMouseMoveHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            if (ea.LeftButton == MouseButtonState.Released && MiscAfterDb2.g_left_mouse_button_state_fp is MiscAfterDb2.left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble_tree)
            {
                MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
            }
        }
    }

    /// <summary>
    /// A drag entering the tree leaves the address bar and the file list: their explanations are hidden.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragEnterHandler
    {
        public wnd_file_panel fp;

        internal TreeDragEnterHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, DragEventArgs ea)
        {
            fp.wnd_drag_atb.Hide();
            fp.wnd_drag_file_panel.Hide();
        }
    }

    /// <summary>
    /// The pointer leaving the tree hides the explanation shown over its tabbles.
    /// </summary>
    [Serializable]
    internal sealed class TreeDragMoveHandler
    {
        public wnd_file_panel fp;

        internal TreeDragMoveHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseEventArgs ea)
        {
            fp.wnd_drag_tabble.Hide();
        }
    }

    /// <summary>
    /// A drop on the tree ends the drag: no explanation stays on screen.
    /// </summary>
    [Serializable]
    internal sealed class TreeDropHandler
    {
        public wnd_file_panel fp;

        internal TreeDropHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, DragEventArgs ea)
        {
            fp.wnd_drag_tabble.Hide();
            fp.wnd_drag_file.Hide();
            fp.wnd_drag_file_panel.Hide();
        }
    }

    /// <summary>
    /// The back button takes a panel showing a folder up to its parent folder.
    /// </summary>
    [Serializable]
    internal sealed class BackButtonClickHandler
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal BackButtonClickHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> up = mainRec.go_to_parent_dir(fp, uid, ActivateSearchFunc.Instance);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(up), null);
        }
    }

    /// <summary>
    /// A click on the line telling what the panel shows goes to the search box, to search something else.
    /// </summary>
    [Serializable]
    internal sealed class ViewingLabelClickHandler
    {
        public wnd_file_panel fp;

        internal ViewingLabelClickHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            fp.txt_search.Focus();
        }
    }

    /// <summary>
    /// Searches the text typed in the panel among all the files in the database: the workspace, with the filter kept.
    /// </summary>
    [Serializable]
    internal sealed class SearchAllFilesClickHandler
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal SearchAllFilesClickHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> search = mainRec.activateSearchFp(uid.udWorkspaceTabble, Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none), true, fp, null, Misc.reset_file_filter.Rf_do_not_reset_filter, uid, new Tabbles_decl.initTabbleElementData("--unused-fi9kf4if4r", FSharpOption<string>.Some("--ws"), false, true, uid.udColorGeneric, false, FSharpOption<string>.Some(uid.udUserName), false, (FSharpOption<int>)null));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(search), null);
        }
    }

    /// <summary>
    /// Starts a new search in the database from this panel, as the start-new-search control does.
    /// </summary>
    [Serializable]
    internal sealed class SearchAgainClickHandler
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal SearchAgainClickHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            new PanelClickHandler(fp, uid).Invoke(s, ea);
        }
    }

    /// <summary>
    /// Keeps the width the user gives the tree column for the next panels.
    /// </summary>
    [Serializable]
    internal sealed class TreeSplitterMouseHandler
    {
        public wnd_file_panel fp;

        internal TreeSplitterMouseHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            configFile.gWtSideTreeColumn = fp.columnDefTree.ActualWidth;
        }
    }

    /// <summary>
    /// Keeps the width the user gives the preview column for the next panels.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSplitterMouseHandler
    {
        public wnd_file_panel fp;

        internal PreviewSplitterMouseHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            configFile.gWtPreviewColumn = fp.columnDefPreview.ActualWidth;
        }
    }

    /// <summary>
    /// Keeps the height the user gives the image row of the preview for the next panels.
    /// </summary>
    [Serializable]
    internal sealed class ImageSplitterMouseHandler
    {
        public wnd_file_panel fp;

        internal ImageSplitterMouseHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            configFile.gHtImagePreviewSidePanelRow = fp.rowDefPreviewImg.ActualHeight;
        }
    }

    /// <summary>
    /// Sets up a panel that shows file items (the wrapping one and the list one): it takes files
    /// dropped on it.
    /// </summary>
    [Serializable]
    internal sealed class FilesPanelInitializer : FSharpFunc<Panel, Unit>
    {
        public wnd_file_panel fp;

        internal FilesPanelInitializer(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(Panel p)
        {
            p.AllowDrop = true;
            return null;
        }
    }
}

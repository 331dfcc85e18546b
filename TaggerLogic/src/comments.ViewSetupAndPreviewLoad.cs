/*
 * Loads a content item's preview and comments panel as F# async computations built from explicit
 * closure objects. PreviewFileAsync is the entry point: it delays DispatchPreviewLoad and wraps it
 * in a try-with that sends any exception to HandlePreviewError. DispatchPreviewLoad first awaits
 * the async from Tabbles_decl.disp() and only then runs PreviewLoader. PreviewLoader fills or
 * clears the thumbnail area, then the comments step fills svCommentsAndTags. The Bind, Sequence
 * and Return classes are the glue that chains these steps in order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class comments
{
	internal sealed partial class CommentsViewSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// The five arguments are stored unchanged and passed on to PreviewContentLoader each time
		/// Invoke runs.
		/// </summary>
		internal CommentsViewSetup(
			Tabbles_decl.ctInDbFormat ct,
			FSharpOption<TextBlock> txtToNeverRemoveFromDp,
			DockPanel dp,
			ScrollViewer sv,
			FSharpOption<Window> windowForTitle)
		{
			this.Content = ct;
			this.txtToNeverRemoveFromDp = txtToNeverRemoveFromDp;
			this.DockHost = dp;
			this.Scroller = sv;
			this.windowForTitle = windowForTitle;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Delay means the loader's body does not run until the returned async is started. Each
			// start runs it again with the same stored arguments.
			var loader = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PreviewContentLoader(Content, txtToNeverRemoveFromDp, DockHost, Scroller, windowForTitle));
			return AsyncPrimitives.MakeAsync<Unit>(new TryWithHandler(loader));
		}
	}

	/// <summary>
	/// Picks the preview elements out of a container's children: an Image or a TextBlock gives
	/// Some, anything else gives None.
	/// </summary>
	internal sealed class PreviewElementFinder : FSharpFunc<object, FSharpOption<UIElement>>
	{
		public wnd_file_panel FilePanel;

		internal PreviewElementFinder(wnd_file_panel fp)
		{
			this.FilePanel = fp;
		}

		public override FSharpOption<UIElement> Invoke(object element)
		{
			if (element is Image)
			{
				Image img = (Image)element;
				return FSharpOption<UIElement>.Some(img);
			}
			if (!(element is TextBlock))
			{
				// Returning null gives F# None, so elements that are neither images nor text
				// blocks are skipped.
				return null;
			}
			TextBlock txt = (TextBlock)element;
			// The panel's own "preview not supported" text block is compared with F# generic
			// equality and gives None, so it is never returned as preview content.
			if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<TextBlock>(txt, FilePanel.txtPreviewNotSupported))
			{
				return null;
			}
			else
			{
				return FSharpOption<UIElement>.Some(txt);
			}
		}
	}

	/// <summary>
	/// Receives the result of the fileSupportedForPreview check and updates the thumbnail area to
	/// match it.
	/// </summary>
	internal sealed class PreviewSupportHandler : FSharpFunc<bool, FSharpAsync<Unit>>
	{
		public Tabbles_decl.ctInDbFormat Content;
		public wnd_file_panel FilePanel;

		internal PreviewSupportHandler(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp)
		{
			this.Content = ct;
			this.FilePanel = fp;
		}

		public override FSharpAsync<Unit> Invoke(bool preview_supportata)
		{
			if (preview_supportata)
			{
				// txtPreviewNotSupported is passed as the text block never to remove from
				// dpThumbnail. It is then collapsed, so it stays in the panel but is hidden while
				// a picture is shown.
				comments.aggiorna_pic_nel_viewer(Content, FSharpOption<TextBlock>.Some(FilePanel.txtPreviewNotSupported), FilePanel.dpThumbnail, FilePanel.svThumbnail, null);
				((UIElement)FilePanel.txtPreviewNotSupported).Visibility = Visibility.Collapsed;
				return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// For a file that cannot be previewed, the thumbnails are cleared and the unsupported
			// message is shown instead.
			comments.ClearThumbnailsShowUnsupported(FilePanel, null);
			return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Runs the bool-returning support check, then passes its result to the binder, which is a
	/// PreviewSupportHandler.
	/// </summary>
	internal sealed class BindPreviewSupport : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<bool> computation;
		public FSharpFunc<bool, FSharpAsync<Unit>> binder;

		internal BindPreviewSupport(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Builds the comments control for the item and hosts it in the file panel.
	/// </summary>
	internal sealed class CommentsContentSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public Tabbles_decl.ctInDbFormat Content;
		public wnd_file_panel FilePanel;
		public ucComments CommentsControl;

		internal CommentsContentSetter(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp, ucComments ucCo)
		{
			this.Content = ct;
			this.FilePanel = fp;
			this.CommentsControl = ucCo;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The control is initialised against svCommentsAndTags before it becomes that viewer's
			// content, so it is already set up when it first appears.
			comments.initCommentsUserControl(CommentsControl, Content, FilePanel.svCommentsAndTags, FilePanel, null, Microsoft.FSharp.Core.FSharpOption<ScrollViewer>.Some(FilePanel.svCommentsAndTags));
			FilePanel.svCommentsAndTags.Content = CommentsControl;
			return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns an async built in advance. This lets an existing
	/// computation serve as the second half of a Bind.
	/// </summary>
	internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpAsync<Unit> computation2;

		internal ReturnComputation3(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 to completion, then runs the computation that part2 returns.
	/// </summary>
	internal sealed class SequenceComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	internal sealed class PreviewLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public Tabbles_decl.ctInDbFormat Content;
		public wnd_file_panel FilePanel;

		internal PreviewLoader(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp)
		{
			this.Content = ct;
			this.FilePanel = fp;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The comments control is created here, before the preview step runs, and reaches
			// CommentsContentSetter only through its constructor.
			var ucCo = new ucComments();
			FSharpAsync<Unit> previewStep;
			// Only file items can be previewed. Every other kind of content goes to the else
			// branch.
			if (Content is Tabbles_decl.ctInDbFormat.CtFile)
			{
				var ctFile = (Tabbles_decl.ctInDbFormat.CtFile)Content;
				var fl = ctFile.Item;
				// fiPath is checked asynchronously, so the thumbnail work waits for the answer
				// before PreviewSupportHandler runs.
				FSharpAsync<bool> supported = MiscBeforeDb.fileSupportedForPreview(fl.fiPath);
				previewStep = AsyncPrimitives.MakeAsync<Unit>(new BindPreviewSupport(supported, new PreviewSupportHandler(Content, FilePanel)));
			}
			else
			{
				// This call runs at once, while Invoke executes, not when previewStep is later
				// awaited.
				comments.ClearThumbnailsShowUnsupported(FilePanel, null);
				previewStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			var commentsStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CommentsContentSetter(Content, FilePanel, ucCo));
			// The preview step is always sequenced before the comments step, so the thumbnail is
			// settled before the comments panel is filled.
			return AsyncPrimitives.MakeAsync<Unit>(new SequenceComputations(previewStep, new ReturnComputation3(commentsStep)));
		}
	}

	/// <summary>
	/// Awaits computation, then continues with the computation that binder returns.
	/// DispatchPreviewLoad uses this to start PreviewLoader once disp() has finished.
	/// </summary>
	internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal BindUnitComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	internal sealed class DispatchPreviewLoad : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public Tabbles_decl.ctInDbFormat Content;
		public wnd_file_panel FilePanel;

		internal DispatchPreviewLoad(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp)
		{
			this.Content = ct;
			this.FilePanel = fp;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// PreviewLoader touches the panel's controls, so it is bound after this async
			// completes and not started alongside it.
			FSharpAsync<Unit> toUiThread = Tabbles_decl.disp();
			return AsyncPrimitives.MakeAsync<Unit>(new BindUnitComputation(toUiThread, new PreviewLoader(Content, FilePanel)));
		}
	}

	/// <summary>
	/// Completes the activation at once with the unit result, represented by null.
	/// </summary>
	internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly SuccessReturn Instance = new SuccessReturn();

		internal SuccessReturn()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}
	}

	/// <summary>
	/// Gives an async that finishes immediately with no work, built from the shared SuccessReturn
	/// instance.
	/// </summary>
	internal sealed class EmptyComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly EmptyComputation Instance = new EmptyComputation();

		internal EmptyComputation()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync<Unit>(SuccessReturn.Instance);
		}
	}

	internal sealed partial class UnitBindState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		/// <summary>
		/// Holds a unit computation together with the binder to run after it, in the same shape as
		/// BindUnitComputation.
		/// </summary>
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal UnitBindState(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}
	}

	/// <summary>
	/// Turns every exception into Some handler, so no exception from the preview load goes
	/// unhandled here.
	/// </summary>
	internal sealed class ExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		internal static readonly ExceptionHandler Instance = new ExceptionHandler();

		internal ExceptionHandler()
		{
		}

		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(comments.HandlePreviewError(x));
		}
	}

	/// <summary>
	/// Runs computation inside a try-with and sends any exception to ExceptionHandler.Instance.
	/// </summary>
	internal sealed class TryWithComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;

		internal TryWithComputation(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionHandler.Instance);
		}
	}

	internal sealed class PreviewFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public Tabbles_decl.ctInDbFormat Content;
		public wnd_file_panel FilePanel;

		internal PreviewFileAsync(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp)
		{
			this.Content = ct;
			this.FilePanel = fp;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Delay keeps the dispatch and load from starting until the returned async runs, so a
			// failure while the load is built is also caught by the try-with.
			var load = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DispatchPreviewLoad(Content, FilePanel));
			return AsyncPrimitives.MakeAsync<Unit>(new TryWithComputation(load));
		}
	}
}

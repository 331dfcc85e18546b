/*
 * Moves the image viewer back to the item before the current one in its file panel, built as
 * chained F# async closures. LoadItemsStep fetches the panel's item list. ItemsListHandler then
 * runs PreviousItemNavigator under a try/with that hands any exception to HandleViewerError. The
 * navigator picks the previous item and either refreshes the viewer directly or, for plain files,
 * first checks preview support and then runs FileExistsCheck before PreviewContinuation. Each
 * closure passes the captured viewer, panel and aggiorna_pic_nel_viewer callback down the chain,
 * and ViewerContext separately refreshes the viewer for the item it already shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb2
{
	internal sealed partial class PreviewDecision<T> : FSharpFunc<bool, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Captures what is needed after the preview-support check; fi is used only to build the
		/// FileExistsCheck, while prevIfi is handed on to PreviewContinuation.
		/// </summary>
		internal PreviewDecision(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item prevIfi, Tabbles_decl.fileInDbFormat fi)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
			this.prevIfi = prevIfi;
			this.FileEntry = fi;
		}

		/// <summary>
		/// Receives the result of fileSupportedForPreview. Delay keeps FileExistsCheck from running
		/// until the returned async is started. AsyncBindBoolCheck joins its bool result with
		/// PreviewContinuation, which already holds preview_supportata, so the continuation sees
		/// both answers.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(bool preview_supportata)
		{
			FSharpAsync<bool> fileExists = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FileExistsCheck(FileEntry));
			FSharpFunc<bool, FSharpAsync<Unit>> continuation = new PreviewContinuation<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, prevIfi, preview_supportata);
			return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindBoolCheck(fileExists, continuation));
		}
	}

	/// <summary>
	/// Async body that runs a bool computation and passes its result to binder; the whole async
	/// completes with whatever binder's async yields. It chains fileSupportedForPreview into
	/// PreviewDecision.
	/// </summary>
	[Serializable]
	internal sealed class PreviewBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<bool> computation;
		public FSharpFunc<bool, FSharpAsync<Unit>> binder;

		internal PreviewBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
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
	/// Delayed body of the navigation: CurrentItem is the item the step was built for, and ifis is
	/// the list loaded from the panel by LoadItemsStep.
	/// </summary>
	[Serializable]
	internal sealed class PreviousItemNavigator<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_image_viewer ImageViewer;
		public wnd_file_panel FilePanel;
		/// <summary>
		/// Curried callback taking an entry, an optional T, a DockPanel, a ScrollViewer and an
		/// optional Window; it is only passed along here, never called.
		/// </summary>
		public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
		public i_file_item CurrentItem;
		public FSharpList<i_file_item> ifis;

		internal PreviousItemNavigator(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi, FSharpList<i_file_item> ifis)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
			this.CurrentItem = ifi;
			this.ifis = ifis;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// List.findIndex throws when no item matches the predicate, and that exception is
			// caught by the enclosing ErrorGuardedRun and routed to HandleViewerError.
			int indexOfCurrent = ListModule.FindIndex<i_file_item>(new FileItemEqualityPredicate(CurrentItem), ifis);
			int indexOfPrev = indexOfCurrent - 1;
			// There is no previous item before index 0. For example, current index 0 gives -1, so
			// the user gets an information popup with no buttons and the async ends without
			// touching the viewer; current index 3 moves on to index 2.
			if (indexOfPrev < 0)
			{
				popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.reachbe), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// FSharpList indexing walks from the head, so this is a second linear pass after the
			// search.
			i_file_item prevIfi = ifis[indexOfPrev];
			Tabbles_decl.ctInDbFormat prevCt = prevIfi.ifi_ct;
			// Any entry that is not a file entry is refreshed directly, skipping the preview and
			// existence checks.
			if (prevCt is Tabbles_decl.ctInDbFormat.CtGen || !(prevCt is Tabbles_decl.ctInDbFormat.CtFile))
			{
				FSharpAsync<Unit> refresh = RefreshViewerForItem<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, prevIfi);
				return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep4(refresh, AsyncSuccessUnitFactory.Instance));
			}
			Tabbles_decl.fileInDbFormat prevFi = ((Tabbles_decl.ctInDbFormat.CtFile)prevCt).Item;
			// Folders take the same direct refresh path as non-file entries.
			if (prevFi.fiIsDir)
			{
				FSharpAsync<Unit> refresh = RefreshViewerForItem<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, prevIfi);
				return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindWrapper(refresh, AsyncSuccessUnitTwoFactory.Instance));
			}
			// Only plain files reach this point: preview support is checked for the path first,
			// and PreviewDecision then goes on with the file check.
			FSharpAsync<bool> previewSupported = MiscBeforeDb.fileSupportedForPreview(prevFi.fiPath);
			FSharpFunc<bool, FSharpAsync<Unit>> decision = new PreviewDecision<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, prevIfi, prevFi);
			return AsyncPrimitives.MakeAsync<Unit>(new PreviewBindStep(previewSupported, decision));
		}
	}

	/// <summary>
	/// Exception handler for the try/with. It returns Some for every exception, so each failure
	/// becomes the async built by HandleViewerError instead of propagating.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToAction : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		internal ExceptionToAction()
		{
		}

		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(HandleViewerError(x));
		}

		/// <summary>
		/// Holds no state, so one shared instance serves every ErrorGuardedRun.
		/// </summary>
		internal static readonly ExceptionToAction Instance = new ExceptionToAction();
	}

	/// <summary>
	/// Runs computation through AsyncPrimitives.TryWith, so an exception raised while it runs goes
	/// to ExceptionToAction.
	/// </summary>
	[Serializable]
	internal sealed class ErrorGuardedRun : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;

		internal ErrorGuardedRun(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToAction.Instance);
		}
	}

	/// <summary>
	/// Receives the list loaded from the panel and builds the guarded navigation step.
	/// </summary>
	[Serializable]
	internal sealed class ItemsListHandler<T> : FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>>
	{
		public wnd_image_viewer ImageViewer;
		public wnd_file_panel FilePanel;
		public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
		public i_file_item CurrentItem;

		internal ItemsListHandler(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
			this.CurrentItem = ifi;
		}

		public override FSharpAsync<Unit> Invoke(FSharpList<i_file_item> ifis)
		{
			// Delay makes the list search and index checks run inside the try/with rather than
			// while this async is being built, so their exceptions are caught as well.
			FSharpAsync<Unit> navigation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PreviousItemNavigator<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, CurrentItem, ifis));
			return AsyncPrimitives.MakeAsync<Unit>(new ErrorGuardedRun(navigation));
		}
	}

	/// <summary>
	/// Binds the list-loading computation to ItemsListHandler; the overall async completes when the
	/// handler's async does.
	/// </summary>
	[Serializable]
	internal sealed class ItemsListBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<FSharpList<i_file_item>> computation;
		public FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>> binder;

		internal ItemsListBind(FSharpAsync<FSharpList<i_file_item>> computation, FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, FSharpList<i_file_item>>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// First step of the chain; the viewer, panel and callback are only passed through it.
	/// </summary>
	[Serializable]
	internal sealed class LoadItemsStep<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_image_viewer ImageViewer;
		public wnd_file_panel FilePanel;
		public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
		public i_file_item CurrentItem;

		internal LoadItemsStep(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, i_file_item ifi)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
			this.CurrentItem = ifi;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The item list is fetched each time this step runs, and navigation uses whatever list
			// this call returns.
			FSharpAsync<FSharpList<i_file_item>> ifis = Misc.allIfisInFp(FilePanel);
			FSharpFunc<FSharpList<i_file_item>, FSharpAsync<Unit>> handler = new ItemsListHandler<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, CurrentItem);
			return AsyncPrimitives.MakeAsync<Unit>(new ItemsListBind(ifis, handler));
		}
	}

	/// <summary>
	/// Completes an async immediately with the unit result.
	/// </summary>
	[Serializable]
	internal sealed class SuccessUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal SuccessUnit()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// F# represents unit as null at runtime, so null is the unit value.
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly SuccessUnit Instance = new SuccessUnit();
	}

	[Serializable]
	internal sealed class EmptyUnitAction : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal EmptyUnitAction()
		{
		}

		/// <summary>
		/// Ignores its argument and finishes at once; it is the binder used after a refresh that
		/// needs no follow-up.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit _arg17)
		{
			return AsyncPrimitives.MakeAsync<Unit>(SuccessUnit.Instance);
		}

		internal static readonly EmptyUnitAction Instance = new EmptyUnitAction();
	}

	/// <summary>
	/// Same bind pattern as PreviewBindStep, here for a unit-valued computation followed by a
	/// unit-valued binder.
	/// </summary>
	[Serializable]
	internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	internal sealed class ViewerContext<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public wnd_image_viewer ImageViewer;
		public wnd_file_panel FilePanel;
		public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

		internal ViewerContext(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// ImageViewer.ifi is read when Invoke runs, so the refresh targets whatever item the
			// viewer holds at that moment; EmptyUnitAction then ends the async with unit.
			FSharpAsync<Unit> refresh = RefreshViewerForItem<T>(ImageViewer, FilePanel, aggiorna_pic_nel_viewer, ImageViewer.ifi);
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep(refresh, EmptyUnitAction.Instance));
		}
	}

	[Serializable]
	internal sealed partial class ViewerPictureRefresher<T>
	{
		/// <summary>
		/// The same three values every closure in this chain captures, stored for use by this
		/// type's other members.
		/// </summary>
		public wnd_image_viewer ImageViewer;
		public wnd_file_panel FilePanel;
		public FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

		public ViewerPictureRefresher(wnd_image_viewer vi, wnd_file_panel fp, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
		{
			this.ImageViewer = vi;
			this.FilePanel = fp;
			this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
		}
	}
}

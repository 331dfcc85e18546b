/*
 * Builds an asynchronous quick-open step from small F# function objects that hold their arguments
 * as fields and chain through AsyncPrimitives.Bind. FilePanelListProvider reads the panel list
 * from Misc.g_fps, and QuickOpenFromFilePanels takes such a list. It first runs
 * Tabbles_decl.disp() and only then passes the same list to QuickOpenContinuation. That
 * continuation looks for an active file panel and calls the curried uiQuickOpenTabbles either with
 * no window or with the active panel, then ends with an async that completes with unit. Other
 * small types match volume handles, hold drive-removal arguments and return a stored rebuild
 * option.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class wndInvisible
{
  internal sealed partial class FilePanelListProvider : FSharpFunc<Unit, FSharpList<wnd_file_panel>>
  {
    /// <summary>
    /// Reads the shared Misc.g_fps on each call, so the list reflects the panels open at that
    /// moment rather than when Instance was created.
    /// </summary>
    public override FSharpList<wnd_file_panel> Invoke(Unit unit)
    {
      return Misc.g_fps;
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly FilePanelListProvider Instance = new FilePanelListProvider();
  }

  [Serializable]
  internal sealed class ActiveWindowTest : FSharpFunc<wnd_file_panel, bool>
  {
    /// <summary>
    /// Predicate passed to ListUtils.pick in QuickOpenContinuation; the panel it selects becomes
    /// the window the quick-open UI is opened against.
    /// </summary>
    public override bool Invoke(wnd_file_panel fp)
    {
      return fp.IsActive;
    }

    internal static readonly ActiveWindowTest Instance = new ActiveWindowTest();
  }

  [Serializable]
  internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Completes at once through the activation's success path; null is the F# representation of
    /// the unit value.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompletedAsyncStep Instance = new CompletedAsyncStep();
  }

  [Serializable]
  internal sealed class MakeCompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Yields an async that does nothing and returns unit, used as the last binder so the chain
    /// ends after the quick-open call.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncStep.Instance);
    }

    internal static readonly MakeCompletedAsync Instance = new MakeCompletedAsync();
  }

  /// <summary>
  /// Runs computation, passes its unit result to binder and then runs the async that binder
  /// returns, all under the caller's activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Behaves the same as CompletedAsyncStep; this copy feeds AsyncUnitFactory on the active-panel
  /// branch.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompletedAsyncUnit Instance = new CompletedAsyncUnit();
  }

  [Serializable]
  internal sealed class AsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncUnit.Instance);
    }

    internal static readonly AsyncUnitFactory Instance = new AsyncUnitFactory();
  }

  /// <summary>
  /// Same bind shape as BindAsyncComputation, paired with AsyncUnitFactory on the branch where an
  /// active panel exists.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Second stage of the quick-open chain, run after Tabbles_decl.disp() completes; fps is the list
  /// held by QuickOpenFromFilePanels.
  /// </summary>
  [Serializable]
  internal sealed class QuickOpenContinuation<TData, TContinuation> : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Curried six-argument function: optional data, optional owner window, optional file panel,
    /// the continuation, the dropdown-menu mode and the user data, returning the async that runs
    /// the quick-open UI.
    /// </summary>
    public FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles;
    public TContinuation continueAfterQuickOpen;
    public Tabbles_decl.userData uid;
    public FSharpList<wnd_file_panel> fps;

    internal QuickOpenContinuation(
      FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles,
      TContinuation continueAfterQuickOpen, Tabbles_decl.userData uid,
      FSharpList<wnd_file_panel> fps)
    {
      this.uiQuickOpenTabbles = uiQuickOpenTabbles;
      this.continueAfterQuickOpen = continueAfterQuickOpen;
      this.uid = uid;
      this.fps = fps;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // A null option is F# None, meaning no panel was picked; an empty fps also leads to this
      // branch.
      FSharpOption<wnd_file_panel> activePanel =
        ListUtils.pick<wnd_file_panel>(ActiveWindowTest.Instance, fps);
      if (activePanel == null)
      {
        // InvokeFast applies the first five curried arguments in one call and Invoke(uid) supplies
        // the sixth; data, window and panel are all None here.
        FSharpAsync<Unit> quickOpen =
          FSharpFunc<FSharpOption<TData>, FSharpOption<Window>>.InvokeFast(
            uiQuickOpenTabbles, null, null, null, continueAfterQuickOpen,
            Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu).Invoke(uid);
        // The quick-open async runs first, then the chain finishes with unit.
        return AsyncPrimitives.MakeAsync<Unit>(
          new BindAsyncComputation(quickOpen, MakeCompletedAsync.Instance));
      }

      wnd_file_panel fp = activePanel.Value;
      // The wnd_file_panel is passed both as the owner Window and as the panel itself. The
      // dropdown mode is the same enable value used on the other branch.
      FSharpAsync<Unit> quickOpenOnPanel =
        FSharpFunc<FSharpOption<TData>, FSharpOption<Window>>.InvokeFast(
          uiQuickOpenTabbles, null, FSharpOption<Window>.Some(fp),
          FSharpOption<wnd_file_panel>.Some(fp), continueAfterQuickOpen,
          Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu).Invoke(uid);
      return AsyncPrimitives.MakeAsync<Unit>(
        new BindAsyncUnit(quickOpenOnPanel, AsyncUnitFactory.Instance));
    }
  }

  [Serializable]
  internal sealed class BindAsyncOperation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncOperation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// First stage that receives a panel list; it delays all panel inspection until the dispatch
  /// async has run.
  /// </summary>
  [Serializable]
  internal sealed class QuickOpenFromFilePanels<TData, TContinuation> : FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>>
  {
    public FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles;
    public TContinuation continueAfterQuickOpen;
    public Tabbles_decl.userData uid;

    internal QuickOpenFromFilePanels(
      FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles,
      TContinuation continueAfterQuickOpen, Tabbles_decl.userData uid)
    {
      this.uiQuickOpenTabbles = uiQuickOpenTabbles;
      this.continueAfterQuickOpen = continueAfterQuickOpen;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<wnd_file_panel> fps)
    {
      // Bound ahead of the continuation, so disp completes before the active panel is chosen.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation =
        new QuickOpenContinuation<TData, TContinuation>(uiQuickOpenTabbles, continueAfterQuickOpen, uid, fps);
      return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncOperation(dispatch, continuation));
    }
  }

  /// <summary>
  /// Its binder type matches QuickOpenFromFilePanels, so the list produced by computation can drive
  /// the quick-open stage.
  /// </summary>
  [Serializable]
  internal sealed class BindFilePanelListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<wnd_file_panel>> computation;
    public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;

    internal BindFilePanelListAsync(FSharpAsync<FSharpList<wnd_file_panel>> computation,
      FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<wnd_file_panel>>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class QuickOpenMessageHandler<TData, TContinuation> : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Same curried signature as in QuickOpenContinuation; the matching fields there receive these
    /// values.
    /// </summary>
    public FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles;
    public TContinuation continueAfterQuickOpen;
    public Tabbles_decl.userData uid;
    /// <summary>
    /// The message's wParam, kept with the other values this handler holds.
    /// </summary>
    public IntPtr wParam;

    internal QuickOpenMessageHandler(
      FSharpFunc<FSharpOption<TData>, FSharpFunc<FSharpOption<Window>,
      FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation,
      FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles,
      TContinuation continueAfterQuickOpen, Tabbles_decl.userData uid, IntPtr wParam)
    {
      this.uiQuickOpenTabbles = uiQuickOpenTabbles;
      this.continueAfterQuickOpen = continueAfterQuickOpen;
      this.uid = uid;
      this.wParam = wParam;
    }
  }

  [Serializable]
  internal sealed class VolumeHandleMatcher : FSharpFunc<IntPtr, bool>
  {
    /// <summary>
    /// The device-broadcast record whose dbch_handle identifies the volume being tested.
    /// </summary>
    public disk_watch.DEV_BROADCAST_HANDLE Volume;

    internal VolumeHandleMatcher(disk_watch.DEV_BROADCAST_HANDLE volume)
    {
      this.Volume = volume;
    }

    /// <summary>
    /// Compares raw handle values only; two IntPtr values are equal when they hold the same number.
    /// </summary>
    public override bool Invoke(IntPtr h)
    {
      return h == Volume.dbch_handle;
    }
  }

  [Serializable]
  internal sealed partial class DriveRemovalStep : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Curried: three strings, then user data, returning the async that removes what belongs to a
    /// drive.
    /// </summary>
    public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> removeElementForDrive;
    public Tabbles_decl.userData uid;
    /// <summary>
    /// Kept so the step knows which volume notification it is handling.
    /// </summary>
    public disk_watch.DEV_BROADCAST_HANDLE Volume;

    internal DriveRemovalStep(
      FSharpFunc<string, FSharpFunc<string, FSharpFunc<string,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> removeElementForDrive,
      Tabbles_decl.userData uid, disk_watch.DEV_BROADCAST_HANDLE volume)
    {
      this.removeElementForDrive = removeElementForDrive;
      this.uid = uid;
      this.Volume = volume;
    }
  }

  /// <summary>
  /// An async that completes immediately with mAkToRebuildLater, even when that option is None.
  /// </summary>
  [Serializable]
  internal sealed class ReturnRebuildResult<TItem> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>>>, AsyncReturn>
  {
    /// <summary>
    /// Option of a tabble, an optional item and a bring-into-view setting; None means there is
    /// nothing to rebuild.
    /// </summary>
    public FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>> mAkToRebuildLater;

    internal ReturnRebuildResult(FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>> mAkToRebuildLater)
    {
      this.mAkToRebuildLater = mAkToRebuildLater;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>>> ctxt)
    {
      return AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<TItem>, Misc.bringIntoView>>>.Success(ctxt, mAkToRebuildLater);
    }
  }

  [Serializable]
  internal sealed partial class DeferredRebuildStep<a> : FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<a>, Misc.bringIntoView>>>>
  {
  }
}

/*
 * Opens a tabble in a file panel as a chain of F# async steps, each written as its own closure
 * class. OpenFolderAsync starts the TabbleInitStep workflow in the background without waiting for
 * it. It then builds the list of active tabbles: one entry per path from Misc.getPathsToPath2 for
 * a folder set, otherwise a single entry. Next it stores that list on the panel, may reset the
 * file filter, clears paging and selection, refreshes tabble appearance, and ends by animating the
 * address bar and rebuilding the file window. Each Bind class holds one computation and its
 * continuation and passes both to AsyncPrimitives.Bind, so a step runs only after the one before
 * it succeeds. The wnd_file_panel instance is the state that these steps share and change.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;

public static partial class mainRec
{
  internal sealed partial class TabbleInitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Builds the background workflow that OpenFolderAsync starts without awaiting. A formula
    /// wrapping Tabble and InitData goes to Misc.updateVisitedLocationsHistory, and AsyncBindFinal
    /// chains UsageUpdateStep, built from Tabble and uid, after it. Because nothing awaits this
    /// workflow, it runs alongside the panel update, and the panel chain never sees its result.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> updateHistory =
        Misc.updateVisitedLocationsHistory(Tabbles_decl.formulaWithData.NewFkdTabble(new Tabbles_decl.logicalTabbleWithInitData(Tabble, InitData)));
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = (FSharpFunc<Unit, FSharpAsync<Unit>>)(object)new mainRec.UsageUpdateStep(Tabble, uid);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)new mainRec.AsyncBindFinal(updateHistory, continuation));
    }
  }

  /// <summary>
  /// Closure used with ListModule.MapIndexed that receives an index and a path and turns the path
  /// into a folder-set tabble. It holds the full path list only to recognise the last index, which
  /// is the only element that gets the caller's origin htwa.
  /// </summary>
  [Serializable]
  internal sealed class PathToActiveTabbleMapper : OptimizedClosures.FSharpFunc<int, string, Tabbles_decl.activeTabbleAndData>
  {
    public Tabbles_decl.TabOrigin htwa;

    public Tabbles_decl.initTabbleElementData InitData;

    public Tabbles_decl.logicalFolderShortcut Folder;

    public FSharpList<string> fullpaths;

    internal PathToActiveTabbleMapper(Tabbles_decl.TabOrigin htwa, Tabbles_decl.initTabbleElementData initData, Tabbles_decl.logicalFolderShortcut folder, FSharpList<string> fullpaths)
    {
      this.htwa = htwa;
      this.InitData = initData;
      this.Folder = folder;
      this.fullpaths = fullpaths;
    }

    /// <summary>
    /// Both arguments arrive in a single call, so MapIndexed can use this override directly instead
    /// of a curried call per argument.
    /// </summary>
    public override Tabbles_decl.activeTabbleAndData Invoke(int i, string fullpathI)
    {
      // string.Equals with null is true only when fullpathI itself is null, and such a path is
      // handed to Tabbles_decl.fail2 before any shortcut is built from it.
      if (string.Equals(fullpathI, (string)null))
        Tabbles_decl.fail2<Unit>(" fullpathI = null  dfjfij");

      // The new shortcut copies the machine name and owner id from the source Folder and puts
      // fullpathI in both path positions, so each generated tabble differs from the original
      // folder only by its path.
      Tabbles_decl.phTabble tabble =
        Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsFolder(
            new Tabbles_decl.logicalFolderShortcut(Folder.lfMachineName, fullpathI,
              Folder.lfIdUserOwner, fullpathI)));
      // Example: with paths [a; b; c], the calls for indexes 0 and 1 get TabOrigin.Htwa_from_atb
      // and only index 2 gets htwa. With a single path, index 0 is also the last, so that entry
      // gets htwa.
      if (i == fullpaths.Length - 1)
        return new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(tabble, htwa), InitData);

      return new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(tabble, Tabbles_decl.TabOrigin.Htwa_from_atb), InitData);
    }
  }

  /// <summary>
  /// Async body that completes at once with a list already built by LoadActiveTabblesAsync for the
  /// folder branch. The list is computed before MakeAsync, so this body only delivers it.
  /// </summary>
  [Serializable]
  internal sealed class ReturnPathsResult : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>, AsyncReturn>
  {
    public FSharpList<Tabbles_decl.activeTabbleAndData> paths2;

    internal ReturnPathsResult(FSharpList<Tabbles_decl.activeTabbleAndData> paths2)
    {
      this.paths2 = paths2;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>> ctxt)
    {
      return AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>.Success(ctxt, this.paths2);
    }
  }

  /// <summary>
  /// Same shape as ReturnPathsResult; it delivers the one-entry list built for every tabble that is
  /// not a folder set.
  /// </summary>
  [Serializable]
  internal sealed class ReturnPathsValue : FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Tabbles_decl.activeTabbleAndData> value;

    internal ReturnPathsValue(FSharpList<Tabbles_decl.activeTabbleAndData> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>> ctxt)
    {
      return AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Delayed body that turns the chosen tabble into the list of active tabbles the panel will show.
  /// Folder sets expand into one entry per path; any other tabble yields exactly one entry.
  /// </summary>
  [Serializable]
  internal sealed class LoadActiveTabblesAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>>>
  {
    public Tabbles_decl.phTabble Tabble;

    public Tabbles_decl.TabOrigin htwa;

    public Tabbles_decl.initTabbleElementData InitData;

    internal LoadActiveTabblesAsync(Tabbles_decl.phTabble tabble, Tabbles_decl.TabOrigin htwa, Tabbles_decl.initTabbleElementData initData)
    {
      this.Tabble = tabble;
      this.htwa = htwa;
      this.InitData = initData;
    }

    public override FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>> Invoke(Unit unitVar)
    {
      // Two checks are needed: the tabble must be the PhysicalSetCase union case, and its inner
      // set must carry the PtsFolder tag. Every other tabble, including physical sets of other
      // kinds, falls through to the single-entry branch below.
      if (Tabble is Tabbles_decl.phTabble.PhysicalSetCase)
      {
        Tabbles_decl.phTabble.PhysicalSetCase pts = (Tabbles_decl.phTabble.PhysicalSetCase)Tabble;
        if (pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder)
        {
          Tabbles_decl.logicalFolderShortcut shortcut =
            ((Tabbles_decl.physicalTabbleSet.PtsFolder)pts.Item).Item;
          string lfPath = shortcut.lfPath;
          // The path list comes from Misc.getPathsToPath2, started with an empty accumulator, and
          // the same list is given to the mapper so it can find the last index.
          FSharpList<string> pathsToPath2 =
            Misc.getPathsToPath2(lfPath, FSharpList<string>.Empty);
          // MapIndexed keeps the order of pathsToPath2. If that list is empty, the mapper never
          // runs and the panel receives an empty list.
          FSharpList<Tabbles_decl.activeTabbleAndData> paths2 =
            MapIndexed<string, Tabbles_decl.activeTabbleAndData>((FSharpFunc<int, FSharpFunc<string, Tabbles_decl.activeTabbleAndData>>)(object)new mainRec.PathToActiveTabbleMapper(htwa, InitData, shortcut, pathsToPath2)
          , pathsToPath2);
          return
            AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.activeTabbleAndData>>((FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>, AsyncReturn>)(object)new mainRec.ReturnPathsResult(paths2));
        }
      }

      // The non-folder branch keeps the original tabble and the caller's origin htwa, wrapped as a
      // one-element list so both branches return the same type.
      FSharpList<Tabbles_decl.activeTabbleAndData> paths3 =
        FSharpList<Tabbles_decl.activeTabbleAndData>.Cons(new Tabbles_decl.activeTabbleAndData(new Tabbles_decl.active_tabble(Tabble, htwa), InitData), FSharpList<Tabbles_decl.activeTabbleAndData>.Empty);
      return
        AsyncPrimitives.MakeAsync<FSharpList<Tabbles_decl.activeTabbleAndData>>((FSharpFunc<AsyncActivation<FSharpList<Tabbles_decl.activeTabbleAndData>>, AsyncReturn>)(object)new mainRec.ReturnPathsValue(paths3));
    }
  }

  /// <summary>
  /// Async body that completes with false. ResetFilterCheckAsync uses it when it does not reset the
  /// filter.
  /// </summary>
  [Serializable]
  internal sealed class FalseResultFunc : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    internal FalseResultFunc()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    /// <summary>
    /// The body has no state, so a single shared instance is reused and no new object is allocated
    /// for each call.
    /// </summary>
    internal static readonly mainRec.FalseResultFunc Instance = new mainRec.FalseResultFunc();
  }

  [Serializable]
  internal sealed class ResetFilterCheckAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public Misc.reset_file_filter Filter;

    internal ResetFilterCheckAsync(TaggerLibCSharp.wnd_file_panel filePanel, Misc.reset_file_filter filter)
    {
      this.FilePanel = filePanel;
      this.Filter = filter;
    }

    /// <summary>
    /// Only a reset_file_filter whose Tag is 1 skips the reset. Any other case runs
    /// Misc.reset_filter_fp on the panel and passes its bool on to AfterFilterResetAsync.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      if (Filter.Tag != 1)
        return Misc.reset_filter_fp(this.FilePanel);

      return AsyncPrimitives.MakeAsync<bool>((FSharpFunc<AsyncActivation<bool>, AsyncReturn>)(object)mainRec.FalseResultFunc.Instance);
    }
  }

  /// <summary>
  /// Async body that completes with F# unit.
  /// </summary>
  [Serializable]
  internal sealed class UnitResultFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal UnitResultFunc()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // F# unit is represented as null in .NET, so the cast passes the unit value rather than a
      // missing result.
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly mainRec.UnitResultFunc Instance = new mainRec.UnitResultFunc();
  }

  /// <summary>
  /// Continuation that ignores its input and returns an async finishing with unit. It closes the
  /// chain after the window rebuild so the whole workflow has type unit.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal UnitAsyncFunc()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)mainRec.UnitResultFunc.Instance);
    }

    internal static readonly mainRec.UnitAsyncFunc Instance = new mainRec.UnitAsyncFunc();
  }

  /// <summary>
  /// Pairs a unit computation with its binder; Invoke hands both to AsyncPrimitives.Bind, so the
  /// binder starts only when the computation succeeds. AnimateHighlightAsync uses it.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAsync5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Last real step of the chain: it runs mainSplit2b.animateAddressBarAndRebuildFileWindow with
  /// the panel, the optional item to highlight, and uid.
  /// </summary>
  [Serializable]
  internal sealed class AnimateHighlightAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    public Tabbles_decl.userData uid;

    internal AnimateHighlightAsync(TaggerLibCSharp.wnd_file_panel filePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
    {
      this.FilePanel = filePanel;
      this.ctToHighlight = ctToHighlight;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> rebuild =
        mainSplit2b.animateAddressBarAndRebuildFileWindow(this.FilePanel, this.ctToHighlight, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = (FSharpFunc<Unit, FSharpAsync<Unit>>)(object)mainRec.UnitAsyncFunc.Instance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)new mainRec.BindUnitAsync5(rebuild, continuation));
    }
  }

  /// <summary>
  /// Same bind shape as BindUnitAsync5, used by AfterFilterResetAsync to run the appearance refresh
  /// before the animation step.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAfterAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitAfterAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Continuation after the filter step. It receives the bool from ResetFilterCheckAsync and resets
  /// the panel's view state before redrawing.
  /// </summary>
  [Serializable]
  internal sealed class AfterFilterResetAsync : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    public Tabbles_decl.userData uid;

    internal AfterFilterResetAsync(TaggerLibCSharp.wnd_file_panel filePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
    {
      this.FilePanel = filePanel;
      this.ctToHighlight = ctToHighlight;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(bool filterWasReset)
    {
      // Page and selection are reset before the appearance refresh, so the refresh, which gets an
      // empty selection list and true, works on a panel with nothing selected and shows the first
      // page.
      this.FilePanel.curPage = 0;
      this.FilePanel.sas = FSharpList<TaggerLibCSharp.TabbleSelection>.Empty;
      FSharpAsync<Unit> refreshAppearance =
        MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(FSharpList<TaggerLibCSharp.TabbleSelection>.Empty, true, this.FilePanel);
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = (FSharpFunc<Unit, FSharpAsync<Unit>>)(object)new mainRec.AnimateHighlightAsync(this.FilePanel, this.ctToHighlight, this.uid);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)new mainRec.BindUnitAfterAsync(refreshAppearance, continuation));
    }
  }

  /// <summary>
  /// Binds a bool computation to a continuation that yields unit. AsyncPrimitives.Bind takes the
  /// result type first and the intermediate type second, hence Bind&lt;Unit, bool&gt;.
  /// </summary>
  [Serializable]
  internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Continuation that receives the loaded tabble list, stores it on the panel, and starts the
  /// filter-reset then redraw steps.
  /// </summary>
  [Serializable]
  internal sealed class AfterTabblesLoadedAsync : FSharpFunc<FSharpList<Tabbles_decl.activeTabbleAndData>, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    public Misc.reset_file_filter Filter;

    public Tabbles_decl.userData uid;

    internal AfterTabblesLoadedAsync(TaggerLibCSharp.wnd_file_panel filePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, Misc.reset_file_filter filter, Tabbles_decl.userData uid)
    {
      this.FilePanel = filePanel;
      this.ctToHighlight = ctToHighlight;
      this.Filter = filter;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.activeTabbleAndData> ats)
    {
      // The list is first passed through mainSplit2.seNecessarioAggiungiAskUsedODesktop with uid,
      // and the returned list, not the input, is what the panel stores.
      FSharpList<Tabbles_decl.activeTabbleAndData> ats2 =
        mainSplit2.seNecessarioAggiungiAskUsedODesktop(ats, this.uid);
      this.FilePanel.ats = ats2;
      // Delay means the filter check and any reset run only when the bind starts them, which is
      // after ats has been set on the panel.
      FSharpAsync<bool> resetFilter =
        DefaultAsyncBuilder.Delay<bool>((FSharpFunc<Unit, FSharpAsync<bool>>)(object)new mainRec.ResetFilterCheckAsync(FilePanel, Filter));
      FSharpFunc<bool, FSharpAsync<Unit>> continuation = (FSharpFunc<bool, FSharpAsync<Unit>>)(object)new mainRec.AfterFilterResetAsync(FilePanel, ctToHighlight, uid);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)new mainRec.BindBoolAsync(resetFilter, continuation));
    }
  }

  /// <summary>
  /// Binds the async that loads the tabble list to AfterTabblesLoadedAsync. The loader's result
  /// becomes the continuation's argument.
  /// </summary>
  [Serializable]
  internal sealed class BindTabblesAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Tabbles_decl.activeTabbleAndData>, FSharpAsync<Unit>> binder;

    internal BindTabblesAsync(FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>> computation, FSharpFunc<FSharpList<Tabbles_decl.activeTabbleAndData>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.activeTabbleAndData>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Entry closure of the workflow. It holds every value the later steps need and passes each step
  /// only the fields that step uses.
  /// </summary>
  [Serializable]
  internal sealed class OpenFolderAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.phTabble Tabble;

    public Tabbles_decl.TabOrigin htwa;

    public TaggerLibCSharp.wnd_file_panel FilePanel;

    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    public Misc.reset_file_filter Filter;

    public Tabbles_decl.userData uid;

    public Tabbles_decl.initTabbleElementData InitData;

    internal OpenFolderAsync(Tabbles_decl.phTabble tabble, Tabbles_decl.TabOrigin htwa, TaggerLibCSharp.wnd_file_panel filePanel, FSharpOption<Misc.ctToHighlight> ctToHighlight, Misc.reset_file_filter filter, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData initData)
    {
      this.Tabble = tabble;
      this.htwa = htwa;
      this.FilePanel = filePanel;
      this.ctToHighlight = ctToHighlight;
      this.Filter = filter;
      this.uid = uid;
      this.InitData = initData;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Delay wraps TabbleInitStep so its workflow is built only when the started async runs.
      FSharpAsync<Unit> initStep =
        DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)(object)new mainRec.TabbleInitStep(Tabble, uid, InitData));
      // Start returns without waiting and runs the wrapped workflow on the thread pool. A null
      // option is F# None, so no cancellation token is supplied. Failures in this branch are
      // handled by the catchAsyncExcAndShowCrashExceptCanceled wrapper and do not reach the chain
      // returned below.
      FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(initStep), (FSharpOption<CancellationToken>)null);
      // The list of active tabbles is produced lazily inside the returned async, and that async
      // decides the panel's contents whatever the background branch does.
      FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>> loadTabbles =
        DefaultAsyncBuilder.Delay<FSharpList<Tabbles_decl.activeTabbleAndData>>((FSharpFunc<Unit, FSharpAsync<FSharpList<Tabbles_decl.activeTabbleAndData>>>)(object)new mainRec.LoadActiveTabblesAsync(Tabble, htwa, InitData));
      FSharpFunc<FSharpList<Tabbles_decl.activeTabbleAndData>, FSharpAsync<Unit>> continuation =
        (FSharpFunc<FSharpList<Tabbles_decl.activeTabbleAndData>, FSharpAsync<Unit>>)(object)
        new mainRec.AfterTabblesLoadedAsync(this.FilePanel, this.ctToHighlight, this.Filter, this.uid);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)(object)
          new mainRec.BindTabblesAsync(loadTabbles, continuation));
    }
  }

  [Serializable]
  internal sealed partial class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Unit computation run first, with binder as its continuation. Both fields are hidden from
    /// debugger variable windows, as in the other bind classes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }
}

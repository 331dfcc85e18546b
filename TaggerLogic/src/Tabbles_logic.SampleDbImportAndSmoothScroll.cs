/*
 * Builds a background smooth-scroll worker and a handful of small callbacks, each a hand-written
 * F# closure (an FSharpFunc subclass) that the async builders compose. StartSmoothScroll is the
 * entry point: it runs bg(), then waits on the gAwakeThreadSmoothScroll wait handle, then lets
 * SmoothScrollDispatch read g_smooth_scroll_state. Only the state that tracks a file panel and
 * mouse positions leads to work: disp() runs first, then ScrollToPosition nudges one of the
 * panel's two scroll viewers by 35 units. Closures that capture nothing are held as static
 * Instance singletons; closures that capture values keep them in public fields set by their
 * constructors. The remaining closures are reusable pieces: a user-count workflow, log messages
 * for importing the default xml, constant false, unit and true results, a flag reader and a
 * global-result setter.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Db;
using dbComment = Db.comment;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;
using Path = System.IO.Path;
using userData = Tabbles_decl.userData;
using suggestedTabblesComputationResult = Tabbles_decl.suggestedTabblesComputationResult;
using static Misc;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class Tabbles_logic
{
  /// <summary>
  /// Continuation that runs a unit workflow and then feeds its unit result to a binder that
  /// produces the int workflow, all within the caller's activation context.
  /// </summary>
  [Serializable]
  internal sealed class IntBindContinuation : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<int>> binder;

    [DebuggerNonUserCode]
    internal IntBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind starts computation and, on success, calls binder with its result, so
    /// the int produced by the binder becomes this workflow's result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncPrimitives.Bind<int, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Body of a delayed workflow that captures a user and a database context, and yields an int once
  /// bg() has completed.
  /// </summary>
  [Serializable]
  internal sealed class UserCountComputation : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public userData uid;
    public tabblesEntities Database;

    [DebuggerNonUserCode]
    internal UserCountComputation(userData uid, tabblesEntities database)
    {
      this.uid = uid;
      this.Database = database;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      // bg() is bound first, so the ExampleTagCountProvider binder, built from uid and Database,
      // runs only after bg() completes.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<int>> binder = new ExampleTagCountProvider(uid, Database);
      return AsyncPrimitives.MakeAsync(new IntBindContinuation(computation, binder));
    }
  }

  /// <summary>
  /// Curried entry point: given a tabblesEntities instance, it returns a workflow for the user
  /// captured at construction.
  /// </summary>
  [Serializable]
  internal sealed class UserCountDelay : FSharpFunc<tabblesEntities, FSharpAsync<int>>
  {
    public userData uid;

    [DebuggerNonUserCode]
    internal UserCountDelay(userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<int> Invoke(tabblesEntities dd)
    {
      // Delay defers building the bind chain until the workflow is started, so a fresh
      // UserCountComputation runs on each start instead of when this Invoke is called.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new UserCountComputation(uid, dd));
    }
  }

  [Serializable]
  internal sealed class LogNoAccessRights : FSharpFunc<Unit, Unit>
  {
    [DebuggerNonUserCode]
    internal LogNoAccessRights()
    {
    }

    /// <summary>
    /// Side-effect-only callback: it logs and returns null, which is how F# represents the unit
    /// value.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      myLog.logPrint("error no access rights importing default xml", null, false);
      return null;
    }

    /// <summary>
    /// The closure captures nothing, so one shared instance serves every caller.
    /// </summary>
    internal static readonly LogNoAccessRights Instance = new LogNoAccessRights();
  }

  [Serializable]
  internal sealed class LogCorruptedXml : FSharpFunc<Unit, Unit>
  {
    [DebuggerNonUserCode]
    internal LogCorruptedXml()
    {
    }

    public override Unit Invoke(Unit unitVar0)
    {
      myLog.logPrint("error importing default xml: corrupted xml", null, false);
      return null;
    }

    internal static readonly LogCorruptedXml Instance = new LogCorruptedXml();
  }

  [Serializable]
  internal sealed class LogImportSuccess : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal LogImportSuccess()
    {
    }

    /// <summary>
    /// Logs the success line and then completes at once with the builder's empty (Zero) workflow.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      myLog.logPrint("importing default xml: success", null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly LogImportSuccess Instance = new LogImportSuccess();
  }

  [Serializable]
  internal sealed class DefaultXmlImporter<T> : FSharpFunc<T, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal DefaultXmlImporter()
    {
    }

    /// <summary>
    /// The xmlDb value is not read here; because of Delay, the success line is logged each time the
    /// returned workflow is started, not when Invoke is called.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(T xmlDb)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(LogImportSuccess.Instance);
    }

    internal static readonly DefaultXmlImporter<T> Instance = new DefaultXmlImporter<T>();
  }

  [Serializable]
  internal sealed class AsyncFalse : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncFalse()
    {
    }

    /// <summary>
    /// Completes the activation at once with false, without any waiting or thread switch.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly AsyncFalse Instance = new AsyncFalse();
  }

  [Serializable]
  internal sealed class AsyncFalseRunner : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    [DebuggerNonUserCode]
    internal AsyncFalseRunner()
    {
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync(AsyncFalse.Instance);
    }

    internal static readonly AsyncFalseRunner Instance = new AsyncFalseRunner();
  }

  [Serializable]
  internal sealed class DelayedFalse : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    [DebuggerNonUserCode]
    internal DelayedFalse()
    {
    }

    /// <summary>
    /// Three layers (Delay, then MakeAsync, then Success) yield a workflow that produces false only
    /// when it is started.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar0)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(AsyncFalseRunner.Instance);
    }

    internal static readonly DelayedFalse Instance = new DelayedFalse();
  }

  [Serializable]
  internal sealed class AsyncUnitSuccess2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitSuccess2()
    {
    }

    /// <summary>
    /// Completes the activation at once with the unit value (null).
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly AsyncUnitSuccess2 Instance = new AsyncUnitSuccess2();
  }

  [Serializable]
  internal sealed class AsyncUnitRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitRunner()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync(AsyncUnitSuccess2.Instance);
    }

    internal static readonly AsyncUnitRunner Instance = new AsyncUnitRunner();
  }

  [Serializable]
  internal sealed class BindUnitAsync5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitAsync5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Plain unit-to-unit bind: the binder runs only after computation succeeds.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ShowTagsOfSubordinateUsers : FSharpFunc<Unit, bool>
  {
    [DebuggerNonUserCode]
    internal ShowTagsOfSubordinateUsers()
    {
    }

    /// <summary>
    /// Reads the global flag on each call rather than keeping a copy, so a later change to
    /// gShowTagsOfSubordinateUsers is seen by the next call.
    /// </summary>
    public override bool Invoke(Unit unitVar0)
    {
      return gShowTagsOfSubordinateUsers;
    }

    internal static readonly ShowTagsOfSubordinateUsers Instance = new ShowTagsOfSubordinateUsers();
  }

  [Serializable]
  internal sealed class StoreAllTabbles : FSharpFunc<Unit, Unit>
  {
    public suggestedTabblesComputationResult allTabblesWithTheirParentChildRels;

    [DebuggerNonUserCode]
    internal StoreAllTabbles(suggestedTabblesComputationResult allTabblesWithTheirParentChildRels)
    {
      this.allTabblesWithTheirParentChildRels = allTabblesWithTheirParentChildRels;
    }

    /// <summary>
    /// Publishes the captured result as Some in the shared global; readers of
    /// gAllTabblesWithTheirParentChildRels see the value from the most recent call.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      Misc.gAllTabblesWithTheirParentChildRels = FSharpOption<suggestedTabblesComputationResult>.Some(allTabblesWithTheirParentChildRels);
      return null;
    }
  }

  [Serializable]
  internal sealed class AlwaysTrue3 : FSharpFunc<Unit, bool>
  {
    [DebuggerNonUserCode]
    internal AlwaysTrue3()
    {
    }

    public override bool Invoke(Unit unitVar)
    {
      return true;
    }

    internal static readonly AlwaysTrue3 Instance = new AlwaysTrue3();
  }

  /// <summary>
  /// Moves one scroll viewer one step when the pointer sits near its top or bottom edge. posTree
  /// takes precedence: if it is set, svFiles is not touched even when posBody is also set.
  /// </summary>
  [Serializable]
  internal sealed class ScrollToPosition : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<Point> posTree;
    public FSharpOption<Point> posBody;
    public wnd_file_panel FilePanel;

    [DebuggerNonUserCode]
    internal ScrollToPosition(FSharpOption<Point> posTree, FSharpOption<Point> posBody, wnd_file_panel filePanel)
    {
      this.posTree = posTree;
      this.posBody = posBody;
      this.FilePanel = filePanel;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // An F# option that is None is null at run time, so this null test is the Some/None check.
      if (((object) posTree) != null)
      {
        FSharpOption<Point> fSharpOption = posTree;
        Point value = fSharpOption.Value;
        // Edge bands are the outer 10% of the viewer's visible height. For example, with
        // ActualHeight 400 the bands are Y > 360 (scroll down by 35) and Y < 40 (scroll up by 35);
        // a Y of 200 leaves the offset unchanged.
        if (value.Y > FilePanel.svTree.ActualHeight * 0.9)
        {
          // Returning here keeps one call to a single step even though both tests read the same
          // point.
          FilePanel.svTree.ScrollToVerticalOffset(FilePanel.svTree.VerticalOffset + 35);
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        if (value.Y < FilePanel.svTree.ActualHeight * 0.1)
        {
          FilePanel.svTree.ScrollToVerticalOffset(FilePanel.svTree.VerticalOffset - 35);
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // With neither position set there is nothing to scroll, so an empty workflow is returned.
      if (((object) posBody) == null)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpOption<Point> fSharpOption2 = posBody;
      Point value2 = fSharpOption2.Value;
      // Same 90% and 10% thresholds and 35-unit step as the tree branch, applied to the files
      // viewer.
      if (value2.Y > FilePanel.svFiles.ActualHeight * 0.9)
      {
        FilePanel.svFiles.ScrollToVerticalOffset(FilePanel.svFiles.VerticalOffset + 35);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      if (value2.Y < FilePanel.svFiles.ActualHeight * 0.1)
      {
        FilePanel.svFiles.ScrollToVerticalOffset(FilePanel.svFiles.VerticalOffset - 35);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class BindScrollAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindScrollAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  internal sealed class SmoothScrollDispatch : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal SmoothScrollDispatch()
    {
    }

    /// <summary>
    /// The signaled flag from the wait is not consulted; what happens depends only on the current
    /// g_smooth_scroll_state.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool signaled)
    {
      // The state is read once into a local, so the tag test and the cast below use the same
      // object even if the global is replaced in the meantime.
      smooth_scroll_state state = g_smooth_scroll_state;
      switch (state.Tag)
      {
        // States 1 through 7 pass this message to fail2 and then return an empty workflow.
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
          Tabbles_decl.fail2<Unit>("scrolling in desktop not implemented anymore");
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // Tag 8 carries the panel as item1, the tree-pane pointer position as item2 and the
        // file-pane pointer position as item3.
        case 8:
          {
            smooth_scroll_state.SssMousePosDependentFp sssMousePosDependentFp = (smooth_scroll_state.SssMousePosDependentFp) state;
            FSharpOption<Point> posTree = sssMousePosDependentFp.item2;
            FSharpOption<Point> posBody = sssMousePosDependentFp.item3;
            wnd_file_panel filePanel = sssMousePosDependentFp.item1;
            // The scroll is bound after disp(), so the viewer offsets are read and changed only
            // once that workflow has completed.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ScrollToPosition(posTree, posBody, filePanel);
            return AsyncPrimitives.MakeAsync(new BindScrollAsync(computation, binder));
          }
        // Any other tag, such as 0, means no scrolling is pending, so nothing is done.
        default:
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    internal static readonly SmoothScrollDispatch Instance = new SmoothScrollDispatch();
  }

  [Serializable]
  internal sealed class BindAwakeAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAwakeAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class AwaitSmoothScrollWake : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AwaitSmoothScrollWake()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // A null timeout is F#'s None, so the wait has no time limit and ends only when the handle
      // is signaled.
      FSharpAsync<bool> computation = FSharpAsync.AwaitWaitHandle(gAwakeThreadSmoothScroll, null);
      // Whatever the wait returns is handed to the dispatcher, which then acts on the shared
      // scroll state.
      FSharpFunc<bool, FSharpAsync<Unit>> binder = SmoothScrollDispatch.Instance;
      return AsyncPrimitives.MakeAsync(new BindAwakeAsync(computation, binder));
    }

    internal static readonly AwaitSmoothScrollWake Instance = new AwaitSmoothScrollWake();
  }

  [Serializable]
  internal sealed class ChainUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ChainUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  internal sealed class StartSmoothScroll : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal StartSmoothScroll()
    {
    }

    /// <summary>
    /// One run handles a single wake-up: it waits once, dispatches once and completes; nothing here
    /// repeats the wait.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // bg() runs before the wait is started, so the blocking wait on the handle comes only after
      // it.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = AwaitSmoothScrollWake.Instance;
      return AsyncPrimitives.MakeAsync(new ChainUnitAsync2(computation, binder));
    }

    internal static readonly StartSmoothScroll Instance = new StartSmoothScroll();
  }
}

/*
 * Imports the contents of res as one sequential F# async chain, where each stage is a closure
 * class whose Invoke runs one loop and then delays building the next stage. The order is colors,
 * then a bind to Tabbles_decl.bg(), then tags with taggables, then shortcuts, then extensions, and
 * finally TabbleImportWorkflow. The colors stage creates a color index dictionary, and that same
 * instance goes to the color, tag and extension loop bodies. The chain therefore guarantees the
 * colors loop has finished before any tag or extension is processed. The other captured values are
 * passed from stage to stage unchanged.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class MiscAfterDb
{
  internal sealed partial class ColumnImportState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs the extensions loop and then the delayed final stage, with the same bind shape as the
    /// earlier stages.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Each element of res.fextensions is handed in turn to ExtensionImporter, together with the
      // color index map built by the colors stage. Elements are processed one after another, never
      // in parallel.
      FSharpAsync<Unit> extensionsLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.fextensions, new ExtensionImporter(uid, colIndexOfOldIndex));
      // Because of Delay, TabbleImportWorkflow is constructed and started only when the bind
      // reaches it, after every extension has been processed.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabbleImportWorkflow(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser));
      // Wraps the delayed final stage so it can serve as the bind's continuation, which ignores
      // the unit result of the loop.
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnTabbleAsync(rest);
      // If the extensions loop throws, the bind passes the exception on and the final stage never
      // runs.
      return AsyncPrimitives.MakeAsync(new BindTabbleAsyncStep(extensionsLoop, continuation));
    }
  }
  /// <summary>
  /// Continuation that ignores the unit result of the preceding computation and returns the stored
  /// one. ShortcutsImportWorkflow uses it to follow the shortcuts loop with the ColumnImportState
  /// stage.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionsContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ExtensionsContinuation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    /// <summary>
    /// Returns the same stored computation object on every call rather than creating a new one.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  /// <summary>
  /// Bind step used by ShortcutsImportWorkflow. When the async runs, computation1 (the shortcuts
  /// loop) executes under ctxt, and its completion triggers part2.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionsBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal ExtensionsBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    /// <summary>
    /// AsyncPrimitives.Bind runs computation1 under ctxt and, on success, calls part2 with the unit
    /// result and continues with the async that part2 returns.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Stage that imports the shortcuts and then chains to ColumnImportState.
  /// </summary>
  [Serializable]
  internal sealed class ShortcutsImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Of the captured fields, only uid is read by this stage's own loop; every field is forwarded
    /// unchanged to ColumnImportState.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

    public Tabbles_decl.task nextTask;

    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

    public Tabbles_decl.userData uid;

    public System.Windows.Controls.ProgressBar progressBar;

    public Db.FromTabbles4.ReturnValueExportDb res;

    public System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser;

    public System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex;
    [DebuggerNonUserCode]
    internal ShortcutsImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, System.Windows.Controls.ProgressBar progressBar, Db.FromTabbles4.ReturnValueExportDb res, System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser, System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex)
    {
      this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.uid = uid;
      this.progressBar = progressBar;
      this.res = res;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Each shortcut in res.fshortcuts is passed in turn to ShortcutImporter, which receives only
      // uid.
      FSharpAsync<Unit> shortcutsLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.fshortcuts, new ShortcutImporter(uid));
      // Delay postpones constructing ColumnImportState until the shortcuts loop has completed.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColumnImportState(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser, colIndexOfOldIndex));
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ExtensionsContinuation(rest);
      return AsyncPrimitives.MakeAsync(new ExtensionsBindStep(shortcutsLoop, continuation));
    }
  }
  /// <summary>
  /// Continuation of the same shape; TagsImportWorkflow uses it to follow the tags loop with the
  /// shortcuts stage.
  /// </summary>
  [Serializable]
  internal sealed class ShortcutsContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ShortcutsContinuation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  /// <summary>
  /// Bind step for TagsImportWorkflow: runs the tags loop under ctxt, then the delayed shortcuts
  /// stage.
  /// </summary>
  [Serializable]
  internal sealed class ShortcutsBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal ShortcutsBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Stage that imports every tag with its taggables while feeding progress data to TagProcessor,
  /// then chains to ShortcutsImportWorkflow. It is reached only after TagsImportStart's bind to
  /// Tabbles_decl.bg().
  /// </summary>
  [Serializable]
  internal sealed class TagsImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

    public Tabbles_decl.task nextTask;

    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

    public Tabbles_decl.userData uid;

    public System.Windows.Controls.ProgressBar progressBar;

    public Db.FromTabbles4.ReturnValueExportDb res;

    public System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser;

    public System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex;
    [DebuggerNonUserCode]
    internal TagsImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, System.Windows.Controls.ProgressBar progressBar, Db.FromTabbles4.ReturnValueExportDb res, System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser, System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex)
    {
      this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.uid = uid;
      this.progressBar = progressBar;
      this.res = res;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Counter shared by reference with every TagProcessor call of this run. It restarts at 0
      // each time Invoke runs, so a rerun of the stage does not carry over an earlier count.
      FSharpRef<int> importedCount = new FSharpRef<int>(0);
      // SeqModule.Length enumerates res.tagsWithTaggables once to count it, and the loop below
      // enumerates it again. The count is stored as a double, so 250 tags gives 250.0; with no
      // tags it is 0.0 and the loop body never runs.
      double totalCount = SeqModule.Length(res.tagsWithTaggables);
      // For each tag, TagProcessor receives the progress bar, the color index map from the colors
      // stage, the shared counter and the total.
      FSharpAsync<Unit> tagsLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.tagsWithTaggables, new TagProcessor(uid, progressBar, colIndexOfOldIndex, importedCount, totalCount));
      // The shortcuts stage is built only after the last tag has been processed.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShortcutsImportWorkflow(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser, colIndexOfOldIndex));
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ShortcutsContinuation(rest);
      return AsyncPrimitives.MakeAsync(new ShortcutsBindStep(tagsLoop, continuation));
    }
  }
  /// <summary>
  /// Bind step used by TagsImportStart to run Tabbles_decl.bg() first and then TagsImportWorkflow.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Stage between the colors loop and the tag loop. It adds only the bind to Tabbles_decl.bg() and
  /// forwards all captured values to TagsImportWorkflow.
  /// </summary>
  [Serializable]
  internal sealed class TagsImportStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

    public Tabbles_decl.task nextTask;

    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

    public Tabbles_decl.userData uid;

    public System.Windows.Controls.ProgressBar progressBar;

    public Db.FromTabbles4.ReturnValueExportDb res;

    public System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser;

    public System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex;
    [DebuggerNonUserCode]
    internal TagsImportStart(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, System.Windows.Controls.ProgressBar progressBar, Db.FromTabbles4.ReturnValueExportDb res, System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser, System.Collections.Generic.Dictionary<int, int> colIndexOfOldIndex)
    {
      this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.uid = uid;
      this.progressBar = progressBar;
      this.res = res;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Before touching the tags, the workflow first binds to Tabbles_decl.bg().
      // Everything after this point, including the progress bar updates, runs in whatever context
      // that call leaves it in.
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      // Built here as the continuation, so its Invoke, including the tag count, runs only after
      // bg() completes.
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new TagsImportWorkflow(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser, colIndexOfOldIndex);
      return AsyncPrimitives.MakeAsync(new AsyncBindStep5(background, continuation));
    }
  }
  /// <summary>
  /// Continuation for ColorsImportWorkflow: after the colors loop, returns the delayed
  /// TagsImportStart stage.
  /// </summary>
  [Serializable]
  internal sealed class ColorsContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ColorsContinuation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  /// <summary>
  /// Bind step for ColorsImportWorkflow: runs the colors loop under ctxt, then TagsImportStart.
  /// </summary>
  [Serializable]
  internal sealed class ColorsBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal ColorsBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Entry stage of this chain: creates the color index map, runs the colors loop, then hands
  /// everything on. It has no colIndexOfOldIndex field because it creates that map itself.
  /// </summary>
  [Serializable]
  internal sealed class ColorsImportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

    public Tabbles_decl.task nextTask;

    public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

    public Tabbles_decl.userData uid;

    public System.Windows.Controls.ProgressBar progressBar;

    public Db.FromTabbles4.ReturnValueExportDb res;

    /// <summary>
    /// Not read in this file's stages; it travels unchanged through every stage to
    /// TabbleImportWorkflow.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser;
    [DebuggerNonUserCode]
    internal ColorsImportWorkflow(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData uid, System.Windows.Controls.ProgressBar progressBar, Db.FromTabbles4.ReturnValueExportDb res, System.Collections.Generic.Dictionary<int, int> idNewUserOfIdOldUser)
    {
      this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
      this.nextTask = nextTask;
      this.removeTaskFromWnd = removeTaskFromWnd;
      this.uid = uid;
      this.progressBar = progressBar;
      this.res = res;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // A fresh, empty map on each run. Only the stages chained from this Invoke receive it, so
      // each import works with its own map.
      Dictionary<int, int> colIndexOfOldIndex = new Dictionary<int, int>();
      // ColorMigrationStep receives the map before the tag and extension loops do. Each color in
      // res.colors is processed in sequence.
      FSharpAsync<Unit> colorsLoop = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.colors, new ColorMigrationStep(colIndexOfOldIndex));
      // TagsImportStart is constructed after the colors loop has finished, capturing this same map
      // instance.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TagsImportStart(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser, colIndexOfOldIndex));
      FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ColorsContinuation(rest);
      return AsyncPrimitives.MakeAsync(new ColorsBindStep(colorsLoop, continuation));
    }
  }
  /// <summary>
  /// Continuation of the same shape as the others: ignores its unit argument and returns the
  /// computation it was built with.
  /// </summary>
  [Serializable]
  internal sealed class FinalContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal FinalContinuation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
}

/*
 * Turns WPF button clicks and mouse presses on disk-id items into F# async workflows, and builds
 * the text preview of generated file paths. Each handler holds the filesOfDiskId map, the window
 * objects and, in most cases, one shared reference cell holding an optional list of (path, flag)
 * tuples. On each event it builds a fresh workflow through Delay, wraps it with
 * Misc.catchAsyncExcAndShowCrashExceptCanceled and starts it on the calling thread with
 * StartImmediate. Small function objects adapt curried F# callbacks to WPF delegate types and add
 * them to, or remove them from, a TextBlock's left mouse button event or a Button's Click event.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
  internal sealed partial class ResolvePathsClickHandler
  {
    /// <summary>
    /// Stores the shared cell itself rather than its current value, so later writes to
    /// filePathsGenerated by any other holder of the same cell stay visible through this handler.
    /// </summary>
    public ResolvePathsClickHandler(FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev)
    {
      this.filePathsGenerated = filePathsGenerated;
      this.Window = wnd;
      this.wndPrev = wndPrev;
    }

    /// <summary>
    /// Delay defers building the ExportWorkflow body until the async starts, and a new workflow is
    /// made on every click. StartImmediate runs it synchronously on the thread that raised the
    /// event up to its first asynchronous wait. The null argument passes no cancellation token, so
    /// the default token applies.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea) =>
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExportWorkflow(filePathsGenerated, Window, wndPrev))), null);
  }
  [Serializable]
  internal sealed class PathListJoiner : OptimizedClosures.FSharpFunc<string, string, string>
  {
    /// <summary>
    /// Holds no state, so one shared instance serves every fold.
    /// </summary>
    internal static readonly PathListJoiner Instance = new PathListJoiner();

    [System.Diagnostics.DebuggerNonUserCode]
    internal PathListJoiner() { }

    /// <summary>
    /// Appends two platform newlines and then next, which leaves a blank line between entries.
    /// Folded from a "" seed, the result also starts with the separator: ["a"; "b"] gives NL NL a
    /// NL NL b, and an empty list gives "".
    /// </summary>
    public override string Invoke(string accumulated, string next)
      =>

        accumulated + System.Environment.NewLine + System.Environment.NewLine + next;
  }
  [Serializable]
  internal sealed class PathSelector : FSharpFunc<Tuple<string, bool>, string>
  {
    /// <summary>
    /// Holds no state, so one shared instance is reused for every map.
    /// </summary>
    internal static readonly PathSelector Instance = new PathSelector();

    [System.Diagnostics.DebuggerNonUserCode]
    internal PathSelector() { }

    /// <summary>
    /// Keeps only the path. The bool in each tuple is dropped here and never reaches the preview
    /// text.
    /// </summary>
    public override string Invoke(Tuple<string, bool> x)
      =>

        x.Item1;
  }
  [Serializable]
  internal sealed class PreviewDialogAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Window that receives the joined text and is then shown modally.
    /// </summary>
    public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;
    /// <summary>
    /// Path and flag pairs to preview; only Item1 of each pair is used.
    /// </summary>
    public FSharpList<Tuple<string, bool>> fullPaths;

    [System.Diagnostics.DebuggerNonUserCode]
    internal PreviewDialogAction(TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev, FSharpList<Tuple<string, bool>> fullPaths)
    {
      this.wndPrev = wndPrev;
      this.fullPaths = fullPaths;
    }

    /// <summary>
    /// Projects the tuples to paths, folds them into one string, writes it to txtPreview and then
    /// calls ShowDialog. ShowDialog blocks until wndPrev closes, and only then is the empty Zero
    /// async returned. The dialog therefore opens while this function runs, before the returned
    /// async is awaited.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      var s1 = ListModule.Fold(PathListJoiner.Instance, "", ListModule.Map(PathSelector.Instance, fullPaths));
      wndPrev.txtPreview.Text = s1;
      var wndResult = wndPrev.ShowDialog();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  [Serializable]
  internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal ConstantAsync(FSharpAsync<Unit> computation2)
    {
      // Keeps a prebuilt computation so it can be handed out later without being rebuilt.
      this.computation2 = computation2;
    }

    /// <summary>
    /// Returns the same stored computation on every call. This lets an existing async fill a
    /// Unit-to-async slot, whose type matches AsyncBindStep.part2.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }
  [Serializable]
  internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal AsyncBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      // computation1 runs first; part2 produces what runs after it.
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// AsyncPrimitives.Bind runs computation1 inside the given activation. Once that yields unit,
    /// it calls part2 for the next computation. Results, errors and cancellation pass through ctxt
    /// instead of a return value.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  [Serializable]
  internal sealed partial class DiskIdTranslationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Maps a disk id to the file records listed under it; the same map instance is captured by
    /// every handler and workflow here.
    /// </summary>
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;
    /// <summary>
    /// Shared cell: None until set, otherwise a list of (path, flag) pairs.
    /// </summary>
    public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
    public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd;
    /// <summary>
    /// The single disk id this workflow was built for.
    /// </summary>
    public string DiskId;
    public TaggerLibCSharp.ucDiskIdTranslationItem TranslationItem;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DiskIdTranslationWorkflow(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, string di, TaggerLibCSharp.ucDiskIdTranslationItem uc)
    {
      // Captures one translation row (di and uc) together with the state shared by every row.
      this.filesOfDiskId = filesOfDiskId;
      this.filePathsGenerated = filePathsGenerated;
      this.wnd = wnd;
      this.DiskId = di;
      this.TranslationItem = uc;
    }
  }
  [Serializable]
  internal sealed class DiskIdTranslationClickHandler
  {
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;
    public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
    public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 Window;
    public string DiskId;
    public TaggerLibCSharp.ucDiskIdTranslationItem TranslationItem;

    /// <summary>
    /// di and uc are specific to one row, while the map, cell and window are the same objects
    /// passed to the other handlers.
    /// </summary>
    public DiskIdTranslationClickHandler(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, string di, TaggerLibCSharp.ucDiskIdTranslationItem uc)
    {
      this.filesOfDiskId = filesOfDiskId;
      this.filePathsGenerated = filePathsGenerated;
      this.Window = wnd;
      this.DiskId = di;
      this.TranslationItem = uc;
    }

    /// <summary>
    /// Each click builds a new DiskIdTranslationWorkflow from the captured fields. Every such
    /// workflow receives the same filePathsGenerated cell, so all rows share one list.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea) =>
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DiskIdTranslationWorkflow(filesOfDiskId, filePathsGenerated, Window, DiskId, TranslationItem))), null);
  }
  [Serializable]
  internal sealed class AddLeftClickHandler : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.TextBlock eventTarget;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal AddLeftClickHandler(System.Windows.Controls.TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Subscribes the delegate to the TextBlock's left mouse button event. Returning null yields
    /// F#'s unit value.
    /// </summary>
    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown += eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class RemoveLeftClickHandler : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.TextBlock eventTarget;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal RemoveLeftClickHandler(System.Windows.Controls.TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Unsubscribing only removes a delegate equal to the one that was added, so the caller must
    /// pass back the exact handler instance it subscribed.
    /// </summary>
    public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class MouseButtonHandlerAdapter
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;

    public MouseButtonHandlerAdapter(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast applies the curried callback to both arguments in one call. This avoids building
    /// a partial application when the callback accepts two arguments directly.
    /// </summary>
    internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1) =>
        FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
  }
  [Serializable]
  internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler>
  {
    internal static readonly MouseButtonHandlerFactory Instance = new MouseButtonHandlerFactory();

    [System.Diagnostics.DebuggerNonUserCode]
    internal MouseButtonHandlerFactory() { }

    /// <summary>
    /// Each call creates a new adapter and delegate. Two calls with the same callback therefore
    /// give delegates with different targets, and removing one does not remove the other.
    /// </summary>
    public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
      =>
        new System.Windows.Input.MouseButtonEventHandler(new MouseButtonHandlerAdapter(callback).Invoke);
  }
  [Serializable]
  internal sealed class AddClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal AddClickHandler(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      // Adds the delegate to the Button's Click; null is the unit result.
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class RemoveClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [System.Diagnostics.DebuggerNonUserCode()]
    internal RemoveClickHandler(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
    {
      // As with the mouse variant, only the same delegate instance that was added will be removed.
      this.eventTarget.Click -= eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class RoutedHandlerAdapter
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public RoutedHandlerAdapter(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) =>
        FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
  }
  [Serializable]
  internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler>
  {
    internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();

    [System.Diagnostics.DebuggerNonUserCode]
    internal RoutedHandlerFactory() { }

    /// <summary>
    /// Like MouseButtonHandlerFactory, this wraps the callback in a fresh adapter on each call, so
    /// each result is a distinct delegate.
    /// </summary>
    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback)
      =>
        new System.Windows.RoutedEventHandler(new RoutedHandlerAdapter(callback).Invoke);
  }
  [Serializable]
  internal sealed class CloseWindowHandler
  {
    public TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev;

    public CloseWindowHandler(TaggerLibCSharp.wndFilesWithGivenDiskId wndPrev)
    {
      this.wndPrev = wndPrev;
    }

    /// <summary>
    /// Closing wndPrev ends any ShowDialog call that opened it, such as the one in
    /// PreviewDialogAction.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea) => wndPrev.Close();

  }
  [Serializable]
  internal sealed class TextBlockJoiner : OptimizedClosures.FSharpFunc<string, string, string>
  {
    internal static readonly TextBlockJoiner Instance = new TextBlockJoiner();

    [System.Diagnostics.DebuggerNonUserCode]
    internal TextBlockJoiner() { }

    /// <summary>
    /// Uses the same separator as PathListJoiner: two newlines before each item, including the
    /// first one when folded from an empty seed.
    /// </summary>
    public override string Invoke(string accumulated, string next)
      =>

        accumulated + System.Environment.NewLine + System.Environment.NewLine + next;
  }
  [Serializable]
  internal sealed partial class DiskIdResolveWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Unlike DiskIdTranslationWorkflow, this holds no filePathsGenerated cell; only the map, the
    /// window and one disk id are captured.
    /// </summary>
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;
    public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 Window;
    public string DiskId;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DiskIdResolveWorkflow(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, string di)
    {
      // Stores references to the map and window, not copies.
      this.filesOfDiskId = filesOfDiskId;
      this.Window = wnd;
      this.DiskId = di;
    }

  }
  [Serializable]
  internal sealed class DiskIdMouseClickHandler
  {
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;
    public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 Window;
    public string DiskId;

    /// <summary>
    /// One handler instance is bound to a single disk id.
    /// </summary>
    public DiskIdMouseClickHandler(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd, string di)
    {
      this.filesOfDiskId = filesOfDiskId;
      this.Window = wnd;
      this.DiskId = di;
    }

    /// <summary>
    /// Follows the same start pattern as the click handlers but is wired to a mouse button event. A
    /// new DiskIdResolveWorkflow is built for every press, and nothing carries over between
    /// presses.
    /// </summary>
    internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea) =>
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DiskIdResolveWorkflow(filesOfDiskId, Window, DiskId))), null);
  }
  [Serializable]
  internal sealed partial class DiskIdEntryMapper : FSharpFunc<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.IEnumerable<fileDaXmlTabbles3>>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Converts one map entry, a disk id paired with its files, into an async. It also keeps the
    /// whole map and the shared cell, so workflows built from an entry can reach every disk id.
    /// </summary>
    public FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId;
    public FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated;
    public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 Window;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DiskIdEntryMapper(FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId, FSharpRef<FSharpOption<FSharpList<Tuple<string, bool>>>> filePathsGenerated, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 wnd)
    {
      this.filesOfDiskId = filesOfDiskId;
      this.filePathsGenerated = filePathsGenerated;
      this.Window = wnd;
    }

  }

}

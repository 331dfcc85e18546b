/*
 * Deletes a list of content items from disk by sending each file or directory to the recycle bin
 * inside an F# async workflow, then reports what could not be deleted. ParallelContentDelete maps
 * every item and its index to a delayed ContentItemDeleteStep and runs these steps through the
 * async For loop. Each step checks the cancellation token, deletes the item only if it is a CtFile
 * (through FileDeleteAsync wrapped in DeleteWithErrorHandling), and then may advance the progress
 * bar. Failures go to handleFileNotRecycled together with shared FSharpRef lists, which
 * MissingFilesReporter later reads to build a single popup. Small mouse helpers adapt F# callbacks
 * into WPF handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Alg = Microsoft.FSharp.Collections.ListModule;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
  internal sealed partial class MouseCallbackHolder
  {
    /// <summary>
    /// Passes both event arguments in one InvokeFast call, so the curried callback (sender, then
    /// event args) is applied without first building the partial function for the sender alone.
    /// </summary>
    internal void Invoke(object delegateArg0, MouseEventArgs delegateArg1)
    {
      FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
  {
    internal static readonly MouseHandlerFactory Instance;

    [DebuggerNonUserCode]
    internal MouseHandlerFactory()
    {
    }

    /// <summary>
    /// Each call creates a new holder and a new delegate, so a handler obtained here can be removed
    /// later only with that same delegate instance; calling again with the same callback gives a
    /// delegate that does not compare equal.
    /// </summary>
    public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
    {
      return new MouseEventHandler(new MouseCallbackHolder(callback).Invoke);
    }

    static MouseHandlerFactory()
    {
      Instance = new MouseHandlerFactory();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class TransparentBrushSetter
  {
    public TaggerLibCSharp.ucTabbleTree kit;

    public TransparentBrushSetter(TaggerLibCSharp.ucTabbleTree kit)
    {
      this.kit = kit;
    }

    /// <summary>
    /// Ignores both arguments and sets the tree item's border background to the shared brush
    /// gScbTransparent, whatever mouse event raised it.
    /// </summary>
    internal void Invoke(object s, MouseEventArgs ea)
    {
      kit.border_item.Background = gScbTransparent;
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class EmptyUnitFunc : FSharpFunc<Unit, Unit>
  {
    internal static readonly EmptyUnitFunc Instance;

    [DebuggerNonUserCode]
    internal EmptyUnitFunc()
    {
    }

    /// <summary>
    /// F# represents the unit value as null, so returning null is just the unit result; the
    /// function has no effect.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      return null;
    }

    static EmptyUnitFunc()
    {
      Instance = new EmptyUnitFunc();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class MissingFilesReporter : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// The three lists are shared ref cells and are read only when Invoke runs, so the reporter
    /// sees whatever the cells hold at that moment, not their contents when it was created.
    /// </summary>
    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<object>> filesOnUnmountedDisks;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    [DebuggerNonUserCode]
    internal MissingFilesReporter(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<object>> filesOnUnmountedDisks, FSharpRef<FSharpList<fileInDbFormat>> files_canceled)
    {
      this.files_not_found = files_not_found;
      this.filesOnUnmountedDisks = filesOnUnmountedDisks;
      this.files_canceled = files_canceled;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // An F# list is empty exactly when its TailOrNull is null, so each message is added only if
      // its list has at least one entry. For example, one missing file and nothing canceled or on
      // unmounted disks yields just the someFiles1 text.
      string a = files_not_found.contents.TailOrNull == null ? "" : Tabbles_decl.sd(TaggerLibCSharp.Resource1.someFiles1);
      string b = files_canceled.contents.TailOrNull == null ? "" : Tabbles_decl.sd(TaggerLibCSharp.Resource1.someFiles2);
      string c = filesOnUnmountedDisks.contents.TailOrNull == null ? "" : Tabbles_decl.sd(TaggerLibCSharp.Resource1.someFiles3);
      string str = string.Concat(a, b, c);
      // The popup is shown only when the joined text is not blank. With all three lists empty it
      // is skipped, but the file panel thread is still woken below.
      if (!string.Equals(str.Trim(), ""))
      {
        popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), str, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
      }
      Misc.wakeUpThreadWhoUpdatesFilePanel();
      return null;
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class FileDeleteAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public CancellationToken cancToken;

    public fileInDbFormat f;

    [DebuggerNonUserCode]
    internal FileDeleteAsync(CancellationToken cancToken, fileInDbFormat f)
    {
      this.cancToken = cancToken;
      this.f = f;
    }

    /// <summary>
    /// The delete runs synchronously when the delayed async is started, and the completed Zero is
    /// returned only after the call finishes.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      cancToken.ThrowIfCancellationRequested();
      if (!f.fiIsDir)
      {
        // Plain files show only error dialogs, whereas directories below use AllDialogs, so
        // deleting a folder can also show progress and other dialogs. Errors from either call
        // propagate to the TryWith in DeleteWithErrorHandling.
        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(f.fiPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
        return DefaultAsyncBuilder.Zero();
      }
      Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(f.fiPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
      return DefaultAsyncBuilder.Zero();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DeleteErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    public fileInDbFormat f;

    [DebuggerNonUserCode]
    internal DeleteErrorHandler(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, fileInDbFormat f)
    {
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.f = f;
    }

    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      // The handler always returns Some, so every exception is handled by the computation handleFileNotRecycled
      // builds and none is rethrown here.
      return FSharpOption<FSharpAsync<Unit>>.Some(handleFileNotRecycled(files_not_found, files_canceled, f, x));
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DeleteWithErrorHandling : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    public fileInDbFormat f;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal DeleteWithErrorHandling(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, fileInDbFormat f, FSharpAsync<Unit> computation)
    {
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.f = f;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Exceptions from the deletion, including a cancellation seen inside it, go to handleFileNotRecycled together
      // with the shared lists.
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new DeleteErrorHandler(files_not_found, files_canceled, f));
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ProgressUpdater2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar pb;

    public int increm;

    public int i;

    [DebuggerNonUserCode]
    internal ProgressUpdater2(ProgressBar pb, int increm, int i)
    {
      this.pb = pb;
      this.increm = increm;
      this.i = i;
    }

    /// <summary>
    /// Touches the bar only at indices that are multiples of increm. With increm 10, index 20 sets
    /// Value to 20 and index 25 leaves the bar unchanged. increm must not be zero, because i % 0
    /// throws DivideByZeroException.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      if (i % increm != 0)
      {
        return DefaultAsyncBuilder.Zero();
      }
      pb.Value = i;
      return DefaultAsyncBuilder.Zero();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ConstantAsync4 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsync4(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit result of the earlier step and returns the same prebuilt progress
    /// computation each time, which lets it serve as a Bind continuation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class BindThenRun : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindThenRun(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Starts computation1 in the caller's context, then calls part2 with its unit result and
    /// continues with the async that part2 returns. If computation1 throws, part2 is skipped.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ContentItemDeleteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    public CancellationToken cancToken;

    public ProgressBar pb;

    public int increm;

    public int i;

    public ctInDbFormat ct1;

    [DebuggerNonUserCode]
    internal ContentItemDeleteStep(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, CancellationToken cancToken, ProgressBar pb, int increm, int i, ctInDbFormat ct1)
    {
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.cancToken = cancToken;
      this.pb = pb;
      this.increm = increm;
      this.i = i;
      this.ct1 = ct1;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // This check sits outside the error handler, so cancellation here ends the whole loop and
      // the remaining items are never tried. The check at the start of a file deletion is inside
      // the handler, so that one reaches handleFileNotRecycled instead.
      cancToken.ThrowIfCancellationRequested();
      ctInDbFormat obj = ct1;
      FSharpAsync<Unit> item;
      // Only CtFile items are deleted. CtGen and any other case become a completed no-op, but the
      // progress update still runs for their index.
      if (!(obj is ctInDbFormat.CtGen) && obj is ctInDbFormat.CtFile)
      {
        fileInDbFormat item2 = ((ctInDbFormat.CtFile)(object)ct1).Item;
        // Delay stops FileDeleteAsync from running until the TryWith starts it. As a result, its
        // cancellation check and the delete call throw inside the handler instead of while this
        // step is being built.
        FSharpAsync<Unit> deletion = DefaultAsyncBuilder.Delay<Unit>(new FileDeleteAsync(cancToken, item2));
        item = AsyncPrimitives.MakeAsync<Unit>(new DeleteWithErrorHandling(files_not_found, files_canceled, item2, deletion));
      }
      else
      {
        item = DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation2 = item;
      FSharpAsync<Unit> computation3 = DefaultAsyncBuilder.Delay<Unit>(new ProgressUpdater2(pb, increm, i));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantAsync4(computation3);
      // Progress runs only after the item's computation completes, whether the item was deleted,
      // skipped or handled by handleFileNotRecycled.
      return AsyncPrimitives.MakeAsync<Unit>(new BindThenRun(computation2, part2));
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ContentItemMapper : OptimizedClosures.FSharpFunc<int, ctInDbFormat, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    public CancellationToken cancToken;

    public ProgressBar pb;

    public int increm;

    [DebuggerNonUserCode]
    internal ContentItemMapper(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, CancellationToken cancToken, ProgressBar pb, int increm)
    {
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.cancToken = cancToken;
      this.pb = pb;
      this.increm = increm;
    }

    /// <summary>
    /// i is the zero-based position supplied by MapIndexed. Delay means building the step does no
    /// work; the step runs only when the For loop reaches it.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(int i, ctInDbFormat ct1)
    {
      return DefaultAsyncBuilder.Delay<Unit>(new ContentItemDeleteStep(files_not_found, files_canceled, cancToken, pb, increm, i, ct1));
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class CompletedAsyncStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly CompletedAsyncStart Instance;

    [DebuggerNonUserCode]
    internal CompletedAsyncStart()
    {
    }

    /// <summary>
    /// Completes at once with the unit value (null), without doing any work.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    static CompletedAsyncStart()
    {
      Instance = new CompletedAsyncStart();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class UnitAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly UnitAsyncFactory3 Instance;

    [DebuggerNonUserCode]
    internal UnitAsyncFactory3()
    {
    }

    /// <summary>
    /// The argument is the unit result of the bound computation and is ignored.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg4)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncStart.Instance);
    }

    static UnitAsyncFactory3()
    {
      Instance = new UnitAsyncFactory3();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> ta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAsync(FSharpAsync<Unit> ta, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.ta = ta;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, ta, binder);
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class AsyncWrapper : FSharpFunc<FSharpAsync<Unit>, FSharpAsync<Unit>>
  {
    internal static readonly AsyncWrapper Instance;

    [DebuggerNonUserCode]
    internal AsyncWrapper()
    {
    }

    /// <summary>
    /// Serves as the For loop body. It runs the element computation ta and then the already
    /// completed async, so each element runs to completion before the loop moves on to the next
    /// one.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(FSharpAsync<Unit> ta)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory3.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new BindAsync(ta, binder));
    }

    static AsyncWrapper()
    {
      Instance = new AsyncWrapper();
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ParallelContentDelete : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<ctInDbFormat> cts;

    public FSharpRef<FSharpList<fileInDbFormat>> files_not_found;

    public FSharpRef<FSharpList<fileInDbFormat>> files_canceled;

    public CancellationToken cancToken;

    public ProgressBar pb;

    public int increm;

    [DebuggerNonUserCode]
    internal ParallelContentDelete(FSharpList<ctInDbFormat> cts, FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, CancellationToken cancToken, ProgressBar pb, int increm)
    {
      this.cts = cts;
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.cancToken = cancToken;
      this.pb = pb;
      this.increm = increm;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // Checked once before any step is built, so a token that is already canceled ends the
      // workflow with OperationCanceledException before any item is tried.
      cancToken.ThrowIfCancellationRequested();
      // MapIndexed builds one delayed step per item in list order, and all steps share the same
      // ref lists, token, progress bar and increm. No deletion happens yet.
      FSharpList<FSharpAsync<Unit>> source = Alg.MapIndexed<ctInDbFormat, FSharpAsync<Unit>>(new ContentItemMapper(files_not_found, files_canceled, cancToken, pb, increm), cts);
      // The async For runs the steps one at a time in list order, and each step waits for the
      // previous one to finish. An empty cts list completes immediately, with no deletion and no
      // progress update.
      return DefaultAsyncBuilder.For<FSharpAsync<Unit>>((IEnumerable<FSharpAsync<Unit>>)source, AsyncWrapper.Instance);
    }
  }
}

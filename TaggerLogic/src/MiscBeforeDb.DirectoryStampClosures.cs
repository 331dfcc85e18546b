/*
 * Builds, as chains of F# async closures, the work that turns a file record's path and a timestamp
 * into a pair of optional strings. FileRecordDirectoryPairAsync looks up the directory for fiPath
 * and passes the option to OptionalDirectoryPairAsync. With no directory, the chain awaits
 * Tabbles_decl.disp() and ends with EmptyPairAsync.Instance. With a directory, it awaits
 * Tabbles_decl.bg(), formats the text through FormatWriteTime under warnIfTakesTooLong, awaits
 * Tabbles_decl.disp() and yields (None, Some text) inside a try-with that sends any exception to
 * HandleIoExceptionForDate. The Bind and Sequence classes only store a computation and a binder
 * for AsyncPrimitives.Bind, and the Success classes complete the continuation with a stored pair.
 */
using System;



using System.Diagnostics;


using System.IO;

using System.Net.Http;





using System.Runtime.CompilerServices;

using Microsoft.FSharp.Control;

using Microsoft.FSharp.Core;



public static partial class MiscBeforeDb

{

  internal sealed partial class PairHolder : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    /// <summary>
    /// Completes the async immediately with the captured pair and awaits nothing;
    /// PairFromStringAsync uses it to deliver its result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Last step of the found-directory path: wraps the string that has already been computed as
  /// (None, Some str).
  /// </summary>
  [Serializable]

  internal sealed class PairFromStringAsync : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    public string str;
    [DebuggerNonUserCode]
    internal PairFromStringAsync(string str)
    {
      this.str = str;
    }

    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit _arg4)
    {
      // A null FSharpOption is F# None, so on this path the first element is always None and only
      // the second carries the text; Some(str) stays Some even when str is null.
      var a = (FSharpOption<string>)null;
      var b = FSharpOption<string>.Some(str);
      var c = new Tuple<FSharpOption<string>, FSharpOption<string>>(a, b);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new PairHolder(c));
    }
  }

  /// <summary>
  /// Async body that runs computation to completion and then continues with the async that binder
  /// returns for its unit result; LoadDirectoryPairAsync uses it to await disp() before producing
  /// the final pair.
  /// </summary>
  [Serializable]

  internal sealed class BindPairAsync2 : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;
    [DebuggerNonUserCode]
    internal BindPairAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Runs after Tabbles_decl.bg() has been awaited: it computes the string for dinfo and now, then
  /// awaits Tabbles_decl.disp() before returning that string.
  /// </summary>
  [Serializable]

  internal sealed class LoadDirectoryPairAsync : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    public DateTime now;
    public DirectoryInfo dinfo;
    [DebuggerNonUserCode]
    internal LoadDirectoryPairAsync(DateTime now, DirectoryInfo dinfo)
    {
      this.now = now;
      this.dinfo = dinfo;
    }

    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit _arg3)
    {
      // The string is computed synchronously while Invoke runs, before disp() starts, so an
      // exception from FormatWriteTime or warnIfTakesTooLong is raised inside the chain that
      // TryWithPairAsync guards.
      var a = DriveLogger.warnIfTakesTooLong<string>(new FormatWriteTime(now, dinfo));
      // This only creates the computation; BindPairAsync2 runs it before PairFromStringAsync wraps
      // the string captured above.
      var b = Tabbles_decl.disp();          
      var c = (FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>)new PairFromStringAsync(a);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new BindPairAsync2(b, c));
    }
  }

  /// <summary>
  /// Same Bind wrapper shape as BindPairAsync2; DelayedDirectoryPairAsync uses it to await bg()
  /// before LoadDirectoryPairAsync builds the rest of the chain.
  /// </summary>
  [Serializable]

  internal sealed class SequencePairAsync : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;
    [DebuggerNonUserCode]
    internal SequencePairAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Body of the found-directory path. Because it is created through Delay, its Invoke runs only
  /// when the async starts, and so it runs inside TryWithPairAsync.
  /// </summary>
  [Serializable]

  internal sealed class DelayedDirectoryPairAsync : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    public DateTime now;
    public DirectoryInfo dinfo;
    [DebuggerNonUserCode]
    internal DelayedDirectoryPairAsync(DateTime now, DirectoryInfo dinfo)
    {
      this.now = now;
      this.dinfo = dinfo;
    }

    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
    {
      // Awaiting bg() first means the formatting in LoadDirectoryPairAsync runs in whatever
      // context bg() continues on, not in the caller's context.
      var a = Tabbles_decl.bg();          
      var b = (FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>)new LoadDirectoryPairAsync(now, dinfo);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new SequencePairAsync(a, b));
    }
  }

  /// <summary>
  /// Completes the continuation at once with the stored pair; EmptyPairAsync2 builds its (None,
  /// None) result through it.
  /// </summary>
  [Serializable]

  internal sealed class SuccessPairWrapper : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tuple<FSharpOption<string>, FSharpOption<string>> value;
    [DebuggerNonUserCode]
    internal SuccessPairWrapper(Tuple<FSharpOption<string>, FSharpOption<string>> value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Async that takes no arguments and produces (None, None); the shared Instance below avoids
  /// allocating a new closure for each use.
  /// </summary>
  [Serializable]

  internal sealed class EmptyPairAsync2 : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    [DebuggerNonUserCode]
    internal EmptyPairAsync2()
    {
    }
    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit _arg6)
    {
      var a = (FSharpOption<string>)null;
      var b = (FSharpOption<string>)null;
      var c = new Tuple<FSharpOption<string>, FSharpOption<string>>(a, b);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new SuccessPairWrapper(c));
    }

    internal static readonly EmptyPairAsync2 Instance = new EmptyPairAsync2();
  }

  [Serializable]

  internal sealed class BindUnitPairAsync : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;
    [DebuggerNonUserCode]
    internal BindUnitPairAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Exception filter for TryWithPairAsync. It answers Some for every exception, so each one is
  /// handed to HandleIoExceptionForDate and none passes through because the filter declined it.
  /// </summary>
  [Serializable]

  internal sealed class ExceptionToAsyncHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>>
  {
    [DebuggerNonUserCode]
    internal ExceptionToAsyncHandler()
    {
    }
    public override FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>.Some(HandleIoExceptionForDate(x));
    }

    internal static readonly ExceptionToAsyncHandler HandlerInstance = new ExceptionToAsyncHandler();
  }

  /// <summary>
  /// Wraps the delayed found-directory computation, so that an exception from bg(), the formatting
  /// or disp() becomes the async returned by HandleIoExceptionForDate instead of failing the chain.
  /// </summary>
  [Serializable]

  internal sealed class TryWithPairAsync : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> computation;
    [DebuggerNonUserCode]
    internal TryWithPairAsync(FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> computation)
    {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.TryWith(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>>)ExceptionToAsyncHandler.HandlerInstance);
    }
  }

  /// <summary>
  /// Branches on the result of the directory lookup; now is kept so that the found-directory path
  /// can pass it on to FormatWriteTime.
  /// </summary>
  [Serializable]

  internal sealed class OptionalDirectoryPairAsync : FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    public DateTime now;
    [DebuggerNonUserCode]
    internal OptionalDirectoryPairAsync(DateTime now)
    {
      this.now = now;
    }
    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(FSharpOption<DirectoryInfo> dinfo)
    {
      FSharpAsync<Unit> a;
      FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> b;
      // A null option is None. The case false means a directory was found, so control breaks out
      // to the guarded path below.
      switch (dinfo == null)
      {
        case false:
          break;
        default:
          // Even with no directory, Dispatch is still awaited before the result from
          // EmptyPairAsync.Instance. The continuation therefore passes through the same step as on the
          // found-directory path.
          a = Tabbles_decl.disp();
          b = EmptyPairAsync.Instance;
          return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new BindPairAsync(a, b));
      }
      var c = dinfo;
      var d = c.Value;
      // Delay defers building DelayedDirectoryPairAsync's chain until the async runs, so even its
      // first step, the bg() call, executes under the try-with rather than here, outside the
      // handler.
      var e = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        (FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>)new DelayedDirectoryPairAsync(now, d));
      // Only this branch is guarded. The no-directory branch above binds disp() directly and
      // installs no handler of its own.
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new TryWithPairAsync(e));
    }
  }

  /// <summary>
  /// Bind wrapper that feeds the option from DriveLogger.newDirectoryInfo into
  /// OptionalDirectoryPairAsync.
  /// </summary>
  [Serializable]

  internal sealed class BindDirectoryOptionAsync : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<DirectoryInfo>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;
    [DebuggerNonUserCode]
    internal BindDirectoryOptionAsync(FSharpAsync<FSharpOption<DirectoryInfo>> computation, FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Entry point of the chain for one file record: now is carried unchanged down to
  /// FormatWriteTime, and fileRecord only supplies fiPath.
  /// </summary>
  [Serializable]

  internal sealed class FileRecordDirectoryPairAsync : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    public DateTime now;
    public Tabbles_decl.fileInDbFormat fileRecord;
    [DebuggerNonUserCode]
    internal FileRecordDirectoryPairAsync(DateTime now, Tabbles_decl.fileInDbFormat fileRecord)
    {
      this.now = now;
      this.fileRecord = fileRecord;
    }
    public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
    {
      // The lookup is itself async and yields an option; its None case is what selects the
      // no-directory branch in OptionalDirectoryPairAsync.
      var a = DriveLogger.newDirectoryInfo(fileRecord.fiPath);          
      var b = (FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>)new OptionalDirectoryPairAsync(now);
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new BindDirectoryOptionAsync(a, b));
    }
  }
  
  /// <summary>
  /// Behaves like SuccessPairWrapper and PairHolder: it completes at once with the stored pair.
  /// </summary>
  [Serializable]

  internal sealed class SuccessPairCapture : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tuple<FSharpOption<string>, FSharpOption<string>> value;
    [DebuggerNonUserCode]
    internal SuccessPairCapture(Tuple<FSharpOption<string>, FSharpOption<string>> value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
    {
      return AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed partial class DirectoryNotFoundHandler : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
    /// <summary>
    /// Captures no fields, unlike the directory closures above, so it needs neither a timestamp nor
    /// a DirectoryInfo to be built.
    /// </summary>
    [DebuggerNonUserCode]
    internal DirectoryNotFoundHandler()
    {
    }        
  }
}

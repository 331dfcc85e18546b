/*
 * Builds, as F# async closures, a check that turns a database file record into an async pair of
 * optional strings. FileInDbCheck asks DriveLogger.newFileInfo about the record's fiPath and hands
 * the optional FileInfo to FileInfoContinuation, which branches. For a found file, it delays
 * FileStampDelayed, which awaits Tabbles_decl.bg() and then LoadFileInfoAsync with the captured
 * time and FileInfo, and runs it inside a try-with whose handler passes any exception to
 * HandleIoExceptionForSize. For None, it awaits Tabbles_decl.disp() and continues with
 * NullPairAsyncReplica.Instance. The other classes are pieces of the same shape: continuations
 * that succeed with a stored pair, factories that yield (None, None), binders that await a unit
 * async before a pair-producing function, and a second catch-all handler that calls
 * HandleFileAccessError.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class MiscBeforeDb
{
  internal sealed partial class FileStampDelayed : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      /// <summary>
      /// Runs when the async made by Delay in FileInfoContinuation is started, so the
      /// Tabbles_decl.bg() call and the binder construction happen inside that branch's try-with.
      /// BindThenAlt3 sequences the two steps: first the bg computation, then the async produced by
      /// LoadFileInfoAsync from its unit result.
      /// </summary>
      public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
      {
        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.bg();
        // The binder gets this closure's now and finfo, so the time used is the one FileInDbCheck
        // captured, carried through FileInfoContinuation, and the FileInfo is the one the lookup
        // returned.
        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder = new MiscBeforeDb.LoadFileInfoAsync(now, finfo);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.BindThenAlt3(computation, binder));
      }
  }

  /// <summary>
  /// Async body that does no work of its own and completes at once with the pair it was built with,
  /// through the activation's success path; EmptyPairComputation uses it to lift (None, None) into
  /// an async.
  /// </summary>
  [Serializable]
  internal sealed class PairSuccessContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Tuple<FSharpOption<string>, FSharpOption<string>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal PairSuccessContinuation(Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value) {
        this.value = value;
      }
    
       /// <summary>
       /// Ignores everything in ctxt except its success path; the stored pair is the whole result.
       /// </summary>
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>> ctxt)
       {
        return Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>.Success(ctxt, value);
       }
  }

  /// <summary>
  /// Factory for an async that yields (None, None). F# encodes None as a null FSharpOption, so the
  /// two nulls below are the empty option case, not a missing value.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class EmptyPairComputation : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
      internal EmptyPairComputation() {
      }

      /// <summary>
      /// Nothing is captured, so a single shared instance serves every caller.
      /// </summary>
      internal static readonly MiscBeforeDb.EmptyPairComputation Instance = new MiscBeforeDb.EmptyPairComputation();

      public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
      {
         // null is the None case of FSharpOption; a caller matching on this pair sees None in both
         // slots.
         FSharpOption<string> first = null;
         FSharpOption<string> second = null;
         Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value = new Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>(first, second);
         // A new tuple is built on each Invoke, and the async returned here yields that same
         // instance every time it is run.
         return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.PairSuccessContinuation(value));
      }
  }

   /// <summary>
   /// Async body for "await computation, then run binder on its unit result". Bind starts
   /// computation under ctxt and, on success, calls binder and runs the async it returns.
   /// Exceptions and cancellation from either step go to ctxt's handlers.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class BindPairContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal BindPairContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
       {
        // Bind's type arguments are (final result, intermediate result): the pair is what the
        // whole async yields, and Unit is what computation yields before binder runs.
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
       }
  }

  /// <summary>
  /// Handler for TryWith. It returns Some for every exception, so TryWith treats every failure as
  /// handled and runs the async that HandleIoExceptionForSize builds from the caught exception.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class ExceptionToNoneHandler : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>>
  {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
      internal ExceptionToNoneHandler() {
      }

      internal static readonly MiscBeforeDb.ExceptionToNoneHandler Instance = new MiscBeforeDb.ExceptionToNoneHandler();

      public override FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> Invoke(System.Exception x)
      {
        // If this returned None, TryWith would rethrow. Some means the exception is handled, and
        // HandleIoExceptionForSize's async supplies the pair instead.
        return FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>.Some(MiscBeforeDb.HandleIoExceptionForSize(x));
      }
  }

   /// <summary>
   /// Runs the stored pair computation under TryWith with the shared ExceptionToNoneHandler. A
   /// failure anywhere in that computation, including during its delayed construction, is replaced
   /// by the async from HandleIoExceptionForSize.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class TryWithPairComputation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> computation;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal TryWithPairComputation(Microsoft.FSharp.Control.FSharpAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>> computation) {
        this.computation = computation;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>> ctxt)
       {
        return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(ctxt, computation, MiscBeforeDb.ExceptionToNoneHandler.Instance);
       }
  }

  /// <summary>
  /// Binder for the FileInfo lookup. It picks a branch based on whether newFileInfo yielded a
  /// FileInfo, and carries the time captured by FileInDbCheck into the found-file branch.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class FileInfoContinuation : FSharpFunc<FSharpOption<System.IO.FileInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      /// <summary>
      /// Passed unchanged to FileStampDelayed; the None branch does not read it.
      /// </summary>
      public DateTime now;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal FileInfoContinuation(System.DateTime now) {
        this.now = now;
      }
    
       public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(FSharpOption<System.IO.FileInfo> finfo)
       {
        // A null FSharpOption is None, so this tests for Some. A lookup that produced a FileInfo
        // takes the first branch; one that yielded None takes the else branch.
        if (!(null == finfo))
        {
          FSharpOption<System.IO.FileInfo> option = finfo;
          // Value is read only after the null check has ruled out None; on a null option this
          // access would throw.
          System.IO.FileInfo finfo2 = option.Value;
          // Delay defers building FileStampDelayed's async until it is started. Exceptions raised
          // while building it, for example from Tabbles_decl.bg(), therefore fall inside the
          // TryWith below instead of escaping from this Invoke.
          FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<FSharpOption<string>, FSharpOption<string>>>(new MiscBeforeDb.FileStampDelayed(now, finfo2));
          // Every exception from the delayed work reaches ExceptionToNoneHandler, so this branch
          // yields a pair from HandleIoExceptionForSize instead of failing.
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.TryWithPairComputation(computation2));
        } else
        {
          // No-FileInfo branch. The Tabbles_decl.disp() async is awaited first, and then
          // NullPairAsyncReplica.Instance supplies the pair. No try-with wraps this branch, so a
          // failure here reaches the caller's exception path.
          FSharpAsync<Microsoft.FSharp.Core.Unit> dispCmd = Tabbles_decl.disp();
          return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.BindThenAlt(dispCmd, MiscBeforeDb.NullPairAsyncReplica.Instance));
        }
       }
  }

   /// <summary>
   /// Async body that awaits the optional FileInfo lookup and passes its result to binder. The pair
   /// from the binder's async becomes the result of the whole check.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class BindFileInfoContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpOption<System.IO.FileInfo>> computation;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpOption<System.IO.FileInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal BindFileInfoContinuation(Microsoft.FSharp.Control.FSharpAsync<FSharpOption<System.IO.FileInfo>> computation, Microsoft.FSharp.Core.FSharpFunc<FSharpOption<System.IO.FileInfo>, Microsoft.FSharp.Control.FSharpAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
       {
        // Here the intermediate type is the optional FileInfo rather than Unit, which is the only
        // difference from the unit binders in this class.
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>, FSharpOption<System.IO.FileInfo>>(ctxt, computation, binder);
       }
  }

  /// <summary>
  /// Entry closure for one database file record. Its Invoke builds an async that, when run,
  /// performs the lookup and then the branch in FileInfoContinuation, using the now and fi captured
  /// at construction.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class FileInDbCheck : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      /// <summary>
      /// The time handed down to FileInfoContinuation and from there to FileStampDelayed and
      /// LoadFileInfoAsync.
      /// </summary>
      public System.DateTime now;

      public Tabbles_decl.fileInDbFormat fi;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal FileInDbCheck(System.DateTime now, Tabbles_decl.fileInDbFormat fi) {
        this.now = now;
        this.fi = fi;
      }
    
       public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
       {
        // The lookup uses only fi.fiPath; no other field of the record is read by this closure.
        FSharpAsync<FSharpOption<System.IO.FileInfo>> computation2 = DriveLogger.newFileInfo(fi.fiPath);
        // A new binder is made per Invoke so that it carries this closure's now.
        FSharpFunc<FSharpOption<System.IO.FileInfo>, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder = new MiscBeforeDb.FileInfoContinuation(now);
        // The lookup is not started here; it runs only when the returned async is started, and its
        // result then drives the branch.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.BindFileInfoContinuation(computation2, binder));
       }
  }

   /// <summary>
   /// Behaves like PairSuccessContinuation: it completes at once, with no work, with the pair it
   /// stores; EmptyPairResult uses it.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class PairResultContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Tuple<FSharpOption<string>, FSharpOption<string>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal PairResultContinuation(Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value) {
        this.value = value;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>> ctxt)
       {
        return Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>.Success(ctxt, value);
       }
  }

  /// <summary>
  /// Another (None, None) factory with the same result as EmptyPairComputation, built on
  /// PairResultContinuation.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class EmptyPairResult : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal EmptyPairResult() {
      }

      /// <summary>
      /// Stateless, so one shared instance is enough.
      /// </summary>
      internal static readonly MiscBeforeDb.EmptyPairResult Instance = new MiscBeforeDb.EmptyPairResult();

      public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
      {
         FSharpOption<string> first = null;
         FSharpOption<string> second = null;
         // Both options are null, that is None, so the yielded pair is (None, None).
         Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value = new Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>(first, second);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.PairResultContinuation(value));
      }
  }

   /// <summary>
   /// Same shape as BindPairContinuation: it awaits a unit async and then runs the async the binder
   /// returns from that unit. Failures in either step go to the activation's exception path.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class BindUnitContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal BindUnitContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
       {
        // Unit is the intermediate result and the pair is the final one, so binder's pair becomes
        // this async's result.
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
       }
  }

   /// <summary>
   /// Completes at once with the stored pair through the activation's success path;
   /// EmptyPairFallback wraps it.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class PairValueContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Tuple<FSharpOption<string>, FSharpOption<string>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal PairValueContinuation(Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value) {
        this.value = value;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>> ctxt)
       {
        return Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>.Success(ctxt, value);
       }
  }

  /// <summary>
  /// Third (None, None) factory, equal in result to EmptyPairComputation and EmptyPairResult, built
  /// on PairValueContinuation.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class EmptyPairFallback : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
  {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal EmptyPairFallback() {
      }

      /// <summary>
      /// Shared instance; nothing is captured.
      /// </summary>
      internal static readonly MiscBeforeDb.EmptyPairFallback Instance = new MiscBeforeDb.EmptyPairFallback();

      public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit unitVar)
      {
         FSharpOption<string> first = null;
         FSharpOption<string> second = null;
         // Two null options, so the pair is (None, None).
         Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> value = new Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>(first, second);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>(new MiscBeforeDb.PairValueContinuation(value));
      }
  }

   /// <summary>
   /// Same shape as the other unit binders: it awaits computation, then runs binder's async, and
   /// yields its pair under ctxt.
   /// </summary>
   [global::System.Serializable()]
   internal sealed class BindUnitPairContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>, Microsoft.FSharp.Control.AsyncReturn>
  {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal BindUnitPairContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
    
       public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
       {
        // Bind runs computation first; binder is called only if computation succeeds.
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
       }
  }

  /// <summary>
  /// Catch-all TryWith handler like ExceptionToNoneHandler, except that the recovery async comes
  /// from HandleFileAccessError. Because it always returns Some, TryWith never rethrows when this
  /// is its handler.
  /// </summary>
  [global::System.Serializable()]
  internal sealed class ExceptionToSomeHandler : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>>
  {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
      internal ExceptionToSomeHandler() {
      }

      internal static readonly MiscBeforeDb.ExceptionToSomeHandler Instance = new MiscBeforeDb.ExceptionToSomeHandler();

      public override FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> Invoke(System.Exception x)
      {
        // The caught exception is passed on as is, so HandleFileAccessError alone decides which
        // pair is produced for it.
        return FSharpOption<FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>.Some(MiscBeforeDb.HandleFileAccessError(x));
      }
  }
}

/*
 * Builds F# async workflows by hand from closure classes over the FSharp.Core async primitives,
 * and defines the successOrFailure union. One chain starts from DelayedWatchAsync. It delays the
 * work until the async runs, awaits Tabbles_decl.bg() and then disposes the captured
 * FileSystemWatcher, with exceptions passed to Misc.IgnoreDisposedOrRethrow. CrashIgnoringAsync
 * runs a supplied unit async and then yields the shared Success value. The Bind-style closures
 * only hold a computation and a continuation for AsyncPrimitives.Bind, so each continuation runs
 * only after its computation finishes normally.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

public static partial class Misc {
  internal sealed partial class AsyncCatchBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Runs this.computation in ctxt and feeds its result to this.binder. An exception or
    /// cancellation skips the binder and goes to ctxt's own handlers.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }

  }

  /// <summary>
  /// Each call builds a fresh async that runs f under FSharpAsync.Catch, so a failure of f arrives
  /// as a value instead of being raised.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DeferredCatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> f;

    [DebuggerNonUserCode]
    internal DeferredCatchAsync(FSharpAsync<Unit> f) {
      this.f = f;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Catch yields Choice1Of2 for a normal unit result or Choice2Of2 carrying the exception, so
      // the continuation runs in both cases.
      FSharpAsync<FSharpChoice<Unit, Exception>> computation = FSharpAsync.Catch<Unit>(this.f);
      // The Choice from Catch is handed to HandleCatchResult, which is built with the same f.
      FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<Unit>> binder = new HandleCatchResult(this.f);
      // MakeAsync wraps the bind closure as an FSharpAsync without starting it; nothing runs until
      // the caller starts or awaits the result.
      return AsyncPrimitives.MakeAsync(new AsyncCatchBind(computation, binder));
    }

  }

  /// <summary>
  /// Continuation of the watcher chain: ignores the unit it receives and disposes the captured
  /// watcher.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class WatcherDisposer : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FileSystemWatcher fw;

    [DebuggerNonUserCode]
    internal WatcherDisposer(FileSystemWatcher fw) {
      this.fw = fw;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg13) {
      fw.Dispose();
      // Zero completes at once with unit, so the chain ends right after Dispose.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

  }

  /// <summary>
  /// Unit-to-unit bind step; holds the first computation and its continuation until the async is
  /// started.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }

  }

  /// <summary>
  /// Builds the async that awaits Tabbles_decl.bg() and only then disposes fw.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class WatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FileSystemWatcher fw;

    [DebuggerNonUserCode]
    internal WatchAsync(FileSystemWatcher fw) {
      this.fw = fw;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Tabbles_decl.bg() is called when this Invoke runs, which under DelayedWatchAsync's Delay
      // is when the async starts, not when the closure is created.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // Disposal is the Bind continuation, so it is skipped when bg's async throws. In that case
      // the exception goes to the TryWith wrapper added by DelayedWatchAsync, and fw is not
      // disposed by this chain.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new WatcherDisposer(this.fw);
      return AsyncPrimitives.MakeAsync(new AsyncBindStep2(computation, binder));
    }

  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ExceptionToOptionalAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
    [DebuggerNonUserCode]
    internal ExceptionToOptionalAsync() {
    }

    /// <summary>
    /// Always returns Some, so TryWith never rethrows on its own. Every exception is handed to the
    /// async built by Misc.IgnoreDisposedOrRethrow(x), and that method decides what happens next.
    /// </summary>
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<Unit>>.Some(Misc.IgnoreDisposedOrRethrow(x));
    }

    /// <summary>
    /// The filter holds no state, so one shared instance serves every TryWith.
    /// </summary>
    internal static readonly ExceptionToOptionalAsync Instance = new ExceptionToOptionalAsync();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal TryWithAsync(FSharpAsync<Unit> computation) {
      this.computation = computation;
    }

    /// <summary>
    /// A normal result of computation passes straight to ctxt; only exceptions reach the
    /// ExceptionToOptionalAsync filter.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.TryWith(
        ctxt,
        this.computation,
        ExceptionToOptionalAsync.Instance
      );
    }

  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DelayedWatchAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FileSystemWatcher fw;

    [DebuggerNonUserCode]
    internal DelayedWatchAsync(FileSystemWatcher fw) {
      this.fw = fw;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Delay postpones building WatchAsync's async until run time, so a throw from
      // Tabbles_decl.bg() while building it also lands inside the try-with below.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WatchAsync(this.fw));
      // Resulting shape: try (delay (bg, then dispose fw)) with IgnoreDisposedOrRethrow.
      return AsyncPrimitives.MakeAsync(new TryWithAsync(computation));
    }

  }

  /// <summary>
  /// Two-case union. Success is a single shared instance with tag 0; Failure carries an Exception
  /// and has tag 1.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class successOrFailure : IEquatable<successOrFailure>, IStructuralEquatable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly successOrFailure _unique_Success = new _Success();

    /// <summary>
    /// The internal constructor stops code outside the assembly from adding cases beyond the two
    /// nested subclasses.
    /// </summary>
    [DebuggerNonUserCode]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.successOrFailure))]
    internal successOrFailure() {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static successOrFailure Success {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get {
        return successOrFailure._unique_Success;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSuccess {
      [DebuggerNonUserCode]
      get {
        // The test is by type, not by reference, so any _Success instance counts, not only the
        // shared one.
        return this is _Success;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static successOrFailure NewFailure(Exception item) {
      return new Failure(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFailure {
      [DebuggerNonUserCode]
      get {
        return this is Failure;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        // Derived from the runtime type: Failure gives 1, anything else gives 0. Equality and
        // hashing compare these tags before any payload.
        return (this is Failure) ? 1 : 0;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      // Used by the DebuggerDisplay attributes on the union and its cases to render the value with
      // F#'s %A structured formatting.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<successOrFailure, string>>(
        new PrintfFormat<FSharpFunc<successOrFailure, string>, Unit, string, string, string>("%+0.8A")
      ).Invoke(this);
    }

    public override string ToString() {
      // Same %A structured formatting as the debugger display, without the width and precision
      // settings.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<successOrFailure, string>>(
        new PrintfFormat<FSharpFunc<successOrFailure, string>, Unit, string, string, successOrFailure>("%+A")
      ).Invoke(this);
    }

    /// <summary>
    /// Success hashes to its tag, 0. For a Failure whose item hashes to 10, (1 &lt;&lt; 6) + (1
    /// &gt;&gt; 2) = 64 + 0, so the result is -1640531527 + (10 + 64) = -1640531453.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this is Failure) {
        Failure failure = (Failure)this;
        int hash = 1;
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Exception>(comp, failure.item) + ((hash << 6) + (hash >> 2)));
      }
      return this.Tag;
    }

    public sealed override int GetHashCode() {
      // Hashing with F#'s generic equality comparer keeps this overload consistent with the
      // comparer-based overload under that comparer.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Null and non-union objects give false, and so do different tags. Two Success values are
    /// always equal; two Failures are equal when comp judges their exceptions equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      successOrFailure other = obj as successOrFailure;
      if (other == null) {
        return false;
      }
      if (this.Tag != other.Tag) {
        return false;
      }
      if (this is Failure) {
        // The cast of other is valid because the matching Tag means other is a Failure too.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Exception>(comp, ((Failure)this).item, ((Failure)other).item);
      }
      return true;
    }

    /// <summary>
    /// Applies the same case rules, but compares the exceptions with F#'s ER equality intrinsic
    /// instead of a supplied comparer.
    /// </summary>
    public bool Equals(successOrFailure obj) {
      if (obj == null) {
        return false;
      }
      if (this.Tag != obj.Tag) {
        return false;
      }
      if (this is Failure) {
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Exception>(((Failure)this).item, ((Failure)obj).item);
      }
      return true;
    }

    /// <summary>
    /// Null or a non-union object gives false; any other value goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj) {
      successOrFailure other = obj as successOrFailure;
      if (other != null) {
        return this.Equals(other);
      }
      return false;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SuccessDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Success : successOrFailure {
      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.successOrFailure))]
      internal _Success() {
      }
    }

    /// <summary>
    /// Failure is public so callers can type-test for it and read Item.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(FailureDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Failure : successOrFailure {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Exception item;

      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.successOrFailure))]
      internal Failure(Exception item) {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Exception Item {
        [DebuggerNonUserCode]
        get {
      return this.item;
    }
  }
    }

    /// <summary>
    /// Debugger proxy for Success; it shows no members because the case carries no data.
    /// </summary>
    [SpecialName]
    internal class SuccessDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal successOrFailure._Success _obj;

      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.successOrFailure))]
      public SuccessDebugView(successOrFailure._Success obj) {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger proxy for Failure; it exposes only the stored exception.
    /// </summary>
    [SpecialName]
    internal class FailureDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal successOrFailure.Failure _obj;

      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.successOrFailure))]
      public FailureDebugView(successOrFailure.Failure obj) {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Exception Item {
        [DebuggerNonUserCode]
        get {
      return this._obj.item;
    }
  }    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class SuccessResultAsync : FSharpFunc<AsyncActivation<successOrFailure>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public successOrFailure value;

    [DebuggerNonUserCode]
    internal SuccessResultAsync(successOrFailure value) {
      this.value = value;
    }

    /// <summary>
    /// Completes at once by passing the captured value to the activation's success continuation.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<successOrFailure> ctxt) {
      return AsyncActivation<successOrFailure>.Success(ctxt, this.value);
    }
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class SuccessFactoryAsync : FSharpFunc<Unit, FSharpAsync<successOrFailure>> {
    [DebuggerNonUserCode]
    internal SuccessFactoryAsync() {
    }

    public override FSharpAsync<successOrFailure> Invoke(Unit _arg1) {
      successOrFailure value = Misc.successOrFailure.Success;
      return AsyncPrimitives.MakeAsync(new SuccessResultAsync(value));
    }

    /// <summary>
    /// Stateless, so one shared instance is reused.
    /// </summary>
    internal static readonly SuccessFactoryAsync Instance = new SuccessFactoryAsync();
  }

  /// <summary>
  /// Bind step whose first computation yields unit and whose continuation yields a
  /// successOrFailure.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class AsyncBindResult : FSharpFunc<AsyncActivation<successOrFailure>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<successOrFailure>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<successOrFailure>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<successOrFailure> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }

  }

  /// <summary>
  /// Builds an async that runs the supplied unit async and then results in Success.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class CrashIgnoringAsync : FSharpFunc<Unit, FSharpAsync<successOrFailure>> {
    public FSharpFunc<Unit, FSharpAsync<Unit>> fWhoseCrashMustBeIgnored;

    [DebuggerNonUserCode]
    internal CrashIgnoringAsync(FSharpFunc<Unit, FSharpAsync<Unit>> fWhoseCrashMustBeIgnored) {
      this.fWhoseCrashMustBeIgnored = fWhoseCrashMustBeIgnored;
    }

    public override FSharpAsync<successOrFailure> Invoke(Unit unitVar) {
      // F# represents unit as null, so this calls the function with (). The inner async is built
      // when Invoke runs.
      FSharpAsync<Unit> computation = this.fWhoseCrashMustBeIgnored.Invoke(null);
      // This continuation runs only after the inner async completes normally. An exception from
      // that async passes up through Bind, because nothing in this chain catches it, so this chain
      // never produces a Failure.
      FSharpFunc<Unit, FSharpAsync<successOrFailure>> binder = Misc.SuccessFactoryAsync.Instance;
      return AsyncPrimitives.MakeAsync(new AsyncBindResult(computation, binder));
    }

  }
}

/*
 * Supports the nag window. Two shared statics record whether a nag is open and when one was last
 * shown. nagTitle is a two-case value whose equality, ordering and hashing all come from its
 * integer tag. Each attacher and detacher pair adds or removes one handler on a window's Closing
 * or Closed event, a timer's Tick or a button's Click, and the forwarder and factory classes turn
 * a curried F# callback into the matching .NET delegate. CloseGuard2 and NagWindowState hold
 * FSharpRef cells, so a flag changed in one place is seen through every holder of the same cell.
 * AsyncEventStarter, shaped like an EventHandler, starts a short async chain that hands NagHider,
 * which clears gNagVisible, to Tabbles_decl.critSec and then finishes with unit.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class MiscAfterDb
  {
    /// <summary>
    /// True while a nag window is open, so a second one is not shown over it.
    /// </summary>
    public static bool gNagVisible;

    /// <summary>
    /// When the last nag window was shown; None before the first one.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpOption<DateTime> gLastShownNag;

    public sealed partial class nagTitle : System.IEquatable<MiscAfterDb.nagTitle>, System.Collections.IStructuralEquatable, System.IComparable<MiscAfterDb.nagTitle>, System.IComparable, System.Collections.IStructuralComparable
      {
        /// <summary>
        /// The two static instances below are built here with tags 0 and 1, and callers reach them
        /// through NtLicenseViolation and NtReminder, so each case is one shared object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (MiscAfterDb.nagTitle))]
        [System.Diagnostics.DebuggerNonUserCode]
        internal nagTitle(int _tag) => this._tag = _tag;
        /// <summary>
        /// _tag is the only data a nagTitle carries: every comparison, equality test and hash in
        /// this type reads it and nothing else.
        /// </summary>
        internal readonly int _tag;
        /// <summary>
        /// Tag 0 is the lower tag, so this case sorts before NtReminder in CompareTo.
        /// </summary>
        internal static readonly MiscAfterDb.nagTitle _unique_NtLicenseViolation = new MiscAfterDb.nagTitle(0);
        internal static readonly MiscAfterDb.nagTitle _unique_NtReminder = new MiscAfterDb.nagTitle(1);
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static MiscAfterDb.nagTitle NtLicenseViolation => MiscAfterDb.nagTitle._unique_NtLicenseViolation;
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsNtLicenseViolation => this.Tag == 0;
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static MiscAfterDb.nagTitle NtReminder => MiscAfterDb.nagTitle._unique_NtReminder;
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsNtReminder => this.Tag == 1;
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag => this._tag;
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() => (object) PrintFormatToString<FSharpFunc<MiscAfterDb.nagTitle, string>>(new PrintfFormat<FSharpFunc<MiscAfterDb.nagTitle, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        /// <summary>
        /// Formats through F# structured printing with %+A, so the text is the case name, such as
        /// NtReminder, rather than the tag number.
        /// </summary>
        public override string ToString() => PrintFormatToString<FSharpFunc<MiscAfterDb.nagTitle, string>>(new PrintfFormat<FSharpFunc<MiscAfterDb.nagTitle, string>, Unit, string, string, MiscAfterDb.nagTitle>("%+A")).Invoke(this);
        [System.Diagnostics.DebuggerNonUserCode]
        public int CompareTo(MiscAfterDb.nagTitle obj)
        {
          // A null receiver equals a null argument and sorts before a non-null one. A null
          // argument sorts after a non-null receiver.
          if (this == null)
            return obj != null ? -1 : 0;
          if (obj == null)
            return 1;
          int tag = this._tag;
          int x = obj._tag;
          // The result is the tag difference: NtLicenseViolation against NtReminder gives 0 - 1 =
          // -1 and the reverse gives 1, so the order follows the tag values.
          return tag == x ? 0 : tag - x;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int CompareTo(object obj) => this.CompareTo((MiscAfterDb.nagTitle) obj);
        [System.Diagnostics.DebuggerNonUserCode]
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
          // comp is never consulted. The cast runs before the null checks, so a wrong-typed obj
          // throws here, and the ordering again falls back to the tag difference.
          MiscAfterDb.nagTitle nagTitle = (MiscAfterDb.nagTitle) obj;
          if (this == null)
            return obj != null ? -1 : 0;
          if (obj == null)
            return 1;
          int tag = this._tag;
          int rhsTag = nagTitle._tag;
          return tag == rhsTag ? 0 : tag - rhsTag;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public int GetHashCode(System.Collections.IEqualityComparer comp) => this == null ? 0 : this._tag;
        [System.Diagnostics.DebuggerNonUserCode]
        public sealed override int GetHashCode() => this.GetHashCode((System.Collections.IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          if (this == null)
            return obj == null;
          // Any object that is not a nagTitle, null included, is unequal. Otherwise the two tags
          // decide.
          if (!(obj is MiscAfterDb.nagTitle nagTitle))
            return false;
          int tag = this._tag;
          int rhsTag = nagTitle._tag;
          return tag == rhsTag;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public bool Equals(MiscAfterDb.nagTitle obj)
        {
          if (this == null)
            return obj == null;
          // A null argument is unequal to a non-null receiver.
          if (obj == null)
            return false;
          int tag = this._tag;
          int rhsTag = obj._tag;
          return tag == rhsTag;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public sealed override bool Equals(object obj) => !(obj is MiscAfterDb.nagTitle rhs) ? false : this.Equals(rhs);
     }

    /// <summary>
    /// Adds the given handler to the window's Closing event, reached through its WPF Window base.
    /// With ClosingDetacher it forms an add and remove pair of functions over one event.
    /// </summary>
    [Serializable]
    internal sealed class ClosingAttacher : FSharpFunc<CancelEventHandler, Unit>
      {
        public TaggerLibCSharp.NagScreenWindow Window;
          
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosingAttacher(TaggerLibCSharp.NagScreenWindow Window) => this.Window = Window;
        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
          ((System.Windows.Window) this.Window).Closing += eventDelegate;
          // Unit is represented by null, so returning null is the only result this function has.
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Removal only matches the same delegate instance that was added. A new delegate wrapping the
    /// same callback is not matched, and the original handler stays attached.
    /// </summary>
    [Serializable]
    internal sealed class ClosingDetacher : FSharpFunc<CancelEventHandler, Unit>
      {
        public TaggerLibCSharp.NagScreenWindow Window;
          
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosingDetacher(TaggerLibCSharp.NagScreenWindow Window) => this.Window = Window;
        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
          ((System.Windows.Window) this.Window).Closing -= eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Holds a curried F# callback that takes the sender and then the arguments. Invoke calls it in
    /// one step through InvokeFast, which lets the method serve as a CancelEventHandler target.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CancelEventForwarder
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback;

        public CancelEventForwarder(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback) => this.callback = callback;
        internal void Invoke(object delegateArg0, CancelEventArgs delegateArg1) => FSharpFunc<object, CancelEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
    

    [Serializable]
    internal sealed class CancelEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CancelEventHandlerFactory2()
          {
          }

        /// <summary>
        /// Each call wraps the callback in a new forwarder, so two calls with one callback yield
        /// two distinct delegates. Keep the returned delegate if it must later be removed.
        /// </summary>
        public override CancelEventHandler Invoke(
          FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
          return new CancelEventHandler(new MiscAfterDb.CancelEventForwarder(callback).Invoke);
        }
        /// <summary>
        /// The factory holds no state, so the static constructor makes one shared instance for
        /// every use.
        /// </summary>
        internal static readonly MiscAfterDb.CancelEventHandlerFactory2 Instance;
        
        static CancelEventHandlerFactory2() => MiscAfterDb.CancelEventHandlerFactory2.Instance = new MiscAfterDb.CancelEventHandlerFactory2();
    }
    

    /// <summary>
    /// Holds its canClose cell by reference, so the flag can change after this handler is attached,
    /// and each later close attempt sees the current value.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseGuard2
      {
        public FSharpRef<bool> canClose;

        public CloseGuard2(FSharpRef<bool> canClose) => this.canClose = canClose;
        internal void Invoke(object s, CancelEventArgs ea)
        {
          // When contents is true the close proceeds untouched. Otherwise setting Cancel keeps the
          // window open, so while the flag is false every Close() call or user close is refused.
          if (this.canClose.contents)
            return;
          ea.Cancel = true;
        }
    }
    

    /// <summary>
    /// Uses the same add pattern as the Closing pair, but for the Closed event, which takes a plain
    /// EventHandler and cannot be cancelled.
    /// </summary>
    [Serializable]
    internal sealed class ClosedAttacher : FSharpFunc<EventHandler, Unit>
      {
        public TaggerLibCSharp.NagScreenWindow Window;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosedAttacher(TaggerLibCSharp.NagScreenWindow Window) => this.Window = Window;
        public override Unit Invoke(EventHandler eventDelegate)
        {
          ((System.Windows.Window) this.Window).Closed += eventDelegate;
          return (Unit) null;
        }
    }
    

    [Serializable]
    internal sealed class ClosedDetacher : FSharpFunc<EventHandler, Unit>
      {
        public TaggerLibCSharp.NagScreenWindow Window;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosedDetacher(TaggerLibCSharp.NagScreenWindow Window) => this.Window = Window;
        public override Unit Invoke(EventHandler eventDelegate)
        {
          ((System.Windows.Window) this.Window).Closed -= eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Adapts a curried (sender, EventArgs) callback to the EventHandler shape that Closed expects,
    /// calling it through InvokeFast.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ClosedForwarder
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public ClosedForwarder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => this.callback = callback;
        internal void Invoke(object delegateArg0, EventArgs delegateArg1) => FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
    

    [Serializable]
    internal sealed class ClosedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClosedHandlerFactory()
          {
          }

        /// <summary>
        /// As with the Closing factory, each call creates a fresh forwarder and so a distinct
        /// delegate.
        /// </summary>
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => new EventHandler(new MiscAfterDb.ClosedForwarder(callback).Invoke);
        internal static readonly MiscAfterDb.ClosedHandlerFactory Instance;
        
        static ClosedHandlerFactory() => MiscAfterDb.ClosedHandlerFactory.Instance = new MiscAfterDb.ClosedHandlerFactory();
    }
    

    /// <summary>
    /// Clears gNagVisible so the flag stops reporting an open nag. The instance is passed as a
    /// function value to Tabbles_decl.critSec, so the flag changes only if and when critSec invokes
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class NagHider : FSharpFunc<Unit, Unit>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal NagHider()
          {
          }

        public override Unit Invoke(Unit unitVar0)
        {
          MiscAfterDb.gNagVisible = false;
          return null;
        }
        internal static readonly MiscAfterDb.NagHider Instance;
        
        static NagHider() => MiscAfterDb.NagHider.Instance = new MiscAfterDb.NagHider();
    }
    

    /// <summary>
    /// Completes the async activation at once with unit and does no work. It is shared through
    /// Instance because it holds no state.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedAsyncStep()
          {
          }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
          return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
        }
        internal static readonly MiscAfterDb.CompletedAsyncStep Instance;
        
        static CompletedAsyncStep() => MiscAfterDb.CompletedAsyncStep.Instance = new MiscAfterDb.CompletedAsyncStep();
    }
    

    /// <summary>
    /// Continuation that ignores its unit input and returns an async built from CompletedAsyncStep.
    /// It acts as a plain return of unit at the tail of the chain.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncUnitStep()
          {
          }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
          return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) MiscAfterDb.CompletedAsyncStep.Instance);
        }
        internal static readonly MiscAfterDb.AsyncUnitStep Instance;
        
        static AsyncUnitStep() => MiscAfterDb.AsyncUnitStep.Instance = new MiscAfterDb.AsyncUnitStep();
    }
    

    /// <summary>
    /// Runs computation, passes its unit result to binder and continues with the async that binder
    /// returns. AsyncPrimitives.Bind carries the activation's continuations and cancellation
    /// through both parts.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindStep7(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the delayed async. It pairs critSec over NagHider with AsyncUnitStep, so the chain
    /// completes with unit only after the critSec async finishes.
    /// </summary>
    [Serializable]
    internal sealed class AsyncCriticalSectionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncCriticalSectionStep()
          {
          }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
          // NagHider is passed itself, not the result of running it.
          FSharpAsync<Unit> fsharpAsync = Tabbles_decl.critSec<Unit>((FSharpFunc<Unit, Unit>) MiscAfterDb.NagHider.Instance);
          FSharpFunc<Unit, FSharpAsync<Unit>> next = MiscAfterDb.AsyncUnitStep.Instance;
          return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new MiscAfterDb.AsyncBindStep7(fsharpAsync, next));
        }
        internal static readonly MiscAfterDb.AsyncCriticalSectionStep Instance;
        
        static AsyncCriticalSectionStep() => MiscAfterDb.AsyncCriticalSectionStep.Instance = new MiscAfterDb.AsyncCriticalSectionStep();
    }
    

    /// <summary>
    /// The (sender, EventArgs) signature fits an EventHandler. Both arguments are ignored.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class AsyncEventStarter
      {
        internal static void Invoke(object s, EventArgs ea)
        {
          // Delay defers building the chain until the async starts, so each call builds a fresh
          // chain.
          FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) MiscAfterDb.AsyncCriticalSectionStep.Instance);
          // The computation is first wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled.
          // StartImmediate then runs it on the calling thread, which for a handler raised by a WPF
          // window is that window's dispatcher thread, until the first point where it yields. The
          // null option means no cancellation token is supplied, so the default one is used.
          FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<CancellationToken>) null);
        }
    }
    

    /// <summary>
    /// Adds a handler to the DispatcherTimer's Tick event, which fires on the timer's dispatcher
    /// thread each Interval while the timer runs.
    /// </summary>
    [Serializable]
    internal sealed class TickAttacher : FSharpFunc<EventHandler, Unit>
      {
        public System.Windows.Threading.DispatcherTimer Timer;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TickAttacher(System.Windows.Threading.DispatcherTimer Timer)
          {
            this.Timer = Timer;
          }

        public override Unit Invoke(EventHandler eventDelegate)
        {
          this.Timer.Tick += eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Removes a Tick handler. As with the other detachers, only the very delegate instance that
    /// was added is matched.
    /// </summary>
    [Serializable]
    internal sealed class TickDetacher : FSharpFunc<EventHandler, Unit>
      {
        public System.Windows.Threading.DispatcherTimer Timer;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TickDetacher(System.Windows.Threading.DispatcherTimer Timer)
          {
            this.Timer = Timer;
          }

        public override Unit Invoke(EventHandler eventDelegate)
        {
          this.Timer.Tick -= eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Adapts a curried (sender, EventArgs) callback to the EventHandler shape that Tick expects,
    /// calling it through InvokeFast.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TickForwarder
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public TickForwarder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => this.callback = callback;
        internal void Invoke(object delegateArg0, EventArgs delegateArg1) => FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
    

    /// <summary>
    /// Stateless like the other factories, so one shared instance serves every Tick callback, with
    /// a new forwarder per call.
    /// </summary>
    [Serializable]
    internal sealed class TickHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TickHandlerFactory()
          {
          }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => new EventHandler(new MiscAfterDb.TickForwarder(callback).Invoke);
        internal static readonly MiscAfterDb.TickHandlerFactory Instance;
        
        static TickHandlerFactory() => MiscAfterDb.TickHandlerFactory.Instance = new MiscAfterDb.TickHandlerFactory();
    }
    

    /// <summary>
    /// Gathers what the handlers of one nag window share: the window, its timer and two mutable
    /// cells. Because startTime and canClose are FSharpRef objects, code holding this state and a
    /// CloseGuard2 built from the same canClose cell read and write one value.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NagWindowState
      {
        public TaggerLibCSharp.NagScreenWindow Window;
        public System.Windows.Threading.DispatcherTimer Timer;
        public FSharpRef<DateTime> startTime;
        public FSharpRef<bool> canClose;

        public NagWindowState(TaggerLibCSharp.NagScreenWindow Window, System.Windows.Threading.DispatcherTimer Timer, FSharpRef<DateTime> startTime, FSharpRef<bool> canClose)
          {
            this.Window = Window;
            this.Timer = Timer;
            this.startTime = startTime;
            this.canClose = canClose;
          }
    }

    /// <summary>
    /// Click is a routed event, so its handler takes RoutedEventArgs. The cast to ButtonBase
    /// reaches the Click event that Button inherits.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ButtonClickAttacher(System.Windows.Controls.Button eventTarget) => this.eventTarget = eventTarget;
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
          ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click += eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Removes a Click handler. As with the other detachers, only the very delegate instance that
    /// was added is matched.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ButtonClickDetacher(System.Windows.Controls.Button eventTarget) => this.eventTarget = eventTarget;
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
          ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click -= eventDelegate;
          return (Unit) null;
        }
    }
    

    /// <summary>
    /// Works like the other forwarders, but for RoutedEventHandler callbacks such as a button's
    /// Click, passing sender and RoutedEventArgs to the curried callback in one InvokeFast call.
    /// </summary>
    [Serializable, Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CallbackRelay
      {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) => this.callback = callback;
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) => FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
}

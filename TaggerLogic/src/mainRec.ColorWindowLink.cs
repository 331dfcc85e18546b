/*
 * Clicking a text block in a win_create_tabble window runs an async flow: it shows the
 * color-management window, waits for it to finish, then creates a tabble from the window. The
 * click handler wraps a step class in Delay, passes it through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled and starts it at once on the clicking thread. Each
 * step is an F# closure class. A Unit-to-async step builds the next computation, and an activation
 * class binds that computation to a binder, which runs only after the computation completes.
 * Attacher, detacher and factory classes turn curried F# callbacks into WPF mouse handlers and add
 * or remove them on a TextBlock's MouseLeftButtonDown. Two chains of the same shape exist, each
 * with its own helper set.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainRec
{
    internal sealed partial class SaveAndContinue : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs as the binder after the color window's async completes. It creates the tabble from
        /// this.uid and this.TabbleWindow, passing null as the third argument, then continues with
        /// UnitAsyncFactory9.Instance once that save completes. Nothing runs until the returned
        /// async is bound or started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg131)
        {
            FSharpAsync<Unit> computation = CreateTabbleFromWindow(this.uid, this.TabbleWindow, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory9.Instance;
            return AsyncPrimitives.MakeAsync(new UnitBindAsync(computation, binder));
        }
    }

    /// <summary>
    /// Activation step that runs computation inside the caller's async context. When computation
    /// completes with unit, it hands that unit to binder to get the next async, so exceptions and
    /// cancellation flow through the same context.
    /// </summary>
    [Serializable]
    internal sealed class AwaitColorWindowThenSave : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AwaitColorWindowThenSave(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind makes the two steps sequential: binder is not called until computation has produced
        /// its result. If computation fails or is cancelled, binder never runs.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Head of the first chain. It holds the user data and window that both the color window and
    /// the later save are given.
    /// </summary>
    [Serializable]
    internal sealed class ShowColorWindowAndSave : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal ShowColorWindowAndSave(userData uid, win_create_tabble window)
        {
            this.uid = uid;
            this.Window = window;
        }

        /// <summary>
        /// Builds the "show color window, then save" computation but does not start it.
        /// SaveAndContinue gets the same uid and window, so the save reads the window only after
        /// show_manage_color_window's async has completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = mainSplit2.show_manage_color_window(this.Window, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new SaveAndContinue(this.uid, this.Window);
            return AsyncPrimitives.MakeAsync(new AwaitColorWindowThenSave(computation, binder));
        }
    }

    /// <summary>
    /// Target object for the first chain's mouse-button delegate. It captures uid and window so
    /// that each click can build a fresh flow.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ColorWindowClickHandler
    {
        public userData uid;

        public win_create_tabble Window;

        public ColorWindowClickHandler(userData uid, win_create_tabble window) {
          this.uid = uid;
          this.Window = window;
        }

        /// <summary>
        /// Delay defers building the flow, so show_manage_color_window is not called until the flow
        /// starts. StartImmediate begins it on the calling thread, which is the UI thread for a
        /// mouse event, and the handler returns at the first real asynchronous wait. The null
        /// argument means no explicit cancellation token, so the default token is used.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShowColorWindowAndSave(this.uid, this.Window));
            // Each click starts a new, independent flow; nothing here stops a second click from
            // starting another while an earlier one is still waiting.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Subscribes a given delegate to the captured text block's left-button-down event. The
    /// returned null is F#'s unit value.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownAttacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Counterpart of the attacher. Removal only takes effect for a delegate equal to one added
    /// earlier, so the same delegate instance should reach both classes.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownDetacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapter that lets a curried F# function of sender and then event args serve as the method
    /// behind a two-argument WPF delegate.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MouseButtonCallbackInvoker2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker2(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// InvokeFast applies both arguments in one call when the function is compiled as a
        /// two-argument closure, and otherwise applies them one at a time. Any exception from the
        /// callback propagates out to WPF's event dispatch.
        /// </summary>
        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless singleton that turns such a callback into a MouseButtonEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactory5()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new adapter object. Two calls with the same callback
        /// therefore give delegates that are not equal, which matters for removal through the
        /// detacher.
        /// </summary>
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker2(callback).Invoke);
        }

        internal static readonly MouseButtonHandlerFactory5 Instance = new MouseButtonHandlerFactory5();
    }

    /// <summary>
    /// Activation that completes at once with unit (null) without suspending. It acts as the final
    /// "return ()" of an async block.
    /// </summary>
    [Serializable]
    internal sealed class SuccessfulAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessfulAsyncActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessfulAsyncActivation Instance = new SuccessfulAsyncActivation();
    }

    /// <summary>
    /// Stateless factory for that already-completed async. It is used as the last binder so a chain
    /// ends right after its save finishes.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncFactory7 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncFactory7()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg134)
        {
            return AsyncPrimitives.MakeAsync(SuccessfulAsyncActivation.Instance);
        }

        internal static readonly EmptyAsyncFactory7 Instance = new EmptyAsyncFactory7();
    }

    /// <summary>
    /// Same bind shape as AwaitColorWindowThenSave, here pairing the save computation with the
    /// empty completion.
    /// </summary>
    [Serializable]
    internal sealed class AwaitSaveThenFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AwaitSaveThenFinish(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Final step of the second chain. It keeps the uid and window from the click so the save uses
    /// the same objects the color window was shown for.
    /// </summary>
    [Serializable]
    internal sealed class SaveTabbleThenFinish : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal SaveTabbleThenFinish(userData uid, win_create_tabble window)
        {
            this.uid = uid;
            this.Window = window;
        }

        /// <summary>
        /// The save gets null as its third argument and is followed only by an immediately
        /// completing async, so the whole chain finishes when the save does.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg133)
        {
            FSharpAsync<Unit> computation = CreateTabbleFromWindow(this.uid, this.Window, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = EmptyAsyncFactory7.Instance;
            return AsyncPrimitives.MakeAsync(new AwaitSaveThenFinish(computation, binder));
        }
    }

    /// <summary>
    /// Bind step of the second chain: it waits for the color window's async, then runs
    /// SaveTabbleThenFinish.
    /// </summary>
    [Serializable]
    internal sealed class AwaitColorWindowThenSaveChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AwaitColorWindowThenSaveChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Head of the second chain. It matches ShowColorWindowAndSave except that it continues with
    /// SaveTabbleThenFinish, whose last binder is EmptyAsyncFactory7 rather than UnitAsyncFactory9.
    /// </summary>
    [Serializable]
    internal sealed class ShowColorWindowThenSaveAgain : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal ShowColorWindowThenSaveAgain(userData uid, win_create_tabble window)
        {
            this.uid = uid;
            this.Window = window;
        }

        /// <summary>
        /// Builds the color-window computation and its save continuation without starting either;
        /// the computation starts only when the activation is run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = mainSplit2.show_manage_color_window(this.Window, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new SaveTabbleThenFinish(this.uid, this.Window);
            return AsyncPrimitives.MakeAsync(new AwaitColorWindowThenSaveChain(computation, binder));
        }
    }

    /// <summary>
    /// Target object for the second chain's mouse-button delegate. It captures uid and window just
    /// as ColorWindowClickHandler does.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ManageColorClickHandler
    {
        public userData uid;

        public win_create_tabble Window;

        public ManageColorClickHandler(userData uid, win_create_tabble window) {
          this.uid = uid;
          this.Window = window;
        }

        /// <summary>
        /// Uses the same delayed start and exception wrapping as the first handler, so a failure
        /// other than cancellation is routed through Misc.catchAsyncExcAndShowCrashExceptCanceled
        /// rather than escaping the event.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShowColorWindowThenSaveAgain(this.uid, this.Window));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Same attach behavior as MouseLeftDownAttacher, kept as a separate instance for the second
    /// chain's text block.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownAttacherAlt : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownAttacherAlt(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same detach behavior as MouseLeftDownDetacher; the delegate passed in must equal the one
    /// attached for removal to happen.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownDetacherAlt : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownDetacherAlt(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same curried-callback adapter as MouseButtonCallbackInvoker2, used by
    /// MouseButtonHandlerFactoryAlt.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MouseButtonCallbackInvokerAlt
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvokerAlt(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Singleton factory matching MouseButtonHandlerFactory5. Every Invoke creates a fresh adapter
    /// and delegate.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonHandlerFactoryAlt : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactoryAlt()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvokerAlt(callback).Invoke);
        }

        internal static readonly MouseButtonHandlerFactoryAlt Instance = new MouseButtonHandlerFactoryAlt();
    }

    /// <summary>
    /// Completes immediately with unit, mirroring SuccessfulAsyncActivation.
    /// </summary>
    [Serializable]
    internal sealed class SuccessfulAsyncActivationAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessfulAsyncActivationAlt()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessfulAsyncActivationAlt Instance = new SuccessfulAsyncActivationAlt();
    }

    /// <summary>
    /// Returns the immediately completed async as a terminal binder, mirroring EmptyAsyncFactory7.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncFactoryAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncFactoryAlt()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg136)
        {
            return AsyncPrimitives.MakeAsync(SuccessfulAsyncActivationAlt.Instance);
        }

        internal static readonly EmptyAsyncFactoryAlt Instance = new EmptyAsyncFactoryAlt();
    }

    /// <summary>
    /// Binds the save computation to the empty terminal step, so its result is the save's
    /// completion.
    /// </summary>
    [Serializable]
    internal sealed class AwaitSaveThenCompleteEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AwaitSaveThenCompleteEmpty(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Save step that creates the tabble from the stored window with a null third argument, then
    /// ends through EmptyAsyncFactoryAlt.
    /// </summary>
    [Serializable]
    internal sealed class SaveTabbleThenComplete : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal SaveTabbleThenComplete(userData uid, win_create_tabble window)
        {
            this.uid = uid;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg135)
        {
            FSharpAsync<Unit> computation = CreateTabbleFromWindow(this.uid, this.Window, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = EmptyAsyncFactoryAlt.Instance;
            return AsyncPrimitives.MakeAsync(new AwaitSaveThenCompleteEmpty(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindFlow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Computation to run first; as in the other bind classes, binder takes its unit result and
        /// produces the next step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

}

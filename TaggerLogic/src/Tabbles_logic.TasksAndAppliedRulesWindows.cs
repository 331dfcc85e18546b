/*
 * Wires the tasks window and the applied-rules window so that closing either one hides it instead
 * of ending it, and supplies the small function objects that connect F# handlers to WPF events.
 * Each event uses three pieces: a subscriber object that adds a delegate to a control's event, a
 * matching object that removes it, and a factory that wraps a curried F# handler (sender first,
 * then args) in the delegate type. RuntimeHelpers.CreateEvent joins the three into an F# event,
 * and AddHandler then hands the delegate to the subscriber. In initWndTasks, the cancel button
 * starts an async that sets the shared Misc.gCancelCurrentTask flag through Tabbles_decl.critSec,
 * and any item added to the window's list box shows the window. The hide handlers act on the
 * global window instances in Misc and MiscAfterDb, not on the event sender.
 */
using Microsoft.FSharp.Core;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Removal half of the Closing event pair for a tasks window. The event plumbing calls Invoke
    /// with the delegate to detach, and Invoke returns null, which is how F# unit is represented at
    /// runtime.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class CloseHandlerDetacher : FSharpFunc<System.ComponentModel.CancelEventHandler, Unit>
    {
        /// <summary>
        /// The window whose Closing event this object detaches from; the constructor sets it once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public wndTasks eventTarget;

        [DebuggerNonUserCode]
        internal CloseHandlerDetacher(wndTasks eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.ComponentModel.CancelEventHandler eventDelegate)
        {
            // Uses -=, so it must receive the same delegate instance that was attached. A new
            // delegate built over a different CancelEventCallback object does not match and
            // removes nothing.
            eventTarget.Closing -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# handler, taking the sender and then the args, to the two-argument
    /// CancelEventHandler shape. The delegate points at Invoke.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CancelEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback;

        public CancelEventCallback(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.ComponentModel.CancelEventArgs delegateArg1)
        {
            // InvokeFast passes sender and args in one call instead of applying the sender and
            // then applying the returned function to the args. The unit result is dropped.
            FSharpFunc<object, System.ComponentModel.CancelEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter that CreateEvent uses to turn an F# handler into a CancelEventHandler.
    /// Each call wraps the handler in a fresh CancelEventCallback.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class CancelEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>>, System.ComponentModel.CancelEventHandler>
    {
        [DebuggerNonUserCode]
        internal CancelEventHandlerFactory()
        {
        }

        public override System.ComponentModel.CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
        {
            return new System.ComponentModel.CancelEventHandler(new CancelEventCallback(callback).Invoke);
        }

        /// <summary>
        /// One shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly CancelEventHandlerFactory SharedInstance = new CancelEventHandlerFactory();
    }

    /// <summary>
    /// Closing handler for the tasks window, attached in initWndTasks.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HideOnCloseHandler
    {
        internal static void Invoke(object s, System.ComponentModel.CancelEventArgs ea)
        {
            // Hides Misc.gWndTasks, not the sender s. It gives the right result only while the
            // window it is attached to is that global instance.
            Misc.gWndTasks.Hide();

            // Cancelling the close keeps the window object alive. A WPF window that has really
            // closed cannot be shown again, and initWndTasks later calls Show on this same window
            // when tasks are added.
            ea.Cancel = true;
        }
    }

    /// <summary>
    /// Adds a RoutedEventHandler to a button's Click event. In initWndTasks it is paired with
    /// ButtonClickUnsubscriber to form the F# event for the cancel button.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class ButtonClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Subscribes the delegate produced by RoutedEventHandlerFactory. The null return
            // stands for F# unit.
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach half for Click. It needs the exact delegate instance that was attached.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class ButtonClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickUnsubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as CancelEventCallback, but for RoutedEventHandler. It calls the curried F#
    /// handler with the sender and the RoutedEventArgs in one step.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Converter that CreateEvent uses for the cancel button's Click event. It builds a new
    /// RoutedEventCallback for each handler.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory SharedInstance = new RoutedEventHandlerFactory();
    }

    /// <summary>
    /// Body of a cancel request. It only sets the shared flag Misc.gCancelCurrentTask and stops
    /// nothing by itself.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class CancelCurrentTaskAction : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode]
        internal CancelCurrentTaskAction()
        {
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Writing true is idempotent, so repeated clicks leave the same state as one click.
            Misc.gCancelCurrentTask = true;
            return null;
        }

        internal static readonly CancelCurrentTaskAction SharedInstance = new CancelCurrentTaskAction();
    }

    /// <summary>
    /// Finishes an async activation at once with unit, which acts as a plain return step. ctxt
    /// carries the success continuation that receives the result.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AsyncSuccessReturn : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessReturn()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncSuccessReturn SharedInstance = new AsyncSuccessReturn();
    }

    /// <summary>
    /// Given unit, produces an async that completes at once through AsyncSuccessReturn. It serves
    /// as the binder after the flag step, so the whole cancel computation yields unit.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AsyncUnitFactory : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitFactory()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg141)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn.SharedInstance);
        }

        internal static readonly AsyncUnitFactory SharedInstance = new AsyncUnitFactory();
    }

    /// <summary>
    /// Runs computation first. When it succeeds, its unit result goes to binder, and execution
    /// continues with the async that binder returns. The activation ctxt carries the continuations
    /// and the cancellation state through both steps.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            // If computation fails, binder is not reached, and the error flows to ctxt's exception
            // continuation.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the async for one cancel click: the flag-setting action goes through
    /// Tabbles_decl.critSec, and its result is bound to an immediate unit return.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class CancelCurrentTaskAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CancelCurrentTaskAsync()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // branch1 is the async that critSec returns for the flag-setting action. It is the
            // first step of the bind below.
            var branch1 = Tabbles_decl.critSec<Unit>(CancelCurrentTaskAction.SharedInstance);

            var branch2 = AsyncUnitFactory.SharedInstance;

            // Each call builds a new bind object, so every click gets its own computation.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(branch1, branch2));
        }

        internal static readonly CancelCurrentTaskAsync SharedInstance = new CancelCurrentTaskAsync();
    }

    /// <summary>
    /// Click handler for the tasks window's cancel button.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class CatchAndStartHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay calls CancelCurrentTaskAsync only when the computation starts, so each run
            // builds its own critSec step. The result is then wrapped by
            // Misc.catchAsyncExcAndShowCrashExceptCanceled before it starts.
            var args = Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CancelCurrentTaskAsync.SharedInstance));

            // StartImmediate runs the computation on the calling UI thread until its first
            // asynchronous wait. Passing null gives F# None, so the default cancellation token is
            // used.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(args, null);
        }
    }

    /// <summary>
    /// Wires the tasks window when it is made (Misc.gWndTasks): closing it hides it, its cancel
    /// button cancels the running task, and it shows when a task is queued in its list.
    /// </summary>
    internal static wndTasks initWndTasks(wndTasks w)
    {
        ((Microsoft.FSharp.Control.IDelegateEvent<System.ComponentModel.CancelEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.ComponentModel.CancelEventHandler, System.ComponentModel.CancelEventArgs>(new AddClosingHandler(w), new CloseHandlerDetacher(w), CancelEventHandlerFactory.SharedInstance)).AddHandler(new System.ComponentModel.CancelEventHandler(HideOnCloseHandler.Invoke));
        ((Microsoft.FSharp.Control.IDelegateEvent<RoutedEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickSubscriber(w.btnCancel), new ButtonClickUnsubscriber(w.btnCancel), RoutedEventHandlerFactory.SharedInstance)).AddHandler(new RoutedEventHandler(CatchAndStartHandler.Invoke));
        ((System.Collections.Specialized.INotifyCollectionChanged)w.lb.Items).CollectionChanged += (s, e) =>
        {
            // Only additions show the window. Removing, replacing, moving or clearing items leaves
            // its visibility unchanged, so an emptied list does not hide it.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Each Add event calls Show again, whether or not the window is already visible.
                // Adding three items in a row triggers Show three times.
                w.Show();
            }
        };
        // Returns the same window so the caller can wire it and store it in one expression.
        return w;
    }

    /// <summary>
    /// Adds a handler to a TextBlock's MouseLeftButtonDown. With the unsubscriber and the factory
    /// below, it forms an F# event over that text block.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class TextBlockMouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal TextBlockMouseDownSubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes the handler from MouseLeftButtonDown. It needs the same delegate instance that was
    /// added.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class TextBlockMouseDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal TextBlockMouseDownUnsubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapter from a curried F# mouse handler to MouseButtonEventHandler. It calls the handler
    /// with the sender and the args together.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseButtonEventCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonEventCallback(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter that produces a MouseButtonEventHandler around a fresh
    /// MouseButtonEventCallback for each handler.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class MouseButtonEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseButtonEventHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonEventCallback(callback).Invoke);
        }

        internal static readonly MouseButtonEventHandlerFactory SharedInstance = new MouseButtonEventHandlerFactory();
    }

    /// <summary>
    /// Mouse-down handler that opens the rules dialog for the user data captured at construction.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RulesDialogOpener
    {
        /// <summary>
        /// User data passed to mainRec.uiOpenRulesDialog on every click. It stays fixed for the
        /// life of this handler.
        /// </summary>
        public Tabbles_decl.userData uid;

        public RulesDialogOpener(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // A new async is requested from uiOpenRulesDialog on every click, so repeated clicks
            // build separate computations rather than reusing one.
            var branch1 = mainRec.uiOpenRulesDialog(null, uid);
            var args = Misc.catchAsyncExcAndShowCrashExceptCanceled(branch1);

            // Starts at once on the UI thread with the default cancellation token. Exceptions go
            // to the wrapper built on the line above.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(args, null);
        }
    }

    /// <summary>
    /// Attach half of the Closing event pair for the applied-rules window, used together with
    /// AppliedRulesCloseUnsubscriber.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AppliedRulesCloseSubscriber : FSharpFunc<System.ComponentModel.CancelEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public wndAppliedRules eventTarget;

        [DebuggerNonUserCode]
        internal AppliedRulesCloseSubscriber(wndAppliedRules eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.ComponentModel.CancelEventHandler eventDelegate)
        {
            eventTarget.Closing += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach half for the applied-rules window's Closing event. It needs the delegate instance
    /// that was attached.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AppliedRulesCloseUnsubscriber : FSharpFunc<System.ComponentModel.CancelEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public wndAppliedRules eventTarget;

        [DebuggerNonUserCode]
        internal AppliedRulesCloseUnsubscriber(wndAppliedRules eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.ComponentModel.CancelEventHandler eventDelegate)
        {
            eventTarget.Closing -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapter from a curried F# cancel handler to CancelEventHandler for the applied-rules
    /// window's event pair.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AppliedRulesCancelCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback;

        public AppliedRulesCancelCallback(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.ComponentModel.CancelEventArgs delegateArg1)
        {
            FSharpFunc<object, System.ComponentModel.CancelEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter that builds the applied-rules window's CancelEventHandler around a fresh
    /// AppliedRulesCancelCallback.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class AppliedRulesCancelHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>>, System.ComponentModel.CancelEventHandler>
    {
        [DebuggerNonUserCode]
        internal AppliedRulesCancelHandlerFactory()
        {
        }

        public override System.ComponentModel.CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
        {
            return new System.ComponentModel.CancelEventHandler(new AppliedRulesCancelCallback(callback).Invoke);
        }

        internal static readonly AppliedRulesCancelHandlerFactory SharedInstance = new AppliedRulesCancelHandlerFactory();
    }

    /// <summary>
    /// Closing handler for the applied-rules window. It follows the same pattern as the tasks
    /// window's handler.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HideAppliedRulesOnClose
    {
        internal static void Invoke(object s, System.ComponentModel.CancelEventArgs ea)
        {
            // Hides the global MiscAfterDb.gWndAppliedRules rather than the sender s.
            MiscAfterDb.gWndAppliedRules.Hide();

            // Cancelling the close keeps the window alive so it can be shown again later.
            ea.Cancel = true;
        }
    }

    /// <summary>
    /// Attach half for a button's Click event; the same pattern as ButtonClickSubscriber.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class ButtonClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickAttacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detach half for a button's Click event. It must be given the attached delegate instance.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class ButtonClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickDetacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapter from a curried F# routed-event handler to RoutedEventHandler, calling it with the
    /// sender and the args in one step.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventArgsCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventArgsCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter that builds a RoutedEventHandler around a fresh RoutedEventArgsCallback.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    internal sealed class RoutedEventHandlerProvider : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerProvider()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventArgsCallback(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerProvider SharedInstance = new RoutedEventHandlerProvider();
    }

    /// <summary>
    /// Click handler that hides the applied-rules window.
    /// </summary>
    [CompilerGenerated]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class HideAppliedRulesWindow
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // No Cancel is set here, because a click is not a close. Hiding leaves the window
            // alive for later reuse.
            MiscAfterDb.gWndAppliedRules.Hide();
        }
    }

    [CompilerGenerated]
    [Serializable]
    internal sealed partial class ButtonClickHolder : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// The button this holder keeps; the constructor sets it once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        /// <summary>
        /// Only stores the button. This constructor subscribes nothing to its events.
        /// </summary>
        [DebuggerNonUserCode]
        internal ButtonClickHolder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
    }
}

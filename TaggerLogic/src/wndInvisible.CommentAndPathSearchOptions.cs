/*
 * Connects three WPF checkbox reactions to the program's F# async code: one writes false to
 * configFile.gSearchInComments, one writes true to configFile.gSearchInFilePaths and one writes
 * false to it. Each reaction takes the same path. A static click handler delays a start function,
 * passes the delayed async through Misc.catchAsyncExcAndShowCrashExceptCanceled and starts it on
 * the calling thread. The start function wraps the flag write in Tabbles_decl.critSec and binds it
 * to a continuation that just completes with unit. The other types turn curried F# callbacks into
 * RoutedEventHandler delegates and add or remove delegates on a CheckBox's Checked or Unchecked
 * event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

public static partial class wndInvisible
{
    /// <summary>
    /// Turns a curried F# callback (sender first, then event args) into a RoutedEventHandler. It
    /// wraps the callback in a wndInvisible.RoutedEventCallbackWrapper and binds the wrapper's
    /// Invoke as the delegate's method. The class has no fields, so the one shared instance below
    /// serves every conversion.
    /// </summary>
    [System.Serializable]
    internal sealed class RoutedEventHandlerFactory2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, System.Windows.RoutedEventHandler>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal RoutedEventHandlerFactory2() : base()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            // Each call builds a fresh wrapper, so converting the same callback twice gives two
            // delegates with different targets. Those delegates do not compare equal, so using -=
            // with one of them will not detach the other from an event.
            return new System.Windows.RoutedEventHandler(new wndInvisible.RoutedEventCallbackWrapper(callback).Invoke);
        }

        /// <summary>
        /// Shared instance; with no fields, every caller gets identical behaviour from it.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory2 RoutedEventHandlerFactoryInstance = new wndInvisible.RoutedEventHandlerFactory2();
    }

    /// <summary>
    /// Flag write for the comment-search reaction, run inside Tabbles_decl.critSec by
    /// CommentSearchAsyncStart. It always stores false, whatever the checkbox state or the event
    /// sender.
    /// </summary>
    [System.Serializable]
    internal sealed class ClearCommentSearchAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ClearCommentSearchAction() : base()
        {
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitArg)
        {
            configFile.gSearchInComments = false;

            // F# represents the unit value as null, so this is the ordinary "no result" return,
            // not a missing value.
            return null;
        }

        internal static readonly ClearCommentSearchAction ClearCommentSearchActionInstance = new wndInvisible.ClearCommentSearchAction();
    }

    /// <summary>
    /// Async body that finishes at once. It reports success with unit through the activation's
    /// success continuation, does no work and never suspends.
    /// </summary>
    [System.Serializable]
    internal sealed class CompletedAsyncReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedAsyncReturn() : base()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // Success hands unit to ctxt's success continuation; the cast only gives the null
            // literal the Unit type.
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
        }

        internal static readonly CompletedAsyncReturn CompletedAsyncReturnInstance = new wndInvisible.CompletedAsyncReturn();
    }

    /// <summary>
    /// Continuation that runs after the critical section. It ignores the unit it receives and
    /// returns an async built from CompletedAsyncReturn, so the whole workflow ends with unit right
    /// after the flag write.
    /// </summary>
    [System.Serializable]
    internal sealed class ResultAsyncProvider : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ResultAsyncProvider() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            // MakeAsync turns the activation-level function into an FSharpAsync; the explicit cast
            // selects the FSharpFunc base type that MakeAsync expects.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)wndInvisible.CompletedAsyncReturn.CompletedAsyncReturnInstance);
        }

        internal static readonly ResultAsyncProvider ResultAsyncProviderInstance = new wndInvisible.ResultAsyncProvider();
    }

    /// <summary>
    /// Activation body for "run computation, then run whatever async binder returns for its
    /// result". A new one is made on each run, and both fields are fixed by the constructor.
    /// </summary>
    [System.Serializable]
    internal sealed class AsyncBindStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The async that runs first; here it is the critSec-wrapped flag write.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Receives the unit result of computation and yields the async that runs next.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindStep2(
                     Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> _computation
                    ,
                     Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> _binder
                    ) : base()
        {
            this.computation = _computation;
            this.binder = _binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // Bind starts computation under ctxt and, when it succeeds, calls binder and continues
            // with the async it returns. If computation fails or is cancelled, that outcome goes
            // to ctxt's own continuations and binder is never called.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the delayed workflow for the comment-search reaction. It builds the critSec-wrapped
    /// write, pairs it with the completing continuation and returns both as one async. It runs each
    /// time the delayed async is started, not when the handler is attached.
    /// </summary>
    [System.Serializable]
    internal sealed class CommentSearchAsyncStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CommentSearchAsyncStart() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            // critSec is given the action itself, not its result, so gSearchInComments is written
            // only when critSec runs the action.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> critSecAsync = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(wndInvisible.ClearCommentSearchAction.ClearCommentSearchActionInstance);

            // The shared continuation carries no state, so reusing the singleton across runs keeps
            // each run independent.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> continuation = wndInvisible.ResultAsyncProvider.ResultAsyncProviderInstance;

            // A new bind step holds this run's critSecAsync; nothing runs until the returned async
            // is started.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new wndInvisible.AsyncBindStep2(critSecAsync, continuation));
        }

        internal static readonly CommentSearchAsyncStart CommentSearchAsyncStartInstance = new wndInvisible.CommentSearchAsyncStart();
    }

    /// <summary>
    /// Routed-event entry point for the comment-search reaction; the sender and the args are not
    /// used.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class RunAsyncClickHandler
    {
        internal static void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // Delay defers CommentSearchAsyncStart.Invoke until start, so every event builds its
            // own critSec computation instead of reusing one captured earlier.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> delayedAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(wndInvisible.CommentSearchAsyncStart.CommentSearchAsyncStartInstance);

            // StartImmediate runs the workflow on the calling thread, normally the UI thread
            // raising the event, and returns when the workflow first yields or ends. Passing null
            // as the token option means no explicit token, so the default cancellation token
            // applies.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(delayedAsync), null);
        }
    }

    /// <summary>
    /// Add half of an add/remove pair for one CheckBox's Checked event; CheckedUnsubscriber is the
    /// matching remove half.
    /// </summary>
    [System.Serializable]
    internal sealed class CheckedSubscriber : Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Set once by the constructor. If it is null, Invoke throws NullReferenceException when it
        /// subscribes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.CheckBox eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CheckedSubscriber(System.Windows.Controls.CheckBox _eventTarget) : base()
        {
            this.eventTarget = _eventTarget;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            // Adding the same delegate twice makes it run twice on each Checked event; each later
            // -= removes only one of those entries.
            eventTarget.Checked += eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Remove half of the Checked pair; give it the same CheckBox that CheckedSubscriber holds, or
    /// the handler stays attached to the other box.
    /// </summary>
    [System.Serializable]
    internal sealed class CheckedUnsubscriber : Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.CheckBox eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CheckedUnsubscriber(System.Windows.Controls.CheckBox _eventTarget) : base()
        {
            this.eventTarget = _eventTarget;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            // Removal matches by delegate equality (same target and method). Removing a delegate
            // that was never added leaves the event unchanged and does not throw.
            eventTarget.Checked -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Holds a curried callback and offers it through a method shaped like RoutedEventHandler, so
    /// CallbackHandlerFactory can bind a delegate to this instance.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RoutedCallbackInvoker
    {
        /// <summary>
        /// Called with the sender first, then the args; set only by the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

        public RoutedCallbackInvoker(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> _callback)
        {
            this.callback = _callback;
        }

        internal void Invoke(object sender, System.Windows.RoutedEventArgs args)
        {
            // InvokeFast passes both arguments in one call when the callback supports two-argument
            // invocation; otherwise it applies them one at a time. In both cases the unit result
            // is discarded.
            Microsoft.FSharp.Core.FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Does the same conversion as RoutedEventHandlerFactory2, but through RoutedCallbackInvoker. A
    /// new invoker is made on each call, so delegates made from the same callback still do not
    /// compare equal.
    /// </summary>
    [System.Serializable]
    internal sealed class CallbackHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, System.Windows.RoutedEventHandler>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CallbackHandlerFactory() : base()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new wndInvisible.RoutedCallbackInvoker(callback).Invoke);
        }

        /// <summary>
        /// Shared, field-free instance reused for every conversion.
        /// </summary>
        internal static readonly CallbackHandlerFactory CallbackHandlerFactoryInstance = new wndInvisible.CallbackHandlerFactory();
    }

    /// <summary>
    /// Flag write for the file-path reaction on Checked: it stores true in
    /// configFile.gSearchInFilePaths, and FileSearchAsyncStart runs it inside critSec.
    /// </summary>
    [System.Serializable]
    internal sealed class EnableFilePathSearchAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EnableFilePathSearchAction() : base()
        {
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitArg)
        {
            configFile.gSearchInFilePaths = true;

            return null;
        }

        internal static readonly EnableFilePathSearchAction EnableFilePathSearchActionInstance = new wndInvisible.EnableFilePathSearchAction();
    }

    /// <summary>
    /// Completes at once with unit, exactly like CompletedAsyncReturn; it is a separate singleton
    /// used by the enable-file-path chain.
    /// </summary>
    [System.Serializable]
    internal sealed class CompletedFileAsyncReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedFileAsyncReturn() : base()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
        }

        internal static readonly CompletedFileAsyncReturn CompletedFileAsyncReturnInstance = new wndInvisible.CompletedFileAsyncReturn();
    }

    /// <summary>
    /// Continuation after the enable write: it ignores its argument and returns the immediately
    /// completing async.
    /// </summary>
    [System.Serializable]
    internal sealed class FileSearchAsyncProvider : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FileSearchAsyncProvider() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            // Same cast-and-wrap as the comment chain, pointing at CompletedFileAsyncReturn.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)wndInvisible.CompletedFileAsyncReturn.CompletedFileAsyncReturnInstance);
        }

        internal static readonly FileSearchAsyncProvider FileSearchAsyncProviderInstance = new wndInvisible.FileSearchAsyncProvider();
    }

    /// <summary>
    /// Bind step for the enable-file-path run: computation runs first, then binder's async; one is
    /// created per run.
    /// </summary>
    [System.Serializable]
    internal sealed class FileSearchBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FileSearchBindStep(
                     Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> _computation
                    ,
                     Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> _binder
                    ) : base()
        {
            this.computation = _computation;
            this.binder = _binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // If critSec's computation faults or is cancelled, binder is skipped and ctxt's error
            // or cancellation path is taken instead.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the delayed workflow for the file-path Checked reaction; it is rebuilt on every
    /// start.
    /// </summary>
    [System.Serializable]
    internal sealed class FileSearchAsyncStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FileSearchAsyncStart() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            // The write to gSearchInFilePaths happens only when critSec runs this action, not
            // here.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> critSecAsync = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(wndInvisible.EnableFilePathSearchAction.EnableFilePathSearchActionInstance);

            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> continuation = wndInvisible.FileSearchAsyncProvider.FileSearchAsyncProviderInstance;

            // Pairs this run's critSec async with the shared continuation inside a new bind step.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new wndInvisible.FileSearchBindStep(critSecAsync, continuation));
        }

        internal static readonly FileSearchAsyncStart FileSearchAsyncStartInstance = new wndInvisible.FileSearchAsyncStart();
    }

    /// <summary>
    /// Routed-event entry point that turns file-path search on; the sender and args are not used,
    /// so any event routed here sets the flag to true.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class FileSearchClickHandler
    {
        internal static void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // Deferring with Delay means FileSearchAsyncStart.Invoke, and with it the critSec
            // call, runs once per start.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> delayedAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(wndInvisible.FileSearchAsyncStart.FileSearchAsyncStartInstance);

            // Runs the wrapped workflow on the calling thread until it first yields or completes,
            // with the default cancellation token because the option is null.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(delayedAsync), 
             null);
        }
    }

    /// <summary>
    /// Add half of an add/remove pair for one CheckBox's Unchecked event, mirroring
    /// CheckedSubscriber.
    /// </summary>
    [System.Serializable]
    internal sealed class UncheckedSubscriber : Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Set only in the constructor; a null box makes Invoke throw when it subscribes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.CheckBox eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UncheckedSubscriber(System.Windows.Controls.CheckBox _eventTarget) : base()
        {
            this.eventTarget = _eventTarget;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            // Each += adds one more entry, so the same delegate added twice runs twice on each
            // Unchecked event.
            eventTarget.Unchecked += eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Remove half of the Unchecked pair; it must hold the same CheckBox as the matching
    /// UncheckedSubscriber.
    /// </summary>
    [System.Serializable]
    internal sealed class UncheckedUnsubscriber : Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Windows.Controls.CheckBox eventTarget;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UncheckedUnsubscriber(System.Windows.Controls.CheckBox _eventTarget) : base()
        {
            this.eventTarget = _eventTarget;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.Windows.RoutedEventHandler eventDelegate)
        {
            // Removes one matching entry, or leaves the event unchanged if no equal delegate was
            // added.
            eventTarget.Unchecked -= eventDelegate;

            return null;
        }
    }

    /// <summary>
    /// Same role as RoutedCallbackInvoker, used by UncheckedCallbackFactory: it exposes a curried
    /// callback as a RoutedEventHandler-shaped method.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class UncheckedCallbackInvoker
    {
        /// <summary>
        /// Curried callback given the sender, then the args; set only by the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

        public UncheckedCallbackInvoker(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> _callback)
        {
            this.callback = _callback;
        }

        internal void Invoke(object sender, System.Windows.RoutedEventArgs args)
        {
            // Passes both arguments through InvokeFast and discards the unit result.
            Microsoft.FSharp.Core.FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Converts a curried callback into a RoutedEventHandler through a new UncheckedCallbackInvoker
    /// each time, so delegates from separate calls never compare equal.
    /// </summary>
    [System.Serializable]
    internal sealed class UncheckedCallbackFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, System.Windows.RoutedEventHandler>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal UncheckedCallbackFactory() : base()
        {
        }

        public override System.Windows.RoutedEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
        {
            return new System.Windows.RoutedEventHandler(new wndInvisible.UncheckedCallbackInvoker(callback).Invoke);
        }

        internal static readonly UncheckedCallbackFactory UncheckedCallbackFactoryInstance = new wndInvisible.UncheckedCallbackFactory();
    }

    /// <summary>
    /// Flag write for the file-path reaction on Unchecked: it stores false in
    /// configFile.gSearchInFilePaths inside critSec.
    /// </summary>
    [System.Serializable]
    internal sealed class DisableFilePathSearchAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DisableFilePathSearchAction() : base()
        {
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitArg)
        {
            configFile.gSearchInFilePaths = false;

            return null;
        }

        internal static readonly DisableFilePathSearchAction DisableFilePathSearchActionInstance = new wndInvisible.DisableFilePathSearchAction();
    }

    /// <summary>
    /// Immediate unit completion for the disable-file-path chain, the same as CompletedAsyncReturn.
    /// </summary>
    [System.Serializable]
    internal sealed class DisableFileSearchAsyncReturn : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DisableFileSearchAsyncReturn() : base()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
        }

        internal static readonly DisableFileSearchAsyncReturn DisableFileSearchAsyncReturnInstance = new wndInvisible.DisableFileSearchAsyncReturn();
    }

    /// <summary>
    /// Continuation after the disable write; it returns the async that completes at once with unit.
    /// </summary>
    [System.Serializable]
    internal sealed class DisableFileSearchAsyncProvider : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DisableFileSearchAsyncProvider() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)wndInvisible.DisableFileSearchAsyncReturn.DisableFileSearchAsyncReturnInstance);
        }

        internal static readonly DisableFileSearchAsyncProvider DisableFileSearchAsyncProviderInstance = new wndInvisible.DisableFileSearchAsyncProvider();
    }

    /// <summary>
    /// Bind step for the disable-file-path run, created per start and holding that run's critSec
    /// async.
    /// </summary>
    [System.Serializable]
    internal sealed class DisableFileSearchBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal DisableFileSearchBindStep(
                     Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> _computation
                    ,
                     Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> _binder
                    ) : base()
        {
            this.computation = _computation;
            this.binder = _binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // binder runs only after computation succeeds; faults and cancellation go straight to
            // ctxt.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the delayed workflow for the file-path Unchecked reaction.
    /// </summary>
    [System.Serializable]
    internal sealed class DisableFileSearchAsyncStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DisableFileSearchAsyncStart() : base()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke
                                                                                        (
                                                                                         Microsoft.FSharp.Core.Unit unitArg
                                                                                        )
        {
            // critSec gets the action, so false is written only when critSec runs it.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> critSecAsync = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(wndInvisible.DisableFilePathSearchAction.DisableFilePathSearchActionInstance);

            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> continuation = wndInvisible.DisableFileSearchAsyncProvider.DisableFileSearchAsyncProviderInstance;

            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new wndInvisible.DisableFileSearchBindStep(critSecAsync, continuation));
        }

        internal static readonly DisableFileSearchAsyncStart DisableFileSearchAsyncStartInstance = new wndInvisible.DisableFileSearchAsyncStart();
    }

    /// <summary>
    /// Routed-event entry point that turns file-path search off; the sender and args are not used.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class DisableFileSearchClickHandler
    {
        internal static void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // Delay makes each start build a fresh critSec computation.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> delayedAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(wndInvisible.DisableFileSearchAsyncStart.DisableFileSearchAsyncStartInstance);

            // Starts on the calling thread with the default cancellation token. Two quick events
            // start two separate workflows, each with its own critSec call.
            Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(delayedAsync),
            null);
        }
    }
}

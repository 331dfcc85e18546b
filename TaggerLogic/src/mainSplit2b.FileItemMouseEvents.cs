/*
 * Connects WPF mouse and drag-and-drop events on file items to F# functions and async work. A drop
 * reaches DropFileHandler.Invoke, which starts a DropFileAsync computation at once on the calling
 * thread. That computation hides the drag window, may switch the item into the tagging state, and
 * then runs a delayed DropFileContext step. The Attacher and Detacher pairs add or remove a given
 * delegate on one WPF mouse event, and the HandlerFactory singletons turn curried F# callbacks
 * into WPF delegates through wrapper objects. The remaining handlers refresh an item through
 * Misc.aggiorna_vis_enlarge, reset its state, or open a comment dialog.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainSplit2b
{
    internal sealed partial class DropFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs when the delayed computation is started, so every step up to the first real async
        /// wait happens synchronously inside the drop event. The drag window is hidden first, so it
        /// is gone before the item state changes or the drop step runs. Both branches yield an
        /// empty unit computation; they differ only in whether ifi_state is changed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            fp.wnd_drag_file.Hide();
            FSharpAsync<Unit> fSharpAsync;
            // Exists stops at the first selected entry that the IsFileItemCt predicate accepts. If
            // selected_cts is empty it returns false, so the else branch marks the item as
            // tagging.
            if (SeqModule.Exists<ctInDbFormat>(new IsFileItemCt(ifi), fp.selected_cts))
            {
                fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Set directly on the item rather than inside an async step, so the new state is
                // already visible to other handlers when Invoke returns.
                ifi.ifi_state = ifi_st.ifi_st_tagging;
                fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay defers building and running the DropFileContext body until the sequence
            // reaches it, which is after the state check above.
            FSharpAsync<Unit> dropStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DropFileContext(uid, ifi, ea));
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new ContinuationResult(dropStep);
            // Chains the empty computation chosen above with the continuation that yields
            // dropStep, so the drop step always follows the state update in one computation.
            return AsyncPrimitives.MakeAsync<Unit>(new SequentialComputation(fSharpAsync, fSharpFunc));
        }
    }

    /// <summary>
    /// Per-item closure for the drop event. It holds the panel, the user data and the item so that
    /// each drop can build a fresh async computation from them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DropFileHandler
    {
        /// <summary>
        /// Panel whose drag window and selection list DropFileAsync reads on every drop.
        /// </summary>
        public wnd_file_panel fp;

        public userData uid;

        /// <summary>
        /// Item whose ifi_state DropFileAsync may change to tagging.
        /// </summary>
        public i_file_item ifi;

        public DropFileHandler(wnd_file_panel fp, userData uid, i_file_item ifi)
        {
            this.fp = fp;
            this.uid = uid;
            this.ifi = ifi;
        }

        /// <summary>
        /// The signature matches a DragEventHandler. The event args are passed into each new
        /// DropFileAsync, so each drop carries its own args. StartImmediate runs on the current
        /// thread, and the null option means no explicit cancellation token is given. The
        /// computation is passed through Misc.catchAsyncExcAndShowCrashExceptCanceled before it
        /// starts.
        /// </summary>
        internal void Invoke(object s, DragEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DropFileAsync(fp, uid, ifi, ea));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Adds the given delegate to x.MouseEnter. It returns null because F# represents unit as null.
    /// To remove it later, the detacher must receive the same delegate instance, since event
    /// removal matches delegates by target and method.
    /// </summary>
    [Serializable]
    internal sealed class MouseEnterAttacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseEnterAttacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a delegate from x.MouseEnter. If the delegate was never added, the removal does
    /// nothing, so calling this twice is harmless.
    /// </summary>
    [Serializable]
    internal sealed class MouseEnterDetacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseEnterDetacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback, which takes the sender and then the args, to the two-argument
    /// shape that a MouseEventHandler needs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseEnterCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;
        public MouseEnterCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call. It uses a direct two-argument path
            // when the closure supports one, and otherwise applies them one at a time.
            FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless, so one shared Instance serves all callers. Each Invoke allocates a new wrapper,
    /// so two calls with the same callback give delegates that are not equal, and a detacher must
    /// get the exact delegate that was attached.
    /// </summary>
    [Serializable]
    internal sealed class MouseEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
    {
        /// <summary>
        /// Filled in by the static constructor, before any first use of the type.
        /// </summary>
        internal static readonly MouseEnterHandlerFactory Instance;

        internal MouseEnterHandlerFactory()
        {
        }

        static MouseEnterHandlerFactory()
        {
            Instance = new MouseEnterHandlerFactory();
        }

        public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.MouseEventHandler(new MouseEnterCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Ignores the sender and the event args and only refreshes the captured item. The Move and
    /// Leave variants have the same body, so the item gets the same refresh on enter, move and
    /// leave.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseEnterEnlargeUpdater
    {
        public i_file_item ifi;

        public MouseEnterEnlargeUpdater(i_file_item ifi)
        {
            this.ifi = ifi;
        }

        /// <summary>
        /// Signature matches a MouseEventHandler, so a bound Invoke can be attached to MouseEnter
        /// directly.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
        {
            Misc.aggiorna_vis_enlarge(ifi);
        }
    }

    /// <summary>
    /// Same as the MouseEnter attacher, but for x.MouseMove, which fires repeatedly while the
    /// pointer moves over the element.
    /// </summary>
    [Serializable]
    internal sealed class MouseMoveAttacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseMoveAttacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseMove += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseMove delegate; this needs the exact instance that was attached.
    /// </summary>
    [Serializable]
    internal sealed class MouseMoveDetacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseMoveDetacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseMove -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to a MouseEventHandler for MouseMove.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseMoveCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;
        public MouseMoveCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared stateless factory; each call wraps the callback in a new MouseMoveCallbackWrapper.
    /// </summary>
    [Serializable]
    internal sealed class MouseMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
    {
        internal static readonly MouseMoveHandlerFactory Instance;

        internal MouseMoveHandlerFactory()
        {
        }

        static MouseMoveHandlerFactory()
        {
            Instance = new MouseMoveHandlerFactory();
        }

        public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.MouseEventHandler(new MouseMoveCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Refreshes the captured item on each MouseMove, so the refresh call runs once for every move
    /// event.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseMoveEnlargeUpdater
    {
        public i_file_item ifi;

        public MouseMoveEnlargeUpdater(i_file_item ifi)
        {
            this.ifi = ifi;
        }

        internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
        {
            Misc.aggiorna_vis_enlarge(ifi);
        }
    }

    /// <summary>
    /// Adds a delegate to x.MouseLeave and returns null as unit.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeaveAttacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseLeaveAttacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseLeave delegate; this needs the same instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeaveDetacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        public UIElement x;
        internal MouseLeaveDetacher(UIElement x)
        {
            this.x = x;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            x.MouseLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to a MouseEventHandler for MouseLeave.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseLeaveCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;
        public MouseLeaveCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared stateless factory for MouseLeave delegates; it allocates a new wrapper per call.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeaveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
    {
        internal static readonly MouseLeaveHandlerFactory Instance;

        internal MouseLeaveHandlerFactory()
        {
        }

        static MouseLeaveHandlerFactory()
        {
            Instance = new MouseLeaveHandlerFactory();
        }

        public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.MouseEventHandler(new MouseLeaveCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Refreshes the captured item when the pointer leaves, matching the enter and move refreshes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseLeaveEnlargeUpdater
    {
        public i_file_item ifi;

        public MouseLeaveEnlargeUpdater(i_file_item ifi)
        {
            this.ifi = ifi;
        }

        internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
        {
            Misc.aggiorna_vis_enlarge(ifi);
        }
    }

    /// <summary>
    /// Targets a TextBlock and uses MouseButtonEventHandler, because MouseLeftButtonDown passes
    /// MouseButtonEventArgs instead of plain MouseEventArgs.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftButtonDownAttacher : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
        internal MouseLeftButtonDownAttacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseLeftButtonDown delegate from the TextBlock; this needs the exact delegate
    /// that was attached.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftButtonDownDetacher : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
        internal MouseLeftButtonDownDetacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same currying adapter as the mouse wrappers, but with MouseButtonEventArgs as the second
    /// argument.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseButtonCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
        public MouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared factory that turns a curried button callback into a MouseButtonEventHandler, with a
    /// new wrapper per call.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler>
    {
        internal static readonly MouseButtonHandlerFactory Instance;

        internal MouseButtonHandlerFactory()
        {
        }

        static MouseButtonHandlerFactory()
        {
            Instance = new MouseButtonHandlerFactory();
        }

        public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.MouseButtonEventHandler(new MouseButtonCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Delayed body for the comment click. showCommentDialog runs only when the computation starts,
    /// then an empty unit computation is returned.
    /// </summary>
    [Serializable]
    internal sealed class ShowCommentDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ctInDbFormat ct2;

        public wnd_file_panel fp;

        internal ShowCommentDialogAsync(ctInDbFormat ct2, wnd_file_panel fp)
        {
            this.ct2 = ct2;
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Runs synchronously on the clicking thread, because the computation is started with
            // StartImmediate and has no async wait before this call.
            showCommentDialog(ct2, fp);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Click closure holding the entry and panel that the comment dialog is opened for. A new async
    /// computation is built on each click.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CommentDialogMouseHandler
    {
        public ctInDbFormat ct2;

        public wnd_file_panel fp;

        public CommentDialogMouseHandler(ctInDbFormat ct2, wnd_file_panel fp)
        {
            this.ct2 = ct2;
            this.fp = fp;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Marked handled before the dialog computation starts, so the routed click stops
            // bubbling to parent handlers even if the dialog step throws.
            ea.Handled = true;
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShowCommentDialogAsync(ct2, fp));
            // Passed through Misc.catchAsyncExcAndShowCrashExceptCanceled, then started on the
            // current thread with no explicit cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Adds a MouseEnter delegate to a FrameworkElement target instead of the UIElement used by
    /// MouseEnterAttacher.
    /// </summary>
    [Serializable]
    internal sealed class ElementMouseEnterAttacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement eventTarget;
        internal ElementMouseEnterAttacher(FrameworkElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseEnter delegate from the FrameworkElement; this needs the same instance that
    /// was added.
    /// </summary>
    [Serializable]
    internal sealed class ElementMouseEnterDetacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement eventTarget;
        internal ElementMouseEnterDetacher(FrameworkElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to a MouseEventHandler for the FrameworkElement MouseEnter
    /// pair.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ElementMouseEnterCallbackWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback;
        public ElementMouseEnterCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, System.Windows.Input.MouseEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.Input.MouseEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared stateless factory; each Invoke wraps the callback in a new
    /// ElementMouseEnterCallbackWrapper.
    /// </summary>
    [Serializable]
    internal sealed class ElementMouseEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>>, System.Windows.Input.MouseEventHandler>
    {
        internal static readonly ElementMouseEnterHandlerFactory Instance;

        internal ElementMouseEnterHandlerFactory()
        {
        }

        static ElementMouseEnterHandlerFactory()
        {
            Instance = new ElementMouseEnterHandlerFactory();
        }

        public override System.Windows.Input.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.MouseEventHandler(new ElementMouseEnterCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Closure over one item that clears a transient state on a mouse event. It is the counterpart
    /// of the tagging state set on drop.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemStateResetHandler
    {
        public i_file_item ifi;

        public ItemStateResetHandler(i_file_item ifi)
        {
            this.ifi = ifi;
        }

        /// <summary>
        /// Any state except tagged falls back to none. For example, ifi_st_tagging becomes
        /// ifi_st_none, while ifi_st_tagged stays as it is, so a completed tag survives the event.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseEventArgs ea)
        {
            if (ifi.ifi_state != ifi_st.ifi_st_tagged)
            {
                ifi.ifi_state = ifi_st.ifi_st_none;
            }
        }
    }

    /// <summary>
    /// Adds a delegate to the FrameworkElement MouseLeave event and returns null as unit.
    /// </summary>
    [Serializable]
    internal sealed class ElementMouseLeaveAttacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement eventTarget;
        internal ElementMouseLeaveAttacher(FrameworkElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseLeave delegate from the FrameworkElement. Removing a delegate that was never
    /// added does nothing.
    /// </summary>
    [Serializable]
    internal sealed class ElementMouseLeaveDetacher : FSharpFunc<System.Windows.Input.MouseEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrameworkElement eventTarget;
        internal ElementMouseLeaveDetacher(FrameworkElement eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(System.Windows.Input.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseLeave -= eventDelegate;
            return null;
        }
    }
}

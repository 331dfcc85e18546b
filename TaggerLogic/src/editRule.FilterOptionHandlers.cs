/*
 * Adapts F# functions to WPF events on the rule-edit window (wndEditRule) and holds small handlers
 * that switch that window's filter controls on or off. The pieces form a pipeline: a handler
 * factory turns a curried F# callback of sender and args into a RoutedEventHandler or
 * MouseButtonEventHandler by wrapping it in a fresh invoker object. An attacher or detacher
 * captures one CheckBox or TextBlock and adds or removes that delegate on its Checked, Unchecked
 * or MouseLeftButtonDown event. Each factory call builds a new invoker, so detaching needs the
 * very delegate that was attached. The window handlers keep a reference to one window and act only
 * on its controls.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class editRule
{
    internal sealed partial class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// Each call creates a new GenericCallbackForwarder, so the returned delegate never equals one
        /// from an earlier call, even for the same callback.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.GenericCallbackForwarder(callback).Invoke);
        }
        /// <summary>
        /// One shared instance serves every caller, since the factory has no fields and keeps no
        /// state between calls.
        /// </summary>
        internal static readonly editRule.CallbackHandlerFactory2 Instance = new editRule.CallbackHandlerFactory2();
    }

    /// <summary>
    /// Handler bound to one window: Invoke ignores the sender and event args and enables
    /// chkInFileName on that window. It never disables the box.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    internal sealed class InFileNameEnabler
    {
        /// <summary>
        /// Window whose controls Invoke changes. It is set once in the constructor, so each
        /// instance acts on a single window.
        /// </summary>
        public TaggerLibCSharp.wndEditRule wed;
        public InFileNameEnabler(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            wed.chkInFileName.IsEnabled = true;
        }
    }

    /// <summary>
    /// F# function from a handler to unit that subscribes the handler to the captured CheckBox's
    /// Unchecked event. Calling it twice with the same delegate subscribes it twice.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxUncheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxUncheckedAttacher(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Unchecked += eventDelegate;
            // F# represents the unit value as null at runtime, so null is the normal result here.
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Counterpart of CheckBoxUncheckedAttacher: removes the handler from Unchecked. Removal
    /// matches by delegate equality. A delegate built by a separate factory call wraps a different
    /// invoker and does not match, so the caller must pass the delegate it attached.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxUncheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxUncheckedDetacher(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Unchecked -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Closure that holds a curried F# callback and exposes a method with the RoutedEventHandler
    /// signature, so the callback can become a WPF delegate.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedCallbackInvoker5
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedCallbackInvoker5(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call. A callback compiled as a two-argument
            // closure runs directly; any other callback is applied to the sender first and then to
            // the args.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a RoutedEventHandler from a curried F# callback. Each call makes a new
    /// RoutedCallbackInvoker5, so two calls with the same callback give delegates that are not
    /// equal.
    /// </summary>
    [Serializable]
    internal sealed class RoutedCallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal RoutedCallbackHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.RoutedCallbackInvoker5(callback).Invoke);
        }
        internal static readonly editRule.RoutedCallbackHandlerFactory Instance = new editRule.RoutedCallbackHandlerFactory();
    }

    /// <summary>
    /// Handler bound to one window that turns off the negative file-name filter. It disables the
    /// negative pattern box and four negative checkboxes, then clears three of them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [CompilerGenerated]
    internal sealed class NegativeFiltersDisabler
    {
        public TaggerLibCSharp.wndEditRule wed;
        public NegativeFiltersDisabler(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The controls are disabled first and cleared afterwards. Clearing a disabled CheckBox
            // still changes IsChecked, so any Unchecked handlers on those boxes still run.
            wed.txtFileNamePatternNeg.IsEnabled = false;
            wed.chkWholeWordNeg.IsEnabled = false;
            wed.chkInFileContentNeg.IsEnabled = false;
            wed.chkInFilePathNeg.IsEnabled = false;
            wed.chkInFileNameNeg.IsEnabled = false;
            // Only the three scope boxes are cleared, and chkWholeWordNeg keeps its checked state.
            // For example, if chkInFilePathNeg and chkWholeWordNeg were both checked, afterwards
            // both are disabled, chkInFilePathNeg is unchecked, and chkWholeWordNeg is still
            // checked.
            wed.chkInFileContentNeg.IsChecked = false;
            wed.chkInFilePathNeg.IsChecked = false;
            wed.chkInFileNameNeg.IsChecked = false;
        }
    }

    /// <summary>
    /// Subscribes a handler to the captured CheckBox's Unchecked event; pair it with
    /// CheckBoxUncheckedUnbinder on the same box to detach.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxUncheckedBinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxUncheckedBinder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Unchecked += eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Removes a handler from the captured CheckBox's Unchecked event. Only a delegate equal to one
    /// added earlier is removed.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxUncheckedUnbinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxUncheckedUnbinder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Unchecked -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Same adapter shape as RoutedCallbackInvoker5: stores a curried sender-and-args callback and
    /// forwards both values in one InvokeFast call.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [CompilerGenerated]
    internal sealed class RoutedArgsCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedArgsCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Wraps a callback in a new RoutedArgsCallbackInvoker on every call. Keep the returned
    /// delegate if it must be detached later.
    /// </summary>
    [Serializable]
    internal sealed class RoutedArgsHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal RoutedArgsHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.RoutedArgsCallbackInvoker(callback).Invoke);
        }
        /// <summary>
        /// Stateless singleton shared by all callers.
        /// </summary>
        internal static readonly editRule.RoutedArgsHandlerFactory Instance = new editRule.RoutedArgsHandlerFactory();
    }

    /// <summary>
    /// Handler bound to one window that disables txtFileNamePatternEnd. The box's text is left
    /// unchanged, and nothing here enables it again.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [CompilerGenerated]
    internal sealed class PatternEndDisabler
    {
        public TaggerLibCSharp.wndEditRule wed;
        public PatternEndDisabler(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            wed.txtFileNamePatternEnd.IsEnabled = false;
        }
    }

    /// <summary>
    /// Subscribes a MouseButtonEventHandler to the captured TextBlock's MouseLeftButtonDown event.
    /// The handler runs for left-button presses only.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseDownAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal TextBlockMouseDownAttacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        /// <summary>
        /// Each call adds one more subscription, so repeated calls with the same delegate make it
        /// run once per subscription on each press.
        /// </summary>
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
    }

    /// <summary>
    /// Removes a handler from the captured TextBlock's MouseLeftButtonDown event. It must be the
    /// same delegate instance that was attached.
    /// </summary>
    [Serializable]
    internal sealed class TextBlockMouseDownDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal TextBlockMouseDownDetacher(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;
    }

    /// <summary>
    /// Mouse counterpart of the routed invokers: the callback takes MouseButtonEventArgs instead of
    /// RoutedEventArgs, and Invoke matches the MouseButtonEventHandler signature.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MouseArgsCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
        public MouseArgsCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            // Passes the sender and the mouse args to the callback together through InvokeFast.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried F# mouse callback into a MouseButtonEventHandler through a fresh
    /// MouseArgsCallbackInvoker.
    /// </summary>
    [Serializable]
    internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal MouseHandlerFactory()
        {
        }
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new editRule.MouseArgsCallbackInvoker(callback).Invoke);
        }
        internal static readonly editRule.MouseHandlerFactory Instance = new editRule.MouseHandlerFactory();
    }

    /// <summary>
    /// Static because the handler captures nothing. On a mouse press it opens a fixed URL through
    /// Tabbles_decl.openUrlInBrowserSafe and ignores the sender and args.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class WebsiteOpenHandler
    {
        internal static void Invoke(object s, MouseButtonEventArgs ea)
        {
            // The call returns an FSharpOption<Exception>; the outcome is held in a local and this
            // handler does not branch on it.
            FSharpOption<Exception> a = Tabbles_decl.openUrlInBrowserSafe("http://website.example/counter/click.php?id=74");
        }
    }

    /// <summary>
    /// Subscribes a handler to the captured CheckBox's Checked event. Checked fires when IsChecked
    /// becomes true, whether the user or code sets it.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedAttacher(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked += eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Removes a handler from the captured CheckBox's Checked event, matching by delegate equality.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedDetacher(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Stores a curried callback and gives it a RoutedEventHandler-shaped Invoke that forwards the
    /// sender and args unchanged.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SenderArgsCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public SenderArgsCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Makes a new SenderArgsCallbackInvoker per callback and returns a delegate bound to its
    /// Invoke.
    /// </summary>
    [Serializable]
    internal sealed class SenderArgsHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal SenderArgsHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.SenderArgsCallbackInvoker(callback).Invoke);
        }
        internal static readonly editRule.SenderArgsHandlerFactory Instance = new editRule.SenderArgsHandlerFactory();
    }
    
    /// <summary>
    /// Handler bound to one window that calls editRule.SetDefaultPatternEnd with that window and
    /// null as its second argument. The event's sender and args are not passed on.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [CompilerGenerated]
    internal sealed class NegativeFilterResetHandler
    {
        public TaggerLibCSharp.wndEditRule wed;
        public NegativeFilterResetHandler(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // The window comes from the captured field, not from the event sender, so the handler
            // always acts on the window it was built for.
            editRule.SetDefaultPatternEnd(wed, null);
        }
    }

    /// <summary>
    /// Subscribes a handler to the captured CheckBox's Checked event. It behaves the same as
    /// CheckBoxCheckedAttacher.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedBinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedBinder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked += eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Unsubscribes a handler from the captured CheckBox's Checked event. Pass the delegate that
    /// was subscribed.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedUnbinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedUnbinder(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Holds a curried sender-and-args callback and forwards both values to it through InvokeFast
    /// when the routed event fires.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    internal sealed class CallbackRoutedInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public CallbackRoutedInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a RoutedEventHandler around a fresh CallbackRoutedInvoker for each callback it
    /// receives.
    /// </summary>
    [Serializable]
    internal sealed class CallbackRoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CallbackRoutedHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.CallbackRoutedInvoker(callback).Invoke);
        }
        /// <summary>
        /// Shared stateless instance.
        /// </summary>
        internal static readonly editRule.CallbackRoutedHandlerFactory Instance = new editRule.CallbackRoutedHandlerFactory();
    }

    /// <summary>
    /// Handler bound to one window with the same body as NegativeFilterResetHandler: it calls
    /// SetDefaultPatternEnd for the captured window with null as the second argument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [CompilerGenerated]
    internal sealed class FilterResetHandler
    {
        public TaggerLibCSharp.wndEditRule wed;
        public FilterResetHandler(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            editRule.SetDefaultPatternEnd(wed, null);
        }
    }

    /// <summary>
    /// Adds a handler to the captured CheckBox's Checked event and returns unit as null.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedSubscriber(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked += eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Removes a handler from the captured CheckBox's Checked event. A delegate that does not match
    /// one added earlier removes nothing.
    /// </summary>
    [Serializable]
    internal sealed class CheckBoxCheckedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal CheckBoxCheckedUnsubscriber(CheckBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Checked -= eventDelegate;
            return null;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CheckBox eventTarget;
    }

    /// <summary>
    /// Adapter from a curried F# callback to the RoutedEventHandler signature. Invoke hands both
    /// event values to the callback in a single InvokeFast call.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [CompilerGenerated]
    internal sealed class RoutedEventTrampoline
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedEventTrampoline(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Gives a new RoutedEventTrampoline for each callback. Delegates from separate calls are not
    /// equal, so detach with the delegate this call returned.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventTrampolineFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        [CompilerGenerated]
        internal RoutedEventTrampolineFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new editRule.RoutedEventTrampoline(callback).Invoke);
        }
        /// <summary>
        /// Stateless singleton used as the factory function value.
        /// </summary>
        internal static readonly editRule.RoutedEventTrampolineFactory Instance = new editRule.RoutedEventTrampolineFactory();
    }
}

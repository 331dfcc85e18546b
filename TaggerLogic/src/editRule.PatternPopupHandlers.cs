/*
 * Bridges curried F# callbacks and WPF routed events for the rule-editing window (wndEditRule),
 * and supplies click handlers that open its popups or reset a pattern ending. The classes repeat
 * in groups of five: an FSharpFunc that adds a RoutedEventHandler to a captured Button's Click
 * event, a matching FSharpFunc that removes it, a relay that forwards sender and args to an F#
 * callback, a shared factory that wraps such a callback in a new RoutedEventHandler, and a
 * window-bound handler. The add, remove and factory shapes let F# code subscribe and unsubscribe
 * handlers on a button by passing function values. Unsubscribing only works with a delegate equal
 * to the one that was added.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class editRule
{
    /// <summary>
    /// Handler that restores the default pattern ending on the captured window.
    /// </summary>
    internal sealed class DefaultPatternEndHandler
    {
        /// <summary>
        /// The window this handler acts on, set by the constructor. It is a public mutable field,
        /// so it can be replaced before a click arrives.
        /// </summary>
        public wndEditRule Window;

        public DefaultPatternEndHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        /// <summary>
        /// Its signature matches RoutedEventHandler, so it can be bound as a Click delegate. Sender
        /// and args are ignored, and the call passes the captured window with null as the second
        /// argument.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            editRule.SetDefaultPatternEnd(Window, null);
        }
    }

    /// <summary>
    /// An F# function from a handler to unit that subscribes the handler to eventTarget.Click.
    /// Adding the same delegate twice makes it run twice per click.
    /// </summary>
    internal sealed class ButtonClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickAttacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // F# represents the unit value as null, so returning null is the unit result.
            return null;
        }
    }

    /// <summary>
    /// Removes the handler from eventTarget.Click. Delegate equality needs the same target object
    /// and method, so the delegate from the earlier subscribe must be passed. If no equal delegate
    /// is attached, nothing changes.
    /// </summary>
    internal sealed class ButtonClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickDetacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // If the delegate was added more than once, -= removes only its last occurrence.
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried two-argument F# callback so that it can be exposed through a method whose
    /// signature matches RoutedEventHandler.
    /// </summary>
    internal sealed class RoutedEventInvoker2
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both arguments in one call when the callback is an optimized
            // two-argument closure. Otherwise it applies sender first, then args to the returned
            // function.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns an F# callback into a WPF delegate. Each call allocates a new relay, so two calls with
    /// the same callback give delegates that are not equal, and one cannot unsubscribe the other.
    /// </summary>
    internal sealed class RoutedEventInvokerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventInvokerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventInvoker2(callback).Invoke);
        }

        /// <summary>
        /// The factory keeps no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly RoutedEventInvokerFactory Instance = new RoutedEventInvokerFactory();
    }

    /// <summary>
    /// Opens the negative-pattern popup of the captured window when it is wired to a click.
    /// </summary>
    internal sealed class OpenNegPatternPopupHandler
    {
        public wndEditRule Window;

        public OpenNegPatternPopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Setting IsOpen to true when the popup is already open leaves it open. Nothing in
            // this class closes it again.
            Window.popupPatternNeg.IsOpen = true;
        }
    }

    /// <summary>
    /// Adds the given delegate to eventTarget.Click, as ButtonClickAttacher does, and returns unit
    /// as null.
    /// </summary>
    internal sealed class EventHandlerAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal EventHandlerAttacher(Button eventTarget)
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
    /// Removes the delegate from eventTarget.Click, as ButtonClickDetacher does, so the same
    /// delegate instance must be passed.
    /// </summary>
    internal sealed class EventHandlerDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal EventHandlerDetacher(Button eventTarget)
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
    /// Forwards sender and args to the stored curried callback through InvokeFast, like
    /// RoutedEventInvoker2.
    /// </summary>
    internal sealed class RoutedEventRelay
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Each Invoke wraps the callback in a new RoutedEventRelay, so keep the returned delegate if
    /// it must be removed later.
    /// </summary>
    internal sealed class RoutedEventRelayFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventRelayFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventRelay(callback).Invoke);
        }

        internal static readonly RoutedEventRelayFactory Instance = new RoutedEventRelayFactory();
    }

    /// <summary>
    /// Click handler that opens the file-name-contains popup of the captured window.
    /// </summary>
    internal sealed class OpenFileNameContainsPopupHandler
    {
        public wndEditRule Window;

        public OpenFileNameContainsPopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Only ever sets IsOpen to true, so repeated clicks have no further effect while the
            // popup is open.
            Window.popupFileNameContains.IsOpen = true;
        }
    }

    /// <summary>
    /// Subscribes a delegate to the captured button's Click event and returns unit as null.
    /// </summary>
    internal sealed class ClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickSubscriber(Button eventTarget)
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
    /// Unsubscribes the delegate from the captured button's Click event. An unknown delegate is
    /// ignored by -=.
    /// </summary>
    internal sealed class ClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnsubscriber(Button eventTarget)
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
    /// Relays a routed event to the curried F# callback through InvokeFast.
    /// </summary>
    internal sealed class RoutedEventDispatcher2
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventDispatcher2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Builds a new RoutedEventDispatcher2 and delegate on every call. The static Instance is the
    /// single shared factory.
    /// </summary>
    internal sealed class RoutedEventDispatcherFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventDispatcherFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventDispatcher2(callback).Invoke);
        }

        internal static readonly RoutedEventDispatcherFactory Instance = new RoutedEventDispatcherFactory();
    }

    /// <summary>
    /// Click handler that opens the regular-expression popup of the captured window.
    /// </summary>
    internal sealed class OpenRegExpPopupHandler
    {
        public wndEditRule Window;

        public OpenRegExpPopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.popupRegExp.IsOpen = true;
        }
    }

    /// <summary>
    /// Adds the delegate to eventTarget.Click. eventTarget is fixed by the constructor but stays a
    /// public field.
    /// </summary>
    internal sealed class ClickBinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickBinder(Button eventTarget)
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
    /// Removes the delegate from eventTarget.Click. It works only if that same delegate, or one
    /// equal to it, was added to the same button.
    /// </summary>
    internal sealed class ClickUnbinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnbinder(Button eventTarget)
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
    /// Forwards both event arguments to the curried callback in one InvokeFast call.
    /// </summary>
    internal sealed class RoutedEventBridge
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventBridge(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Wraps each callback in its own RoutedEventBridge. Delegates from separate calls never
    /// compare equal.
    /// </summary>
    internal sealed class RoutedEventBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventBridgeFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventBridge(callback).Invoke);
        }

        internal static readonly RoutedEventBridgeFactory Instance = new RoutedEventBridgeFactory();
    }

    /// <summary>
    /// Click handler that opens the file-type popup of the captured window.
    /// </summary>
    internal sealed class OpenFileTypePopupHandler
    {
        public wndEditRule Window;

        public OpenFileTypePopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.popupFileType.IsOpen = true;
        }
    }

    /// <summary>
    /// Adds the delegate to the captured button's Click event. Each call adds one more
    /// subscription.
    /// </summary>
    internal sealed class ClickWiring : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickWiring(Button eventTarget)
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
    /// Removes the delegate from the captured button's Click event, taking off its last added
    /// occurrence.
    /// </summary>
    internal sealed class ClickUnwiring : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnwiring(Button eventTarget)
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
    /// Adapts a curried F# callback to RoutedEventHandler, forwarding sender and args unchanged.
    /// </summary>
    internal sealed class RoutedEventTrampoline2
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventTrampoline2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Shared stateless factory that creates a fresh RoutedEventTrampoline2 delegate for each
    /// callback.
    /// </summary>
    internal sealed class RoutedEventTrampolineFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventTrampolineFactory2()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventTrampoline2(callback).Invoke);
        }

        internal static readonly RoutedEventTrampolineFactory2 Instance = new RoutedEventTrampolineFactory2();
    }

    /// <summary>
    /// Click handler that opens the folder popup of the captured window.
    /// </summary>
    internal sealed class OpenFolderPopupHandler
    {
        public wndEditRule Window;

        public OpenFolderPopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.popupFolder.IsOpen = true;
        }
    }

    /// <summary>
    /// Subscribes the delegate to eventTarget.Click and yields unit as null.
    /// </summary>
    internal sealed class ButtonClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickSubscriber(Button eventTarget)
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
    /// Unsubscribes the delegate from eventTarget.Click. Pass the delegate that was used when
    /// subscribing.
    /// </summary>
    internal sealed class ButtonClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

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
    /// Relays a routed event to the stored curried callback through InvokeFast.
    /// </summary>
    internal sealed class RoutedEventConnector
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventConnector(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Allocates a new RoutedEventConnector and delegate for each callback. Instance is the shared
    /// factory.
    /// </summary>
    internal sealed class RoutedEventConnectorFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventConnectorFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventConnector(callback).Invoke);
        }

        internal static readonly RoutedEventConnectorFactory Instance = new RoutedEventConnectorFactory();
    }

    /// <summary>
    /// Click handler that opens the one-click-tag popup of the captured window.
    /// </summary>
    internal sealed class OpenOneClickTagPopupHandler
    {
        public wndEditRule Window;

        public OpenOneClickTagPopupHandler(wndEditRule wed)
        {
            this.Window = wed;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.popupOneClickTag.IsOpen = true;
        }
    }

    /// <summary>
    /// Adds the delegate to the captured button's Click event and returns unit as null.
    /// </summary>
    internal sealed class ButtonClickBinder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickBinder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed partial class ClickHandlerDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// The button this FSharpFunc over RoutedEventHandler targets. It is a public mutable
        /// field, like eventTarget in the other classes.
        /// </summary>
        public Button eventTarget;
    }
}

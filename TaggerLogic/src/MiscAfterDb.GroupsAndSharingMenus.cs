/*
 * Wires the groups, sharing and tabble-properties menu items to their actions by using F# function
 * objects. Handler classes capture a file panel and an F# function that returns an async. On a
 * click, each one applies that function to fixed arguments, wraps the resulting async with
 * Misc.catchAsyncExcAndShowCrashExceptCanceled, and starts it at once on the clicking thread. The
 * attacher and detacher classes each add or remove a RoutedEventHandler on one captured MenuItem's
 * Click event. The factory classes turn a curried F# callback of sender and event args into such a
 * handler. The other singletons are fixed helpers: empty asyncs, unit functions that do nothing,
 * and a toggle of Misc.gShowTagsOfSubordinateUsers.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    internal sealed partial class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// Builds a ForwardRoutedHandler around the callback and returns a new delegate bound to
        /// that object's Invoke. Each call therefore yields a distinct delegate, even for the same
        /// callback.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ForwardRoutedHandler(callback).Invoke);
        }

        internal static readonly CallbackHandlerFactory2 Instance = new CallbackHandlerFactory2();
    }

    [Serializable]
    internal sealed class EmptyAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode()]
        internal EmptyAsyncProvider()
        {
        }

        /// <summary>
        /// Ignores its unit argument and returns the default async builder's Zero. That is an async
        /// that does nothing and completes with unit when run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyAsyncProvider Instance = new EmptyAsyncProvider();
    }

    [Serializable]
    internal sealed class DelayedEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode()]
        internal DelayedEmptyAsync()
        {
        }

        /// <summary>
        /// Delay postpones the call to EmptyAsyncProvider until the async is started. The result
        /// still does nothing and completes with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsyncProvider.Instance);
        }

        internal static readonly DelayedEmptyAsync Instance = new DelayedEmptyAsync();
    }

    /// <summary>
    /// Click target for one file panel; its Invoke has the RoutedEventHandler signature, so it can
    /// be bound as a delegate directly.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ManageGroupsClickHandler
    {
        /// <summary>
        /// Curried function: first a unit-to-async callback, then the panel, giving the async to
        /// run. In Invoke below the callback is DelayedEmptyAsync.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>> onManageGroupsClicked;

        public wnd_file_panel FilePanel;

        public ManageGroupsClickHandler(FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<wnd_file_panel, FSharpAsync<Unit>>> onManageGroupsClicked, wnd_file_panel FilePanel)
        {
            this.onManageGroupsClicked = onManageGroupsClicked;
            this.FilePanel = FilePanel;
        }

        /// <summary>
        /// Sender and event args are ignored; only the captured function and panel matter.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpFunc<Unit, FSharpAsync<Unit>> emptyAsync = DelayedEmptyAsync.Instance;
            // InvokeFast applies both curried arguments in one step instead of applying them one
            // at a time. For example, the empty callback and FilePanel together yield the task.
            FSharpAsync<Unit> task = FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, wnd_file_panel>.InvokeFast(onManageGroupsClicked, emptyAsync, FilePanel);
            // StartImmediate runs the wrapped async on the current thread until its first
            // asynchronous wait. For a WPF click that is the UI thread. The null passes no
            // cancellation token, so the default token applies.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(task), null);
        }
    }

    [Serializable]
    internal sealed class MenuClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal MenuClickAttacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        /// <summary>
        /// Subscribes the given delegate to the captured menu's Click event. To undo it, the paired
        /// detacher must get a delegate equal to this one, with the same target and method.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            // F# represents the unit value as null, so returning null is the unit result.
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal MenuClickDetacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Removing a delegate that is not subscribed leaves Click unchanged and raises no
            // error. A fresh delegate from a factory will not match an earlier one.
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackEventInvoker2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Passes sender then args to the curried callback in a single InvokeFast call. Exceptions
        /// from the callback propagate to whoever raised Click.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class CallbackEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode()]
        internal CallbackEventHandlerFactory()
        {
        }

        /// <summary>
        /// A new invoker is made per call, so two handlers made from one callback are different
        /// delegates. Detaching needs the exact delegate returned here.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackEventInvoker2(callback).Invoke);
        }

        internal static readonly CallbackEventHandlerFactory Instance = new CallbackEventHandlerFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShowManageGroupsClickHandler
    {
        /// <summary>
        /// Curried function taking an owner Window and a userData, returning the async to run. The
        /// captured panel is passed as the Window.
        /// </summary>
        public FSharpFunc<Window, FSharpFunc<userData, FSharpAsync<Unit>>> showManageGroupsWindow;

        public wnd_file_panel FilePanel;

        public ShowManageGroupsClickHandler(FSharpFunc<Window, FSharpFunc<userData, FSharpAsync<Unit>>> showManageGroupsWindow, wnd_file_panel FilePanel)
        {
            this.showManageGroupsWindow = showManageGroupsWindow;
            this.FilePanel = FilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Read at click time, so each click uses whatever Misc.getUid returns then, not a
            // value fixed when the handler was built.
            userData user = Misc.getUid();
            // FilePanel goes where a Window is expected, which compiles because wnd_file_panel is
            // usable as a Window.
            FSharpAsync<Unit> task = FSharpFunc<Window, userData>.InvokeFast(showManageGroupsWindow, FilePanel, user);
            // Same start-up as the other handlers: the task is wrapped, then started immediately
            // with no cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(task), null);
        }
    }

    [Serializable]
    internal sealed class SideMenuClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal SideMenuClickAttacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        /// <summary>
        /// Same add behaviour as MenuClickAttacher, applied to whichever MenuItem this instance
        /// captured.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class SideMenuClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal SideMenuClickDetacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Removes only a delegate equal to one added earlier; otherwise Click is left as is.
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackEventRelay
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventRelay(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Forwards sender and args unchanged to the captured callback in one InvokeFast call.
        /// </summary>
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class CallbackEventRelayFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode()]
        internal CallbackEventRelayFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Wraps a new CallbackEventRelay each time, so repeated calls give delegates that are
            // not equal.
            return new RoutedEventHandler(new CallbackEventRelay(callback).Invoke);
        }

        internal static readonly CallbackEventRelayFactory Instance = new CallbackEventRelayFactory();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SharingTipPopupHandler
    {
        /// <summary>
        /// Static method that captures nothing; sender and args are ignored. It shows a normal-kind
        /// popup, without lists, with the Resource1.sharing and
        /// Resource1.rightClickTabbleAndClickSharing2 texts, in the one-click-tagging popup colour.
        /// </summary>
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.sharing), Tabbles_decl.sd(Resource1.rightClickTabbleAndClickSharing2), popupKind.PkNormal, Misc.popupColor.PopupColorOneClickTagging);
        }
    }

    [Serializable]
    internal sealed class ShareMenuClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal ShareMenuClickAttacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        /// <summary>
        /// Subscribes the delegate to the captured share menu item's Click event.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class ShareMenuClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal ShareMenuClickDetacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Unsubscribes the delegate; it must equal the one attached.
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackEventForwarder2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventForwarder2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // Same forwarding as the other callback wrappers: sender and args go to the callback
            // in one InvokeFast call.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class CallbackEventForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode()]
        internal CallbackEventForwarderFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Builds a fresh CallbackEventForwarder2 per callback and binds its Invoke as the
            // handler.
            return new RoutedEventHandler(new CallbackEventForwarder2(callback).Invoke);
        }

        internal static readonly CallbackEventForwarderFactory Instance = new CallbackEventForwarderFactory();
    }

    [Serializable]
    internal sealed class NoOpUnitFunction : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode()]
        internal NoOpUnitFunction()
        {
        }

        /// <summary>
        /// Does nothing and returns the unit value; used as the first callback in
        /// TabblePropertiesDialogHandler.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            return null;
        }

        internal static readonly NoOpUnitFunction Instance = new NoOpUnitFunction();
    }

    [Serializable]
    internal sealed class EmptyUnitFunction : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode()]
        internal EmptyUnitFunction()
        {
        }

        /// <summary>
        /// Behaves exactly like NoOpUnitFunction. This instance is passed as the last callback in
        /// TabblePropertiesDialogHandler.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            return null;
        }

        internal static readonly EmptyUnitFunction Instance = new EmptyUnitFunction();
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TabblePropertiesDialogHandler<TOnModified>
    {
        /// <summary>
        /// Passed as the fourth curried argument of showTabblePropertiesDialog. TOnModified is
        /// whatever type that function expects there, and it is never inspected here.
        /// </summary>
        public TOnModified onAksModifiedInDbUpdateDesktopAndFps;

        /// <summary>
        /// Curried over five arguments: which tabbles to alter, a unit callback, an optional panel,
        /// the modified callback, and another unit callback. It yields the async to run.
        /// </summary>
        public FSharpFunc<Misc.tabblesToAlter, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TOnModified, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>> showTabblePropertiesDialog;

        public wnd_file_panel FilePanel;

        public TabblePropertiesDialogHandler(TOnModified onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Misc.tabblesToAlter, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TOnModified, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>> showTabblePropertiesDialog, wnd_file_panel FilePanel)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.showTabblePropertiesDialog = showTabblePropertiesDialog;
            this.FilePanel = FilePanel;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpFunc<Unit, Unit> firstCallback = NoOpUnitFunction.Instance;
            FSharpFunc<Unit, Unit> lastCallback = EmptyUnitFunction.Instance;
            // Supplies, in order: TalAllTabbles; the no-op first callback; the captured panel
            // wrapped in Some, so the option is never None here; the modified callback; and the
            // empty last callback.
            FSharpAsync<Unit> task = FSharpFunc<Misc.tabblesToAlter, FSharpFunc<Unit, Unit>>.InvokeFast(showTabblePropertiesDialog, Misc.tabblesToAlter.TalAllTabbles, firstCallback, FSharpOption<wnd_file_panel>.Some(FilePanel), onAksModifiedInDbUpdateDesktopAndFps, lastCallback);
            // Started immediately on the clicking thread after wrapping, as in the other handlers.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(task), null);
        }
    }

    [Serializable]
    internal sealed class TabMenuClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal TabMenuClickAttacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Subscribes the delegate to the captured tab menu item's Click event.
            Menu.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TabMenuClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem Menu;

        [DebuggerNonUserCode()]
        internal TabMenuClickDetacher(MenuItem Menu)
        {
            this.Menu = Menu;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Unsubscribes the delegate; nothing changes if it was never attached.
            Menu.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackEventDispatcher
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackEventDispatcher(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // Forwards sender and args to the captured callback in one InvokeFast call.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class CallbackEventDispatcherFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode()]
        internal CallbackEventDispatcherFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Wraps the callback in a new CallbackEventDispatcher and returns its Invoke as a
            // handler.
            return new RoutedEventHandler(new CallbackEventDispatcher(callback).Invoke);
        }

        internal static readonly CallbackEventDispatcherFactory Instance = new CallbackEventDispatcherFactory();
    }

    [Serializable]
    internal sealed class ToggleSubordinateTagsHandler : FSharpFunc<Unit, Unit>
    {
        [DebuggerNonUserCode()]
        internal ToggleSubordinateTagsHandler()
        {
        }

        /// <summary>
        /// Ignores its argument and flips the global flag. Two calls in a row restore the earlier
        /// value: false, then true, then false.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            Misc.gShowTagsOfSubordinateUsers = !Misc.gShowTagsOfSubordinateUsers;
            return null;
        }

        internal static readonly ToggleSubordinateTagsHandler Instance = new ToggleSubordinateTagsHandler();
    }

    [Serializable]
    internal sealed class CompletedAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode()]
        internal CompletedAsyncActivation()
        {
        }

        /// <summary>
        /// Completes the activation at once with the unit value, with no waiting or scheduling.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncActivation Instance = new CompletedAsyncActivation();
    }

    [Serializable]
    internal sealed class EmptyAsyncMaker : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode()]
        internal EmptyAsyncMaker()
        {
        }

        /// <summary>
        /// Ignores its argument. MakeAsync turns CompletedAsyncActivation into an async, so running
        /// the result finishes immediately with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncActivation.Instance);
        }

        internal static readonly EmptyAsyncMaker Instance = new EmptyAsyncMaker();
    }
}

/*
 * Builds the F# async workflows and WPF event adapters behind a user filter box and a checklist
 * import window. UserListFilterWorkflow captures the search text once, then combines a cancel step
 * run under Tabbles_decl.critSec with a delayed filter run. ImportUsersDelayed, ImportUsersLoop,
 * ImportUserAsync2, BindAsyncContinuation and AddUserItemAction nest inside one another to add
 * each user of a list, in order, as a checklist item after a Tabbles_decl.disp step. The
 * Attach/Detach pairs and the handler factories turn curried F# callbacks into KeyEventHandler,
 * TextChangedEventHandler, EventHandler and RoutedEventHandler delegates and add or remove them on
 * a control's event, while EnterKeyHandler and FilterEmptyTextHandler both end in
 * filterImportUsersList. The last three types split enumeration of an ItemCollection into create,
 * advance and read steps.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using WPF = System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using Xceed.Wpf.Toolkit;
using static Misc;

public static partial class usersDialog
{
    internal sealed partial class UserListFilterWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Builds, but does not start, a whole filter run: the returned async is made from
        /// BindUserListFill holding the critical section and ThenFillUserList holding filterWork,
        /// and none of them does anything until a caller starts it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Lowercased with the invariant culture and then trimmed, so "  Bob " becomes "bob".
            // The text is read here at build time, so anything typed after this call does not
            // change this run's filter.
            string searchText = wndUsers.txtSearch.Text.ToLowerInvariant().Trim();
            // Each call gets its own source. The token is read from it before the source is passed
            // to CancelPreviousUserListFill, so FillFilteredUserList holds the token of this run's own source.
            CancellationTokenSource cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;
            // Delay means FillFilteredUserList does no work until the returned async is started, not when this line
            // runs.
            FSharpAsync<Unit> filterWork = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FillFilteredUserList(wndUsers, searchText, token));
            // Built after filterWork, but the bind below orders it ahead of filterWork; swapping
            // the two in that bind would put the new fill ahead of the cancel step.
            FSharpAsync<Unit> criticalSection = Tabbles_decl.critSec<Unit>(new CancelPreviousUserListFill(cts));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ThenFillUserList(filterWork);
            // MakeAsync only wraps the bind object, so the critical section and the fill stay
            // unstarted until the returned async is run.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUserListFill(criticalSection, continuation));
        }
    }

    /// <summary>
    /// Adds one directory user to the import checklist. ImportUserAsync2 binds it behind
    /// Tabbles_decl.disp(), and WPF lets only lbUsers' owning thread change its Items.
    /// </summary>
    [Serializable]
    internal sealed class AddUserItemAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndActiveDirImportUsers wImport;
        public activeDirUser us;
        [DebuggerNonUserCode]
        internal AddUserItemAction(wndActiveDirImportUsers wImport, activeDirUser us)
        {
            this.wImport = wImport;
            this.us = us;
        }
        /// <summary>
        /// Builds and adds the item synchronously, then returns Zero, an async that is already
        /// finished. The list therefore changes when this binder is invoked, not later when the
        /// returned async is run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            ucCheckListItem item = new ucCheckListItem();
            item.lbl.Text = us.accountName;
            // Tag holds the whole activeDirUser while the label shows only accountName, so code
            // that reads the list can get the full user back from the item.
            item.Tag = us;
            wImport.lbUsers.Items.Add(item);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then passes its unit result to binder and runs the async that binder
    /// returns, all within the activation it is handed. ImportUserAsync2 uses it to put
    /// Tabbles_decl.disp() in front of AddUserItemAction.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If computation fails or is cancelled, AsyncPrimitives.Bind reports that through ctxt
            // and binder is never called, so no item is added for that user.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Makes one step per user: a new Tabbles_decl.disp() followed by adding that user's item.
    /// Invoke only builds the async; the dispatch and the add run when ImportUsersLoop's For
    /// reaches this user.
    /// </summary>
    [Serializable]
    internal sealed class ImportUserAsync2 : FSharpFunc<activeDirUser, FSharpAsync<Unit>>
    {
        public wndActiveDirImportUsers wImport;
        [DebuggerNonUserCode]
        internal ImportUserAsync2(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
        public override FSharpAsync<Unit> Invoke(activeDirUser us)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> addItem = new AddUserItemAction(wImport, us);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncContinuation(dispatch, addItem));
        }
    }

    /// <summary>
    /// Runs ImportUserAsync2 for each user in list order. The next user starts only after the
    /// previous user's item has been added. An empty list adds nothing and finishes at once.
    /// </summary>
    [Serializable]
    internal sealed class ImportUsersLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<activeDirUser> users;
        public wndActiveDirImportUsers wImport;
        [DebuggerNonUserCode]
        internal ImportUsersLoop(FSharpList<activeDirUser> users, wndActiveDirImportUsers wImport)
        {
            this.users = users;
            this.wImport = wImport;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<activeDirUser>(users, new ImportUserAsync2(wImport));
        }
    }

    /// <summary>
    /// Wraps the loop in Delay, so even the For over users is not built until the returned async
    /// starts. Each start builds a new loop over the same users list.
    /// </summary>
    [Serializable]
    internal sealed class ImportUsersDelayed : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpList<activeDirUser> users;
        public wndActiveDirImportUsers wImport;
        [DebuggerNonUserCode]
        internal ImportUsersDelayed(FSharpList<activeDirUser> users, wndActiveDirImportUsers wImport)
        {
            this.users = users;
            this.wImport = wImport;
        }
        public override FSharpAsync<Unit> Invoke(CancellationToken _arg1)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ImportUsersLoop(users, wImport));
        }
    }

    /// <summary>
    /// Add half of a PreviewKeyDown subscription on a WatermarkTextBox, in the add/remove shape F#
    /// uses for wiring an event. DetachPreviewKeyDown is the matching remove half.
    /// </summary>
    [Serializable]
    internal sealed class AttachPreviewKeyDown : FSharpFunc<KeyEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WatermarkTextBox eventTarget;
        [DebuggerNonUserCode]
        internal AttachPreviewKeyDown(WatermarkTextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown += eventDelegate;
            // null is the .NET value of F# unit.
            return null;
        }
    }

    /// <summary>
    /// Removes the handler only if it equals one added before. Removing a delegate that was never
    /// added leaves the event unchanged.
    /// </summary>
    [Serializable]
    internal sealed class DetachPreviewKeyDown : FSharpFunc<KeyEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WatermarkTextBox eventTarget;
        [DebuggerNonUserCode]
        internal DetachPreviewKeyDown(WatermarkTextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried callback, which takes the sender and then the KeyEventArgs, to the
    /// two-argument method that a KeyEventHandler needs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PreviewKeyDownInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;
        public PreviewKeyDownInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call. It goes straight to a two-argument
            // closure when callback is one, and otherwise applies the sender and then the args in
            // turn.
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Holds no state, so one shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class PreviewKeyDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal static readonly PreviewKeyDownHandlerFactory Instance = new PreviewKeyDownHandlerFactory();
        [DebuggerNonUserCode]
        internal PreviewKeyDownHandlerFactory()
        {
        }
        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // Each call wraps callback in a new invoker, so two calls with the same callback give
            // delegates that are not equal. Detaching therefore needs the very delegate that was
            // attached, not a second one made from the same callback.
            return new KeyEventHandler(new PreviewKeyDownInvoker(callback).Invoke);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnterKeyHandler
    {
        public wndActiveDirImportUsers wImport;
        public EnterKeyHandler(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
        /// <summary>
        /// Ignores the sender and acts only on a matching Enter press; any other key passes through
        /// untouched.
        /// </summary>
        internal void Invoke(object s, KeyEventArgs ea)
        {
            KeyGesture enterGesture = new KeyGesture(Key.Enter);
            // The gesture has no modifiers, and Matches also compares the current keyboard
            // modifiers, so Shift+Enter or Ctrl+Enter does not match and is left alone.
            if (enterGesture.Matches(null, ea))
            {
                // Marking the press handled keeps later handlers that don't ask for handled events
                // from acting on this Enter.
                ea.Handled = true;
                // Enter and a cleared filter both end in the same filterImportUsersList call.
                filterImportUsersList(wImport, null);
            }
        }
    }

    /// <summary>
    /// Add half of a TextChanged subscription, in the same shape as the PreviewKeyDown pair.
    /// </summary>
    [Serializable]
    internal sealed class AttachTextChanged : FSharpFunc<WPF.TextChangedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WatermarkTextBox eventTarget;
        [DebuggerNonUserCode]
        internal AttachTextChanged(WatermarkTextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(WPF.TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachTextChanged : FSharpFunc<WPF.TextChangedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WatermarkTextBox eventTarget;
        [DebuggerNonUserCode]
        internal DetachTextChanged(WatermarkTextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(WPF.TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// The same adapter as PreviewKeyDownInvoker, here for TextChangedEventArgs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextChangedInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<WPF.TextChangedEventArgs, Unit>> callback;
        public TextChangedInvoker(FSharpFunc<object, FSharpFunc<WPF.TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, WPF.TextChangedEventArgs delegateArg1)
        {
            FSharpFunc<object, WPF.TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Like the key handler factory, each call makes a new invoker and a new delegate.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<WPF.TextChangedEventArgs, Unit>>, WPF.TextChangedEventHandler>
    {
        internal static readonly TextChangedHandlerFactory2 Instance = new TextChangedHandlerFactory2();
        [DebuggerNonUserCode]
        internal TextChangedHandlerFactory2()
        {
        }
        public override WPF.TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<WPF.TextChangedEventArgs, Unit>> callback)
        {
            return new WPF.TextChangedEventHandler(new TextChangedInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Reacts only when the filter box becomes empty. Any other edit does nothing here, so a
    /// non-empty filter is applied only through the Enter path.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FilterEmptyTextHandler
    {
        public wndActiveDirImportUsers wImport;
        public FilterEmptyTextHandler(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
        internal void Invoke(object s, WPF.TextChangedEventArgs ea)
        {
            // Trim first, so whitespace-only text such as "   " counts as empty and also resets
            // the list.
            if (string.Equals(wImport.txtFilter.Text.Trim(), ""))
            {
                // Handled is set only in the empty case; other edits stay unhandled for later
                // handlers.
                ea.Handled = true;
                filterImportUsersList(wImport, null);
            }
        }
    }

    /// <summary>
    /// Add half of a subscription to the import window's Closed event; DetachClosed removes the
    /// same delegate.
    /// </summary>
    [Serializable]
    internal sealed class AttachClosed : FSharpFunc<EventHandler, Unit>
    {
        public wndActiveDirImportUsers wImport;
        [DebuggerNonUserCode]
        internal AttachClosed(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            wImport.Closed += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachClosed : FSharpFunc<EventHandler, Unit>
    {
        public wndActiveDirImportUsers wImport;
        [DebuggerNonUserCode]
        internal DetachClosed(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            wImport.Closed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// The same adapter as the other invokers, for a plain EventHandler with EventArgs.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EventHandlerInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;
        public EventHandlerInvoker(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Makes a new invoker and delegate on each call, like the other handler factories.
    /// </summary>
    [Serializable]
    internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();
        [DebuggerNonUserCode]
        internal EventHandlerFactory()
        {
        }
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new EventHandlerInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Ignores the sender and the args and only re-enables the import button on the users window it
    /// holds.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnableImportButtonHandler
    {
        public wndUsers UsersWindow;
        public EnableImportButtonHandler(wndUsers usersWindow)
        {
            this.UsersWindow = usersWindow;
        }
        internal void Invoke(object s, EventArgs ea)
        {
            // Setting true when the button is already enabled changes nothing, so running this
            // more than once has no extra effect.
            UsersWindow.btnImportUsersFromActiveDir.IsEnabled = true;
        }
    }

    /// <summary>
    /// Click is a routed event; this adds the delegate to this button's handlers and DetachClick
    /// removes it again.
    /// </summary>
    [Serializable]
    internal sealed class AttachClick : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WPF.Button eventTarget;
        [DebuggerNonUserCode]
        internal AttachClick(WPF.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachClick : FSharpFunc<RoutedEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WPF.Button eventTarget;
        [DebuggerNonUserCode]
        internal DetachClick(WPF.Button eventTarget)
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
    /// The same adapter for RoutedEventArgs, so a curried F# callback can serve as a Click handler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Makes a new invoker and delegate on each call, like the other handler factories.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Keeps a reference to the import window in one public field and has no behaviour of its own.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ImportWindowHolder
    {
        public wndActiveDirImportUsers wImport;
        public ImportWindowHolder(wndActiveDirImportUsers wImport)
        {
            this.wImport = wImport;
        }
    }

    /// <summary>
    /// Returns a fresh enumerator each time it is invoked, so each pass over the items starts again
    /// from the first one.
    /// </summary>
    [Serializable]
    internal sealed class ItemsEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WPF.ItemCollection inputSequence;
        [DebuggerNonUserCode]
        internal ItemsEnumeratorFactory(WPF.ItemCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }
        public override IEnumerator Invoke(Unit unitVar)
        {
            // The cast selects the non-generic IEnumerable view, so items come back typed as
            // object and a caller must cast them.
            return ((IEnumerable)inputSequence).GetEnumerator();
        }
    }

    /// <summary>
    /// Advances the enumerator and reports whether an item is there: true before each item and
    /// false after the last one, including at once for an empty collection.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunc2 : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextFunc2 Instance = new MoveNextFunc2();
        [DebuggerNonUserCode]
        internal MoveNextFunc2()
        {
        }
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Reads the item under the enumerator. It is valid only after MoveNextFunc2 has returned true,
    /// not before the first advance or after the last one.
    /// </summary>
    [Serializable]
    internal sealed class CurrentItemFunc : FSharpFunc<IEnumerator, object>
    {
        internal static readonly CurrentItemFunc Instance = new CurrentItemFunc();
        [DebuggerNonUserCode]
        internal CurrentItemFunc()
        {
        }
        public override object Invoke(IEnumerator enumerator)
        {
            return enumerator.Current;
        }
    }
}

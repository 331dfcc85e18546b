/*
 * Adapts F# curried callbacks to WPF KeyEventHandler and RoutedEventHandler delegates, wires a
 * rename dialog's Escape and confirm actions, adds or removes Button Click handlers, and builds
 * the async steps for folder creation and tabble selection in a file panel. The main path starts
 * in ShowTabbleInPanel. It toggles or replaces the clicked tabble in the panel's sas list and
 * refreshes the tabble visuals. It then chains ClearSelectionAsyncStarter, which runs only when
 * the tabble was newly selected: it resets selected_cts, clears the preview side panel, and resets
 * the selected state of the ct items. Each link in that chain is an AsyncPrimitives.Bind wrapper,
 * so a step starts only after the previous async completes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using _ctInDbFormat = Tabbles_decl.ctInDbFormat;
using _ISelectableTabble = TaggerLibCSharp.ISelectableTabble;
using _phTabble = Tabbles_decl.phTabble;
using _Unit = Microsoft.FSharp.Core.Unit;
using _what_canvas_to_put_tabble_into = Tabbles_decl.what_canvas_to_put_tabble_into;
using _wnd_file_panel = TaggerLibCSharp.wnd_file_panel;
using _wnd_rename_file = TaggerLibCSharp.wnd_rename_file;

public static partial class mainSplit1
{
    /// <summary>
    /// Holds a curried F# function that takes the sender and then the key arguments; its Invoke
    /// method is the target of a KeyEventHandler delegate.
    /// </summary>
    [Serializable]
    [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyEventCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, _Unit>> callback;
        public KeyEventCallbackInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, _Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call instead of applying them one at a
            // time; the unit result is discarded.
            FSharpFunc<object, KeyEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Turns a curried F# key callback into a WPF KeyEventHandler; the shared Instance carries no
    /// state.
    /// </summary>
    [Serializable]
    internal sealed class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, _Unit>>, KeyEventHandler>
    {
        [DebuggerNonUserCode]
        internal KeyEventHandlerFactory()
        {
        }
        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, _Unit>> callback)
        {
            // Every call wraps the callback in a new invoker, so two handlers made from the same
            // callback are unequal delegates, and a handler can only be removed with the very
            // delegate that was added.
            return new KeyEventHandler(new KeyEventCallbackInvoker(callback).Invoke);
        }
        internal static readonly KeyEventHandlerFactory Instance = new KeyEventHandlerFactory();
    }
    /// <summary>
    /// Closes the captured rename window when the key event matches Escape; every other key is
    /// ignored.
    /// </summary>
    [Serializable]
    [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EnterKeyCloser
    {
        public _wnd_rename_file Window;
        public EnterKeyCloser(_wnd_rename_file wnd)
        {
            this.Window = wnd;
        }
        internal void Invoke(object s, KeyEventArgs ea)
        {
            // A KeyGesture built with no modifiers matches only when Keyboard.Modifiers is also
            // None, so Shift+Escape, for example, does not close the window.
            KeyGesture a = new KeyGesture(Key.Escape);
            if (a.Matches(null, ea))
            {
                // DialogResult is not set here, so a ShowDialog caller gets false when the window
                // is closed this way.
                Window.Close();
                return;
            }
        }
    }
    /// <summary>
    /// Adds the given handler to the captured button's Click event; the null return is F#'s unit
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscriber : FSharpFunc<RoutedEventHandler, _Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal ButtonClickSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override _Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Removes the handler from the captured button's Click event; the removal has no effect unless
    /// the delegate equals one that was added.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickUnsubscriber : FSharpFunc<RoutedEventHandler, _Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Button eventTarget;
        [DebuggerNonUserCode]
        internal ButtonClickUnsubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        public override _Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// The RoutedEventArgs counterpart of KeyEventCallbackInvoker; Invoke is the target of a
    /// RoutedEventHandler.
    /// </summary>
    [Serializable]
    [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, _Unit>> callback;
        public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, _Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Turns a curried F# routed-event callback into a RoutedEventHandler, with the same per-call
    /// delegate identity as KeyEventHandlerFactory.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, _Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory()
        {
        }
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, _Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
        }
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }
    /// <summary>
    /// Confirms the rename dialog. DialogResult is set before Close so that a ShowDialog caller
    /// receives true; WPF only allows DialogResult on a window opened with ShowDialog.
    /// </summary>
    [Serializable]
    [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogConfirmHandler
    {
        public _wnd_rename_file Window;
        public DialogConfirmHandler(_wnd_rename_file wnd)
        {
            this.Window = wnd;
        }
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            Window.DialogResult = true;
            Window.Close();
        }
    }
    /// <summary>
    /// Async step that creates the captured directory path, including missing parent folders, at
    /// the moment Invoke runs.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryCreator : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        public string path;
        [DebuggerNonUserCode]
        internal DirectoryCreator(string path)
        {
            this.path = path;
        }
        public override FSharpAsync<_Unit> Invoke(_Unit unitVar)
        {
            // The returned DirectoryInfo is unused; an invalid path or a denied access makes
            // CreateDirectory throw out of Invoke.
            DirectoryInfo a = Directory.CreateDirectory(path);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Stateless step that ignores its unit input and yields whatever Misc.noActionA returns.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncProvider : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncProvider()
        {
        }
        public override FSharpAsync<_Unit> Invoke(_Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly EmptyAsyncProvider Instance = new EmptyAsyncProvider();
    }
    /// <summary>
    /// Exception handler for TryWith: it maps any exception to Some(ShowCreateFolderError(x)), so
    /// every exception counts as handled and that async runs instead.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<_Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToAsyncOption()
        {
        }
        public override FSharpOption<FSharpAsync<_Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<_Unit>>.Some(ShowCreateFolderError(x));
        }
        internal static readonly ExceptionToAsyncOption Instance = new ExceptionToAsyncOption();
    }
    /// <summary>
    /// Runs the captured computation under a try/with whose handler is ExceptionToAsyncOption.
    /// </summary>
    [Serializable]
    internal sealed class TryWithAsyncRunner : FSharpFunc<AsyncActivation<_Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<_Unit> computation;
        [DebuggerNonUserCode]
        internal TryWithAsyncRunner(FSharpAsync<_Unit> computation)
        {
            this.computation = computation;
        }
        public override AsyncReturn Invoke(AsyncActivation<_Unit> ctxt)
        {
            // Any exception raised by the computation is caught and handed to ShowCreateFolderError. The exception
            // is never rethrown here, because the handler always returns Some.
            return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToAsyncOption.Instance);
        }
    }
    /// <summary>
    /// Same behaviour as EmptyAsyncProvider, exposed as a separate singleton.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncThunk : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncThunk()
        {
        }
        public override FSharpAsync<_Unit> Invoke(_Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly EmptyAsyncThunk Instance = new EmptyAsyncThunk();
    }
    [Serializable]
    internal sealed partial class FilePanelAsyncHolder : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        /// <summary>
        /// File panel captured once by the constructor.
        /// </summary>
        public _wnd_file_panel FilePanel;
        [DebuggerNonUserCode]
        internal FilePanelAsyncHolder(_wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }
    }
    /// <summary>
    /// Takes no lock; invoking it records in the shared MiscAfterDb2 state that the left mouse
    /// button of the file panel is released.
    /// </summary>
    [Serializable]
    internal sealed class LockHolder : FSharpFunc<_Unit, _Unit>
    {
        [DebuggerNonUserCode]
        internal LockHolder()
        {
        }
        public override _Unit Invoke(_Unit _arg5)
        {
            MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
            return null;
        }
        internal static readonly LockHolder Instance = new LockHolder();
    }
    /// <summary>
    /// Predicate that is true when a selection entry's sa_ak equals the clicked tabble's ist_ak
    /// under F# generic structural equality.
    /// </summary>
    [Serializable]
    internal sealed class SelectableTabbleMatcher : FSharpFunc<TabbleSelection, bool>
    {
        public _ISelectableTabble ist_cliccato;
        [DebuggerNonUserCode]
        internal SelectableTabbleMatcher(_ISelectableTabble ist_cliccato)
        {
            this.ist_cliccato = ist_cliccato;
        }
        public override bool Invoke(TabbleSelection ss)
        {
            _phTabble a = ist_cliccato.ist_ak;
            _phTabble b = ss.sa_ak;
            return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Negation of SelectableTabbleMatcher. With ListModule.Filter it drops every entry for the
    /// clicked tabble, duplicates included, and keeps the order of the others.
    /// </summary>
    [Serializable]
    internal sealed class SelectableTabbleNonMatcher : FSharpFunc<TabbleSelection, bool>
    {
        public _ISelectableTabble ist_cliccato;
        [DebuggerNonUserCode]
        internal SelectableTabbleNonMatcher(_ISelectableTabble ist_cliccato)
        {
            this.ist_cliccato = ist_cliccato;
        }
        public override bool Invoke(TabbleSelection ss)
        {
            _phTabble a = ss.sa_ak;
            _phTabble b = ist_cliccato.ist_ak;
            return !a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    /// <summary>
    /// Completes the async at once with the unit result and does no other work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturner : FSharpFunc<AsyncActivation<_Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessReturner()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<_Unit> ctxt)
        {
            return AsyncActivation<_Unit>.Success(ctxt, null);
        }
        internal static readonly AsyncSuccessReturner Instance = new AsyncSuccessReturner();
    }
    /// <summary>
    /// Binder that ignores its input and returns an async that succeeds immediately, so the last
    /// Bind in a chain ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncMaker : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncMaker()
        {
        }
        public override FSharpAsync<_Unit> Invoke(_Unit _arg4)
        {
            return AsyncPrimitives.MakeAsync(AsyncSuccessReturner.Instance);
        }
        internal static readonly AsyncMaker Instance = new AsyncMaker();
    }
    /// <summary>
    /// Runs computation, then passes its unit result to binder and continues with the async that
    /// binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindRunner : FSharpFunc<AsyncActivation<_Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<_Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<_Unit, FSharpAsync<_Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindRunner(FSharpAsync<_Unit> computation, FSharpFunc<_Unit, FSharpAsync<_Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<_Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Last link of the clearing chain: it asks Misc.setta_stato_selected_di_tutti_i_ct_item for an
    /// async over an empty list and this panel, then binds AsyncMaker so the step ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class ClearSelectionAsyncStep : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        public _wnd_file_panel FilePanel;
        [DebuggerNonUserCode]
        internal ClearSelectionAsyncStep(_wnd_file_panel fp)
        {
            this.FilePanel = fp;
        }
        public override FSharpAsync<_Unit> Invoke(_Unit _arg3)
        {
            FSharpAsync<_Unit> a = Misc.setta_stato_selected_di_tutti_i_ct_item(ListModule.Empty<_ctInDbFormat>(), FilePanel);
            FSharpFunc<_Unit, FSharpAsync<_Unit>> b = AsyncMaker.Instance;
            return AsyncPrimitives.MakeAsync(new AsyncBindRunner(a, b));
        }
    }
    /// <summary>
    /// Same Bind wrapper shape as AsyncBindRunner; here computation is the preview-clearing async
    /// and binder is ClearSelectionAsyncStep.
    /// </summary>
    [Serializable]
    internal sealed class ClearPreviewAsyncBinder : FSharpFunc<AsyncActivation<_Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<_Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<_Unit, FSharpAsync<_Unit>> binder;
        [DebuggerNonUserCode]
        internal ClearPreviewAsyncBinder(FSharpAsync<_Unit> computation, FSharpFunc<_Unit, FSharpAsync<_Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<_Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Second stage after a tabble click. era_selez is true when the clicked tabble was already
    /// selected and has just been removed; in that case the stage does nothing.
    /// </summary>
    [Serializable]
    internal sealed class ClearSelectionAsyncStarter : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        public _wnd_file_panel FilePanel;
        public bool era_selez;
        [DebuggerNonUserCode]
        internal ClearSelectionAsyncStarter(_wnd_file_panel fp, bool era_selez)
        {
            this.FilePanel = fp;
            this.era_selez = era_selez;
        }
        public override FSharpAsync<_Unit> Invoke(_Unit _arg2)
        {
            if (era_selez)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // selected_cts is emptied as soon as Invoke runs, before the preview-clearing async
            // starts.
            FilePanel.selected_cts = ListModule.Empty<_ctInDbFormat>();
            FSharpAsync<_Unit> a = Misc0.clearPreviewSidePanel(FilePanel);
            FSharpFunc<_Unit, FSharpAsync<_Unit>> b = new ClearSelectionAsyncStep(FilePanel);
            // Order is: clear the preview side panel, then reset the item selected state.
            return AsyncPrimitives.MakeAsync(new ClearPreviewAsyncBinder(a, b));
        }
    }
    /// <summary>
    /// Bind wrapper that runs the visual refresh first and then the clearing stage.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStarter : FSharpFunc<AsyncActivation<_Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<_Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<_Unit, FSharpAsync<_Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindStarter(FSharpAsync<_Unit> computation, FSharpFunc<_Unit, FSharpAsync<_Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<_Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Click logic for a tabble in the file panel. Example with sas = [A; B]: clicking B gives [A]
    /// and no clearing. Clicking C gives [C], or [C; A; B] with Ctrl held, and the clearing stage
    /// then runs.
    /// </summary>
    [Serializable]
    internal sealed class ShowTabbleInPanel : FSharpFunc<_Unit, FSharpAsync<_Unit>>
    {
        public _what_canvas_to_put_tabble_into CanvasTarget;
        public _ISelectableTabble ist_cliccato;
        public _wnd_file_panel FilePanel;
        [DebuggerNonUserCode]
        internal ShowTabbleInPanel(_what_canvas_to_put_tabble_into wctpti, _ISelectableTabble ist_cliccato, _wnd_file_panel fp)
        {
            this.CanvasTarget = wctpti;
            this.ist_cliccato = ist_cliccato;
            this.FilePanel = fp;
        }
        public override FSharpAsync<_Unit> Invoke(_Unit _arg1)
        {
            // Whether the tabble was selected before this click; the flag also becomes era_selez
            // for the next stage.
            bool a = SeqModule.Exists(new SelectableTabbleMatcher(ist_cliccato), FilePanel.sas);
            FSharpList<TabbleSelection> a2;
            if (a)
            {
                a2 = ListModule.Filter(new SelectableTabbleNonMatcher(ist_cliccato), FilePanel.sas);
            }
            else
            {
                // A new entry is built only when adding. Its middle value comes from
                // Misc.htwa_of_wctpti, given the canvas target, the tabble and the panel wrapped
                // in Some.
                TabbleSelection b1 = new TabbleSelection(ist_cliccato.ist_ak, Misc.htwa_of_wctpti(CanvasTarget, ist_cliccato, FSharpOption<_wnd_file_panel>.Some(FilePanel)), ist_cliccato);
                // Either Ctrl key extends the selection; without Ctrl the new entry replaces the
                // whole list.
                if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    FSharpList<TabbleSelection> c = FilePanel.sas;
                    a2 = FSharpList<TabbleSelection>.Cons(b1, c);
                }
                else
                {
                    a2 = FSharpList<TabbleSelection>.Cons(b1, ListModule.Empty<TabbleSelection>());
                }
            }
            // sas is assigned before the refresh is built, so the refresh reads the updated list.
            FilePanel.sas = a2;
            FSharpAsync<_Unit> a3 = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp(FilePanel.sas, false, FilePanel);
            FSharpFunc<_Unit, FSharpAsync<_Unit>> b3 = new ClearSelectionAsyncStarter(FilePanel, a);
            // Nothing runs until the returned async is started; the visual refresh then completes
            // before ClearSelectionAsyncStarter is invoked.
            return AsyncPrimitives.MakeAsync(new AsyncBindStarter(a3, b3));
        }
    }
}

/*
 * Builds the Edit menu of a file panel and runs its "deselect all" action, using small F#-style
 * closure and async-step classes that capture the panel `fp`. EditMenuBuilder.Invoke empties
 * `fp.miEdit` and refills it with Paste, a separator, Select all and Deselect all, attaching a
 * click handler to each. Clicking Deselect all reaches StartClearSelectionHandler, which starts a
 * delayed async on the calling thread. That async first empties `fp.selected_cts`, then clears the
 * preview side panel, then marks the panel's items as not selected. The remaining classes adapt
 * key events to F# functions, chain two unit asyncs, or finish at once with success.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

using T = Tabbles_decl;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class mainSplit3
{
    internal sealed partial class DeselectAllItemsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the panel whose items will be marked unselected when this step runs; it is the
        /// last user step of the deselect chain started by ClearSelectionAndPanelAsync.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DeselectAllItemsAsync(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        
        /// <summary>
        /// Runs after the preview side panel has been cleared. The unit argument only carries that
        /// step's completion.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg26)
        {
            // Passing an empty list of ct items means no item is kept in the selected state. This
            // matches `fp.selected_cts`, which was already emptied before the chain began.
            FSharpAsync<Unit> _arg27 = Misc.setta_stato_selected_di_tutti_i_ct_item(FSharpList<T.ctInDbFormat>.Empty, fp);
            // The shared AsyncCompletionMaker instance is bound after the selection update, so the
            // whole chain completes only after that update has finished.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncCompletionMaker.Instance;
            // MakeAsync wraps the chaining step, so nothing runs until the surrounding async
            // workflow activates it.
            return AsyncPrimitives.MakeAsync(new AsyncChainBinder(_arg27, binder));
        }
    }
    
    /// <summary>
    /// Async step that runs `computation` to completion and then passes its unit result to
    /// `binder`. Execution continues in the activation context given to Invoke.
    /// </summary>
    [System.Serializable]
    internal class BindStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        /// <summary>
        /// Stores the first computation and the continuation that produces the next async. Both are
        /// fixed for the life of this step.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        /// <summary>
        /// Bind takes the activation's continuations and exceptions, and cancellation over both
        /// parts. A failure in `computation` therefore skips `binder` and goes to the context's
        /// error path.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// First step of the deselect-all workflow, created lazily through Delay by
    /// StartClearSelectionHandler.
    /// </summary>
    [System.Serializable]
    internal class ClearSelectionAndPanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        
        /// <summary>
        /// The panel passed here is the one whose selection and preview panel get cleared.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ClearSelectionAndPanelAsync(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        
        /// <summary>
        /// Called when the delayed workflow starts, not when the menu handler builds it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The selection list is emptied synchronously before any awaited work. Code that reads
            // `selected_cts` while the preview is still clearing already sees no selection.
            fp.selected_cts = FSharpList<T.ctInDbFormat>.Empty;
            FSharpAsync<Unit> _arg24 = Misc0.clearPreviewSidePanel(fp);
            // A new DeselectAllItemsAsync is made for each run and captures the same panel. The
            // item-state update then targets the panel that was just cleared.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DeselectAllItemsAsync(fp);
            // Order is preview clear first, then item deselection. If clearPreviewSidePanel fails,
            // the items keep their selected state even though `selected_cts` is already empty.
            return AsyncPrimitives.MakeAsync(new BindStepAsync(_arg24, binder));
        }
    }
    
    /// <summary>
    /// Click handler for the Deselect all menu item. It holds the panel so that each click starts a
    /// fresh workflow.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName()]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class StartClearSelectionHandler
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        
        public StartClearSelectionHandler(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        
        /// <summary>
        /// Delay defers ClearSelectionAndPanelAsync until start, so each click gets its own run.
        /// StartImmediate begins on the current thread, here the WPF thread that raised the click,
        /// so UI objects can be touched until the first asynchronous switch.
        /// </summary>
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ClearSelectionAndPanelAsync(fp));
            // The computation is wrapped by `catchAsyncExcAndShowCrashExceptCanceled` before it
            // starts. No cancellation token is supplied, so the default one applies.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), default(FSharpOption<System.Threading.CancellationToken>));
        }
    }
    
    /// <summary>
    /// Click handler that builds the contents of the panel's Edit menu. It holds the panel and the
    /// user data needed by the Paste handler.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName()]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class EditMenuBuilder
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        
        public T.userData uid;
        
        public EditMenuBuilder(TaggerLibCSharp.wnd_file_panel fp, T.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }
        
        /// <summary>
        /// Rebuilds the menu on every invocation, and each rebuild creates new MenuItem objects
        /// with new handlers.
        /// </summary>
        internal void Invoke(object s, System.Windows.RoutedEventArgs ea)
        {
            // Without this Clear, each invocation would append another Paste, separator, Select
            // all and Deselect all after the existing ones, because Items.Add always appends.
            fp.miEdit.Items.Clear();
            System.Windows.Controls.MenuItem miEdit = fp.miEdit;

            System.Windows.Controls.MenuItem miPaste = new System.Windows.Controls.MenuItem();
            string pasteHeader = T.sd(TaggerLibCSharp.Resource1.paste);
            // InputGestureText is only the shortcut label shown in the menu. It does not bind
            // CTRL+V, so the key must be handled elsewhere.
            miPaste.InputGestureText = "CTRL+v";
            miPaste.Header = pasteHeader;
            ((IDelegateEvent<System.Windows.RoutedEventHandler>)RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(
                new MenuClickSubscriber3(miPaste),
                new MenuClickUnsubscriber2(miPaste),
                ItemHandlerFactory.Instance)).AddHandler(new System.Windows.RoutedEventHandler(new ClipboardFillHandler(fp, uid).Invoke));
            // The Paste click handler is a ClipboardFillHandler built with both the panel and
            // `uid`; it is the only item here that needs the user data.
            miEdit.Items.Add(miPaste);

            // The separator visually groups Paste apart from the two selection commands.
            miEdit.Items.Add(new System.Windows.Controls.Separator());

            System.Windows.Controls.MenuItem miSelectAll = new System.Windows.Controls.MenuItem();
            // As with Paste, "CTRL+a" here is only display text.
            miSelectAll.InputGestureText = "CTRL+a";
            string selectAllHeader = T.sd(TaggerLibCSharp.Resource1.select_all_files);
            miSelectAll.Header = selectAllHeader;
            ((IDelegateEvent<System.Windows.RoutedEventHandler>)RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(
                new ClipboardClickSubscriber(miSelectAll),
                new ClipboardClickUnsubscriber(miSelectAll),
                ClipboardHandlerFactory.Instance)).AddHandler(new System.Windows.RoutedEventHandler(new AsyncStartHandler(fp).Invoke));
            // Select all is handled by AsyncStartHandler, which captures only the panel.
            miEdit.Items.Add(miSelectAll);

            // Deselect all shows no gesture text, unlike the other two items.
            System.Windows.Controls.MenuItem miDeselectAll = new System.Windows.Controls.MenuItem();
            string deselectAllHeader = T.sd(TaggerLibCSharp.Resource1.deselect_all_files);
            miDeselectAll.Header = deselectAllHeader;
            // The item is added before its handler is attached. Both happen synchronously in this
            // method, so no click can reach the item before the subscription exists.
            miEdit.Items.Add(miDeselectAll);
            ((IDelegateEvent<System.Windows.RoutedEventHandler>)RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(
                new ToolsClickSubscriber(miDeselectAll),
                new ToolsClickUnsubscriber(miDeselectAll),
                PanelHandlerFactory.Instance)).AddHandler(new System.Windows.RoutedEventHandler(new StartClearSelectionHandler(fp).Invoke));
        }
    }
    
    /// <summary>
    /// Adds a key handler to the panel's KeyDown event, as the add half of an F#-style event
    /// wrapper.
    /// </summary>
    [System.Serializable]
    internal class KeyDownAdder : FSharpFunc<System.Windows.Input.KeyEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KeyDownAdder(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        
        /// <summary>
        /// Returns null, which is how the F# unit value is represented.
        /// </summary>
        public override Unit Invoke(System.Windows.Input.KeyEventHandler eventDelegate)
        {
            fp.KeyDown += eventDelegate;
            return null;
        }
    }
    
    /// <summary>
    /// Remove half matching KeyDownAdder. Removal only detaches the handler if the same delegate
    /// instance that was added is passed in.
    /// </summary>
    [System.Serializable]
    internal class KeyDownRemover : FSharpFunc<System.Windows.Input.KeyEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KeyDownRemover(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        
        /// <summary>
        /// Returns null, the F# unit value.
        /// </summary>
        public override Unit Invoke(System.Windows.Input.KeyEventHandler eventDelegate)
        {
            fp.KeyDown -= eventDelegate;
            return null;
        }
    }
    
    /// <summary>
    /// Adapts a curried F# function of sender and KeyEventArgs to the two-argument delegate shape
    /// that WPF key events need.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName()]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class KeyEventInvoker
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.KeyEventArgs, Unit>> callback;
        
        public KeyEventInvoker(FSharpFunc<object, FSharpFunc<System.Windows.Input.KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        
        /// <summary>
        /// InvokeFast calls the curried function with both arguments in one call when the function
        /// supports it. Otherwise it applies them one at a time, with the same result.
        /// </summary>
        internal void Invoke(object delegateArg0, System.Windows.Input.KeyEventArgs delegateArg1)
        {
            FSharpFunc<object, System.Windows.Input.KeyEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }
    
    /// <summary>
    /// Turns a curried key callback into a KeyEventHandler by wrapping it in a new KeyEventInvoker,
    /// so each call yields a distinct delegate.
    /// </summary>
    [System.Serializable]
    internal class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.KeyEventArgs, Unit>>, System.Windows.Input.KeyEventHandler>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KeyEventHandlerFactory()
        {
        }
        
        public override System.Windows.Input.KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.KeyEventArgs, Unit>> callback)
        {
            return new System.Windows.Input.KeyEventHandler(new KeyEventInvoker(callback).Invoke);
        }
        
        /// <summary>
        /// Shared stateless instance, since the factory holds no fields.
        /// </summary>
        internal static readonly KeyEventHandlerFactory DefaultKeyConverter = new KeyEventHandlerFactory();
    }
    
    /// <summary>
    /// Async step that reports success at once with the unit value, with no work and no thread
    /// switch.
    /// </summary>
    [System.Serializable]
    internal class CompletedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompletedActivation()
        {
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        
        /// <summary>
        /// Single shared instance, since the step carries no state.
        /// </summary>
        internal static readonly CompletedActivation DefaultCompletedActivation = new CompletedActivation();
    }
    
    /// <summary>
    /// Continuation that ignores its unit input and returns an async which completes immediately
    /// through CompletedActivation.
    /// </summary>
    [System.Serializable]
    internal class CompletedAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompletedAsync3()
        {
        }
        
        public override FSharpAsync<Unit> Invoke(Unit _arg28)
        {
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)CompletedActivation.DefaultCompletedActivation));
        }
        
        /// <summary>
        /// Shared stateless instance.
        /// </summary>
        internal static readonly CompletedAsync3 DefaultCompletedAsync = new CompletedAsync3();
    }
    
    /// <summary>
    /// Same behaviour as BindStepAsync: runs `computation`, then feeds its unit result to `binder`
    /// in the same activation context.
    /// </summary>
    [System.Serializable]
    internal class BindChainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindChainStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        /// <summary>
        /// An exception or cancellation in the first computation stops the chain before `binder` is
        /// called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Continuation that ignores its input and returns whatever async `Misc.noActionA` yields.
    /// </summary>
    [System.Serializable]
    internal class NoOpAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NoOpAsyncStep()
        {
        }
        
        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        
        /// <summary>
        /// Shared stateless instance.
        /// </summary>
        internal static readonly NoOpAsyncStep DefaultNoOpStep = new NoOpAsyncStep();
    }
    
    /// <summary>
    /// Completes the activation with success and the unit value, exactly as CompletedActivation
    /// does.
    /// </summary>
    [System.Serializable]
    internal class SucceededActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceededActivation()
        {
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        
        internal static readonly SucceededActivation DefaultSucceededActivation = new SucceededActivation();
    }
    
    /// <summary>
    /// Continuation returning an async that succeeds immediately through SucceededActivation.
    /// </summary>
    [System.Serializable]
    internal class SucceededAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceededAsync()
        {
        }
        
        public override FSharpAsync<Unit> Invoke(Unit _arg29)
        {
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)SucceededActivation.DefaultSucceededActivation));
        }
        
        internal static readonly SucceededAsync DefaultSucceededAsync = new SucceededAsync();
    }
    
    /// <summary>
    /// Another run-then-continue step with the same Bind behaviour as BindStepAsync.
    /// </summary>
    [System.Serializable]
    internal class BindChainAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindChainAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Immediate-success step, identical in behaviour to CompletedActivation and
    /// SucceededActivation.
    /// </summary>
    [System.Serializable]
    internal class FinishedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal FinishedActivation()
        {
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        
        internal static readonly FinishedActivation DefaultFinishedActivation = new FinishedActivation();
    }
    
    /// <summary>
    /// Continuation returning an async that succeeds immediately through FinishedActivation.
    /// </summary>
    [System.Serializable]
    internal class FinishedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal FinishedAsync()
        {
        }
        
        public override FSharpAsync<Unit> Invoke(Unit _arg30)
        {
            return AsyncPrimitives.MakeAsync(((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)FinishedActivation.DefaultFinishedActivation));
        }
        
        internal static readonly FinishedAsync DefaultFinishedAsync = new FinishedAsync();
    }
    
    /// <summary>
    /// Run-then-continue step, again passing the activation context straight to
    /// AsyncPrimitives.Bind.
    /// </summary>
    [System.Serializable]
    internal class BindStepNext : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindStepNext(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Curried function taking eight arguments, split as five then three. The first five are
    /// collected here, and the last three are handed to the returned ActivateSearchFpFunc2.
    /// </summary>
    [System.Serializable]
    internal class SearchFpClosure : OptimizedClosures.FSharpFunc<T.phTabble, T.TabOrigin, bool, TaggerLibCSharp.wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<T.userData, FSharpFunc<T.initTabbleElementData, FSharpAsync<Unit>>>>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SearchFpClosure()
        {
        }
        
        /// <summary>
        /// Partially applying the first five arguments captures them in a new
        /// ActivateSearchFpFunc2. No search work happens until the remaining three are supplied.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override FSharpFunc<Misc.reset_file_filter, FSharpFunc<T.userData, FSharpFunc<T.initTabbleElementData, FSharpAsync<Unit>>>> Invoke(T.phTabble ak, T.TabOrigin htwa, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            return new ActivateSearchFpFunc2(this, ak, htwa, save_undo_info, fp, ctToHighlight);
        }
        
        /// <summary>
        /// Shared stateless instance; the per-call state lives in the objects returned by Invoke.
        /// </summary>
        internal static readonly SearchFpClosure DefaultFileFilterFactory = new SearchFpClosure();
    }
    
    [System.Serializable]
    internal sealed partial class ActivateSearchFpFunc2 : OptimizedClosures.FSharpFunc<Misc.reset_file_filter, T.userData, T.initTabbleElementData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Reference back to the creating closure, kept together with the five captured arguments.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SearchFpClosure activateSearchClosure;
        
        public T.phTabble tabble;
        
        public T.TabOrigin htwa;
        
        public bool save_undo_info;
        
        public TaggerLibCSharp.wnd_file_panel fp;
        
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        
        /// <summary>
        /// Stores the captured arguments exactly as passed. The `ctToHighlight` option may be None,
        /// meaning no ct is given for highlighting.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ActivateSearchFpFunc2(SearchFpClosure activateSearchClosure, T.phTabble tabble, T.TabOrigin htwa, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            this.activateSearchClosure = activateSearchClosure;
            this.tabble = tabble;
            this.htwa = htwa;
            this.save_undo_info = save_undo_info;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
        }
    }
}

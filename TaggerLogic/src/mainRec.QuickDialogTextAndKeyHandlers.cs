/*
 * Connects quick-dialog events of a wnd_create_bookmark window to F# async workflows, and supplies
 * function objects that collect the arguments of the quick dialog's list-filling routines in
 * stages. A text change first sets the shared Misc.QuickDialogSettings.gCcs value and then runs
 * mainSplit2.onTextChangedInQuickDialog_RebuildList. A key press runs
 * mainRec.onTextBoxKeyDownQuick. Both are wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled
 * and started with StartImmediate on the thread that raised the event. Curried key callbacks
 * become KeyEventHandler delegates that are attached to or detached from PreviewKeyDown, and
 * QuickOpenInnerState, QuickOpenState and QuickFillTreeClosure each take five arguments and
 * capture them in a new object for the next stage.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainRec
{
    internal sealed partial class RecentTabblesDialogClosure : OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, Tabbles_decl.arrange_mode_quick_dialog, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stores every value that riempi_lista_tabble_recenti_per_dialog_bg needs except the four
        /// that arrive in Invoke; building the object draws nothing and starts nothing.
        /// </summary>
        [DebuggerNonUserCode]
        internal RecentTabblesDialogClosure(RecentListStage context, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles, RecentListInvocation state, TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.compact_sort cs, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
        {
            Context = context;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.dp = dp;
            this.lv_recenti = lv_recenti;
            this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
            this.wp_tabbles = wp_tabbles;
            State = state;
            this.ts = ts;
            this.cs = cs;
            this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
        }
        /// <summary>
        /// OptimizedClosures lets a call that supplies all four remaining arguments at once reach
        /// this override directly. The method only builds and returns the async, and nothing runs
        /// until the caller starts it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Misc.matching_criterion mc, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid)
        {
            // The first five forwarded values are read from the object held in State, not from the
            // same-named fields set by the constructor, so changing those fields alone does not
            // change what is passed. The values from ts through pat do come from this instance.
            RecentListInvocation state = State;
            return riempi_lista_tabble_recenti_per_dialog_bg(state.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, state.dp, state.lv_recenti, state.devoVedereSoloTabbleNormaliLocali, state.wp_tabbles, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat, mc, dialog_win, arm, uid);
        }
    }

    [Serializable]
    internal sealed class AsyncSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessContinuation()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation at once with the unit value, which is null in compiled F#;
            // nothing is awaited.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly AsyncSuccessContinuation Instance = new AsyncSuccessContinuation();
    }

    [Serializable]
    internal sealed class DelayedAsyncStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DelayedAsyncStart()
        {
        }
        /// <summary>
        /// Ignores its unit argument and returns a new async that only succeeds, which makes it a
        /// do-nothing tail for a bind chain.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg254)
        {
            return AsyncPrimitives.MakeAsync(AsyncSuccessContinuation.Instance);
        }
        internal static readonly DelayedAsyncStart Instance = new DelayedAsyncStart();
    }

    /// <summary>
    /// Body of a two-step sequence. When started it runs computation, then passes the unit result
    /// to binder and runs the async that binder returns. If computation fails or is cancelled,
    /// binder is skipped and the outcome passes through the activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the delayed text-changed workflow; Delay calls it only when the workflow starts, not
    /// when the workflow is created.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_create_bookmark wnd;
        [DebuggerNonUserCode]
        internal TextChangedRebuildStep(TaggerLibCSharp.wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Marks the typed text as choosing tabbles to add to files. It is assigned before the
            // rebuild computation is created, so any read of gCcs made while that computation is
            // built or run sees this value.
            Misc.QuickDialogSettings.gCcs = FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera>.Some(Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_tabbles_to_add_to_files);
            FSharpAsync<Unit> rebuild;
            // Builds the list rebuild from the window's current ts selector, using the quick-tag
            // arrangement, the dropdown menu disabled, and the shared QuickFillState and
            // RecentListStage instances.
            rebuild = mainSplit2.onTextChangedInQuickDialog_RebuildList<Misc.QuickOpenDisableDropDownMenu>(QuickFillState.Instance, RecentListStage.Instance, wnd.ts, wnd, Misc.gArrangeModeQuickTag, Misc.QuickOpenDisableDropDownMenu.Qod_disableDropdownMenu);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation;
            continuation = DelayedAsyncStart.Instance;
            // Binding rebuild to DelayedAsyncStart gives a workflow that runs the rebuild and then
            // completes with unit. An exception from the rebuild ends the workflow before the
            // continuation runs.
            return AsyncPrimitives.MakeAsync(new AsyncBindStep5(rebuild, continuation));
        }
    }

    // "onTextChanged" = quando il testo visibile dentro la combo box cambia
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TextChangedHandler
    {
        /// <summary>
        /// ts is read from this window each time the event fires, so each rebuild uses the selector
        /// current at that moment.
        /// </summary>
        public TaggerLibCSharp.wnd_create_bookmark wnd;
        public TextChangedHandler(TaggerLibCSharp.wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }
        /// <summary>
        /// Has the shape of a TextChangedEventHandler, so it can be subscribed directly. Each
        /// firing starts its own workflow, and nothing here waits for or cancels one started by an
        /// earlier change.
        /// </summary>
        internal void Invoke(object s, TextChangedEventArgs ea)
        {
            // Delay postpones TextChangedRebuildStep, so the gCcs assignment and the rebuild
            // construction happen when StartImmediate runs the workflow, not while it is built
            // here.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TextChangedRebuildStep(wnd));
            // StartImmediate runs the wrapped workflow on the thread that raised the event until
            // its first asynchronous wait. Passing null leaves the cancellation token at its
            // default.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Subscribes a handler to the window's tunnelling PreviewKeyDown event, so it sees keys before
    /// the focused element's KeyDown handlers. It returns unit as null.
    /// </summary>
    [Serializable]
    internal sealed class PreviewKeyDownAttacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_create_bookmark wnd;
        [DebuggerNonUserCode]
        internal PreviewKeyDownAttacher(TaggerLibCSharp.wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            wnd.PreviewKeyDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removal only takes effect for the same delegate instance that was added, so the delegate
    /// made by KeyEventHandlerFactory2 must be kept until it is detached.
    /// </summary>
    [Serializable]
    internal sealed class PreviewKeyDownDetacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public TaggerLibCSharp.wnd_create_bookmark wnd;
        [DebuggerNonUserCode]
        internal PreviewKeyDownDetacher(TaggerLibCSharp.wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            wnd.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so that its Invoke method can be bound as a KeyEventHandler
    /// delegate.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class KeyEventCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;
        public KeyEventCallbackInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when callback is an optimized
            // two-argument closure, and otherwise applies them one after the other. The unit
            // result is dropped.
            FSharpFunc<object, KeyEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class KeyEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        [DebuggerNonUserCode]
        internal KeyEventHandlerFactory2()
        {
        }
        /// <summary>
        /// Each call makes a new invoker and delegate, so two calls with the same callback return
        /// delegates that do not match when removing a handler.
        /// </summary>
        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            return new KeyEventHandler(new mainRec.KeyEventCallbackInvoker(callback).Invoke);
        }
        internal static readonly KeyEventHandlerFactory2 Instance = new KeyEventHandlerFactory2();
    }

    /// <summary>
    /// The four fields are captured once per handler and reused on every key press.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class QuickKeyDownHandler
    {
        public TaggerLibCSharp.wnd_create_bookmark wnd;
        public Tabbles_decl.userData uid;
        public FSharpAsync<Unit> dialog_close;
        public FSharpFunc<Unit, Unit> onEscPressed;
        public QuickKeyDownHandler(TaggerLibCSharp.wnd_create_bookmark wnd, Tabbles_decl.userData uid, FSharpAsync<Unit> dialog_close, FSharpFunc<Unit, Unit> onEscPressed)
        {
            this.wnd = wnd;
            this.uid = uid;
            this.dialog_close = dialog_close;
            this.onEscPressed = onEscPressed;
        }
        /// <summary>
        /// Unlike the text-changed path, this builds the key-down workflow right away inside the
        /// handler, and only running it is left to StartImmediate.
        /// </summary>
        internal void Invoke(object s, KeyEventArgs ea)
        {
            // The two false arguments are fixed for this dialog. wnd.ts and
            // Misc.gArrangeModeQuickTag are read on each press, so later changes to them affect
            // the following presses.
            FSharpAsync<Unit> computation = mainRec.onTextBoxKeyDownQuick(ea, wnd.ts, false, false, wnd, dialog_close, Misc.gArrangeModeQuickTag, onEscPressed, uid);
            // Uses the same exception wrapper as text changes. This method does not set ea.Handled
            // itself.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Same body as AsyncSuccessContinuation: succeeds at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitSuccess()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly AsyncUnitSuccess Instance = new AsyncUnitSuccess();
    }

    [Serializable]
    internal sealed class DelayedUnitSuccess : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DelayedUnitSuccess()
        {
        }
        /// <summary>
        /// Returns a do-nothing async built from AsyncUnitSuccess; it behaves the same as
        /// DelayedAsyncStart.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg255)
        {
            return AsyncPrimitives.MakeAsync(AsyncUnitSuccess.Instance);
        }
        internal static readonly DelayedUnitSuccess Instance = new DelayedUnitSuccess();
    }

    /// <summary>
    /// Same bind body as AsyncBindStep5: runs computation, then the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindChain2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindChain2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// First stage of a fifteen-argument curried function. Its five arguments are captured in a
    /// QuickOpenState, which takes the next five and returns a QuickFillTreeClosure for the last
    /// five.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenInnerState : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, Misc.che_cosa_sto_digitando_da_tastiera, Tabbles_decl.suggestedTabblesComputationResult, Tabbles_decl.userData, DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>
    {
        [DebuggerNonUserCode]
        internal QuickOpenInnerState()
        {
        }
        [DebuggerNonUserCode]
        public override FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp)
        {
            // A new stage object is made on every call, so partial applications with different
            // arguments share no state. The stage also keeps a reference back to this one.
            return new QuickOpenState(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp);
        }
        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly QuickOpenInnerState Instance = new QuickOpenInnerState();
    }

    /// <summary>
    /// Second stage: holds the first five arguments and waits for the tree view, wrap panel,
    /// selector, typed flag and pattern.
    /// </summary>
    [Serializable]
    internal sealed class QuickOpenState : OptimizedClosures.FSharpFunc<TreeView, WrapPanel, TaggerLibCSharp.uc_quick_tabble_selector, bool, string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickOpenInnerState Factory;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        public Misc.che_cosa_sto_digitando_da_tastiera ccsddt;
        public Tabbles_decl.suggestedTabblesComputationResult treeData;
        public Tabbles_decl.userData uid;
        public DispatcherPriority dp;
        [DebuggerNonUserCode]
        internal QuickOpenState(QuickOpenInnerState factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp)
        {
            Factory = factory;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            this.ccsddt = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            this.dp = dp;
        }
        [DebuggerNonUserCode]
        public override FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, TaggerLibCSharp.uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
        {
            // Copies every captured value, plus this group, into flat fields of
            // QuickFillTreeClosure, so the last stage need not walk back through the earlier
            // stages.
            return new QuickFillTreeClosure(Factory, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat);
        }
    }

    [Serializable]
    internal sealed partial class QuickFillTreeClosure : OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, Tabbles_decl.arrange_mode_quick_dialog, Style, Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickOpenInnerState Factory;
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        /// <summary>
        /// Holds the ccsddt argument under another name.
        /// </summary>
        public Misc.che_cosa_sto_digitando_da_tastiera KeyboardInputState;
        public Tabbles_decl.suggestedTabblesComputationResult treeData;
        public Tabbles_decl.userData uid;
        public DispatcherPriority dp;
        /// <summary>
        /// Reference to the second-stage object that created this closure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public QuickOpenState OpenState;
        public TreeView tv;
        public WrapPanel wp_tabbles;
        public TaggerLibCSharp.uc_quick_tabble_selector ts;
        public bool ho_digitato_qualcosa;
        public string pat;
        /// <summary>
        /// Stores all ten earlier arguments. The five still to come are the parameters of the base
        /// type, which ends in an FSharpAsync&lt;Unit&gt;.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickFillTreeClosure(QuickOpenInnerState factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Misc.che_cosa_sto_digitando_da_tastiera ccsddt, Tabbles_decl.suggestedTabblesComputationResult treeData, Tabbles_decl.userData uid, DispatcherPriority dp, QuickOpenState openState, TreeView tv, WrapPanel wp_tabbles, TaggerLibCSharp.uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
        {
            Factory = factory;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
            KeyboardInputState = ccsddt;
            this.treeData = treeData;
            this.uid = uid;
            this.dp = dp;
            OpenState = openState;
            this.tv = tv;
            this.wp_tabbles = wp_tabbles;
            this.ts = ts;
            this.ho_digitato_qualcosa = ho_digitato_qualcosa;
            this.pat = pat;
        }
    }
}

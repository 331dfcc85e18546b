/*
 * Runs the follow-up action for the left-button gesture stored in the shared
 * MiscAfterDb2.g_left_mouse_button_state_fp whenever a mouse button event reaches MouseDownHandler
 * on the file panel. The handler starts a delayed MouseDownAsync on the calling thread, which
 * reads the state through Tabbles_decl.critSec. BindMouseStateStep passes that value to
 * MouseStateDispatch, which builds one async chain per case, links its parts with small bind-step
 * classes, and hands pressed tree entries to TreeItemToggleStep. The rest supports F# callers:
 * attach and detach functions for the panel's right-button preview event, adapters from curried
 * functions to WPF delegates, IsMouseOver hit tests, and FileListLoader, which turns the file item
 * under the pointer into a su_cosa_ho_premuto_fp result completed by one of the SuccessReturn
 * classes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit3
{
    /// <summary>
    /// Continuation bound after the critSec step of the tree case in MouseStateDispatch. It carries
    /// the panel, the user data and the pressed tree entry captured when that case was chosen, so
    /// it can act on them once the earlier step has finished.
    /// </summary>
    [Serializable]
    internal sealed class TreeItemToggleStep : FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Tree entry taken from Item1 of the Lmf_pressed_maybe_dragging_tabble_tree state. Its
        /// ist_uiel must be a direct child of a TreeViewItem, because Invoke casts Parent without
        /// checking it first.
        /// </summary>
        public TaggerLibCSharp.ISelectableTabble ist_cliccato;
        [DebuggerNonUserCode]
        internal TreeItemToggleStep(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, TaggerLibCSharp.ISelectableTabble ist_cliccato)
        {
            this.fp = fp;
            this.uid = uid;
            this.ist_cliccato = ist_cliccato;
        }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg84)
        {
            {
                // A tree item that has children only flips IsExpanded on release and never reaches
                // openChildlessTreeTag. A childless tree item is passed on to openChildlessTreeTag with a null last argument.
                var uiel = ist_cliccato.ist_uiel;
                // Parent is the logical parent of the element. A parent of another type throws
                // InvalidCastException here, and a missing parent makes the HasItems access below
                // throw.
                var tvi = (TreeViewItem)((FrameworkElement)uiel).Parent;
                // Example: a collapsed item with two children becomes expanded, and a second pass
                // collapses it again. Zero completes at once with unit, so the toggle happens
                // while Invoke runs and nothing else in this step follows.
                if (tvi.HasItems) { tvi.IsExpanded = !tvi.IsExpanded; return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
            }
            var result = mainSplit3.openChildlessTreeTag(fp, uid, ist_cliccato, null);
            // The returned async becomes the tail of the chain built in MouseStateDispatch, so its
            // work finishes before the handler's async completes.
            return result;
        }
    }
    /// <summary>
    /// Async body that runs computation and then feeds its unit result to binder. The same
    /// activation ctxt, which holds the success, exception and cancellation continuations, serves
    /// both parts, so a failure in either reaches the caller's handlers. Only the tree case in this
    /// file uses it.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [DebuggerNonUserCode]
        internal BindAsyncStep2(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt,
            this.computation,
            this.binder);
        }
    }
    /// <summary>
    /// Picks the follow-up work for the left-button state that MouseDownAsync read. Tag numbers
    /// follow the case order of left_mouse_button_state_fp. Most branches only build an async. Case
    /// 4 and the default case also change the UI or the global state immediately, while Invoke
    /// runs, before any part of the chain starts.
    /// </summary>
    [Serializable]
    internal sealed class MouseStateDispatch : FSharpFunc<MiscAfterDb2.left_mouse_button_state_fp,FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        [DebuggerNonUserCode]
        internal MouseStateDispatch(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(MiscAfterDb2.left_mouse_button_state_fp state)
        {
            switch (state.Tag)
            {
                // Case 0 needs no work. Zero completes with unit at once, so the handler's async
                // ends here.
                case 0:
                    {
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                case 1:
                    {
                        // Item1 is the pressed tabble and Item2 the canvas value. Both go to
                        // selectOrDeselectTabble together with the panel.
                        var draggingTabble = (MiscAfterDb2.left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble)state;
                        Tabbles_decl.what_canvas_to_put_tabble_into canvas = draggingTabble.item.Item2;
                        TaggerLibCSharp.ISelectableTabble ist = draggingTabble.item.Item1;
                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainSplit1.selectOrDeselectTabble(canvas, ist, fp);
                        // Unlike cases 2 to 4, this case has no critSec step first. The shared
                        // ClosedUnitStart singleton runs only after the selection async completes.
                        FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = mainSplit3.ClosedUnitStart.ClosedUnitStartInstance;
                        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.AsyncBindStepThree(computation, binder));
                    }
                case 2:
                    {
                        var draggingTree = (MiscAfterDb2.left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_tabble_tree)state;
                        TaggerLibCSharp.ISelectableTabble ist = draggingTree.item.Item1;
                        // ReleaseLeftMouseStateInstance runs through Tabbles_decl.critSec, the
                        // same wrapper MouseDownAsync uses to read the state. Because
                        // TreeItemToggleStep is bound after it, the tree action never starts
                        // before that step has finished.
                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(mainSplit3.ReleaseLeftMouseState.ReleaseLeftMouseStateInstance);
                        FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainSplit3.TreeItemToggleStep(fp, uid, ist);
                        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.BindAsyncStep2(computation, binder));
                    }
                case 3:
                    {
                        var drawingSelection = (MiscAfterDb2.left_mouse_button_state_fp.Lmf_pressed_maybe_drawing_file_and_tabble_sel)state;
                        // item2 is the follow-up stored in the state for a release without a drawn
                        // file selection. FilePanelActionDispatcher receives it and acts only
                        // after the critSec step completes.
                        MiscAfterDb2.what_to_do_if_i_dont_draw_file_selection when_released = drawingSelection.item2;
                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(mainSplit3.LeftMouseButtonStateReset.LeftMouseButtonStateResetInstance);
                        FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainSplit3.FilePanelActionDispatcher(fp, uid, when_released);
                        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.AsyncBindStepTwo(computation, binder));
                    }
                case 4:
                    {
                        ((UIElement)fp.rect_selected_files_volatile_).Visibility = Visibility.Collapsed;
                        // Hiding rect_selected_files_volatile_ happens outside the async chain, so
                        // the rectangle is already collapsed when the critSec step with
                        // LeftMouseButtonReleaserInstance runs. FilePanelCursorResetter follows
                        // that step.
                        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Tabbles_decl.critSec<Microsoft.FSharp.Core.Unit>(mainSplit3.LeftMouseButtonReleaser.LeftMouseButtonReleaserInstance);
                        FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainSplit3.FilePanelCursorResetter(fp);
                        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.AsyncChainContinuation(computation, binder));
                    }
                default:
                    {
                        // The default case covers every remaining tag. The cast expects
                        // Lmf_pressed_maybe_dragging_file and throws InvalidCastException for any
                        // other case.
                        var draggingFile = (MiscAfterDb2.left_mouse_button_state_fp.Lmf_pressed_maybe_dragging_file)state;
                        MiscAfterDb2.what_to_do_if_i_dont_drag_file2 what_to_do_if_i_dont_drag = draggingFile.item.Item3;
                        // The state is set to Lmf_released directly here, outside critSec and
                        // before the file action is built. Cases 2 to 4 instead run their first
                        // step through critSec.
                        MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
                        // Item3 decides between the two follow-ups. Any value that is not
                        // Wtdf_select_or_deselect_file is cast to Wtdf_zoom_picture in the else
                        // branch.
                        if (what_to_do_if_i_dont_drag is MiscAfterDb2.what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file)
                        {
                            var selectFile = (MiscAfterDb2.what_to_do_if_i_dont_drag_file2.Wtdf_select_or_deselect_file)what_to_do_if_i_dont_drag;
                            TaggerLibCSharp.i_file_item ifi = selectFile.item;
                            // selectOrDeselectFile is instantiated with userData. It receives the
                            // shared ContextMenuTabbleFiller and ShadowFilesDialogCaller
                            // singletons as callbacks plus uid, and AsyncSuccessFactoryInstance is
                            // bound after it.
                            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainRec.selectOrDeselectFile<Tabbles_decl.userData>(ifi, fp, mainSplit3.ContextMenuTabbleFiller.ContextMenuTabbleFillerInstance, mainSplit3.ShadowFilesDialogCaller.ShadowFilesDialogCallerInstance, uid);
                            FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = mainSplit3.AsyncSuccessFactory.AsyncSuccessFactoryInstance;
                            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.AsyncBindStep5(computation, binder));
                        }
                        else
                        {
                            var zoomPicture = (MiscAfterDb2.what_to_do_if_i_dont_drag_file2.Wtdf_zoom_picture)what_to_do_if_i_dont_drag;
                            TaggerLibCSharp.i_file_item ifi = zoomPicture.item;
                            // zoomIfi is instantiated with TextBlock and given the
                            // PictureViewerRefresher and ShadowFilesDialogLauncher singletons.
                            // AsyncCompletionFactoryInstance is bound to run after the zoom async.
                            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainRec.zoomIfi<TextBlock>(ifi, fp, mainSplit3.PictureViewerRefresher.PictureViewerRefresherInstance, mainSplit3.ShadowFilesDialogLauncher.ShadowFilesDialogLauncherInstance);
                            FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = mainSplit3.AsyncCompletionFactory.AsyncCompletionFactoryInstance;
                            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.AsyncBindContinuation2(computation, binder));
                        }
                    }
            }
        }
    }
    /// <summary>
    /// Async body that runs the state read and passes the value it yields to binder. In this file
    /// the binder is always the MouseStateDispatch that MouseDownAsync creates, and the activation
    /// ctxt is shared by both parts.
    /// </summary>
    [Serializable]
    internal sealed class BindMouseStateStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<MiscAfterDb2.left_mouse_button_state_fp> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<MiscAfterDb2.left_mouse_button_state_fp,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        [DebuggerNonUserCode]
        internal BindMouseStateStep(FSharpAsync<MiscAfterDb2.left_mouse_button_state_fp> computation, FSharpFunc<MiscAfterDb2.left_mouse_button_state_fp,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,MiscAfterDb2.left_mouse_button_state_fp>(ctxt,
            this.computation,
            this.binder);
        }
    }
    /// <summary>
    /// Body of the delayed async that each mouse event starts. Because MouseDownHandler creates a
    /// new instance per event and Delay defers Invoke until start, the state is read fresh for
    /// every event.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownAsync : FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        [DebuggerNonUserCode]
        internal MouseDownAsync(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The shared getter singleton runs through critSec. The state value it yields alone
            // decides which branch MouseStateDispatch takes.
            var stateComputation = Tabbles_decl.critSec<MiscAfterDb2.left_mouse_button_state_fp>(mainSplit3.LeftMouseButtonStateGetter.LeftMouseButtonStateGetterInstance);
            var dispatch = new MouseStateDispatch(fp, uid) { };
            // MakeAsync wraps the bind step without running it. The read and the dispatch happen
            // only when the surrounding async is started.
            var result = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.BindMouseStateStep(stateComputation, dispatch));
            return result;
        }
    }
    /// <summary>
    /// Holds the panel and user data that each event's async needs. Invoke has the
    /// MouseButtonEventHandler signature, and its result depends on the stored button state
    /// together with these two fields.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownHandler
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        public Tabbles_decl.userData uid;
        public MouseDownHandler(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay postpones building MouseDownAsync's chain until the async starts, so nothing
            // is read at this line.
            var delayed = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new MouseDownAsync(fp, uid) { 
              
            });
            // The wrapped async from Misc.catchAsyncExcAndShowCrashExceptCanceled is started, not
            // the raw delayed one.
            var guarded = Misc.catchAsyncExcAndShowCrashExceptCanceled(delayed);
            // StartImmediate runs the async on the current thread up to its first real
            // asynchronous wait. On the UI thread, the state read, the branch choice and immediate
            // UI changes such as the collapse in case 4 therefore happen before the handler
            // returns. The null option means no token is given, so the default cancellation token
            // applies.
            FSharpAsync.StartImmediate(guarded, (FSharpOption<CancellationToken>)null);
        }
    }
    /// <summary>
    /// Adds a delegate to the panel's PreviewMouseRightButtonDown. It pairs with
    /// RightButtonDownDetacher as the add and remove functions for MouseButtonEventHandler
    /// delegates on one panel.
    /// </summary>
    [Serializable]
    internal sealed class RightButtonDownAttacher : FSharpFunc<MouseButtonEventHandler,Microsoft.FSharp.Core.Unit>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        [DebuggerNonUserCode]
        internal RightButtonDownAttacher(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            fp.PreviewMouseRightButtonDown += eventDelegate;
            // null is how F# unit appears in C#.
            return null;
        }
    }
    /// <summary>
    /// Removes a delegate from the panel's PreviewMouseRightButtonDown. Removal matches by target
    /// and method, so it only works with the same delegate instance that was added. Another
    /// MouseEventHandlerFactory2 call wraps a new adapter and yields a delegate that does not
    /// match.
    /// </summary>
    [Serializable]
    internal sealed class RightButtonDownDetacher : FSharpFunc<MouseButtonEventHandler,Microsoft.FSharp.Core.Unit>
    {
        public TaggerLibCSharp.wnd_file_panel fp;
        [DebuggerNonUserCode]
        internal RightButtonDownDetacher(TaggerLibCSharp.wnd_file_panel fp)
        {
            this.fp = fp;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            fp.PreviewMouseRightButtonDown -= eventDelegate;
            return null;
        }
    }
    /// <summary>
    /// Bridges a curried F# function, object then MouseButtonEventArgs to unit, to the two-argument
    /// shape WPF delegates use.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventHandlerAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback;
        public MouseEventHandlerAdapter(FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the function object is an
            // optimized two-argument closure. Otherwise it applies them one at a time.
            FSharpFunc<object,MouseButtonEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }
    /// <summary>
    /// Turns a curried callback into a MouseButtonEventHandler. Each call creates a new adapter, so
    /// two calls with the same callback give delegates that are not equal.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventHandlerFactory2 : FSharpFunc<FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>>,MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseEventHandlerFactory2()
        {
        }
        public override MouseButtonEventHandler Invoke(FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseEventHandlerAdapter(callback) { 
              
            }.Invoke);
        }
        /// <summary>
        /// The factory has no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly MouseEventHandlerFactory2 Instance = new MouseEventHandlerFactory2(); // singleton
    }
    /// <summary>
    /// Reports whether the pointer is over the tabble's element used for right-click detection.
    /// WPF's IsMouseOver is also true when the pointer is over any visual child of that element,
    /// and the cast assumes the element is a UIElement.
    /// </summary>
    [Serializable]
    internal sealed class RightClickHitTest : FSharpFunc<TaggerLibCSharp.ISelectableTabble,bool>
    {
        [DebuggerNonUserCode]
        internal RightClickHitTest()
        {
        }
        public override bool Invoke(TaggerLibCSharp.ISelectableTabble ist)
        {
            var uiel = ist.ist_uiel_for_detecting_right_mouse_click;
            var isMouseOver = ((UIElement)uiel).IsMouseOver;
            return isMouseOver;
        }
        internal static readonly RightClickHitTest Instance = new RightClickHitTest(); // singleton
    }
    /// <summary>
    /// Performs the same check as RightClickHitTest in a separate class with its own shared
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class RightClickHitTestAlt : FSharpFunc<TaggerLibCSharp.ISelectableTabble,bool>
    {
        [DebuggerNonUserCode]
        internal RightClickHitTestAlt()
        {
        }
        public override bool Invoke(TaggerLibCSharp.ISelectableTabble ist)
        {
            var uiel = ist.ist_uiel_for_detecting_right_mouse_click;
            var isMouseOver = ((UIElement)uiel).IsMouseOver;
            return isMouseOver;
        }
        internal static readonly RightClickHitTestAlt Instance = new RightClickHitTestAlt(); // singleton
    }
    /// <summary>
    /// Performs the same check as RightClickHitTest in another separate class with its own shared
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class RightClickHitTestAlt2 : FSharpFunc<TaggerLibCSharp.ISelectableTabble,bool>
    {
        [DebuggerNonUserCode]
        internal RightClickHitTestAlt2()
        {
        }
        public override bool Invoke(TaggerLibCSharp.ISelectableTabble ist)
        {
            var uiel = ist.ist_uiel_for_detecting_right_mouse_click;
            var isMouseOver = ((UIElement)uiel).IsMouseOver;
            return isMouseOver;
        }
        internal static readonly RightClickHitTestAlt2 Instance = new RightClickHitTestAlt2(); // singleton
    }
    /// <summary>
    /// Async body that completes at once with the stored su_cosa_ho_premuto_fp and has no wait or
    /// side effect. FileListLoader uses this class for the no-hit result.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnA : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnA(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Completes at once in the same way as SuccessReturnA. FileListLoader uses this class for the
    /// found-file result.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnB : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnB(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Completes immediately with its stored value, like SuccessReturnA.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnC : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnC(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Search predicate for FileListLoader. It is true when the item's ifi_fwel, cast to UIElement,
    /// reports IsMouseOver, which also counts the pointer being over one of its visual children.
    /// </summary>
    [Serializable]
    internal sealed class FileItemMouseOverPredicate : FSharpFunc<TaggerLibCSharp.i_file_item,bool>
    {
        [DebuggerNonUserCode]
        internal FileItemMouseOverPredicate()
        {
        }
        public override bool Invoke(TaggerLibCSharp.i_file_item ifi)
        {
            var fwel = ifi.ifi_fwel;
            var isMouseOver = ((UIElement)fwel).IsMouseOver;
            return isMouseOver;
        }
        internal static readonly FileItemMouseOverPredicate Instance = new FileItemMouseOverPredicate(); // singleton
    }
    /// <summary>
    /// Completes immediately with its stored value, like SuccessReturnA.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnD : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnD(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Completes immediately with its stored value, like SuccessReturnA.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnE : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnE(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Completes immediately with its stored value, like SuccessReturnA.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnF : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnF(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    /// <summary>
    /// Completes immediately with its stored value, like SuccessReturnA.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturnG : FSharpFunc<AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>,AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public MiscAfterDb2.su_cosa_ho_premuto_fp value;
        [DebuggerNonUserCode]
        internal SuccessReturnG(MiscAfterDb2.su_cosa_ho_premuto_fp value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp> ctxt)
        {
            var result = AsyncActivation<MiscAfterDb2.su_cosa_ho_premuto_fp>.Success(ctxt,
            this.value);
            return result;
        }
    }
    [Serializable]
    internal sealed partial class FileListLoader : FSharpFunc<FSharpList<TaggerLibCSharp.i_file_item>,FSharpAsync<MiscAfterDb2.su_cosa_ho_premuto_fp>>
    {
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        [DebuggerNonUserCode]
        internal FileListLoader(TaggerLibCSharp.wnd_file_panel filePanel)
        {
            this.FilePanel = filePanel;
        }

        /// <summary>
        /// The file item under the mouse among the panel's items, if any.
        /// </summary>
        public override FSharpAsync<MiscAfterDb2.su_cosa_ho_premuto_fp> Invoke(FSharpList<TaggerLibCSharp.i_file_item> ifis)
        {
            // TryFind stops at the first match in list order. Example: with ifis = [a; b; c] and
            // both b and c reporting IsMouseOver, because of overlap or nesting, b is returned. An
            // empty list yields None.
            FSharpOption<TaggerLibCSharp.i_file_item> pressed = ListModule.TryFind(FileItemMouseOverPredicate.Instance, ifis);
            // F# represents None as null, so this branch is the no-match case, including an empty
            // list.
            if (pressed == null)
            {
                // ScpNothing tells the consumer of this async that no file item was under the
                // pointer.
                return AsyncPrimitives.MakeAsync(new SuccessReturnA(MiscAfterDb2.su_cosa_ho_premuto_fp.ScpNothing));
            }
            // NewScpFile carries the found item. Both branches finish synchronously when started,
            // because neither result needs any waiting.
            return AsyncPrimitives.MakeAsync(new SuccessReturnB(MiscAfterDb2.su_cosa_ho_premuto_fp.NewScpFile(pressed.Value)));
        }
    }
}

/*
 * Defines the small F# function objects behind the quick-dialog tabble's mouse handling and
 * removal. The attacher and detacher classes add or remove a MouseButtonEventHandler on the
 * ucTabbleTree held in a shared ref cell, and the handler factories turn curried F# callbacks into
 * those .NET delegates. DialogMouseHandler starts an async workflow on the calling thread that
 * opens the tabble context menu in quick-dialog mode. The removal chain runs in a fixed order: the
 * remove animation, then Tabbles_decl.disp(), then taking the tree out of the selector's panel,
 * updating the selector and focusing its text box. Each async step is built by binding one
 * computation to the next through AsyncPrimitives.Bind.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Windows.Input;
using TabbleFactory = Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.phTabble, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.labParentsForMoving, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>;

static public partial class mainRec
{
    internal sealed partial class CallRefFactory : FSharpFunc<FSharpRef<FSharpOption<TabbleFactory>>, TabbleFactory>
    {
        /// <summary>
        /// Turns the ref cell holding an optional factory into the factory itself by delegating to
        /// MiscBeforeDb.callRef. The cell is read when this is invoked, not when the object is
        /// built, so a factory stored in the cell later is still picked up.
        /// </summary>
        public override TabbleFactory Invoke(FSharpRef<FSharpOption<TabbleFactory>> mf)
        {
            return MiscBeforeDb.callRef<TabbleFactory>(mf);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly CallRefFactory Instance = new CallRefFactory();
    }

    /// <summary>
    /// Subscribes a handler to the tunnelling PreviewMouseRightButtonDown event of the tree in the
    /// ref cell. The tree is read from the cell at call time, so the cell must already hold the
    /// control, which is cast to UIElement.
    /// </summary>
    [Serializable]
    internal sealed class PreviewRightButtonAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal PreviewRightButtonAttacher(FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)TabbleTreeRef.contents).PreviewMouseRightButtonDown += eventDelegate;
            // null is the runtime value of F# unit.
            return null;
        }
    }

    /// <summary>
    /// Mirror of PreviewRightButtonAttacher. A .NET event only drops a delegate equal to one it
    /// holds, so the caller must pass the same handler instance it attached, not a newly built one.
    /// </summary>
    [Serializable]
    internal sealed class PreviewRightButtonDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal PreviewRightButtonDetacher(FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)TabbleTreeRef.contents).PreviewMouseRightButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender, then event args) to the two-argument shape a
    /// MouseButtonEventHandler needs.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseButtonForwarder
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public PreviewMouseButtonForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            // InvokeFast applies both curried arguments in one call instead of building the
            // intermediate partial function.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Wraps a callback in a new PreviewMouseButtonForwarder on each call. Two calls with the same
    /// callback therefore give delegates with different targets, and those do not count as equal
    /// when one is unsubscribed.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal PreviewMouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new PreviewMouseButtonForwarder(callback).Invoke);
        }

        internal static readonly PreviewMouseButtonHandlerFactory Instance = new PreviewMouseButtonHandlerFactory();
    }

    /// <summary>
    /// F# function from unit to unit that ignores its argument. OpenDialogAsync2 passes it as one
    /// argument of openTabbleContextMenu2.
    /// </summary>
    [Serializable]
    internal sealed class UnitIdentity : FSharpFunc<Unit, Unit>
    {
        internal UnitIdentity()
        {
        }

        public override Unit Invoke(Unit a)
        {
            return null;
        }

        internal static readonly UnitIdentity Instance = new UnitIdentity();
    }

    /// <summary>
    /// Async body that finishes at once with unit, through the activation's success continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAsyncSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnAsyncSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly ReturnAsyncSuccess Instance = new ReturnAsyncSuccess();
    }

    /// <summary>
    /// Gives an async that does nothing but succeed. OpenDialogAsync2 uses it as the step after the
    /// context menu, so the chain ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnAsyncSuccess.Instance);
        }

        internal static readonly EmptyAsyncFactory Instance = new EmptyAsyncFactory();
    }

    /// <summary>
    /// Async body that runs computation and then passes its unit result to binder, so binder's
    /// async runs only after computation succeeds.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred body of the dialog's click workflow. It captures the tabble, dialog window, user
    /// data and init data at click time.
    /// </summary>
    [Serializable]
    internal sealed class OpenDialogAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.phTabble Tabble;
        public Window dialog_win;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData dat;

        internal OpenDialogAsync2(Tabbles_decl.phTabble tabble, Window dialog_win, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            this.Tabble = tabble;
            this.dialog_win = dialog_win;
            this.uid = uid;
            this.dat = dat;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Wraps the one tabble as a menu entry placed on the dialog canvas, with origin
            // AkpOther and the flag argument set to false.
            Misc.AkaEntry entry = new Misc.AkaEntry(Tabble, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, dat, false);
            // The quick-dialog context gets the dialog window and a list holding just this tabble
            // with its init data. Its first argument is null.
            Misc.QuickDialogContext context = new Misc.QuickDialogContext(null, dialog_win, FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Cons(new Tabbles_decl.logicalTabbleWithInitData(Tabble, dat), FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Empty));
            // Builds the quick-dialog context-menu workflow for the single entry. Nothing runs
            // until the bind below activates it.
            FSharpAsync<Unit> openMenu = mainRec.openTabbleContextMenu2(FSharpList<Misc.AkaEntry>.Cons(entry, FSharpList<Misc.AkaEntry>.Empty), null, Misc.tabble_menu_kind.NewTkm_quick_dialog(context), null, UnitIdentity.Instance, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = EmptyAsyncFactory.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncUnit(openMenu, rest));
        }
    }

    /// <summary>
    /// Event-handler target for clicks in the quick dialog; it holds the four values
    /// OpenDialogAsync2 needs.
    /// </summary>
    [Serializable]
    internal sealed class DialogMouseHandler
    {
        public Tabbles_decl.phTabble Tabble;
        public Window dialog_win;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData dat;

        public DialogMouseHandler(Tabbles_decl.phTabble tabble, Window dialog_win, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            this.Tabble = tabble;
            this.dialog_win = dialog_win;
            this.uid = uid;
            this.dat = dat;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay means the menu-building code runs only when the workflow starts, not when the
            // handler fires.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenDialogAsync2(Tabble, dialog_win, uid, dat));
            // StartImmediate runs on the event's own thread up to the first asynchronous wait.
            // Wrapping in catchAsyncExcAndShowCrashExceptCanceled routes exceptions there, and the
            // null token is F# None, so the default cancellation token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<System.Threading.CancellationToken>)null);
        }
    }

    /// <summary>
    /// Same as PreviewRightButtonAttacher, but for the bubbling MouseLeftButtonDown event of the
    /// tree in the ref cell.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal LeftButtonAttacher(FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)TabbleTreeRef.contents).MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from MouseLeftButtonDown. It only takes effect when given the very delegate
    /// instance that was attached.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal LeftButtonDetacher(FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)TabbleTreeRef.contents).MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Left-button counterpart of PreviewMouseButtonForwarder: it calls the curried callback with
    /// sender and args.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonForwarder
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public LeftButtonForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Builds a fresh LeftButtonForwarder-backed delegate for each callback, so the handler used to
    /// attach must be kept for detaching.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal LeftButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new LeftButtonForwarder(callback).Invoke);
        }

        internal static readonly LeftButtonHandlerFactory Instance = new LeftButtonHandlerFactory();
    }

    /// <summary>
    /// Last step of the removal chain, run after the animation and disp() have completed.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTabbleFromPanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal RemoveTabbleFromPanelAsync(TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleSelector = tabbleSelector;
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            ((System.Windows.Controls.Panel)TabbleSelector.wp_tabbles).Children.Remove((UIElement)TabbleTreeRef.contents);
            // Refreshes the selector's state now that the tree is gone from the panel. The second
            // argument is null.
            mainRec.UpdateQuickSelectorState(TabbleSelector, null);
            mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(TabbleSelector);
            // Puts keyboard focus back on the selector's text box once the tabble is gone.
            Tabbles_decl.setFocus(TabbleSelector.txt_tabble);
            // Zero is an async that finishes with unit. All work above has already run
            // synchronously while this binder was applied.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Binds disp() to the panel removal, so RemoveTabbleFromPanelAsync is applied only after
    /// disp() completes.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Middle step: runs Tabbles_decl.disp() and then the panel removal.
    /// </summary>
    [Serializable]
    internal sealed class WaitThenRemoveAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal WaitThenRemoveAsync(TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleSelector = tabbleSelector;
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The disp() async is created here, each time this step is applied.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> remove = new RemoveTabbleFromPanelAsync(TabbleSelector, TabbleTreeRef);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncThen(dispatch, remove));
        }
    }

    /// <summary>
    /// Binds the remove animation to WaitThenRemoveAsync, so nothing leaves the panel until the
    /// animation workflow has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncThenRemove : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncThenRemove(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First step of the removal chain. It animates the tree out of the quick dialog and then hands
    /// on to disp() and removal.
    /// </summary>
    [Serializable]
    internal sealed class AnimateRemoveAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        internal AnimateRemoveAsync(TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid, FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleSelector = tabbleSelector;
            this.ArrangeMode = arrangeMode;
            this.uid = uid;
            this.TabbleTreeRef = tabbleTreeRef;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reads the tree from the ref cell now, while RemoveTabbleFromPanelAsync reads the
            // cell again later, so both steps act on whatever the cell holds at their own time.
            FSharpAsync<Unit> animation = mainRec.animateTabbleRemovedFromQuickDialog(TabbleTreeRef.contents, TabbleSelector, ArrangeMode, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> then = new WaitThenRemoveAsync(TabbleSelector, TabbleTreeRef);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncThenRemove(animation, then));
        }
    }

    [Serializable]
    internal sealed partial class AnimateRemoveState
    {
        /// <summary>
        /// Holds the same four values as AnimateRemoveAsync: the selector, arrange mode, user data
        /// and the shared tree ref cell.
        /// </summary>
        public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public FSharpRef<TaggerLibCSharp.ucTabbleTree> TabbleTreeRef;

        public AnimateRemoveState(TaggerLibCSharp.uc_quick_tabble_selector tabbleSelector, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid, FSharpRef<TaggerLibCSharp.ucTabbleTree> tabbleTreeRef)
        {
            this.TabbleSelector = tabbleSelector;
            this.ArrangeMode = arrangeMode;
            this.uid = uid;
            this.TabbleTreeRef = tabbleTreeRef;
        }
    }
}

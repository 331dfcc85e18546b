/*
 * Connects mouse clicks on WPF items to asynchronous actions, using F# function objects so the
 * handlers fit FSharpAsync and curried F# callbacks. A click on a recent-list item selects it and
 * opens its tabble context menu in quick-dialog mode. A click on a quick-dialog item first plays a
 * removal animation, then takes the item out of its panel and refreshes the selector. Each click
 * handler builds a delayed async, wraps it with Misc.catchAsyncExcAndShowCrashExceptCanceled and
 * starts it on the clicking thread; bind-step classes chain one async to the next. Adder, remover
 * and factory classes turn curried callbacks into MouseButtonEventHandler delegates and attach or
 * detach them on a Border or ucTabbleTree.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    internal sealed partial class AsyncThunk2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Wraps ReturnUnitStep.ReturnUnitInstance as an async. OpenTabbleMenuAsync uses it as the
        /// continuation after the menu async, so the chained computation finishes with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg) => AsyncPrimitives.MakeAsync<Unit>(ReturnUnitStep.ReturnUnitInstance);
        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly AsyncThunk2 Instance = new AsyncThunk2();
    }
    
    /// <summary>
    /// The body of a two-step async. When run with an activation, AsyncPrimitives.Bind starts
    /// computation and, once it succeeds, passes its unit result to binder and continues with the
    /// async that binder returns. A failure or cancellation in computation skips binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep10 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The first async to run. It is set once by the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// The continuation that receives computation's unit result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal AsyncBindStep10(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        /// <summary>
        /// Runs in the caller's activation, so cancellation and exception continuations flow
        /// through both steps.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
    
    /// <summary>
    /// The body of the recent-list click, kept as a function object so DefaultAsyncBuilder.Delay
    /// can run it only when the async starts. It holds the list, dialog window, user data, tabble,
    /// its init data and the clicked control.
    /// </summary>
    [Serializable]
    internal sealed class OpenTabbleMenuAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.ListView lv_recenti;
        public System.Windows.Window dialog_win;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.phTabble tabble;
        public Tabbles_decl.initTabbleElementData initData;
        public TaggerLibCSharp.ucTabbleTree tabbleControl;

        [DebuggerNonUserCode]
        internal OpenTabbleMenuAsync(
            System.Windows.Controls.ListView lv_recenti,
            System.Windows.Window dialog_win,
            Tabbles_decl.userData uid,
            Tabbles_decl.phTabble tabble,
            Tabbles_decl.initTabbleElementData initData,
            TaggerLibCSharp.ucTabbleTree tabbleControl)
        {
            this.lv_recenti = lv_recenti;
            this.dialog_win = dialog_win;
            this.uid = uid;
            this.tabble = tabble;
            this.initData = initData;
            this.tabbleControl = tabbleControl;
        }
        
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Marks the clicked control as the list's selection before the menu opens. This is a
            // UI property, so the body must run on the dispatcher thread; TabbleItemClickHandler
            // ensures this by starting with StartImmediate.
            lv_recenti.SelectedItem = (object) tabbleControl;

            // A one-element list holding the clicked tabble paired with its init data. It becomes
            // the clicked set in the QuickDialogContext below.
            var clickedTabbles = FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Cons(
                new Tabbles_decl.logicalTabbleWithInitData(tabble, initData),
                FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Empty);


            // Also a one-element list, built from the same tabble and initData as clickedTabbles, so the
            // menu entry and the dialog context describe the same item.
            var aks3 = FSharpList<Misc.AkaEntry>.Cons(
                new Misc.AkaEntry(tabble, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, initData, false),
                FSharpList<Misc.AkaEntry>.Empty);
            
            // Builds the quick-dialog context from the dialog window and the clicked list. The
            // first argument is left null.
            Misc.QuickDialogContext qd = new Misc.QuickDialogContext (null, dialog_win, clickedTabbles);
            
            // Builds the context-menu async for the single AkaEntry, with the menu kind set to
            // quick dialog. The call happens each time Invoke runs, so every click builds a fresh
            // menu from the captured values. The two null arguments and UnitIdentity2.Instance are
            // passed as they stand.
            FSharpAsync<Unit> clo3 = mainRec.openTabbleContextMenu2(
                aks3, null,
                Misc.tabble_menu_kind.NewTkm_quick_dialog(qd),
                null,
                UnitIdentity2.Instance,
                uid);

            // The continuation runs only after the menu async completes, and it ends the chain
            // with unit.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncThunk2.Instance;
            // Takes the place of "do! menu; return ()". The bind step is wrapped as an async, so
            // nothing runs until the caller starts it.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep10(clo3, binder));
        }
    }

    /// <summary>
    /// Holds the same six values as OpenTabbleMenuAsync. Its Invoke has the MouseButtonEventHandler
    /// signature, so it can be attached directly as a click handler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName]
    internal sealed class TabbleItemClickHandler
    {
        public System.Windows.Controls.ListView lv_recenti;
        public System.Windows.Window dialog_win;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.phTabble tabble;
        public Tabbles_decl.initTabbleElementData initData;
        public TaggerLibCSharp.ucTabbleTree tabbleControl;

        public TabbleItemClickHandler(System.Windows.Controls.ListView lv_recenti,
            System.Windows.Window dialog_win,
            Tabbles_decl.userData uid,
            Tabbles_decl.phTabble tabble,
            Tabbles_decl.initTabbleElementData initData,
            TaggerLibCSharp.ucTabbleTree tabbleControl)
        {
            this.lv_recenti = lv_recenti;
            this.dialog_win = dialog_win;
            this.uid = uid;
            this.tabble = tabble;
            this.initData = initData;
            this.tabbleControl = tabbleControl;
        }
        
        /// <summary>
        /// Ignores the sender and the event args. Delay defers construction, so each click creates
        /// a new OpenTabbleMenuAsync. StartImmediate runs the body on the current UI thread until
        /// its first asynchronous wait, which the selection change needs. The null argument leaves
        /// the cancellation token at its default.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
        {
            var computation_expr = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new OpenTabbleMenuAsync(lv_recenti, dialog_win, uid, tabble, initData, tabbleControl));
            
            FSharpAsync.StartImmediate(
                Misc.catchAsyncExcAndShowCrashExceptCanceled(computation_expr), null);
        }
    }
    
    /// <summary>
    /// Attaches a delegate to the Border's MouseLeftButtonDown event. It returns null, which is how
    /// F# unit appears in C#.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownAdder : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Border eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownAdder(System.Windows.Controls.Border eventTarget)
        {
            this.eventTarget = eventTarget;
        }
        
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            // To detach later, the same delegate instance must be handed to MouseLeftDownRemover.
            // A new delegate wrapping the same callback would not match.
            eventTarget.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }
    
    /// <summary>
    /// The counterpart of MouseLeftDownAdder for the same Border. Removing a delegate that was
    /// never attached has no effect.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownRemover : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Border eventTarget;

        [DebuggerNonUserCode]
        internal MouseLeftDownRemover(System.Windows.Controls.Border eventTarget)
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
    /// Adapts a curried two-argument F# callback to the two-parameter shape of a WPF mouse-button
    /// delegate.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName]
    internal sealed class LeftButtonBridge
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;

        public LeftButtonBridge(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the callback is a two-argument F#
            // function, and otherwise applies them one at a time. Either way, the callback's unit
            // result is discarded.
            FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }
    
    /// <summary>
    /// Turns a curried callback into a MouseButtonEventHandler, so the adder and remover classes
    /// can subscribe it.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal LeftButtonHandlerFactory2()
        {
        }
        
        /// <summary>
        /// Each call allocates a new bridge and delegate. Calling it twice with the same callback
        /// gives two delegates that do not compare equal, so the caller must keep the returned one
        /// for removal.
        /// </summary>
        public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) => new System.Windows.Input.MouseButtonEventHandler(new LeftButtonBridge(callback).Invoke);
        
        /// <summary>
        /// Stateless, so one shared instance serves every use.
        /// </summary>
        internal static readonly LeftButtonHandlerFactory2 Instance = new LeftButtonHandlerFactory2();
    }

    /// <summary>
    /// Reads a reference cell that holds an optional curried function of seven arguments, ending in
    /// FSharpAsync&lt;TabbleControl&gt;. It passes the cell to MiscBeforeDb.callRef and returns the
    /// function that callRef yields.
    /// </summary>
    [Serializable]
    internal sealed class FunctionRefInvoker : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>>, FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>
    {
        [DebuggerNonUserCode]
        internal FunctionRefInvoker()
        {
        }
        
        /// <summary>
        /// The long type is the same function type, once inside the reference cell and option and
        /// once as the result. Changing the parameter list of that function means editing both
        /// occurrences.
        /// </summary>
        public override FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>> mf) => MiscBeforeDb.callRef<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>(mf);

        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly FunctionRefInvoker Instance = new FunctionRefInvoker();
    }

    /// <summary>
    /// Same as MouseLeftDownAdder, but subscribes on the ucTabbleTree item instead of a Border.
    /// </summary>
    [Serializable]
    internal sealed class NewItemLeftDownAdder : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        public TaggerLibCSharp.ucTabbleTree new_item;

        [DebuggerNonUserCode]
        internal NewItemLeftDownAdder(TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.new_item = new_item;
        }
        
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            new_item.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }
    
    /// <summary>
    /// The counterpart of NewItemLeftDownAdder. It needs the exact delegate instance that was
    /// added.
    /// </summary>
    [Serializable]
    internal sealed class NewItemLeftDownRemover : FSharpFunc<System.Windows.Input.MouseButtonEventHandler, Unit>
    {
        public TaggerLibCSharp.ucTabbleTree new_item;

        [DebuggerNonUserCode]
        internal NewItemLeftDownRemover(TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.new_item = new_item;
        }
        
        public override Unit Invoke(System.Windows.Input.MouseButtonEventHandler eventDelegate)
        {
            new_item.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same shape as LeftButtonBridge. It is paired with LeftButtonBridgeFactory for the
    /// ucTabbleTree item events.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName]
    internal sealed class LeftButtonBridgeSecond
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback;

        public LeftButtonBridgeSecond(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        
        internal void Invoke(object delegateArg0, System.Windows.Input.MouseButtonEventArgs delegateArg1)
        {
            // Calls the curried callback with sender and args together. The unit result is
            // dropped.
            FSharpFunc<object, System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }
    
    /// <summary>
    /// Builds a fresh MouseButtonEventHandler around a new LeftButtonBridgeSecond on each call.
    /// </summary>
    [Serializable]
    internal sealed class LeftButtonBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>>, System.Windows.Input.MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal LeftButtonBridgeFactory()
        {
        }
        
        public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Unit>> callback) => new System.Windows.Input.MouseButtonEventHandler(new LeftButtonBridgeSecond(callback).Invoke);
        
        internal static readonly LeftButtonBridgeFactory Instance = new LeftButtonBridgeFactory();
    }

    /// <summary>
    /// The continuation that runs after the removal animation, holding the panel, the selector and
    /// the item to remove.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTabbleFromQuickDialogAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.Panel wp_sytador;
        public TaggerLibCSharp.uc_quick_tabble_selector quickSelector;
        public TaggerLibCSharp.ucTabbleTree new_item;

        [DebuggerNonUserCode]
        internal RemoveTabbleFromQuickDialogAsync2(
            System.Windows.Controls.Panel wp_sytador,
            TaggerLibCSharp.uc_quick_tabble_selector quickSelector,
            TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.wp_sytador = wp_sytador;
            this.quickSelector = quickSelector;
            this.new_item = new_item;
        }
        
        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Detaches the item from the panel's children. This happens only here, after the
            // animation, so the animated element stays visible until it finishes.
            wp_sytador.Children.Remove(new_item);
            
            // Runs after the removal, so both this call and the next one see the panel with the
            // item already gone. The second argument is null.
            mainRec.UpdateQuickSelectorState(quickSelector, null);
            mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(quickSelector);

            // Zero is an async that completes at once with unit, so this whole step runs
            // synchronously when bound.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    
    /// <summary>
    /// Same bind step as AsyncBindStep10. Here it chains the removal animation to
    /// RemoveTabbleFromQuickDialogAsync2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The animation async, run first.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// The removal continuation. It is called with unit once the animation succeeds.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal AsyncSequenceStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }

    /// <summary>
    /// The body of a quick-dialog item click, run through Delay. It plays the removal animation and
    /// then hands off to the removal continuation.
    /// </summary>
    [Serializable]
    internal sealed class AnimateRemoveAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.Panel wp_sytador;
        public TaggerLibCSharp.uc_quick_tabble_selector quickSelector;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.ucTabbleTree new_item;

        [DebuggerNonUserCode]
        internal AnimateRemoveAsync2(
            System.Windows.Controls.Panel wp_sytador,
            TaggerLibCSharp.uc_quick_tabble_selector quickSelector,
            Tabbles_decl.arrange_mode_quick_dialog arrangeMode,
            Tabbles_decl.userData uid,
            TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.wp_sytador = wp_sytador;
            this.quickSelector = quickSelector;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
            this.new_item = new_item;
        }
        
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The animation async is built when Invoke runs, which is when the delayed computation
            // starts, not when the handler is created.
            FSharpAsync<Unit> clo3 =
                mainRec.animateTabbleRemovedFromQuickDialog(new_item, quickSelector, arrangeMode, uid);
            
            // The continuation captures only the panel, the selector and the item. The arrange
            // mode and user data are used only by the animation.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RemoveTabbleFromQuickDialogAsync2(wp_sytador, quickSelector, new_item);
            // If the animation fails or is cancelled, the bind never calls the binder, so the item
            // stays in the panel.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep5(clo3, binder));
        }
    }

    /// <summary>
    /// The click handler for a quick-dialog item. Its Invoke has the MouseButtonEventHandler
    /// signature and carries the five values the animation and removal need.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName]
    internal sealed class AnimateRemoveClickHandler
    {
        public System.Windows.Controls.Panel wp_sytador;
        public TaggerLibCSharp.uc_quick_tabble_selector quickSelector;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.ucTabbleTree new_item;

        public AnimateRemoveClickHandler(System.Windows.Controls.Panel wp_sytador,
            TaggerLibCSharp.uc_quick_tabble_selector quickSelector,
            Tabbles_decl.arrange_mode_quick_dialog arrangeMode,
            Tabbles_decl.userData uid,
            TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.wp_sytador = wp_sytador;
            this.quickSelector = quickSelector;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
            this.new_item = new_item;
        }
        
        /// <summary>
        /// Builds a delayed AnimateRemoveAsync2 per click and starts it on the current thread with
        /// the default cancellation token. The sender and event args are not used.
        /// </summary>
        internal void Invoke(object s, System.Windows.Input.MouseButtonEventArgs ea)
        {
            var computation_expr = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new AnimateRemoveAsync2(wp_sytador, quickSelector, arrangeMode, uid, new_item));
            
            FSharpAsync.StartImmediate(
                Misc.catchAsyncExcAndShowCrashExceptCanceled(computation_expr), null);
        }
    }
    
    /// <summary>
    /// An async body that completes its activation at once with unit, without running any work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturn3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncSuccessReturn3()
        {
        }
        
        /// <summary>
        /// Success passes the unit result, represented as null, to the activation's success
        /// continuation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);
        
        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly AsyncSuccessReturn3 Instance = new AsyncSuccessReturn3();
    }
    
    /// <summary>
    /// Makes an async that succeeds immediately with unit. It can serve as a continuation that only
    /// ends a chain.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitFactory()
        {
        }
        
        /// <summary>
        /// Each call wraps the shared AsyncSuccessReturn3 in a new async value.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitArg) => AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturn3.Instance);

        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly AsyncUnitFactory Instance = new AsyncUnitFactory();
    }

    [Serializable]
    internal sealed partial class AsyncBindTemplate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The same pair as in AsyncBindStep10: the first async to run and the function that
        /// receives its unit result.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}

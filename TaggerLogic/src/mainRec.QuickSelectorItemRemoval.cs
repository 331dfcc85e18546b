/*
 * Shows a tabble as a clickable item in a quick tabble selector, and removes it again when the
 * item is left-clicked. The work is split into F# async function objects that run as one chain.
 * First Tabbles_decl.disp() runs. Then a ucTabbleTree item is built, and its element comes from
 * the function stored in mainSplit2b.gUiCreateTabbleElementOfAk. After that the element is placed
 * and both click handlers are hooked. The item is then appended to wp_tabbles, the selector state
 * is updated, and the item is brought into view with the text box focused. Every stage copies the
 * selector, arrange mode, user data and item into fields, and AsyncPrimitives.Bind links it to the
 * next, so the steps run strictly in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using System.Media;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;

public static partial class mainRec
{
    internal sealed partial class QuickSelectorContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Holds the same four values as the click handler that creates it, so the removal runs
        /// against the exact item and selector that were clicked.
        /// </summary>
        [DebuggerNonUserCode]
        internal QuickSelectorContext(TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.arrange_mode_quick_dialog ccs, Tabbles_decl.userData uid, TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.Selector = ts;
            this.ArrangeMode = ccs;
            this.uid = uid;
            this.new_item = new_item;
        }
        
        /// <summary>
        /// Builds the removal as two bound steps. The animation computation is created first. The
        /// dispose-and-remove step is bound after it, so it starts only once the animation has
        /// completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation1 = mainRec.animateTabbleRemovedFromQuickDialog(this.new_item, this.Selector, this.ArrangeMode, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.DisposeThenRemoveAsync(this.Selector, this.new_item);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindAsyncStep2(computation1, part2));
        }
    }
    
    /// <summary>
    /// Object behind the left-click handler of one selector item. Its public fields keep that
    /// item's selector, arrange mode and user data for as long as the handler stays attached.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class TabbleSelectorClickHandler
    {
        public TaggerLibCSharp.uc_quick_tabble_selector Selector;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.ucTabbleTree new_item;
        
        public TabbleSelectorClickHandler(TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.arrange_mode_quick_dialog ccs, Tabbles_decl.userData uid, TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.Selector = ts;
            this.ArrangeMode = ccs;
            this.uid = uid;
            this.new_item = new_item;
        }
        
        /// <summary>
        /// Runs on each left click of the item, with the sender and the event arguments left
        /// unused.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay wraps the removal chain, so nothing happens until the computation is started
            // on the next line.
            FSharpAsync<Unit> tupledArg = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.QuickSelectorContext(this.Selector, this.ArrangeMode, this.uid, this.new_item));
            // StartImmediate begins running on the thread that raised the click, with no
            // cancellation token given. The chain is first wrapped by
            // Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(tupledArg), null);
        }
    }
    
    /// <summary>
    /// Last step after a new item is added: it shows the item and returns focus to the selector's
    /// text box.
    /// </summary>
    [Serializable]
    internal sealed class FocusNewTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.uc_quick_tabble_selector Selector;
        public TaggerLibCSharp.ucTabbleTree new_item;
        
        [DebuggerNonUserCode]
        internal FocusNewTabbleAsync(TaggerLibCSharp.uc_quick_tabble_selector ts, TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.Selector = ts;
            this.new_item = new_item;
        }
        
        /// <summary>
        /// The item is scrolled into view before focus moves to txt_tabble. Zero then finishes the
        /// step with no result.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            this.new_item.BringIntoView();
            Tabbles_decl.setFocus(this.Selector.txt_tabble);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    
    /// <summary>
    /// Bind continuation that ignores its unit input and hands back a computation captured earlier.
    /// It lets an already delayed computation run after the step before it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;
        
        [DebuggerNonUserCode]
        internal ReturnComputationAsync2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }
        
        /// <summary>
        /// Returns the same stored computation on every call. Because the focus step was built with
        /// Delay, its work still runs only when this computation executes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }
    
    /// <summary>
    /// Async body that runs computation1 and then continues with part2, passing the activation
    /// context through Bind.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        
        [DebuggerNonUserCode]
        internal SequenceAsyncActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }
    }
    
    /// <summary>
    /// Continuation that gets the created TabbleControl and puts it into the item, then into the
    /// selector. It holds everything needed to wire the item's handlers.
    /// </summary>
    [Serializable]
    internal sealed class AddTabbleToSelectorAsync : FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<Unit>>
    {
        public Tabbles_decl.phTabble TabbleKind;
        public TaggerLibCSharp.uc_quick_tabble_selector Selector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData InitData;
        public TaggerLibCSharp.ucTabbleTree new_item;
        
        [DebuggerNonUserCode]
        internal AddTabbleToSelectorAsync(Tabbles_decl.phTabble ak, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog ccs, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat, TaggerLibCSharp.ucTabbleTree new_item)
        {
            this.TabbleKind = ak;
            this.Selector = ts;
            this.dialog_win = dialog_win;
            this.ArrangeMode = ccs;
            this.uid = uid;
            this.InitData = dat;
            this.new_item = new_item;
        }
        
        /// <summary>
        /// Every step here runs after the element has been created. The item itself was created
        /// earlier and is reused from the new_item field.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(TaggerLibCSharp.TabbleControl ta)
        {
            // Attaches a StartDialogOnClick handler through the preview right-click add/remove
            // pair of this item. The handler captures kind, dialog window, user data and init
            // data.
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new mainRec.AddPreviewRightClickHandler(this.new_item), new mainRec.RemovePreviewRightClickHandler(this.new_item), mainRec.MouseButtonHandlerFactory.HandlerFactoryInstance).AddHandler(new MouseButtonEventHandler(new mainRec.StartDialogOnClick(this.TabbleKind, this.dialog_win, this.uid, this.InitData).Invoke));
            // Shows the created element's UI inside the item's icon border.
            this.new_item.border_icon.Child = ta.uiel;
            // Attaches the left-click handler that starts the removal chain for this same item.
            RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new mainRec.AddLeftClickHandler(this.new_item), new mainRec.RemoveLeftClickHandler(this.new_item), mainRec.MouseLeftHandlerFactory.LeftHandlerFactoryInstance).AddHandler(new MouseButtonEventHandler(new mainRec.TabbleSelectorClickHandler(this.Selector, this.ArrangeMode, this.uid, this.new_item).Invoke));
            // The count is read before Add, so it is the number of children before this item. For
            // example, an empty panel gives 0 and one existing item gives 1.
            int count = this.Selector.wp_tabbles.Children.Count;
            int index = this.Selector.wp_tabbles.Children.Add(this.new_item);
            // Called after Add, so the selector state already includes the new child.
            mainRec.UpdateQuickSelectorState(this.Selector, null);
            FSharpAsync<Unit> tupledArg2;
            // The border flash fires only when this item is the first child. Both branches then
            // continue with an empty computation.
            if (count == 0)
            {
                Misc.fai_lampeggiare_bordo(Misc.bordo_o_rett.NewBor_border(this.Selector.border_flash), 3.0, Misc.flash_max_intensity.Fmi_low, false);
                tupledArg2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                tupledArg2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation1 = tupledArg2;
            // Delay keeps the focus step from running until the computation before it in the
            // sequence has finished.
            FSharpAsync<Unit> tupledArg3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.FocusNewTabbleAsync(this.Selector, this.new_item));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainRec.ReturnComputationAsync2(tupledArg3);
            // Runs the possibly flashed start first and the focus step second.
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.SequenceAsyncActivation(computation1, part2));
        }
    }
    
    /// <summary>
    /// Async body that waits for the TabbleControl computation and passes its result to binder.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleControlAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<TaggerLibCSharp.TabbleControl> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal BindTabbleControlAsync(FSharpAsync<TaggerLibCSharp.TabbleControl> computation, FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, TaggerLibCSharp.TabbleControl>(ctxt, this.computation, this.binder);
        }
    }
    
    /// <summary>
    /// Builds a new selector item for one tabble, then starts creating the item's element.
    /// </summary>
    [Serializable]
    internal sealed class CreateDialogTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string tabble_name;
        public Tabbles_decl.phTabble TabbleKind;
        public TaggerLibCSharp.uc_quick_tabble_selector Selector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData InitData;
        
        [DebuggerNonUserCode]
        internal CreateDialogTabbleAsync(string tabble_name, Tabbles_decl.phTabble ak, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog ccs, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            this.tabble_name = tabble_name;
            this.TabbleKind = ak;
            this.Selector = ts;
            this.dialog_win = dialog_win;
            this.ArrangeMode = ccs;
            this.uid = uid;
            this.InitData = dat;
        }
        
        /// <summary>
        /// Each call makes a fresh ucTabbleTree. The element computation and the
        /// AddTabbleToSelectorAsync continuation then share that one item.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg189)
        {
            // The item uses the dialog canvas and LpNotAvailable, the same values given to the
            // element creator below.
            var new_item = new TaggerLibCSharp.ucTabbleTree(this.tabble_name, this.TabbleKind, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Tabbles_decl.labParentsForMoving.LpNotAvailable, this.InitData);
            new_item.Cursor = Cursors.Hand;
            
            FSharpAsync<TaggerLibCSharp.TabbleControl> computation;
            Tabbles_decl.initTabbleElementData dat = this.InitData;
            Tabbles_decl.userData uid = this.uid;
            // A null FSharpOption is F#'s None, so no file panel is passed.
            FSharpOption<TaggerLibCSharp.wnd_file_panel> fp = null;
            // The creator is reached through the reference cell gUiCreateTabbleElementOfAk via
            // RefCallAdapter.CallRefInstance. It is then given, in curried order, the kind,
            // LpNotAvailable, the dialog canvas, false, None, the user data and the init data.
            computation = FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, Tabbles_decl.userData>.InvokeFast<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>(
                FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>>, Tabbles_decl.phTabble>
                    .InvokeFast<Tabbles_decl.labParentsForMoving, Tabbles_decl.what_canvas_to_put_tabble_into, bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>(
                        mainRec.RefCallAdapter.CallRefInstance, mainSplit2b.gUiCreateTabbleElementOfAk, this.TabbleKind, Tabbles_decl.labParentsForMoving.LpNotAvailable, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, false),
                fp, uid, dat);
            
            // The continuation receives the created control, together with the item built above
            // and the captured context.
            FSharpFunc<TaggerLibCSharp.TabbleControl, FSharpAsync<Unit>> binder = new mainRec.AddTabbleToSelectorAsync(this.TabbleKind, this.Selector, this.dialog_win, this.ArrangeMode, this.uid, this.InitData, new_item);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindTabbleControlAsync(computation, binder));
        }
    }

    /// <summary>
    /// Async body that runs one unit computation and then binder, in that order.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal SequenceUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    
    /// <summary>
    /// Entry step for adding a tabble to a quick selector: Tabbles_decl.disp() runs first, then
    /// item creation.
    /// </summary>
    [Serializable]
    internal sealed class ShowDialogTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string tabble_name;
        public Tabbles_decl.phTabble TabbleKind;
        public TaggerLibCSharp.uc_quick_tabble_selector Selector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.initTabbleElementData InitData;
        
        [DebuggerNonUserCode]
        internal ShowDialogTabbleAsync(string tabble_name, Tabbles_decl.phTabble ak, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog ccs, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            this.tabble_name = tabble_name;
            this.TabbleKind = ak;
            this.Selector = ts;
            this.dialog_win = dialog_win;
            this.ArrangeMode = ccs;
            this.uid = uid;
            this.InitData = dat;
        }
        
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Item creation is bound after this computation, so it starts only after disp() has
            // completed.
            FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.CreateDialogTabbleAsync(this.tabble_name, this.TabbleKind, this.Selector, this.dialog_win, this.ArrangeMode, this.uid, this.InitData);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.SequenceUnitAsync(computation1, binder));
        }
    }
    
    /// <summary>
    /// Makes a new enumerator over a UIElementCollection each time it is called, so each caller
    /// iterates separately from the start.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public UIElementCollection inputSequence;
        
        [DebuggerNonUserCode]
        internal UIElementEnumeratorFactory(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }
        
        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }
    
    /// <summary>
    /// Stateless function that advances an enumerator. One shared instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunction : FSharpFunc<IEnumerator, bool>
    {
        
        [DebuggerNonUserCode]
        internal MoveNextFunction()
        {
        }
        
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
        
        internal static readonly mainRec.MoveNextFunction Instance = new mainRec.MoveNextFunction();
    }
    
    [Serializable]
    internal sealed class CurrentElementFunction : FSharpFunc<IEnumerator, UIElement>
    {
        
        [DebuggerNonUserCode]
        internal CurrentElementFunction()
        {
        }
        
        public override UIElement Invoke(IEnumerator enumerator)
        {
            // The cast assumes each element is a UIElement and throws InvalidCastException if it
            // is not.
            return (UIElement)enumerator.Current;
        }
        
        /// <summary>
        /// A single shared instance is enough because the class has no fields.
        /// </summary>
        internal static readonly mainRec.CurrentElementFunction Instance = new mainRec.CurrentElementFunction();
    }
    
    [Serializable]
    internal sealed partial class CallRefFactory : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>>, FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>
    {
        
        /// <summary>
        /// The class is a function from a reference cell holding an optional curried
        /// element-creation function to a function of the same curried shape. The constructor takes
        /// no arguments.
        /// </summary>
        [DebuggerNonUserCode]
        internal CallRefFactory()
        {
        }
    }
}

/*
 * A set of small function objects for the tabble tree in the quick tabble selector: each one
 * stores its inputs in fields and does its work in an FSharpFunc or event-shaped Invoke, so F#
 * async code can build a step now and run it later. CreateTreeItemAsync pairs a tabble nucleus
 * computation with an ElementToItemFunc continuation to yield an async TreeViewItem.
 * StartDialogOnClick starts OpenDialogAsync, which opens the tabble context menu in quick-dialog
 * mode and then finishes with unit. DisposeThenRemoveAsync waits for Tabbles_decl.disp() before
 * RemoveTabbleItemAsync takes the item out of the selector. The Add/Remove classes attach and
 * detach mouse handlers on a ucTabbleTree, the factories turn curried F# callbacks into WPF
 * delegates, and the Bind classes chain one unit async into the next.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainRec
{
   /// <summary>
   /// Holds all nine inputs needed to create one tree item. Only Tabble, uid and InitData reach the
   /// nucleus call; the whole set is copied into ElementToItemFunc, which turns the finished
   /// element into the TreeViewItem.
   /// </summary>
   [System.Serializable]
   internal sealed class CreateTreeItemAsync : FSharpFunc<Unit, FSharpAsync<TreeViewItem>>
   {
      public Tabbles_decl.suggestedTabblesComputationResult sugg;
      public FSharpAsync<Unit> maybeCanc;
      public Tabbles_decl.initTabbleElementData InitData;
      public Tabbles_decl.phTabble Tabble;
      public FSharpOption<TreeViewItem> parent;
      public Tabbles_decl.labParentsForMoving labParent;
      public Misc.whereToInsertNewTreeViewItem whereToInsert;
      public Tabbles_decl.userData uid;
      public IFilePanelExplorer FilePanel;

      [System.Diagnostics.DebuggerNonUserCode]
      internal CreateTreeItemAsync(Tabbles_decl.suggestedTabblesComputationResult sugg, FSharpAsync<Unit> maybeCanc, Tabbles_decl.initTabbleElementData initData, Tabbles_decl.phTabble tabble, FSharpOption<TreeViewItem> parent, Tabbles_decl.labParentsForMoving labParent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, IFilePanelExplorer filePanel)
      {
         this.sugg = sugg;
         this.maybeCanc = maybeCanc;
         this.InitData = initData;
         this.Tabble = tabble;
         this.parent = parent;
         this.labParent = labParent;
         this.whereToInsert = whereToInsert;
         this.uid = uid;
         this.FilePanel = filePanel;
      }

      /// <summary>
      /// Each call builds a new nucleus computation and a new continuation object. MakeAsync only
      /// wraps the ElementBind activation, so that activation runs when the returned async is
      /// started, not here. Starting the async twice runs that activation twice.
      /// </summary>
      public override FSharpAsync<TreeViewItem> Invoke(Unit unitVar)
      {
         FSharpAsync<FrameworkElement> nucleus = mainSplit2.uiCreateTabbleNucleusForLowMemoryOfAk(this.Tabble, this.uid, this.InitData);
         FSharpFunc<FrameworkElement, FSharpAsync<TreeViewItem>> toItem = new mainRec.ElementToItemFunc(this.sugg, this.maybeCanc, this.InitData, this.Tabble, this.parent, this.labParent, this.whereToInsert, this.uid, this.FilePanel);
         return AsyncPrimitives.MakeAsync<TreeViewItem>(new mainRec.ElementBind(nucleus, toItem));
      }
   }

   /// <summary>
   /// Adapts MiscBeforeDb.callRef to an F# function value. The input is a ref cell holding an
   /// optional curried function that takes seven arguments (tabble, parent for moving, target
   /// canvas, a bool, optional file panel, user data, init data) and returns an async
   /// TabbleControl. Invoke returns whatever function callRef produces from that cell.
   /// </summary>
   [System.Serializable]
   internal sealed class RefCallAdapter :
      FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>,
                 FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal RefCallAdapter()
      {
      }

      public override FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> mf)
      {
         return MiscBeforeDb.callRef<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>(mf);
      }

      /// <summary>
      /// The adapter has no fields, so one shared instance is enough for every caller.
      /// </summary>
      internal static readonly mainRec.RefCallAdapter CallRefInstance = new mainRec.RefCallAdapter();
   }

   /// <summary>
   /// Adds a handler to the tunneling PreviewMouseRightButtonDown event. WPF raises that event
   /// before the bubbling MouseRightButtonDown, so this handler sees the click before handlers on
   /// the bubbling event do.
   /// </summary>
   [System.Serializable]
   internal sealed class AddPreviewRightClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
   {
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal AddPreviewRightClickHandler(ucTabbleTree new_item)
      {
         this.new_item = new_item;
      }

      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
         new_item.PreviewMouseRightButtonDown += eventDelegate;
         // F# represents the unit value as null, so returning null is the normal unit result.
         return null;
      }
   }

   /// <summary>
   /// Detaching works only if eventDelegate equals the delegate that was added, meaning the same
   /// target object and method. A new delegate built from the same callback by
   /// MouseButtonHandlerFactory has a different invoker target, so it would not match.
   /// </summary>
   [System.Serializable]
   internal sealed class RemovePreviewRightClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
   {
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal RemovePreviewRightClickHandler(ucTabbleTree new_item)
      {
         this.new_item = new_item;
      }

      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
         new_item.PreviewMouseRightButtonDown -= eventDelegate;
         return null;
      }
   }

   /// <summary>
   /// Gives a curried F# callback the (sender, args) method shape that a WPF
   /// MouseButtonEventHandler needs.
   /// </summary>
   [System.Serializable]
   internal sealed class MouseButtonHandlerInvoker
   {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

      public MouseButtonHandlerInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
         this.callback = callback;
      }

      internal void Invoke(object sender, MouseButtonEventArgs args)
      {
         // InvokeFast passes both arguments in one call when the callback supports two arguments
         // directly. Otherwise it applies them one after the other.
         FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
   }

   [System.Serializable]
   internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal MouseButtonHandlerFactory()
      {
      }

      /// <summary>
      /// Every call creates a new invoker object, so calling this twice with the same callback
      /// yields two delegates that do not compare equal. Keep the returned delegate if it will be
      /// removed later.
      /// </summary>
      public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
         return new MouseButtonEventHandler(new mainRec.MouseButtonHandlerInvoker(callback).Invoke);
      }

      /// <summary>
      /// No state, so one shared instance is enough.
      /// </summary>
      internal static readonly mainRec.MouseButtonHandlerFactory HandlerFactoryInstance = new mainRec.MouseButtonHandlerFactory();
   }

   /// <summary>
   /// Callback that does nothing. OpenDialogAsync passes it to openTabbleContextMenu2 where a
   /// unit-to-unit function is expected.
   /// </summary>
   [System.Serializable]
   internal sealed class NoOpUnitFunction : FSharpFunc<Unit, Unit>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NoOpUnitFunction()
      {
      }

      public override Unit Invoke(Unit unitVar)
      {
         return null;
      }

      internal static readonly mainRec.NoOpUnitFunction NoOpInstance = new mainRec.NoOpUnitFunction();
   }

   /// <summary>
   /// Completes the async at once with unit through the activation's success path. It performs no
   /// other work.
   /// </summary>
   [System.Serializable]
   internal sealed class ReturnUnitActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ReturnUnitActivation2()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
         return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly mainRec.ReturnUnitActivation2 ReturnUnitInstance = new mainRec.ReturnUnitActivation2();
   }

   /// <summary>
   /// Builds an async that only returns unit. OpenDialogAsync uses it as the step after the menu,
   /// so the combined async ends once the menu computation ends.
   /// </summary>
   [System.Serializable]
   internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal UnitAsyncFactory2()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
         return AsyncPrimitives.MakeAsync<Unit>(mainRec.ReturnUnitActivation2.ReturnUnitInstance);
      }

      internal static readonly mainRec.UnitAsyncFactory2 UnitAsyncInstance = new mainRec.UnitAsyncFactory2();
   }

   /// <summary>
   /// Runs computation and hands its unit result to binder. If computation fails or is canceled,
   /// binder is never called and the result passes through ctxt.
   /// </summary>
   [System.Serializable]
   internal sealed class BindUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
   {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCode]
      internal BindUnitAsync4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
   /// Captures the tabble, the dialog window, user data and init data. A click can then open the
   /// quick-dialog context menu for that one tabble without other state.
   /// </summary>
   [System.Serializable]
   internal sealed class OpenDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
   {
      public Tabbles_decl.phTabble Tabble;
      public Window dialog_win;
      public Tabbles_decl.userData uid;
      public Tabbles_decl.initTabbleElementData InitData;

      [System.Diagnostics.DebuggerNonUserCode]
      internal OpenDialogAsync(Tabbles_decl.phTabble tabble, Window dialog_win, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData initData)
      {
         this.Tabble = tabble;
         this.dialog_win = dialog_win;
         this.uid = uid;
         this.InitData = initData;
      }

      /// <summary>
      /// The async is built here each time Invoke runs. Under Delay, that happens only when the
      /// work is started.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
         // A single menu entry aimed at the dialog canvas with origin AkpOther. Its final false
         // argument is passed through unchanged.
         Misc.AkaEntry entry = new Misc.AkaEntry(this.Tabble, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, this.InitData, false);
         // The dialog context lists exactly one logical tabble, pairing Tabble with InitData,
         // which matches the single entry above. Its first argument is null.
         Misc.QuickDialogContext dialogContext = new Misc.QuickDialogContext(null, this.dialog_win, FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Cons(new Tabbles_decl.logicalTabbleWithInitData(this.Tabble, this.InitData), FSharpList<Tabbles_decl.logicalTabbleWithInitData>.Empty));
         FSharpAsync<Unit> openMenu = mainRec.openTabbleContextMenu2(FSharpList<Misc.AkaEntry>.Cons(entry, FSharpList<Misc.AkaEntry>.Empty), null, Misc.tabble_menu_kind.NewTkm_quick_dialog(dialogContext), null, mainRec.NoOpUnitFunction.NoOpInstance, this.uid);
         FSharpFunc<Unit, FSharpAsync<Unit>> afterMenu = mainRec.UnitAsyncFactory2.UnitAsyncInstance;
         // The menu async runs first. UnitAsyncInstance then only ends the chain, so the result is
         // unit no matter what the menu step produces.
         return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitAsync4(openMenu, afterMenu));
      }
   }

   /// <summary>
   /// Its Invoke matches MouseButtonEventHandler, so one instance can be wired directly to a mouse
   /// event for a single tabble and dialog window.
   /// </summary>
   [System.Serializable]
   internal sealed class StartDialogOnClick
   {
      public Tabbles_decl.phTabble Tabble;
      public Window dialog_win;
      public Tabbles_decl.userData uid;
      public Tabbles_decl.initTabbleElementData InitData;

      public StartDialogOnClick(Tabbles_decl.phTabble tabble, Window dialog_win, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData initData)
      {
         this.Tabble = tabble;
         this.dialog_win = dialog_win;
         this.uid = uid;
         this.InitData = initData;
      }

      internal void Invoke(object s, MouseButtonEventArgs ea)
      {
         // Delay postpones building the OpenDialogAsync computation until the work starts, so each
         // click builds a fresh one.
         FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.OpenDialogAsync(this.Tabble, this.dialog_win, this.uid, this.InitData));
         // StartImmediate begins on the thread that raised the event and continues there until the
         // first asynchronous wait. The null option means no cancellation token is given, so the
         // default token applies. The catch wrapper receives the work before it starts.
         FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<CancellationToken>)null);
      }
   }

   /// <summary>
   /// Adds a handler to the bubbling MouseLeftButtonDown event. A handler that runs earlier and
   /// marks the event handled stops this one from being called, unless the handler was registered
   /// to receive handled events.
   /// </summary>
   [System.Serializable]
   internal sealed class AddLeftClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
   {
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal AddLeftClickHandler(ucTabbleTree new_item)
      {
         this.new_item = new_item;
      }

      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
         new_item.MouseLeftButtonDown += eventDelegate;
         return null;
      }
   }

   /// <summary>
   /// The same rule as for the right-click pair holds: only a delegate equal to the one that was
   /// added is removed.
   /// </summary>
   [System.Serializable]
   internal sealed class RemoveLeftClickHandler : FSharpFunc<MouseButtonEventHandler, Unit>
   {
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal RemoveLeftClickHandler(ucTabbleTree new_item)
      {
         this.new_item = new_item;
      }

      public override Unit Invoke(MouseButtonEventHandler eventDelegate)
      {
         new_item.MouseLeftButtonDown -= eventDelegate;
         return null;
      }
   }

   /// <summary>
   /// Works the same as MouseButtonHandlerInvoker. It is a separate type used by the left-click
   /// factory.
   /// </summary>
   [System.Serializable]
   internal sealed class MouseLeftHandlerInvoker
   {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

      public MouseLeftHandlerInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
         this.callback = callback;
      }

      internal void Invoke(object sender, MouseButtonEventArgs args)
      {
         FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
   }

   [System.Serializable]
   internal sealed class MouseLeftHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
   {
      [System.Diagnostics.DebuggerNonUserCode]
      internal MouseLeftHandlerFactory()
      {
      }

      /// <summary>
      /// Like the right-click factory, each call creates a new invoker, so a delegate must be kept
      /// if it is to be detached.
      /// </summary>
      public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
      {
         return new MouseButtonEventHandler(new mainRec.MouseLeftHandlerInvoker(callback).Invoke);
      }

      internal static readonly mainRec.MouseLeftHandlerFactory LeftHandlerFactoryInstance = new mainRec.MouseLeftHandlerFactory();
   }

   /// <summary>
   /// Removes one tree item from the quick tabble selector and refreshes the selector around it.
   /// </summary>
   [System.Serializable]
   internal sealed class RemoveTabbleItemAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
   {
      public uc_quick_tabble_selector TabbleSelector;
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal RemoveTabbleItemAsync(uc_quick_tabble_selector tabbleSelector, ucTabbleTree new_item)
      {
         this.TabbleSelector = tabbleSelector;
         this.new_item = new_item;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
         // The removal comes first, so the state update and the reactivation below both see
         // wp_tabbles without this item.
         this.TabbleSelector.wp_tabbles.Children.Remove(this.new_item);
         mainRec.UpdateQuickSelectorState(this.TabbleSelector, null);
         mainSplit2.wnd_riattiva_gli_item_che_lo_richiedono(this.TabbleSelector);
         // Focus moves to txt_tabble only after the list has changed.
         Tabbles_decl.setFocus(this.TabbleSelector.txt_tabble);
         // All work above runs when Invoke is called. The returned Zero async just completes with
         // unit.
         return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
   }

   /// <summary>
   /// Same behavior as BindUnitAsync4. If dispatch fails or is canceled, the removal step never
   /// runs.
   /// </summary>
   [System.Serializable]
   internal sealed class BindDisposeAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
   {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCode]
      internal BindDisposeAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
   /// Orders the teardown so that the removal happens only after the async from Tabbles_decl.disp()
   /// has finished.
   /// </summary>
   [System.Serializable]
   internal sealed class DisposeThenRemoveAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
   {
      public uc_quick_tabble_selector TabbleSelector;
      public ucTabbleTree new_item;

      [System.Diagnostics.DebuggerNonUserCode]
      internal DisposeThenRemoveAsync(uc_quick_tabble_selector tabbleSelector, ucTabbleTree new_item)
      {
         this.TabbleSelector = tabbleSelector;
         this.new_item = new_item;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
         // Obtained when Invoke runs, but it runs only once the bound async is started.
         FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
         FSharpFunc<Unit, FSharpAsync<Unit>> removeItem = new mainRec.RemoveTabbleItemAsync(this.TabbleSelector, this.new_item);
         // Because of the bind, the item stays in the selector until dispatch completes
         // successfully.
         return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindDisposeAsync(dispatch, removeItem));
      }
   }

   /// <summary>
   /// Same shape as the other bind activations: computation first, then binder with its unit
   /// result.
   /// </summary>
   [System.Serializable]
   internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
   {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCode]
      internal BindAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
         this.computation = computation;
         this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
         return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
   }

   [System.Serializable]
   internal sealed partial class QuickSelectorContext : FSharpFunc<Unit, FSharpAsync<Unit>>
   {
      /// <summary>
      /// State carried by this function object: the selector, its arrange mode, the user data and
      /// the tree item, available together whenever the instance is invoked.
      /// </summary>
      public uc_quick_tabble_selector Selector;
      public Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
      public Tabbles_decl.userData uid;
      public ucTabbleTree new_item;
   }
}

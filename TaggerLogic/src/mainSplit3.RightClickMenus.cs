/*
 * Builds the asynchronous actions behind right-click menus in the file panel, as F# function
 * objects written in C#. ContextMenuBuilder turns one clicked tabble into an AkaEntry and passes a
 * one-item list to openTabbleContextMenu2. The entry records where the tabble sits on the panel's
 * animation canvas and whether it is among the suggested nodes. BuildContextMenu makes a new WPF
 * ContextMenu, fills it through the filler held in gFillFileContextMenu, and opens it only after
 * filling has finished. Small bind steps chain these asyncs, and unit-returning steps end them,
 * while stateless helpers are shared through static Instance fields.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static MiscBeforeDb;

public static partial class mainSplit3 {
  internal sealed partial class HandlerConverter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Microsoft.FSharp.Core.Unit>>, System.Windows.Input.MouseButtonEventHandler> {
    /// <summary>
    /// Adapts a curried F# handler (sender, then args) into a WPF MouseButtonEventHandler, so F#
    /// code can subscribe to MouseDown-style events. The delegate binds to a new MouseEventHandlerAdapter on
    /// each call, so two conversions of the same callback give delegates that are not equal, and
    /// removing a handler needs the same delegate instance that was added.
    /// </summary>
    public override System.Windows.Input.MouseButtonEventHandler Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Input.MouseButtonEventArgs, Microsoft.FSharp.Core.Unit>> callback) {
      // Method-group conversion binds the delegate to this adapter's Invoke, so the adapter and
      // its captured callback live as long as the delegate stays subscribed.
      return new System.Windows.Input.MouseButtonEventHandler((new MouseEventHandlerAdapter(callback)).Invoke);
    }
    /// <summary>
    /// Keeps one converter for all callers; the converter holds no fields, so sharing it cannot mix
    /// state between subscriptions.
    /// </summary>
    internal static readonly HandlerConverter Instance = new HandlerConverter();
  }
  /// <summary>
  /// Async step that ends at once by reporting unit success on the given activation, the same as an
  /// F# async returning unit with no other work.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerNonUserCode]
    internal CompletedAsyncStep() : base() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      // Success hands the result to the activation's success continuation, so whatever was bound
      // after this step runs next on the same context.
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
    }
    internal static readonly CompletedAsyncStep Instance = new CompletedAsyncStep();
  }
  /// <summary>
  /// Function from unit to an async that completes with unit. Each call wraps the shared
  /// CompletedAsyncStep in a new async object.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [DebuggerNonUserCode]
    internal CompletedAsyncFactory() : base() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitArg) {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)CompletedAsyncStep.Instance);
    }
    internal static readonly CompletedAsyncFactory Instance = new CompletedAsyncFactory();
  }
  /// <summary>
  /// One bind link: when the async runs, it runs computation first and then passes its unit result
  /// to binder to get the next async.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep3 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      // AsyncPrimitives.Bind reuses ctxt, so cancellation and exception continuations carry
      // through both halves, and an exception in computation skips binder.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Predicate that accepts a selection whose sa_ak key equals the ist_ak key of Target. It reads
  /// Target on every call, so reassigning the field changes later matches.
  /// </summary>
  [Serializable]
  internal sealed class TabbleKeyMatcher : FSharpFunc<TabbleSelection, bool> {
    public ISelectableTabble Target;
    [DebuggerNonUserCode]
    internal TabbleKeyMatcher(ISelectableTabble target) : base() {
      this.Target = target;
    }
    public override bool Invoke(TabbleSelection selection) {
      Tabbles_decl.phTabble selectionKey = selection.sa_ak;
      Tabbles_decl.phTabble targetKey = Target.ist_ak;
      // Uses F# generic structural equality rather than reference equality, so two separately
      // built phTabble values with equal contents count as the same key.
      return selectionKey.Equals((object)targetKey, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
  }
  /// <summary>
  /// Projection from a selection record to its selectable tabble. It holds no state, so one shared
  /// instance serves every caller.
  /// </summary>
  [Serializable]
  internal sealed class SelectableTabSelector : FSharpFunc<TabbleSelection, ISelectableTabble> {
    [DebuggerNonUserCode]
    internal SelectableTabSelector() : base() {}
    public override ISelectableTabble Invoke(TabbleSelection selection) {
      return selection.sa_ist;
    }
    internal static readonly SelectableTabSelector Instance = new SelectableTabSelector();
  }
  /// <summary>
  /// Maps a selectable tabble to the AkaEntry the tabble context menu expects, using the panel and
  /// the suggestion result captured at construction.
  /// </summary>
  [Serializable]
  internal sealed class AkaMapper : FSharpFunc<ISelectableTabble, AkaEntry> {
    public wnd_file_panel FilePanel;
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    [DebuggerNonUserCode]
    internal AkaMapper(wnd_file_panel filePanel, Tabbles_decl.suggestedTabblesComputationResult sugg) : base() {
      this.FilePanel = filePanel;
      this.sugg = sugg;
    }
    public override AkaEntry Invoke(ISelectableTabble ist) {
      // Converts the origin point p00 from the tabble's own element into canvas_anim coordinates.
      // WPF's TranslatePoint throws InvalidOperationException when the two elements share no
      // visual ancestor.
      Point position = ist.ist_uiel.TranslatePoint(p00, (UIElement)FilePanel.canvas_anim);
      // Marks the entry as suggested only when its key is in stcrAllSuggestedNodes2 of the
      // captured suggestion result.
      bool isSuggested = sugg.stcrAllSuggestedNodes2.Contains(ist.ist_ak);
      return new AkaEntry(ist.ist_ak, ist.ist_wctpti, ListItemOrigin.NewAkpFilePanel(position), ist.ist_dat, isSuggested);
    }
  }
  /// <summary>
  /// Unit-to-unit function; returning null is how F# unit is represented at run time.
  /// </summary>
  [Serializable]
  internal sealed class UnitIdentity : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    [DebuggerNonUserCode]
    internal UnitIdentity() : base() {}
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) {
      return null;
    }
    internal static readonly UnitIdentity Instance = new UnitIdentity();
  }
  /// <summary>
  /// Same behaviour as CompletedAsyncStep: finishes immediately with unit on the given activation.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerNonUserCode]
    internal ReturnUnitStep2() : base() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
    }
    internal static readonly ReturnUnitStep2 Instance = new ReturnUnitStep2();
  }
  /// <summary>
  /// Same behaviour as CompletedAsyncFactory, built on ReturnUnitStep2.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [DebuggerNonUserCode]
    internal ReturnUnitFactory() : base() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitArg) {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)ReturnUnitStep2.Instance);
    }
    internal static readonly ReturnUnitFactory Instance = new ReturnUnitFactory();
  }
  /// <summary>
  /// Bind link with the same behaviour as BindAsyncStep3: computation first, then binder's async on
  /// the same activation.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncChain : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Unit-to-unit function that returns null (unit). ContextMenuBuilder passes it to
  /// openTabbleContextMenu2 as its callback argument.
  /// </summary>
  [Serializable]
  internal sealed class VoidIdentity : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    [DebuggerNonUserCode]
    internal VoidIdentity() : base() {}
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) {
      return null;
    }
    internal static readonly VoidIdentity Instance = new VoidIdentity();
  }
  /// <summary>
  /// Immediate unit success step, wrapped by ReturnVoidFactory.
  /// </summary>
  [Serializable]
  internal sealed class ReturnVoidStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerNonUserCode]
    internal ReturnVoidStep() : base() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)null);
    }
    internal static readonly ReturnVoidStep Instance = new ReturnVoidStep();
  }
  /// <summary>
  /// Supplies the final continuation in ContextMenuBuilder, so the bound chain ends with unit after
  /// the menu async completes.
  /// </summary>
  [Serializable]
  internal sealed class ReturnVoidFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [DebuggerNonUserCode]
    internal ReturnVoidFactory() : base() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitArg) {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>)ReturnVoidStep.Instance);
    }
    internal static readonly ReturnVoidFactory Instance = new ReturnVoidFactory();
  }
  /// <summary>
  /// Bind link used by ContextMenuBuilder to run the menu-opening async and then
  /// ReturnVoidFactory's async.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncLink : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncLink(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Delayed action that opens the selected-tabble context menu for one tabble shown in a file
  /// panel, using the user data and suggestion result captured at construction.
  /// </summary>
  [Serializable]
  internal sealed class ContextMenuBuilder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public wnd_file_panel FilePanel;
    public Tabbles_decl.userData uid;
    public ISelectableTabble Selectable;
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    [DebuggerNonUserCode]
    internal ContextMenuBuilder(wnd_file_panel filePanel, Tabbles_decl.userData uid, ISelectableTabble selectable, Tabbles_decl.suggestedTabblesComputationResult sugg) : base() {
      this.FilePanel = filePanel;
      this.uid = uid;
      this.Selectable = selectable;
      this.sugg = sugg;
    }
    /// <summary>
    /// Work in the body runs when Invoke is called, not when the returned async starts. The
    /// position and the openTabbleContextMenu2 call are evaluated then, and only the bound async is
    /// deferred.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitArg) {
      {
        AkaEntry entry;
        {
          // Same coordinate conversion as AkaMapper, with the same exception if Selectable's
          // element and the canvas are not in one visual tree.
          Point position = Selectable.ist_uiel.TranslatePoint(p00, (UIElement)FilePanel.canvas_anim);
          bool isSuggested = sugg.stcrAllSuggestedNodes2.Contains(Selectable.ist_ak);
          entry = new AkaEntry(Selectable.ist_ak, Selectable.ist_wctpti, ListItemOrigin.NewAkpFilePanel(position), Selectable.ist_dat, isSuggested);
        }
        // Wraps the single entry in an F# list, so the menu always receives exactly one tabble
        // from this path.
        FSharpList<AkaEntry> akl = FSharpList<AkaEntry>.Cons(entry, FSharpList<AkaEntry>.Empty);
        // Passes null as the second argument, Tkm_selected_tabbles as the menu kind, Some
        // FilePanel as the owning panel, VoidIdentity as the callback and uid. The returned async
        // does nothing until it is started.
        FSharpAsync<Unit> openMenu = mainRec.openTabbleContextMenu2(akl, null, tabble_menu_kind.Tkm_selected_tabbles, FSharpOption<wnd_file_panel>.Some(FilePanel), VoidIdentity.Instance, uid);
        FSharpFunc<Unit, FSharpAsync<Unit>> continuation = ReturnVoidFactory.Instance;
        // Chains openMenu into ReturnVoidFactory's async, so the caller's result is unit once the
        // menu async has completed.
        return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncLink(openMenu, continuation));
      }
    }
  }
  /// <summary>
  /// Bind link with the same behaviour as the other bind steps.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncNode : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncNode(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Takes the ref cell that holds an optional curried menu filler and returns, through callRef,
  /// the function that takes the menu, tabble list, panel and user data in that order.
  /// </summary>
  [Serializable]
  internal sealed class MenuFillerRefInvoker : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_file_panel, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.ItemsControl, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.wnd_file_panel, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>> {
    [DebuggerNonUserCode]
    internal MenuFillerRefInvoker() : base() {}
    public override FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> mf) {
      // The ref cell itself is passed, not its contents, so callRef sees whatever the cell holds
      // at the moment the menu is built.
      return callRef<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>(mf);
    }
    internal static readonly MenuFillerRefInvoker Instance = new MenuFillerRefInvoker();
  }
  /// <summary>
  /// Continuation that shows the captured menu once the preceding async has finished.
  /// </summary>
  [Serializable]
  internal sealed class OpenMenuAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public System.Windows.Controls.ContextMenu Menu;
    [DebuggerNonUserCode]
    internal OpenMenuAction(System.Windows.Controls.ContextMenu menu) : base() {
      this.Menu = menu;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitArg) {
      // Setting IsOpen on a WPF ContextMenu must happen on the thread that owns it. Otherwise the
      // dispatcher check throws InvalidOperationException.
      Menu.IsOpen = true;
      // Zero is an async that completes with unit, so nothing more runs after the menu is shown.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Bind link that BuildContextMenu uses to run menu filling before OpenMenuAction.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncSequence2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindAsyncSequence2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Builds a file context menu for the given tabble list and panel each time it is invoked. Every
  /// invocation creates its own ContextMenu instance.
  /// </summary>
  [Serializable]
  internal sealed class BuildContextMenu : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Tabbles_decl.userData uid;
    public Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> ContextTabbles;
    public TaggerLibCSharp.wnd_file_panel FilePanel;
    [DebuggerNonUserCode]
    internal BuildContextMenu(Tabbles_decl.userData uid, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat> contextTabbles, TaggerLibCSharp.wnd_file_panel filePanel) : base() {
      this.uid = uid;
      this.ContextTabbles = contextTabbles;
      this.FilePanel = filePanel;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // A new menu per invocation means items added by a previous fill never appear in this one.
      ContextMenu menu = new ContextMenu();
      // Display formatting mode makes WPF lay out the menu text on the pixel grid, which gives
      // sharper small text than the default Ideal mode.
      TextOptions.SetTextFormattingMode(menu, TextFormattingMode.Display);
      // InvokeFast applies MenuFillerRefInvoker to gFillFileContextMenu, then passes the menu,
      // ContextTabbles, FilePanel and uid in one call. That call yields the filling async without
      // starting it.
      FSharpAsync<Unit> fillMenu = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>, ItemsControl>.InvokeFast<FSharpList<Tabbles_decl.ctInDbFormat>, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>(MenuFillerRefInvoker.Instance, mainRec.gFillFileContextMenu, (ItemsControl)menu, ContextTabbles, FilePanel, uid);
      // The open step only captures the menu here; it sets IsOpen later, when the bind reaches it.
      FSharpFunc<Unit, FSharpAsync<Unit>> openMenu = new OpenMenuAction(menu);
      // Filling must finish before the menu opens. If the order were swapped, the menu would open
      // empty or change while it is visible.
      return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncSequence2(fillMenu, openMenu));
    }
  }
  [Serializable]
  internal sealed partial class CtMatchPredicate : Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.ctInDbFormat, bool> {
    /// <summary>
    /// File item given at construction, which the predicate compares against ctInDbFormat values.
    /// </summary>
    public TaggerLibCSharp.i_file_item FileItem;
    [DebuggerNonUserCode]
    internal CtMatchPredicate(TaggerLibCSharp.i_file_item fileItem) : base() {
      this.FileItem = fileItem;
    }

  }
}

/*
 * Opens a combo-search tagging dialog from a tabble menu command, then runs a disposal step and a
 * caller-supplied cleanup. A menu click reaches MenuCommandHandler.Invoke, which delays
 * TabbleMenuCommandBody and starts it at once on the clicking thread, under a wrapper that reports
 * crashes except cancellation. The body picks the file-panel search or the desktop search from the
 * menu kind. It then chains Tabbles_decl.disp and the cleanup after that search. The other small
 * classes are function objects that build this chain with AsyncPrimitives.Bind, filter or compare
 * aka entries, or attach and detach WPF click handlers.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
public static partial class mainSplit3 {
  internal sealed partial class TabbleMenuCommandBody : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Builds the async that a menu click runs. closeQuickDialogOfMenu is called synchronously,
    /// before any async work is set up. Then one search computation is chosen and bound in front of
    /// the disposal-and-cleanup step, so the returned async ends only after search, disp and
    /// cleanupCode have run in that order.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      mainSplit3.closeQuickDialogOfMenu(MenuKind, null);
      FSharpAsync<Unit> a;
      Misc.tabble_menu_kind b = MenuKind;
      FSharpOption<TaggerLibCSharp.wnd_file_panel> c;
      TaggerLibCSharp.wnd_file_panel d;
      FSharpList<TaggerLibCSharp.TabbleSelection> e;
      FSharpList<Misc.AkaEntry> f;
      FSharpAsync<Unit> g;
      FSharpFunc<Unit, FSharpAsync<Unit>> h;
      FSharpAsync<Unit> l;
      // Tkm_clickedTabbleInTree and every other kind except Tkm_quick_dialog take the file-panel
      // branch. Only a quick-dialog kind reaches the desktop search.
      if ((object)b is Misc.tabble_menu_kind.Tkm_clickedTabbleInTree || !((object)b is Misc.tabble_menu_kind.Tkm_quick_dialog)) {
        // FilePanel is an F# option, whose None is represented as null, so this tests for a
        // missing panel. In that case fail2 is called and the branch yields an empty async instead
        // of a search.
        if ((object)FilePanel == null) {
          Tabbles_decl.fail2<Unit>("bg894i9krvv,.c");
          l = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        } else {
          c = FilePanel;
          d = c.Value;
          // Only selections that pass NonNegativeAkFilter are kept. AkaFromSaMapper then turns
          // each one into an aka entry and is given the panel d as well.
          e = ListModule.Filter<TaggerLibCSharp.TabbleSelection>(NonNegativeAkFilter.Instance, d.sas);
          f = ListModule.Map<TaggerLibCSharp.TabbleSelection, Misc.AkaEntry>(new AkaFromSaMapper(d), e);
          // The two true arguments fill createComboSearchFp's resetTextFilter and save_undo_info
          // parameters, as they are named in ComboSearchFpInvoker.
          g = mainSplit2b.createComboSearchFp(true, f, true, d, uid);
          h = UnitAsyncFactory.Instance;
          // Binding to UnitAsyncFactory makes this branch end with a plain unit success once the
          // search computation completes.
          l = AsyncPrimitives.MakeAsync<Unit>(new BindComputation(g, h));
        }
      } else {
        // This is reached only when MenuKind is Tkm_quick_dialog, so the cast matches the case
        // already tested.
        Misc.tabble_menu_kind.Tkm_quick_dialog i = (Misc.tabble_menu_kind.Tkm_quick_dialog)(object)MenuKind;
        Misc.QuickDialogContext j = i.item;
        // LtiWithHtwaTupler pairs each tabble of the quick-dialog context with a TabOrigin before
        // the list is handed to the desktop search.
        FSharpList<Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>> k = ListModule.Map<Tabbles_decl.logicalTabbleWithInitData, Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>>(LtiWithHtwaTupler.Instance, j.Tabbles);
        g = mainRec.createComboSearchDesktop(null, k, uid);
        h = SucceedingAsyncProvider.Instance;
        l = AsyncPrimitives.MakeAsync<Unit>(new BindComputation(g, h));
      }
      a = l;
      // The disposal-and-cleanup step is delayed, so disp is not called and cleanupCode does not
      // run while the chain is being built. They run only when execution reaches this step.
      g = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DisposeThenCleanup(cleanupCode));
      h = new ReturnComputation(g);
      // ReturnComputation ignores the search's unit result and hands back the delayed step, giving
      // the order search, then disp, then cleanupCode.
      return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(a, h));
    }
  }

  /// <summary>
  /// Closure over the values one menu command needs. Its Invoke has the RoutedEventHandler
  /// signature, so it can be attached directly as a click handler.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MenuCommandHandler {
    public Tabbles_decl.userData uid;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
    public FSharpFunc<Unit,Unit> cleanupCode;
    public MenuCommandHandler(Tabbles_decl.userData uid, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit,Unit> cleanupCode) {
      this.uid = uid;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }
    /// <summary>
    /// Each click delays a fresh TabbleMenuCommandBody, so every click reruns the close, search and
    /// cleanup with the captured values. StartImmediate runs on the calling thread until the first
    /// asynchronous wait. The null option means no cancellation token is passed, so the default
    /// token is used.
    /// </summary>
    internal void Invoke(System.Object s, System.Windows.RoutedEventArgs ea) {
      FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabbleMenuCommandBody(uid, MenuKind, FilePanel, cleanupCode));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  /// <summary>
  /// Predicate over one active tabble. It is true when that tabble's CurrentTab equals the stored
  /// aka's Tabble under F# generic equality.
  /// </summary>
  [Serializable]
  internal sealed class ActiveTabbleMatchesAka : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public Misc.AkaEntry aka;
    internal ActiveTabbleMatchesAka(Misc.AkaEntry aka) {
      this.aka = aka;
    }
    public override bool Invoke(Tabbles_decl.activeTabbleAndData at2) {
      Tabbles_decl.phTabble a = at2.atdAt.CurrentTab;
      Tabbles_decl.phTabble b = aka.Tabble;
      return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Predicate that is true when no active tabble in the panel's ats matches the aka. If ats is
  /// empty, every aka passes.
  /// </summary>
  [Serializable]
  internal sealed class AkaNotActiveInPanel : FSharpFunc<Misc.AkaEntry, bool> {
    public TaggerLibCSharp.wnd_file_panel fp;
    internal AkaNotActiveInPanel(TaggerLibCSharp.wnd_file_panel fp) {
      this.fp = fp;
    }
    public override bool Invoke(Misc.AkaEntry aka) {
      return !SeqModule.Exists<Tabbles_decl.activeTabbleAndData>((FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>)new ActiveTabbleMatchesAka(aka), (System.Collections.Generic.IEnumerable<Tabbles_decl.activeTabbleAndData>)fp.ats);
    }
  }

  /// <summary>
  /// True only when the aka's Tabble is a PhysicalSetCase tagged PtsFolder. Every other case,
  /// including other physicalTabbleSet tags, gives false. The class holds no state, so one shared
  /// Instance serves every call.
  /// </summary>
  [Serializable]
  internal sealed class PtsTagOneChecker : FSharpFunc<Misc.AkaEntry, bool> {
    internal static readonly PtsTagOneChecker Instance = new PtsTagOneChecker();
    internal PtsTagOneChecker() {}
    public override bool Invoke(Misc.AkaEntry aka) {
      Tabbles_decl.phTabble a = aka.Tabble;
      if ((object)a is Tabbles_decl.phTabble.PhysicalSetCase) {
        Tabbles_decl.phTabble.PhysicalSetCase b = (Tabbles_decl.phTabble.PhysicalSetCase)(object)a;
        if (b.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder) {
          return true;
        }
      }
      return false;
    }
  }

  /// <summary>
  /// Sets the menu item's header to the text block and completes at once. WPF controls can only be
  /// touched from the thread that owns them, so this must run on the menu's UI thread.
  /// </summary>
  [Serializable]
  internal sealed class SetMenuHeaderAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public MenuItem MenuEntry;
    public TextBlock HeaderBlock;
    internal SetMenuHeaderAsync(MenuItem mi, TextBlock tbl) {
      this.MenuEntry = mi;
      this.HeaderBlock = tbl;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      ((HeaderedItemsControl)MenuEntry).Header = (object)HeaderBlock;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the stored async. Binding to it runs
  /// the stored computation after the first one.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    internal ReturnComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// On activation, runs computation1 and then the async that part2 returns for its unit result,
  /// through the library bind on the given context. MakeAsync turns an instance of this class into
  /// an async.
  /// </summary>
  [Serializable]
  internal sealed class BindComputation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal BindComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Subscribes the given delegate to the menu item's Click event. It returns null, which is how F#
  /// represents unit.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public MenuItem MenuEntry;
    internal AddClickHandler(MenuItem mi) {
      this.MenuEntry = mi;
    }
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      MenuEntry.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribes by delegate equality, so removal works only with the same delegate instance that
  /// was added. A new delegate from RoutedHandlerFactory for the same callback has a different
  /// target and does not match.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public MenuItem MenuEntry;
    internal RemoveClickHandler(MenuItem mi) {
      this.MenuEntry = mi;
    }
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      MenuEntry.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback, which takes the sender and then the event args, to the
  /// RoutedEventHandler signature. InvokeFast applies both arguments in one call.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackRoutedHandler {
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;
    public CallbackRoutedHandler(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) {
      this.callback = callback;
    }
    internal void Invoke(System.Object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) {
      FSharpFunc<Object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps the callback in a new CallbackRoutedHandler and returns a delegate bound to its Invoke.
  /// Each call therefore gives a distinct delegate.
  /// </summary>
  [Serializable]
  internal sealed class RoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler> {
    internal static readonly RoutedHandlerFactory Instance = new RoutedHandlerFactory();
    internal RoutedHandlerFactory() {}
    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) {
      return new System.Windows.RoutedEventHandler(new CallbackRoutedHandler(callback).Invoke);
    }
  }

  /// <summary>
  /// Five-argument function object that passes its arguments unchanged, in the same order, to
  /// createComboSearchFp.
  /// </summary>
  [Serializable]
  internal sealed class ComboSearchFpInvoker : OptimizedClosures.FSharpFunc<bool, FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>> {
    internal static readonly ComboSearchFpInvoker Instance = new ComboSearchFpInvoker();
    internal ComboSearchFpInvoker() {}
    public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }
  }

  /// <summary>
  /// Completes the activation with a unit success without doing any work.
  /// </summary>
  [Serializable]
  internal sealed class SuccessReturner : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    internal static readonly SuccessReturner Instance = new SuccessReturner();
    internal SuccessReturner() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }
  }

  /// <summary>
  /// Returns an async that succeeds at once with unit, whatever the argument. It serves as the
  /// final bind of the file-panel search.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
    internal UnitAsyncFactory() {}
    public override FSharpAsync<Unit> Invoke(Unit _arg9) {
      return AsyncPrimitives.MakeAsync<Unit>(SuccessReturner.Instance);
    }
  }

  /// <summary>
  /// Same bind as BindComputation: computation runs first, then the async that binder returns for
  /// its unit result.
  /// </summary>
  [Serializable]
  internal sealed class BindWithBinder : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    internal BindWithBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Calls cleanupCode synchronously when invoked, then returns an async that is already finished.
  /// </summary>
  [Serializable]
  internal sealed class RunCleanupAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit,Unit> cleanupCode;
    internal RunCleanupAsync(FSharpFunc<Unit,Unit> cleanupCode) {
      this.cleanupCode = cleanupCode;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg10) {
      cleanupCode.Invoke((Unit)null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape. DisposeThenCleanup builds it with disp's async as computation and
  /// RunCleanupAsync as binder, so cleanup waits for that async to finish.
  /// </summary>
  [Serializable]
  internal sealed class BindThenContinue : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    internal BindThenContinue(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Builds the tail of a menu command: the async from Tabbles_decl.disp runs first, then
  /// cleanupCode.
  /// </summary>
  [Serializable]
  internal sealed class DisposeThenCleanup : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit,Unit> cleanupCode;
    internal DisposeThenCleanup(FSharpFunc<Unit,Unit> cleanupCode) {
      this.cleanupCode = cleanupCode;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // disp is called here, when the delayed step starts, not when DisposeThenCleanup is
      // constructed.
      FSharpAsync<Unit> a = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> b = new RunCleanupAsync(cleanupCode);
      return AsyncPrimitives.MakeAsync<Unit>(new BindThenContinue(a, b));
    }
  }

  /// <summary>
  /// Same as ReturnComputation: it ignores the unit argument and returns the stored async.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    internal ReturnStoredComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Same bind shape as BindComputation: computation1 runs before the async that part2 returns.
  /// </summary>
  [Serializable]
  internal sealed class SequenceComputations : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class MenuCommandState : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Captured state for a menu command that carries a list of aka entries in addition to the user
    /// data, menu kind, optional file panel and cleanup callback that MenuCommandHandler also
    /// holds.
    /// </summary>
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind MenuKind;
    public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
    public FSharpFunc<Unit,Unit> cleanupCode;
    internal MenuCommandState(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit,Unit> cleanupCode) {
      this.uid = uid;
      this.akas = akas;
      this.MenuKind = tkm;
      this.FilePanel = mfp2;
      this.cleanupCode = cleanupCode;
    }
  }
}

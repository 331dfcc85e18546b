/*
 * Handles input from the global search window and a related flag, written as F# closure classes
 * that build and start async workflows. SearchKeyDownHandler starts SearchKeyAsync for each key
 * event: Escape closes the window, and Return reads the trimmed text, closes the window and runs
 * the search handler held in gactivateSearchDesktop for the user's "is tagged" tabble.
 * SearchButtonClickHandler sets configFile.gSearchInComments to true inside Tabbles_decl.critSec.
 * Both start their work with StartImmediate, wrapped by
 * Misc.catchAsyncExcAndShowCrashExceptCanceled. The remaining classes attach or detach
 * RoutedEventHandlers on a CheckBox and adapt curried F# callbacks into such handlers.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class wndInvisible {
  internal sealed partial class CurriedHandlerFactory : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>, 
                      FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> {
    /// <summary>
    /// Passes the reference cell to MiscBeforeDb.callRef and returns the curried five-argument
    /// function it yields. SearchKeyAsync applies this to gactivateSearchDesktop, so the search
    /// runs whatever function the cell holds at that moment.
    /// </summary>
    public override FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>> mf) {
      return MiscBeforeDb.callRef(mf);
    }
    /// <summary>
    /// The factory holds no state, so one shared instance serves every key event.
    /// </summary>
    internal static readonly CurriedHandlerFactory Instance = new CurriedHandlerFactory();
  }

  [Serializable]
  internal sealed class ReturnUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal ReturnUnitAsync2() { }
    /// <summary>
    /// Completes at once with a unit result, through the given activation context.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, 
             (Unit)null);
    }
    internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
  }

  [Serializable]
  internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal UnitAsyncFactory() { }
    /// <summary>
    /// Each call gives a new async that only returns unit. It is used as the binder after the
    /// search, so the bound workflow ends without further work.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync2.Instance);
    }
    internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
  }

  [Serializable]
  internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation and then the async the binder returns, in the same activation context. An
    /// exception or cancellation in computation flows through ctxt and skips the binder.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, 
             computation, binder);
    }
  }

  [Serializable]
  internal sealed class SearchKeyAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Captured user data; its udUid, udColorGeneric and udUserName describe the tabble that is
    /// searched.
    /// </summary>
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndGlobalSearch wndSearch;

    /// <summary>
    /// The key event that triggered this run; it is read only when the workflow starts.
    /// </summary>
    public System.Windows.Input.KeyEventArgs kea;

    internal SearchKeyAsync(Tabbles_decl.userData uid, TaggerLibCSharp.wndGlobalSearch wndSearch, System.Windows.Input.KeyEventArgs kea) {
      this.uid = uid;
      this.wndSearch = wndSearch;
      this.kea = kea;
    }

    /// <summary>
    /// Each gesture is built from a key alone, so it has no modifiers. Matches is given a null
    /// target, so only the key and modifier state of kea are compared. Keys other than Escape and
    /// Return yield an async that does nothing.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      System.Windows.Input.KeyGesture keyGesture = 
      new System.Windows.Input.KeyGesture(System.Windows.Input.Key.Escape);

      System.Windows.Input.KeyGesture keyGesture2 = 
      new System.Windows.Input.KeyGesture(System.Windows.Input.Key.Return);

      if (keyGesture.Matches((object)null, kea)) {
        wndSearch.Close();
        return DefaultAsyncBuilder.Zero();
      }

      if (keyGesture2.Matches((object)null, kea)) {
        // The text is read before Close is called. An empty or all-space entry still starts a
        // search, with Some("").
        string search_string = wndSearch.txtSearch.Text.Trim();
        wndSearch.Close();

        // Init data for the tabble: a readable name from Misc.stringOfAkForTabble, the
        // "--istagged" option, and the user's generic colour and user name. The positional flags
        // and the final null option are passed through unchanged.
        Tabbles_decl.initTabbleElementData folder = 
        new Tabbles_decl.initTabbleElementData(Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, 
            Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsIsTagged(uid.udUid))), 
            FSharpOption<string>.Some("--istagged"), 
            false, 
            true, 
            uid.udColorGeneric, 
            false, 
            FSharpOption<string>.Some(uid.udUserName), 
            false, 
            (FSharpOption<int>)null);

        // A second phTabble for the same uid, used as the key that folder is paired with in
        // logicalTabbleWithInitData.
        Tabbles_decl.phTabble tab = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsIsTagged(uid.udUid));
        FSharpOption<Misc.ctToHighlight> ctToHighlight = null;

        // InvokeFast applies the factory to gactivateSearchDesktop and then to the search text,
        // tabble, origin and a null highlight. The final Invoke(uid) supplies the fifth argument.
        // The result is an async that has not yet started.
        FSharpAsync<Unit> computation = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>, FSharpOption<string>>.InvokeFast(
        (FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>, FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>)
        CurriedHandlerFactory.Instance, 
        gactivateSearchDesktop,
        FSharpOption<string>.Some(search_string),
        new Tabbles_decl.logicalTabbleWithInitData(tab, folder),
        Tabbles_decl.TabOrigin.Htwa_from_dialog, 
        ctToHighlight).Invoke(uid);

        FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory.Instance;

        // The search is bound to the unit factory, so this workflow completes once the search
        // completes.
        return AsyncPrimitives.MakeAsync<Unit>
        (new BindAsyncStep(computation, binder));
      }
      else {
        return DefaultAsyncBuilder.Zero();
      }
    }
  }

  [Serializable, 
   System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Auto, 
    CharSet=System.Runtime.InteropServices.CharSet.Auto), 
   System.Runtime.CompilerServices.SpecialName, 
   CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class SearchKeyDownHandler {
    public Tabbles_decl.userData uid;

    public TaggerLibCSharp.wndGlobalSearch wndSearch;

    public SearchKeyDownHandler(Tabbles_decl.userData uid, TaggerLibCSharp.wndGlobalSearch wndSearch) {
      this.uid = uid;
      this.wndSearch = wndSearch;
    }

    /// <summary>
    /// Runs once per KeyDown event. Delay postpones reading kea until the workflow starts.
    /// StartImmediate starts the workflow on the calling thread, so the text read and Close run
    /// before the search's first asynchronous wait. A null token means the default cancellation
    /// token is used.
    /// </summary>
    internal void Invoke(object s, System.Windows.Input.KeyEventArgs kea) {
      FSharpAsync<Unit> computation = 

      DefaultAsyncBuilder.Delay<Unit>
      (new SearchKeyAsync(uid, wndSearch, kea));

      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  [Serializable]
  internal sealed class CheckedHandlerAttacher : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public System.Windows.Controls.CheckBox eventTarget;

    internal CheckedHandlerAttacher(System.Windows.Controls.CheckBox eventTarget) { this.eventTarget = eventTarget; }

    /// <summary>
    /// CheckBox is cast to its ToggleButton base to reach Checked. Unit is returned as null.
    /// </summary>
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ToggleButton)eventTarget).Checked += eventDelegate;
      return null;
    }
  }

  [Serializable]
  internal sealed class CheckedHandlerDetacher : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public System.Windows.Controls.CheckBox eventTarget;

    internal CheckedHandlerDetacher(System.Windows.Controls.CheckBox eventTarget) { this.eventTarget = eventTarget; }

    /// <summary>
    /// Removes the handler only when it is passed the same delegate instance that was attached
    /// earlier.
    /// </summary>
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ToggleButton)eventTarget).Checked -= eventDelegate;
      return null;
    }
  }

  [Serializable, 
   System.Runtime.InteropServices.StructLayout(
   System.Runtime.InteropServices.LayoutKind.Auto, 
   CharSet=System.Runtime.InteropServices.CharSet.Auto), 
   System.Runtime.CompilerServices.SpecialName, 
   CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedEventCallbackInvoker {
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) { this.callback = callback; }

    /// <summary>
    /// Forwards sender and arguments to the curried callback in one InvokeFast call.
    /// </summary>
    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) {
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class RoutedEventHandlerFactory : 
  FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>>, System.Windows.RoutedEventHandler> {
    internal RoutedEventHandlerFactory() { }

    /// <summary>
    /// Each call wraps the callback in a new object and delegate. Two calls with the same callback
    /// give delegates that are not equal, so detaching must use the instance returned here.
    /// </summary>
    public override System.Windows.RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) {
      return new System.Windows.RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
  }

  [Serializable]
  internal sealed class EnableSearchInComments : FSharpFunc<Unit, Unit> {
    internal EnableSearchInComments() { }

    /// <summary>
    /// Only sets the flag to true; nothing in this code sets it back to false.
    /// </summary>
    public override Unit Invoke(Unit unitVar0) {
      configFile.gSearchInComments = true;
      return null;
    }
    internal static readonly EnableSearchInComments Instance = new EnableSearchInComments();
  }

  [Serializable]
  internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    internal CompletedUnitAsync() { }
    /// <summary>
    /// Same as ReturnUnitAsync2: it succeeds at once with unit.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, 
             (Unit)null);
    }
    internal static readonly CompletedUnitAsync Instance = new CompletedUnitAsync();
  }

  [Serializable]
  internal sealed class CompletedUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal CompletedUnitAsyncFactory() { }
    /// <summary>
    /// Serves as the binder after the critical section, so the workflow ends when critSec's async
    /// completes.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitAsync.Instance);
    }
    internal static readonly CompletedUnitAsyncFactory Instance = new CompletedUnitAsyncFactory();
  }

  [Serializable]
  internal sealed class ContinueWithUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;

    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal ContinueWithUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation and then the binder's async in the same context; failures skip the binder.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, 
             computation, binder);
    }
  }

  [Serializable]
  internal sealed class CriticalSectionAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal CriticalSectionAsync() { }

    /// <summary>
    /// EnableSearchInComments is handed to critSec, so the flag write runs inside critSec's async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      FSharpAsync<Unit> computation = 
      
        Tabbles_decl.critSec((FSharpFunc<Unit, Unit>)EnableSearchInComments.Instance);
      
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedUnitAsyncFactory.Instance;

      return AsyncPrimitives.MakeAsync<Unit>
      (new ContinueWithUnitAsync(computation, binder));
    }

    internal static readonly CriticalSectionAsync Instance = new CriticalSectionAsync();
  }

  [Serializable, 
   System.Runtime.InteropServices.StructLayout(
    System.Runtime.InteropServices.LayoutKind.Auto, 
    CharSet=System.Runtime.InteropServices.CharSet.Auto), 
   System.Runtime.CompilerServices.SpecialName, 
   CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SearchButtonClickHandler {
    /// <summary>
    /// Ignores its sender and event arguments. Delay makes the critical section start only when
    /// StartImmediate runs the wrapped workflow.
    /// </summary>
    internal static void Invoke(object s, System.Windows.RoutedEventArgs ea) {
      FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay<Unit>(CriticalSectionAsync.Instance);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<System.Threading.CancellationToken>)null);
    }
  }

  [Serializable]
  internal sealed class UncheckedHandlerAttacher : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public System.Windows.Controls.CheckBox eventTarget;

    internal UncheckedHandlerAttacher(System.Windows.Controls.CheckBox eventTarget) { this.eventTarget = eventTarget; }

    /// <summary>
    /// The Unchecked counterpart of CheckedHandlerAttacher, using the same ToggleButton cast.
    /// </summary>
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ToggleButton)eventTarget).Unchecked += eventDelegate;
      return null;
    }
  }

  [Serializable]
  internal sealed class UncheckedHandlerDetacher : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {
    public System.Windows.Controls.CheckBox eventTarget;

    internal UncheckedHandlerDetacher(System.Windows.Controls.CheckBox eventTarget) { this.eventTarget = eventTarget; }

    /// <summary>
    /// Needs the same delegate instance that was attached to remove it from Unchecked.
    /// </summary>
    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      ((System.Windows.Controls.Primitives.ToggleButton)eventTarget).Unchecked -= eventDelegate;
      return null;
    }
  }

  [Serializable, 
   System.Runtime.InteropServices.StructLayout(
   System.Runtime.InteropServices.LayoutKind.Auto, 
   CharSet=System.Runtime.InteropServices.CharSet.Auto), 
   System.Runtime.CompilerServices.SpecialName, 
   CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedEventCallbackWrapper {
    public FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback;

    public RoutedEventCallbackWrapper(FSharpFunc<object, FSharpFunc<System.Windows.RoutedEventArgs, Unit>> callback) { this.callback = callback; }

    /// <summary>
    /// Forwards both delegate arguments to the curried callback in one call, as
    /// RoutedEventCallbackInvoker does.
    /// </summary>
    internal void Invoke(object delegateArg0, System.Windows.RoutedEventArgs delegateArg1) {
      FSharpFunc<object, System.Windows.RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }
}

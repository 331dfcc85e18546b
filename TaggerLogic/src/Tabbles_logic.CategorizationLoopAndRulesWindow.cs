/*
 * Builds a background loop as a chain of F# async steps, and wires event handlers for the rules
 * window. DelayedStart wraps the loop in a try-with, and the loop repeats without end. Each pass
 * runs bg(), then waits up to six seconds on Misc.gAwakeThreadCategorizationTasks, then runs
 * disp(), then reads a file list under critSec and passes it to RemoveDeletedFilesAsync. Each step
 * object holds only what the next step needs, usually uid, and builds the next async when it is
 * invoked, so nothing runs until the outer async is started. The window part turns curried F#
 * handlers into WPF delegates and adds or removes them on the window's Closing and KeyDown events
 * and on the search box's TextChanged event.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Windows.Threading;
using System.DirectoryServices.AccountManagement;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

public static partial class Tabbles_logic
{
  /// <summary>
  /// Last step of a loop pass, invoked once disp()'s async has finished. It reads the list from
  /// TakeFilesToRemoveFromHistory through critSec, then hands that list to RemoveDeletedFilesAsync
  /// together with uid.
  /// </summary>
  [Serializable]
  internal sealed class FileListLoader : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Passed unchanged from DelayedStart through every step down to RemoveDeletedFilesAsync; the
    /// step classes never read or change it themselves.
    /// </summary>
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal FileListLoader(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // critSec receives the function object rather than its result, so
      // TakeFilesToRemoveFromHistory is not run by this line; only the async is built.
      FSharpAsync<FSharpList<Tabbles_decl.fileInDbFormat>> computation = Tabbles_decl.critSec((FSharpFunc<Unit, FSharpList<Tabbles_decl.fileInDbFormat>>) Tabbles_logic.TakeFilesToRemoveFromHistory.Instance);
      FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> binder = (FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>) new Tabbles_logic.RemoveDeletedFilesAsync(uid);
      // BindDeletedFileListAsync runs the computation and feeds its list to the binder. An
      // exception in either step propagates through the binds up to the TryWith set up in
      // DelayedStart.
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindDeletedFileListAsync(computation, binder));
    }
  }

  /// <summary>
  /// Sequences two unit asyncs: it runs disp()'s async in the caller's continuation context, then
  /// the async that FileListLoader builds from its unit result.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Receives the bool from the wait and ignores it, so a signal (true) and a six-second timeout
  /// (false) both lead into the same disp() and file-list work.
  /// </summary>
  [Serializable]
  internal sealed class DisposeThenLoad : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal DisposeThenLoad(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(bool signaled)
    {
      // The call to disp() here only obtains its async; whatever that async does happens when the
      // bind runs it, strictly before FileListLoader is invoked.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.FileListLoader(uid);
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncBindStep3(computation, binder));
    }
  }

  /// <summary>
  /// Bind for a bool-producing async: it runs the wait and passes its true or false result on to
  /// DisposeThenLoad.
  /// </summary>
  [Serializable]
  internal sealed class AwaitBoolBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AwaitBoolBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Waits on the shared handle Misc.gAwakeThreadCategorizationTasks, so code elsewhere can wake
  /// the loop early by setting it. If nothing sets it, the pass still goes on once the timeout
  /// expires.
  /// </summary>
  [Serializable]
  internal sealed class AwaitThreadSignal : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal AwaitThreadSignal(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The timeout is in milliseconds, so Some(6000) caps the wait at six seconds.
      // AwaitWaitHandle yields true if the handle was signalled and false if the time ran out.
      FSharpAsync<bool> computation = FSharpAsync.AwaitWaitHandle((System.Threading.WaitHandle) Misc.gAwakeThreadCategorizationTasks, FSharpOption<int>.Some(6000));
      FSharpFunc<bool, FSharpAsync<Unit>> binder = (FSharpFunc<bool, FSharpAsync<Unit>>) new Tabbles_logic.DisposeThenLoad(uid);
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AwaitBoolBind(computation, binder));
    }
  }

  /// <summary>
  /// Sequences bg()'s async before the async that AwaitThreadSignal builds, running both in the
  /// caller's context.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncUnitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// First step of every loop pass. It obtains bg()'s async and binds AwaitThreadSignal after it,
  /// so the wait starts only once that async has completed.
  /// </summary>
  [Serializable]
  internal sealed class BackgroundStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal BackgroundStart(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.AwaitThreadSignal(uid);
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.AsyncUnitBind(computation, binder));
    }
  }

  [Serializable]
  internal sealed class PollLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Copied into a new BackgroundStart on each pass, so every pass works with the uid given to
    /// DelayedStart.
    /// </summary>
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal PollLoop(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The loop runs for as long as the program does. Delay makes every pass call
      // BackgroundStart.Invoke again, which builds a fresh wait-and-process chain.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.While((FSharpFunc<Unit, bool>) Tabbles_logic.AlwaysTrue.Instance, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.BackgroundStart(uid)));
    }
  }

  /// <summary>
  /// Completes at once by calling the success continuation with unit, without awaiting anything.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly Tabbles_logic.ReturnUnit2 Instance = new Tabbles_logic.ReturnUnit2();

    [DebuggerNonUserCode]
    internal ReturnUnit2() {}

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Shared instance whose Invoke returns an async that does no work and finishes immediately with
  /// unit, built on ReturnUnit2.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly Tabbles_logic.UnitAsyncFactory3 Instance = new Tabbles_logic.UnitAsyncFactory3();

    [DebuggerNonUserCode]
    internal UnitAsyncFactory3() {}

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) Tabbles_logic.ReturnUnit2.Instance);
    }
  }

  [Serializable]
  internal sealed partial class BindState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindState(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation in the given context, then runs the async that binder builds from its unit
    /// result. It has the same shape as AsyncUnitBind and AsyncBindStep3.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Always returns Some, so TryWith treats every exception as handled and runs
  /// HandleLoopException's async instead of rethrowing. The While loop it interrupted is not
  /// resumed by the TryWith itself.
  /// </summary>
  [Serializable]
  internal sealed class ExceptionToAsyncHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    internal static readonly Tabbles_logic.ExceptionToAsyncHandler Instance = new Tabbles_logic.ExceptionToAsyncHandler();

    [DebuggerNonUserCode]
    internal ExceptionToAsyncHandler() {}

    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<Unit>>.Some(Tabbles_logic.HandleLoopException(x));
    }
  }

  /// <summary>
  /// Runs computation with ExceptionToAsyncHandler attached. Exceptions raised inside it, including
  /// those thrown while later steps are being built, reach the handler.
  /// </summary>
  [Serializable]
  internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal TryWithHandler(FSharpAsync<Unit> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>) Tabbles_logic.ExceptionToAsyncHandler.Instance);
    }
  }

  /// <summary>
  /// Entry point of the loop. Delay defers invoking PollLoop until the returned async is run, so
  /// building and running the loop both happen inside the TryWith.
  /// </summary>
  [Serializable]
  internal sealed class DelayedStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal DelayedStart(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new Tabbles_logic.PollLoop(uid));
      return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.TryWithHandler(computation));
    }
  }

  /// <summary>
  /// The add half of an add/remove pair for the rules window's Closing event, in the form an F#
  /// event wrapper needs. The cast to Window selects the base-class event.
  /// </summary>
  [Serializable]
  internal sealed class WindowClosingAdder : FSharpFunc<System.ComponentModel.CancelEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TaggerLibCSharp.wnd_rules eventTarget;

    [DebuggerNonUserCode]
    internal WindowClosingAdder(TaggerLibCSharp.wnd_rules eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.ComponentModel.CancelEventHandler eventDelegate)
    {
      ((Window) eventTarget).Closing += (System.ComponentModel.CancelEventHandler) eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// -= removes by delegate equality, so it must receive the same delegate instance that was added.
  /// A new bridge around the same callback would not match and would leave the handler attached.
  /// </summary>
  [Serializable]
  internal sealed class WindowClosingRemover : FSharpFunc<System.ComponentModel.CancelEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TaggerLibCSharp.wnd_rules eventTarget;

    [DebuggerNonUserCode]
    internal WindowClosingRemover(TaggerLibCSharp.wnd_rules eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.ComponentModel.CancelEventHandler eventDelegate)
    {
      ((Window) eventTarget).Closing -= (System.ComponentModel.CancelEventHandler) eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Holds a curried F# function and exposes it as a two-parameter method that fits the
  /// CancelEventHandler signature.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CancelEventBridge
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback;

    public CancelEventBridge(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, System.ComponentModel.CancelEventArgs args)
    {
      // InvokeFast passes both arguments in one call when the callback supports it, instead of
      // applying sender first and then args.
      FSharpFunc<object, System.ComponentModel.CancelEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Each Invoke creates a new bridge and delegate, so two calls with the same callback return
  /// handlers that are not equal to each other.
  /// </summary>
  [Serializable]
  internal sealed class CancelEventBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>>, System.ComponentModel.CancelEventHandler>
  {
    internal static readonly Tabbles_logic.CancelEventBridgeFactory Instance = new Tabbles_logic.CancelEventBridgeFactory();

    [DebuggerNonUserCode]
    internal CancelEventBridgeFactory() {}

    public override System.ComponentModel.CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.ComponentModel.CancelEventArgs, Unit>> callback)
    {
      return new System.ComponentModel.CancelEventHandler(new Tabbles_logic.CancelEventBridge(callback).Invoke);
    }
  }

  /// <summary>
  /// Turns closing the rules window into hiding it. It acts on Globals.gWndRules rather than on the
  /// sender s.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
  internal static class WindowCloseHandler
  {
    internal static void Invoke(object s, System.ComponentModel.CancelEventArgs ea)
    {
      ((Window) Globals.gWndRules).Hide();
      // Cancelling keeps the window from closing. WPF does not allow a closed window to be shown
      // again, so only a hidden window can be reopened.
      ea.Cancel = true;
    }
  }

  /// <summary>
  /// Same add/remove pattern as the Closing pair, here for KeyDown on the window seen as a
  /// UIElement.
  /// </summary>
  [Serializable]
  internal sealed class KeyDownAdder : FSharpFunc<KeyEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TaggerLibCSharp.wnd_rules eventTarget;

    [DebuggerNonUserCode]
    internal KeyDownAdder(TaggerLibCSharp.wnd_rules eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(KeyEventHandler eventDelegate)
    {
      ((UIElement) eventTarget).KeyDown += (KeyEventHandler) eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// As with the Closing remover, this only detaches a handler if given the exact delegate instance
  /// that was added.
  /// </summary>
  [Serializable]
  internal sealed class KeyDownRemover : FSharpFunc<KeyEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TaggerLibCSharp.wnd_rules eventTarget;

    [DebuggerNonUserCode]
    internal KeyDownRemover(TaggerLibCSharp.wnd_rules eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(KeyEventHandler eventDelegate)
    {
      ((UIElement) eventTarget).KeyDown -= (KeyEventHandler) eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Adapts a curried F# key handler to the (sender, args) shape of KeyEventHandler, in the same
  /// way as CancelEventBridge.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class KeyEventBridge
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

    public KeyEventBridge(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, KeyEventArgs args)
    {
      FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Creates a new bridge and delegate on each call, so keep the returned handler if it must be
  /// removed later.
  /// </summary>
  [Serializable]
  internal sealed class KeyEventBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
  {
    internal static readonly Tabbles_logic.KeyEventBridgeFactory Instance = new Tabbles_logic.KeyEventBridgeFactory();

    [DebuggerNonUserCode]
    internal KeyEventBridgeFactory() {}

    public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
    {
      return new KeyEventHandler(new Tabbles_logic.KeyEventBridge(callback).Invoke);
    }
  }

  /// <summary>
  /// Handles Ctrl+F and Ctrl+E anywhere in the rules window by moving focus to its search box.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SearchShortcutHandler
  {
    internal static void Invoke(object s, KeyEventArgs kea)
    {
      // The gestures are rebuilt on every key press. The modifiers must equal Control exactly, so
      // Ctrl+Shift+F does not match and falls through.
      KeyGesture ctrlF = new KeyGesture(Key.F, ModifierKeys.Control);
      KeyGesture ctrlE = new KeyGesture(Key.E, ModifierKeys.Control);
      // Matches gets a null target because a KeyGesture compares only the key and modifiers in
      // kea. Any other key returns without setting Handled, so the event keeps routing.
      if (!ctrlF.Matches((object) null, (InputEventArgs) kea) && !ctrlE.Matches((object) null, (InputEventArgs) kea))
        return;
      // Handled is set only after focus has moved, which stops other KeyDown handlers further
      // along the route from acting on the same shortcut.
      Tabbles_decl.setFocus(Globals.gWndRules.txtSearch);
      ((RoutedEventArgs) kea).Handled = true;
    }
  }

  [Serializable]
  internal sealed partial class SearchTextChangedSubscriber : FSharpFunc<TextChangedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public TextBox eventTarget;

    [DebuggerNonUserCode]
    internal SearchTextChangedSubscriber(TextBox eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Each call adds a further subscription, so invoking this twice with one handler makes it run
    /// twice for each text change.
    /// </summary>
    public override Unit Invoke(TextChangedEventHandler eventDelegate)
    {
      eventTarget.TextChanged += eventDelegate;
      return (Unit) null;
    }
  }
}

/*
 * Builds the F# async closures behind a registration window and a corporate license activation. A
 * click on the register button starts a workflow that removes the current user's activation from
 * both databases, reports the outcome with a message box or popup, and then closes the window. A
 * separate chain runs the corporate activation procedure for a license serial inside a callback
 * that receives a Db.tabblesEntities, and yields the integer from the procedure's output
 * parameter. Another chain awaits Tabbles_decl.disp(), processes an activation result, then
 * re-enables the register button and fires a success callback. Each Bind* class sequences one
 * computation into its continuation through AsyncPrimitives.Bind, and small helpers turn curried
 * F# click callbacks into RoutedEventHandler delegates and add them to or remove them from a
 * button.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System;
using System.Diagnostics;
using static System.Environment;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;
using PdfiumViewer;
using TaggerLibCSharp;
using static Tabbles_decl;
public static partial class MiscAfterDb
{
  internal sealed partial class ActivationMessageHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Receives the (internetError, dbError) pair from the activation removal. dbError is tested
    /// first, so when both flags are true only the database message is shown, and the free-version
    /// popup appears only when both are false. Each branch ends in an empty computation with the
    /// window close chained after it, so the window closes in all three cases once the message box
    /// or popup call has returned. For example, (false, true) shows activationKeyNotFreedOtherError
    /// and then closes the window.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> _arg1)
    {
      var internetError = _arg1.Item1;
      var dbError = _arg1.Item2;
      FSharpAsync<Unit> computation;
      MessageBoxResult arg2;
      if (dbError)
      {
        arg2 = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.activationKeyNotFreedOtherError), Tabbles_decl.sd(Resource1.warning), null, MessageBoxButton.OK, true);
        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        if (internetError)
        {
          arg2 = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.activationKeyNotFreedInternet), Tabbles_decl.sd(Resource1.warning), null, MessageBoxButton.OK, true);
          computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          // An empty list is passed, so the popup gets no (label, computation) entries.
          popup.showPopup(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.freeVersion_2), ListModule.Empty<Tuple<string, FSharpAsync<Unit>>>());
          computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }

      // Delay keeps CloseWindowAsync from running while this method builds the workflow; it runs
      // only when the binder hands it on after computation has finished.
      FSharpAsync<Unit> closeWindow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CloseWindowAsync(Window));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ReturnComputation(closeWindow);
      return AsyncPrimitives.MakeAsync(new SequenceAsyncSteps(computation, binder));
    }
  }

  /// <summary>
  /// Sequences the removal call into ActivationMessageHandler, passing the (internetError, dbError)
  /// pair unchanged as the binder's argument.
  /// </summary>
  [Serializable]
  internal sealed class BindActivationRemoval : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<bool, bool>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindActivationRemoval(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder)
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
  /// Body of the click workflow. Because it is created through Delay, the removal in both databases
  /// starts only when the workflow runs, not when the click handler builds it.
  /// </summary>
  [Serializable]
  internal sealed class RegistrationFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_register registerWindow;
    [DebuggerNonUserCode]
    internal RegistrationFlow(wnd_register registerWindow)
    {
      this.registerWindow = registerWindow;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      userData uid = Misc.getUid();
      FSharpAsync<Tuple<bool, bool>> computation = activation.removeActivationInBothDatabasesForCurrentUser();
      FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder = new ActivationMessageHandler(registerWindow);
      return AsyncPrimitives.MakeAsync(new BindActivationRemoval(computation, binder));
    }
  }

  /// <summary>
  /// Holds the register window so that an ordinary instance method can serve as the button's routed
  /// event handler.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RegisterClickHandler
  {
    public wnd_register registerWindow;
    public RegisterClickHandler(wnd_register registerWindow)
    {
      this.registerWindow = registerWindow;
    }

    /// <summary>
    /// StartImmediate begins the workflow on the thread raising Click, so synchronous parts such as
    /// the message boxes run there until the first asynchronous step. The workflow is wrapped by
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled before it starts. The null argument is F#'s
    /// None, so the default cancellation token is used.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RegistrationFlow(registerWindow));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Adds a handler to the captured button's Click and returns null, F#'s unit value.
  /// RemoveClickHandler2 is its counterpart.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal AddClickHandler2(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal only matches a delegate equal to the one that was added. ClickHandlerFactory builds a
  /// new ClickCallbackInvoker on every call, so a delegate from a second factory call will not
  /// remove the one from the first.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
    [DebuggerNonUserCode]
    internal RemoveClickHandler2(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# function, taking the sender and then the arguments, to the two-argument
  /// delegate shape. InvokeFast applies both arguments in one call when the function supports it,
  /// instead of building an intermediate closure.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ClickCallbackInvoker
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
    public ClickCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Converts a curried click callback into a RoutedEventHandler. The factory has no state, so
  /// Instance is shared, but every Invoke returns a new delegate over a new invoker.
  /// </summary>
  [Serializable]
  internal sealed class ClickHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal ClickHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new ClickCallbackInvoker(callback).Invoke);
    }

    internal static readonly ClickHandlerFactory Instance = new ClickHandlerFactory();
  }

  /// <summary>
  /// Completes the async continuation at once with the stored integer, so the bound continuation
  /// receives the activation value without further waiting.
  /// </summary>
  [Serializable]
  internal sealed class SuccessResult : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int value;
    [DebuggerNonUserCode]
    internal SuccessResult(int value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncActivation<int>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Last step of the corporate chain, run against the entities object that
  /// sqlServerInterop.ccr_toDel supplies.
  /// </summary>
  [Serializable]
  internal sealed class ActivateCorporateLicense : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public licenseData x;
    public userData ud;
    public Db.tabblesEntities dd;
    [DebuggerNonUserCode]
    internal ActivateCorporateLicense(licenseData x, userData ud, Db.tabblesEntities dd)
    {
      this.x = x;
      this.ud = ud;
      this.dd = dd;
    }

    /// <summary>
    /// The procedure gets the user's name and password, then the user name again together with the
    /// license serial, and it fills two output parameters. Misc.failIfNoAuth checks authResult
    /// before temp is read, so the authentication outcome is dealt with first. The integer handed
    /// on comes from temp, which replaces the call's own return value. If temp is left null,
    /// reading .Value throws InvalidOperationException.
    /// </summary>
    public override FSharpAsync<int> Invoke(Unit _arg2)
    {
      int? temp = default, authResult = default;
      int wrap = dd.activateTabblesCorporate(ud.udUserName, ud.udPassword, ref authResult, ud.udUserName, x.ldSerial, ref temp);
      Misc.failIfNoAuth(authResult);
      wrap = temp.Value;
      return AsyncPrimitives.MakeAsync(new SuccessResult(wrap));
    }
  }

  /// <summary>
  /// Sequences Tabbles_decl.bg() into ActivateCorporateLicense; the binder ignores the unit result
  /// of the first step.
  /// </summary>
  [Serializable]
  internal sealed class BindCorporateActivation : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<int>> binder;
    [DebuggerNonUserCode]
    internal BindCorporateActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class DelayedCorporateActivation : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public licenseData x;
    public userData ud;
    public Db.tabblesEntities dd;
    [DebuggerNonUserCode]
    internal DelayedCorporateActivation(licenseData x, userData ud, Db.tabblesEntities dd)
    {
      this.x = x;
      this.ud = ud;
      this.dd = dd;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      // The corporate activation call is bound after Tabbles_decl.bg() completes, so the
      // database call never runs before that step.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<int>> binder = new ActivateCorporateLicense(x, ud, dd);
      return AsyncPrimitives.MakeAsync(new BindCorporateActivation(computation, binder));
    }
  }

  /// <summary>
  /// Receives the entities object from sqlServerInterop.ccr_toDel and wraps the activation in
  /// Delay, so nothing uses dd until the returned async runs.
  /// </summary>
  [Serializable]
  internal sealed class CorporateActivationFromEntities : FSharpFunc<Db.tabblesEntities, FSharpAsync<int>>
  {
    public licenseData x;
    public userData ud;
    [DebuggerNonUserCode]
    internal CorporateActivationFromEntities(licenseData x, userData ud)
    {
      this.x = x;
      this.ud = ud;
    }

    public override FSharpAsync<int> Invoke(Db.tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DelayedCorporateActivation(x, ud, dd));
    }
  }

  /// <summary>
  /// Entry point of the corporate chain. It hands CorporateActivationFromEntities to
  /// sqlServerInterop.ccr_toDel, which provides the Db.tabblesEntities the callback needs.
  /// </summary>
  [Serializable]
  internal sealed class CorporateActivationToDelete : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public licenseData x;
    public userData ud;
    [DebuggerNonUserCode]
    internal CorporateActivationToDelete(licenseData x, userData ud)
    {
      this.x = x;
      this.ud = ud;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      return sqlServerInterop.ccr_toDel<int>(new CorporateActivationFromEntities(x, ud));
    }
  }

  /// <summary>
  /// Predicate that compares a string with the license serial. string.Equals(string, string) is
  /// ordinal and case-sensitive, so "ABC" does not match "abc", and two nulls compare equal.
  /// </summary>
  [Serializable]
  internal sealed class SerialMatcher : FSharpFunc<string, bool>
  {
    public licenseData s;
    [DebuggerNonUserCode]
    internal SerialMatcher(licenseData s)
    {
      this.s = s;
    }

    public override bool Invoke(string h)
    {
      return string.Equals(h, s.ldSerial);
    }
  }

  /// <summary>
  /// Final step of the result chain. It sets btn_register enabled, then invokes
  /// onRegSuccessfulCloseNag with null (the unit value) and finishes with an empty computation.
  /// Because it is the binder of BindRegisterEnable, it runs only after gestisciActivResult has
  /// completed.
  /// </summary>
  [Serializable]
  internal sealed class RegisterEnableAndNotify : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;
    public wnd_register registerWindow;
    [DebuggerNonUserCode]
    internal RegisterEnableAndNotify(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, wnd_register registerWindow)
    {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.registerWindow = registerWindow;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg7)
    {
      registerWindow.btn_register.IsEnabled = true;
      onRegSuccessfulCloseNag.Invoke(null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Sequences activation.gestisciActivResult into RegisterEnableAndNotify. If the first
  /// computation fails, Bind never calls the binder, so the button stays as it was and the callback
  /// is not fired.
  /// </summary>
  [Serializable]
  internal sealed class BindRegisterEnable : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindRegisterEnable(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Processes the stored result for the stored user through activation.gestisciActivResult, then
  /// chains the button and callback step after that processing.
  /// </summary>
  [Serializable]
  internal sealed class ApplyActivationResult : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;
    public wnd_register registerWindow;
    public userData ud;
    public Misc.activationResult activResult;
    [DebuggerNonUserCode]
    internal ApplyActivationResult(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, wnd_register registerWindow, userData ud, Misc.activationResult activResult)
    {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.registerWindow = registerWindow;
      this.ud = ud;
      this.activResult = activResult;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      FSharpAsync<Unit> computation = activation.gestisciActivResult(activResult, ud);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RegisterEnableAndNotify(onRegSuccessfulCloseNag, registerWindow);
      return AsyncPrimitives.MakeAsync(new BindRegisterEnable(computation, binder));
    }
  }

  /// <summary>
  /// Sequences Tabbles_decl.disp() into ApplyActivationResult; the unit result of disp() is
  /// discarded.
  /// </summary>
  [Serializable]
  internal sealed class BindActivationResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindActivationResult(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Binder for the activation result lookup. Given a result, it builds the chain of disp(), then
  /// result processing, then re-enabling and notification, with the window, user data and callback
  /// captured for the later steps.
  /// </summary>
  [Serializable]
  internal sealed class ActivationResultHandler : FSharpFunc<Misc.activationResult, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;
    public wnd_register registerWindow;
    public userData ud;
    [DebuggerNonUserCode]
    internal ActivationResultHandler(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, wnd_register registerWindow, userData ud)
    {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.registerWindow = registerWindow;
      this.ud = ud;
    }

    public override FSharpAsync<Unit> Invoke(Misc.activationResult activResult)
    {
      // Tabbles_decl.disp() is awaited first, so processing the result and touching
      // registerWindow happen after that step. Moving the UI work ahead of it would break this
      // ordering.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ApplyActivationResult(onRegSuccessfulCloseNag, registerWindow, ud, activResult);
      return AsyncPrimitives.MakeAsync(new BindActivationResult(computation, binder));
    }
  }

  /// <summary>
  /// Sequences an async that yields a Misc.activationResult into a binder such as
  /// ActivationResultHandler, passing the result as the binder's argument.
  /// </summary>
  [Serializable]
  internal sealed class BindActivationLookup : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Misc.activationResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder;
    [DebuggerNonUserCode]
    internal BindActivationLookup(FSharpAsync<Misc.activationResult> computation, FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class ActivationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Closure state: the success callback and window, the same first two arguments that
    /// ActivationResultHandler takes.
    /// </summary>
    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;
    public wnd_register Window;
  }
}

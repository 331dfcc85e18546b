/*
 * Runs the serial-number step of the register window as a chain of F# async steps built from small
 * closure classes. A click on the register button starts SerialValidationAction on the clicking
 * thread. That step disables the button and parses the trimmed serial. On tag 3 it hands the
 * result to abwp; on any other tag it shows a message and re-enables the button.
 * LicenseErrorHandler turns an int code into the next step: on 0 it refreshes the user data from
 * the database and binds ShowRegistrationSuccess, which shows a version-specific message and then
 * runs ActivationStep against the central database. The Bind wrappers and the constant-returning
 * binders only sequence these steps, and the two button classes add or remove a Click handler.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public static partial class MiscAfterDb {
  internal sealed partial class ActivationStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Last step of a successful registration: its two captured values are only forwarded to
    /// ActivationResultHandler, together with the user data read when the step runs.
    /// </summary>
    [DebuggerNonUserCode]
    internal ActivationStep(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, TaggerLibCSharp.wnd_register window) {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.Window = window;
    }

    /// <summary>
    /// The user data is read when the step runs, not when it is built. The same ud instance goes to
    /// both the activation call and the result handler, so the handler sees exactly the data that
    /// was sent.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      Tabbles_decl.userData ud = Misc.getUid();
      FSharpAsync<Misc.activationResult> doActivationOnCentralDb = activation.doActivationOnCentralDb(ud);
      FSharpFunc<Misc.activationResult, FSharpAsync<Unit>> binder = new MiscAfterDb.ActivationResultHandler(onRegSuccessfulCloseNag, Window, ud);
      // MakeAsync wraps the bind so nothing starts until the returned computation is run.
      return AsyncPrimitives.MakeAsync(new MiscAfterDb.BindActivationLookup(doActivationOnCentralDb, binder));
    }
  }
  /// <summary>
  /// Binder that ignores its unit argument and returns the computation captured at construction;
  /// ThenStep uses it to run the delayed activation after its first part.
  /// </summary>
  [Serializable]
  internal sealed class DelayedComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal DelayedComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }
  /// <summary>
  /// Async body that runs computation1 and then passes its unit result to part2, both in the
  /// caller's activation context ctxt, so the outcome of either part reaches the caller's
  /// continuations.
  /// </summary>
  [Serializable]
  internal sealed class ThenStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal ThenStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Shows the success message for the bought version and then starts activation.
  /// LicenseErrorHandler builds it only after updateUidFromDb has completed.
  /// </summary>
  [Serializable]
  internal sealed class ShowRegistrationSuccess : FSharpFunc<Unit, FSharpAsync<Unit>> {

    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;

    public TaggerLibCSharp.wnd_register Window;

    public Tabbles_decl.tabbles_version_you_have_bought Version;

    [DebuggerNonUserCode]
    internal ShowRegistrationSuccess(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, TaggerLibCSharp.wnd_register window, Tabbles_decl.tabbles_version_you_have_bought version) {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.Window = window;
      this.Version = version;
    }

    /// <summary>
    /// The message box is shown synchronously while Invoke runs, before the returned async does
    /// anything. Every branch leaves fSharpAsync as an empty computation, so the only real work in
    /// the returned chain is ActivationStep.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg4) {
      System.Windows.MessageBoxResult res;
      FSharpAsync<Unit> fSharpAsync;
      // Tags are case indices of the bought-version union, and several cases share one message.
      // Tags not listed (1, 6, 10 and any above 13) fall to the default corporate message.
      switch (Version.Tag) {
        case 0:
        case 13:
          // Tags 0 and 13 get no success message. fail2 is called with a marker string, and if it
          // returns, the flow goes on into activation like every other branch.
          Tabbles_decl.fail2<Unit>("vdvfvrf494j4ih5y8f9oiso");
          fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case 2:
        case 7:
        case 11:
          res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.reg_business), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
          fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case 3:
        case 9:
          res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.reg_student), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
          fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case 4: {
            // The switch guarantees that tag 4 is Tv_home_v4, so the cast cannot fail. Its license
            // data decides between two messages.
            Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4 tv_home_v = (Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4)this.Version;
            Tabbles_decl.licenseData item = tv_home_v.Item;
            // True when SerialMatcher accepts at least one entry of the hardcoded serial list. For
            // an empty list Exists yields false and the home message is shown.
            bool f = SeqModule.Exists<string>(new MiscAfterDb.SerialMatcher(item), Tabbles_decl.hardcodedSerialGaotdHomeNoCloud);
            if (f) {
              res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.registeredAsSmallGroups), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            } else {
              res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.reg_home), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            }
            fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            break;
          }
        case 5:
        case 8:
        case 12:
          res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.reg_basic), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
          fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        default:
          res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.reg_corporate), Tabbles_decl.sd(TaggerLibCSharp.Resource1.success), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
          fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
      }
      // Delay defers ActivationStep's body, including Misc.getUid, until ThenStep reaches it. The
      // modal dialog above has already been dismissed by then.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MiscAfterDb.ActivationStep(onRegSuccessfulCloseNag, Window));
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.DelayedComputation(computation);
      return AsyncPrimitives.MakeAsync(new MiscAfterDb.ThenStep(fSharpAsync, binder));
    }
  }
  /// <summary>
  /// Bind glue for LicenseErrorHandler's success path: it runs computation and then calls binder
  /// with the unit result, in the caller's context.
  /// </summary>
  [Serializable]
  internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Continuation for an int license code. Only 0 and 3 are handled explicitly, and every path
  /// returns a computation, so the caller's chain still completes after an error message.
  /// </summary>
  [Serializable]
  internal sealed class LicenseErrorHandler : FSharpFunc<int, FSharpAsync<Unit>> {

    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;

    public TaggerLibCSharp.wnd_register Window;

    public Tabbles_decl.tabbles_version_you_have_bought Version;

    public Tabbles_decl.userData UserData;

    [DebuggerNonUserCode]
    internal LicenseErrorHandler(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, TaggerLibCSharp.wnd_register window, Tabbles_decl.tabbles_version_you_have_bought version, Tabbles_decl.userData userData) {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.Window = window;
      this.Version = version;
      this.UserData = userData;
    }

    public override FSharpAsync<Unit> Invoke(int err) {
      System.Windows.MessageBoxResult res = default(System.Windows.MessageBoxResult);
      // Code 0: the user data is re-read from the database with the stored user name and password,
      // and ShowRegistrationSuccess runs only after that refresh completes.
      if (err == 0) {
        FSharpAsync<Unit> computation = activation.updateUidFromDb(UserData.udUserName, UserData.udPassword);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new MiscAfterDb.ShowRegistrationSuccess(onRegSuccessfulCloseNag, Window, Version);
        return AsyncPrimitives.MakeAsync(new MiscAfterDb.BindStep(computation, binder));
      } else {
        // Code 3 re-enables the register button so another serial can be tried. The violation
        // message is modal, so the button is enabled only after it is dismissed.
        if (err == 3) {
          res = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.licenseUsedByMoreThanOneUser2), Tabbles_decl.sd(TaggerLibCSharp.Resource1.licenseViolation), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
          Window.btn_register.IsEnabled = true;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      // Reached for every code other than 0 and 3. fail2 gets the message and, if it returns, an
      // empty computation ends the step.
      Tabbles_decl.fail2<Unit>("license err not managed");
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Same Bind glue as BindStep, except that the first computation yields an int, which is passed
  /// to binder; this matches LicenseErrorHandler's signature.
  /// </summary>
  [Serializable]
  internal sealed class ErrorCodeBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<int> computation;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ErrorCodeBindStep(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Binder that closes the register window when invoked and then completes with an empty
  /// computation.
  /// </summary>
  [Serializable]
  internal sealed class CloseWindowAction : FSharpFunc<Unit, FSharpAsync<Unit>> {

    public TaggerLibCSharp.wnd_register Window;

    [DebuggerNonUserCode]
    internal CloseWindowAction(TaggerLibCSharp.wnd_register window) {
      this.Window = window;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      Window.Close();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  /// <summary>
  /// Like DelayedComputation: it discards the unit result and returns the stored computation.
  /// </summary>
  [Serializable]
  internal sealed class ReturnAfterAction : FSharpFunc<Unit, FSharpAsync<Unit>> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnAfterAction(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }
  /// <summary>
  /// Runs computation1 and then part2 in the caller's context, the same as ThenStep.
  /// </summary>
  [Serializable]
  internal sealed class SequenceBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequenceBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Body of the register-click handler. It runs inside Delay, so nothing here happens until the
  /// click handler starts the computation.
  /// </summary>
  [Serializable]
  internal sealed class SerialValidationAction : FSharpFunc<Unit, FSharpAsync<Unit>> {

    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;

    public TaggerLibCSharp.wnd_register Window;

    [DebuggerNonUserCode]
    internal SerialValidationAction(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, TaggerLibCSharp.wnd_register window) {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.Window = window;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The button is disabled first so a second click cannot start another validation while this
      // one runs. Every failure branch below re-enables it before returning.
      Window.btn_register.IsEnabled = false;
      // Surrounding whitespace is dropped before parsing, so "  ABCD-1234 " is parsed as
      // "ABCD-1234".
      string serial = Window.txt_serial.Text.Trim();
      Tabbles_decl.serial_parse_result res = Tabbles_decl.serial_parse(serial);
      System.Windows.MessageBoxResult answer;
      // Tags are case indices of the parse-result union. Only tag 3 goes on; every other tag ends
      // here with a message.
      switch (res.Tag) {
        case 3: {
            // This method does not re-enable the button on this path. The callback, the window and
            // the parse result are passed to abwp with null as the last argument, and its
            // computation becomes this step's result.
            return MiscAfterDb.abwp(onRegSuccessfulCloseNag, Window, res, null);
          }
        // Tags 1, 0 and 2 show the same invalid-serial message and differ only in their log
        // marker, so the log, not the dialog, tells which parse failure occurred. res.ToString()
        // adds the case details to the log line.
        case 1: {
            string x3 = res.ToString();
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.invalid_ser), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            myLog.logPrint("serial_debug too old expired 94jni4njdmd: " + x3, null, false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        case 0: {
            string x2 = res.ToString();
            myLog.logPrint("serial_debug illformed g594jek£: " + x2, null, false);
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.invalid_ser), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        case 2: {
            string x = res.ToString();
            myLog.logPrint("serial_debug not good fod this ver t58t58jgkw: " + x, null, false);
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.invalid_ser), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        // Tags 6 and 4 have their own messages. The default branch covers tag 5 and any tag not
        // listed, all shown as a refunded key.
        case 6: {
            myLog.logPrint("serial_debug md5 not available r7h474", null, false);
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.md5DisabledOnThisMachine), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        case 4: {
            myLog.logPrint("serial_debug not work with cloud gtrko44k", null, false);
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.keyNotWorkWithTabblesCloud), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        default: {
            myLog.logPrint("serial_debug refunded f93jr4j4", null, false);
            answer = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(TaggerLibCSharp.Resource1.thisKeyWasRefunded), Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort), Window, System.Windows.MessageBoxButton.OK, falsePropositionalVarHereJustToHaveASignature: false);
            Window.btn_register.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
      }
    }
  }
  /// <summary>
  /// Holds the callback and window for the register button's handler. Invoke takes the same
  /// parameters as RoutedEventHandler, so it can be attached to the Click event.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), SpecialName]
  internal sealed class RegisterClickHandler2 {
    public FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag;

    public TaggerLibCSharp.wnd_register Window;

    public RegisterClickHandler2(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, TaggerLibCSharp.wnd_register window) {
      this.onRegSuccessfulCloseNag = onRegSuccessfulCloseNag;
      this.Window = window;
    }

    /// <summary>
    /// Delay keeps SerialValidationAction from touching the window until the computation starts.
    /// StartImmediate then begins it on the clicking thread, so the button and text box access at
    /// its start runs on the UI thread. The computation is first wrapped by
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled, and null for the token option means no
    /// cancellation token is given.
    /// </summary>
    internal void Invoke(object s, System.Windows.RoutedEventArgs ea) {
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MiscAfterDb.SerialValidationAction(onRegSuccessfulCloseNag, Window));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }
  /// <summary>
  /// Attaches a handler to the captured button's Click event and returns null, the runtime value of
  /// F# unit.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickAdder : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickAdder(System.Windows.Controls.Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      eventTarget.Click += eventDelegate;
      return null;
    }
  }
  /// <summary>
  /// Counterpart to ButtonClickAdder: it detaches the given delegate from the same button's Click
  /// event.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickRemover : FSharpFunc<System.Windows.RoutedEventHandler, Unit> {

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickRemover(System.Windows.Controls.Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(System.Windows.RoutedEventHandler eventDelegate) {
      eventTarget.Click -= eventDelegate;
      return null;
    }
  }
}

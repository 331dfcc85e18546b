using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using TaggerLibCSharp;

public static partial class activation
{
  internal sealed partial class AsyncBindString : FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>
  {
    /// <summary>
    /// Runs the stored string computation and, once it yields, passes its string to the stored
    /// binder, whose async supplies the final activation result to ctxt.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Misc.activationResult> ctxt)
    {
      return AsyncPrimitives.Bind<Misc.activationResult, string>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Deferred body of a workflow that gets a machine fingerprint and continues with
  /// FingerprintActivationAsync; nothing runs until Invoke is called with unit.
  /// </summary>
  [Serializable]
  internal sealed class ActivationWorkflow : FSharpFunc<Unit, FSharpAsync<Misc.activationResult>>
  {
    /// <summary>
    /// These four values are not used here; they are only forwarded, together with the fingerprint
    /// and the web service client, to FingerprintActivationAsync.
    /// </summary>
    public Tabbles_decl.userData uid;
    public Tabbles_decl.licenseData License;
    public int licComprata;
    public string serialScrambled;

    [DebuggerNonUserCode]
    internal ActivationWorkflow(
      Tabbles_decl.userData uid,
      Tabbles_decl.licenseData ld,
      int licComprata,
      string serialScrambled)
    {
      this.uid = uid;
      this.License = ld;
      this.licComprata = licComprata;
      this.serialScrambled = serialScrambled;
    }

    public override FSharpAsync<Misc.activationResult> Invoke(Unit unitVar)
    {
      // A new client is obtained on each Invoke, so each run of the workflow has its own client,
      // captured by the binder below.
      TaggerLibCSharp.WebServActivation.ActivationClient webServiceActivationClient = activation.getWebServiceActivationClient();
      // FingerPrint.ValueSha returns a Task, and AwaitTask turns it into an F# async so it can be
      // bound like the other steps.
      FSharpAsync<string> arsFpr = FSharpAsync.AwaitTask<string>(FingerPrint.ValueSha());
      FSharpFunc<string, FSharpAsync<Misc.activationResult>> binder = (FSharpFunc<string, FSharpAsync<Misc.activationResult>>) new activation.FingerprintActivationAsync(this.uid, this.License, this.licComprata, this.serialScrambled, webServiceActivationClient);
      // The returned async, once started, waits for the fingerprint string and then runs the async
      // that the binder builds from it.
      return AsyncPrimitives.MakeAsync<Misc.activationResult>((FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>) new activation.AsyncBindString(arsFpr, binder));
    }
  }

  /// <summary>
  /// Continuation that completes at once with an optional string fixed at construction;
  /// FetchActivationResponse uses it to return its database result as an async.
  /// </summary>
  [Serializable]
  internal sealed class OptionStringResult : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<string> value;

    [DebuggerNonUserCode]
    internal OptionStringResult(FSharpOption<string> value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
    {
      return AsyncActivation<FSharpOption<string>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Deferred body that reads the stored activation response for this user and this machine from
  /// the database passed in through ActivationResponseLookup.
  /// </summary>
  [Serializable]
  internal sealed class FetchActivationResponse : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
  {
    public Tabbles_decl.userData uid;
    public tabblesEntities Database;

    [DebuggerNonUserCode]
    internal FetchActivationResponse(Tabbles_decl.userData uid, tabblesEntities dd)
    {
      this.uid = uid;
      this.Database = dd;
    }

    public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar)
    {
      // Both values are ref outputs of getResponse; activationId is not read afterwards, and only
      // the response string goes on.
      int? activationId = new int?();
      string activationResponseInDb = (string) null;
      // The lookup is keyed by user name, password and Environment.MachineName, so the same user
      // on another machine gets that machine's row.
      this.Database.getResponse(this.uid.udUserName, this.uid.udPassword, ref activationId, Environment.MachineName, ref activationResponseInDb);
      // A null response from the database becomes the option case that ResponseHandler tests for,
      // so a missing row leads to the aclj path rather than to validation.
      FSharpOption<string> activationResponseInDbOrNone = Misc.optionOfObj<string>(activationResponseInDb);
      return AsyncPrimitives.MakeAsync<FSharpOption<string>>((FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>) new activation.OptionStringResult(activationResponseInDbOrNone));
    }
  }

  /// <summary>
  /// Adapts the database-taking function that ccr_toDel expects; wrapping the fetch in Delay makes
  /// getResponse run only when the async is started, not when the lookup is built.
  /// </summary>
  [Serializable]
  internal sealed class ActivationResponseLookup : FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<string>>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal ActivationResponseLookup(Tabbles_decl.userData uid) => this.uid = uid;

    public override FSharpAsync<FSharpOption<string>> Invoke(tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>((FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>) new activation.FetchActivationResponse(this.uid, dd));
    }
  }

  /// <summary>
  /// Continuation that completes at once with an activation result fixed at construction;
  /// ValidationOutcome uses it for the valid case.
  /// </summary>
  [Serializable]
  internal sealed class ActivationResultSuccess : FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Misc.activationResult value;

    [DebuggerNonUserCode]
    internal ActivationResultSuccess(Misc.activationResult value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<Misc.activationResult> ctxt)
    {
      return AsyncActivation<Misc.activationResult>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Continuation that receives the boolean from isResponseValid0ASYNC and decides the final
  /// activation result.
  /// </summary>
  [Serializable]
  internal sealed class ValidationOutcome : FSharpFunc<bool, FSharpAsync<Misc.activationResult>>
  {
    public Tabbles_decl.userData uid;
    public Tabbles_decl.licenseData License;
    public int licComprata;
    public string serialScrambled;

    [DebuggerNonUserCode]
    internal ValidationOutcome(
      Tabbles_decl.userData uid,
      Tabbles_decl.licenseData ld,
      int licComprata,
      string serialScrambled)
    {
      this.uid = uid;
      this.License = ld;
      this.licComprata = licComprata;
      this.serialScrambled = serialScrambled;
    }

    public override FSharpAsync<Misc.activationResult> Invoke(bool valid)
    {
      // When the stored response validates, the result is ArsOkResponsePresentAndValid and no
      // further call is made.
      if (valid)
      {
        Misc.activationResult activationResult = Misc.activationResult.ArsOkResponsePresentAndValid;
        return AsyncPrimitives.MakeAsync<Misc.activationResult>((FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>) new activation.ActivationResultSuccess(activationResult));
      }
      // An invalid stored response is treated the same as a missing one: aclj is called with the
      // same license values and a null option, which is F#'s None.
      return activation.aclj(this.uid, this.License, this.licComprata, this.serialScrambled, (FSharpOption<string>) null);
    }
  }

  /// <summary>
  /// Binds the async validity check to ValidationOutcome, so the outcome step runs only after the
  /// boolean is available.
  /// </summary>
  [Serializable]
  internal sealed class ValidationBind : FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Misc.activationResult>> binder;

    [DebuggerNonUserCode]
    internal ValidationBind(
      FSharpAsync<bool> computation,
      FSharpFunc<bool, FSharpAsync<Misc.activationResult>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Misc.activationResult> ctxt)
    {
      return AsyncPrimitives.Bind<Misc.activationResult, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Branches on the response read from the database: None goes straight to aclj, Some is validated
  /// first.
  /// </summary>
  [Serializable]
  internal sealed class ResponseHandler : FSharpFunc<FSharpOption<string>, FSharpAsync<Misc.activationResult>>
  {
    public Tabbles_decl.userData uid;
    public Tabbles_decl.licenseData License;
    public int licComprata;
    public string serialScrambled;

    [DebuggerNonUserCode]
    internal ResponseHandler(
      Tabbles_decl.userData uid,
      Tabbles_decl.licenseData ld,
      int licComprata,
      string serialScrambled)
    {
      this.uid = uid;
      this.License = ld;
      this.licComprata = licComprata;
      this.serialScrambled = serialScrambled;
    }

    public override FSharpAsync<Misc.activationResult> Invoke(FSharpOption<string> activationResponseInDb)
    {
      // F# represents None as null, so this test catches the case where no response is stored.
      if (activationResponseInDb == null)
        return activation.aclj(this.uid, this.License, this.licComprata, this.serialScrambled, (FSharpOption<string>) null);
      FSharpOption<string> fsharpOption = activationResponseInDb;
      string arsResponse = fsharpOption.Value;
      // The stored response is checked against the license data, licComprata and scrambled serial
      // computed in PrepareActivation; the check's result goes to ValidationOutcome.
      FSharpAsync<bool> computation = activation.isResponseValid0ASYNC(this.License, this.licComprata, this.serialScrambled, arsResponse);
      FSharpFunc<bool, FSharpAsync<Misc.activationResult>> binder = (FSharpFunc<bool, FSharpAsync<Misc.activationResult>>) new activation.ValidationOutcome(this.uid, this.License, this.licComprata, this.serialScrambled);
      return AsyncPrimitives.MakeAsync<Misc.activationResult>((FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>) new activation.ValidationBind(computation, binder));
    }
  }

  /// <summary>
  /// Binds the database lookup to ResponseHandler, so the handler gets the optional stored response
  /// once the lookup completes.
  /// </summary>
  [Serializable]
  internal sealed class ResponseBind : FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<string>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<string>, FSharpAsync<Misc.activationResult>> binder;

    [DebuggerNonUserCode]
    internal ResponseBind(
      FSharpAsync<FSharpOption<string>> computation,
      FSharpFunc<FSharpOption<string>, FSharpAsync<Misc.activationResult>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Misc.activationResult> ctxt)
    {
      return AsyncPrimitives.Bind<Misc.activationResult, FSharpOption<string>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Entry body of the activation check; it needs uid.udLicense to hold one of the paid cases to do
  /// any lookup.
  /// </summary>
  [Serializable]
  internal sealed class PrepareActivation : FSharpFunc<Unit, FSharpAsync<Misc.activationResult>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal PrepareActivation(Tabbles_decl.userData uid) => this.uid = uid;

    public override FSharpAsync<Misc.activationResult> Invoke(Unit unitVar)
    {
      Tabbles_decl.tabbles_version_you_have_bought udLicense = this.uid.udLicense;
      Tabbles_decl.licenseData ld;
      // Every case handled here carries a licenseData in Item; any other case leaves the switch
      // through default.
      switch (udLicense)
      {
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4 corporateV4:
          ld = corporateV4.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4 businessV4:
          ld = businessV4.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4 studentV4:
          ld = studentV4.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4 homeV4:
          ld = homeV4.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4 basicNewV4:
          ld = basicNewV4.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5 corporateV5:
          ld = corporateV5.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5 proV5:
          ld = proV5.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5 basicV5:
          ld = basicV5.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5 studentV5:
          ld = studentV5.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate cvCorporate:
          ld = cvCorporate.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_business cvBusiness:
          ld = cvBusiness.Item;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_basic cvBasic:
          ld = cvBasic.Item;
          break;
        // For a license case with no arm above, the result is ArsFreeNotNeeded at once, so no
        // scrambling, database lookup or validation happens.
        default:
          Misc.activationResult activationResult = Misc.activationResult.ArsFreeNotNeeded;
          return AsyncPrimitives.MakeAsync<Misc.activationResult>((FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>) new activation.ActivationResultReturn(activationResult));
      }
      int licComprata;
      // Maps the license case to the numeric licComprata passed to validation and to aclj; for
      // example Tv_pro_v5 gives 13 and Cv_basic gives 10.
      switch (this.uid.udLicense)
      {
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4 _:
          licComprata = 2;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4 _:
          licComprata = 4;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4 _:
          licComprata = 3;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4 _:
          licComprata = 9;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5 _:
          licComprata = 12;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5 _:
          licComprata = 13;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5 _:
          licComprata = 11;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5 _:
          licComprata = 14;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate _:
          licComprata = 7;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_business _:
          licComprata = 8;
          break;
        case Tabbles_decl.tabbles_version_you_have_bought.Cv_basic _:
          licComprata = 10;
          break;
        // Of the cases that get past the first switch, only Tv_corporate_v4 has no arm here, so it
        // reaches this default and gets 1.
        default:
          licComprata = 1;
          break;
      }
      // The serial is scrambled once here, and every later step in the chain receives this
      // scrambled form rather than ldSerial.
      string serialScrambled = scr3.scramble3(ld.ldSerial);
      // ccr_toDel receives a function from a database context to the async lookup, defined by
      // ActivationResponseLookup.
      FSharpAsync<FSharpOption<string>> responseLookup = sqlServerInterop.ccr_toDel<FSharpOption<string>>((FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<string>>>) new activation.ActivationResponseLookup(this.uid));
      FSharpFunc<FSharpOption<string>, FSharpAsync<Misc.activationResult>> binder = (FSharpFunc<FSharpOption<string>, FSharpAsync<Misc.activationResult>>) new activation.ResponseHandler(this.uid, ld, licComprata, serialScrambled);
      // The finished chain is lookup, then ResponseHandler, then either aclj or validation
      // followed by ValidationOutcome.
      return AsyncPrimitives.MakeAsync<Misc.activationResult>((FSharpFunc<AsyncActivation<Misc.activationResult>, AsyncReturn>) new activation.ResponseBind(responseLookup, binder));
    }
  }

  /// <summary>
  /// Final deactivation step: calls the database's deactivateTabbles for this user and checks the
  /// returned authentication value.
  /// </summary>
  [Serializable]
  internal sealed class DeactivateTabbles : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public tabblesEntities Database;

    [DebuggerNonUserCode]
    internal DeactivateTabbles(Tabbles_decl.userData uid, tabblesEntities dd)
    {
      this.uid = uid;
      this.Database = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      int? nullable = new int?();
      string firstResult = "";
      string secondResult = "";
      // All three ref values are outputs of the call; firstResult and secondResult are not read
      // afterwards.
      this.Database.deactivateTabbles(this.uid.udUserName, this.uid.udPassword, ref nullable, ref firstResult, ref secondResult);
      // The id returned by the database is passed to Misc.failIfNoAuth before the step completes
      // with unit through Zero.
      Misc.failIfNoAuth(nullable);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Binds a unit-returning async to the next unit step; DeactivationWorkflow uses it to order
  /// Tabbles_decl.bg before the database call.
  /// </summary>
  [Serializable]
  internal sealed class DeactivationBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal DeactivationBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Orders the deactivation: the database call in DeactivateTabbles runs only after the async from
  /// Tabbles_decl.bg completes.
  /// </summary>
  [Serializable]
  internal sealed class DeactivationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public tabblesEntities Database;

    [DebuggerNonUserCode]
    internal DeactivationWorkflow(Tabbles_decl.userData uid, tabblesEntities dd)
    {
      this.uid = uid;
      this.Database = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new activation.DeactivateTabbles(this.uid, this.Database);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new activation.DeactivationBind(background, binder));
    }
  }

  /// <summary>
  /// Adapts the database-taking function that ccr_toDel expects; Delay defers building and running
  /// DeactivationWorkflow until the async is started.
  /// </summary>
  [Serializable]
  internal sealed class DeactivationDelayed : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal DeactivationDelayed(Tabbles_decl.userData uid) => this.uid = uid;

    public override FSharpAsync<Unit> Invoke(tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new activation.DeactivationWorkflow(this.uid, dd));
    }
  }

  /// <summary>
  /// Stateless continuation that completes with unit; one shared Instance serves every use.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly activation.UnitSuccess Instance = new activation.UnitSuccess();

    [DebuggerNonUserCode]
    internal UnitSuccess()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // F#'s unit value is represented as null, so this reports plain completion.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }

  /// <summary>
  /// Stateless binder that ignores its unit argument and returns an async completing at once; its
  /// single shared Instance is used by DeleteOldActivation.
  /// </summary>
  [Serializable]
  internal sealed class SharedUnitReturn : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly activation.SharedUnitReturn Instance = new activation.SharedUnitReturn();

    [DebuggerNonUserCode]
    internal SharedUnitReturn()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg2)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) activation.UnitSuccess.Instance);
    }
  }

  /// <summary>
  /// Binds one unit async to the next unit step; DeleteOldActivation uses it to run
  /// SharedUnitReturn after the deactivation.
  /// </summary>
  [Serializable]
  internal sealed class UnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal UnitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Deferred body that deactivates the user's activation through ccr_toDel and then completes with
  /// unit.
  /// </summary>
  [Serializable]
  internal sealed class DeleteOldActivation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal DeleteOldActivation(Tabbles_decl.userData uid) => this.uid = uid;

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // ccr_toDel gets DeactivationDelayed, which receives the database context and defers
      // DeactivationWorkflow.
      FSharpAsync<Unit> deactivation = sqlServerInterop.ccr_toDel<Unit>((FSharpFunc<tabblesEntities, FSharpAsync<Unit>>) new activation.DeactivationDelayed(this.uid));
      // The continuation has no work of its own; it only makes the returned async complete after
      // the deactivation has finished.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = activation.SharedUnitReturn.Instance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new activation.UnitBind(deactivation, binder));
    }
  }

  /// <summary>
  /// Stateless step with a single shared instance that calls Misc.shutdown2 and then completes with
  /// unit.
  /// </summary>
  [Serializable]
  internal sealed class ShutdownAfterDeactivation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly activation.ShutdownAfterDeactivation ShutdownInstance = new activation.ShutdownAfterDeactivation();

    [DebuggerNonUserCode]
    internal ShutdownAfterDeactivation()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg3)
    {
      // Calls Misc.shutdown2 with the RosShutdown case and true; the async then completes through
      // Zero.
      Misc.shutdown2(Misc.restartOrShutdown.RosShutdown, true);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
}

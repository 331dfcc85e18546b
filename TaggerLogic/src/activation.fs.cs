/*
 * Builds the F# async workflows that release a license, as closure objects that each capture their
 * inputs and build or continue one step. On the service path, ActivateOperation unwraps the old
 * key and runs DeactivateWithKeyOperation, which, for a non-blank key, scrambles it and starts
 * DeactivateLicenseOperation inside a try-with whose handler passes every exception to acle.
 * DeactivateLicenseOperation awaits ActivationClient.DeactivateAsync, DeactivationHandler turns
 * the DeactivationResult into a pair of flags, and TupleCopier passes that pair on. On the
 * database path, EntitiesDeactivation delays DeactivateTabblesAsync, which runs bg and then
 * DeactivateTabblesOperation to call deactivateTabbles, sharing the windows user name and old key
 * with the caller through FSharpRef cells. Constructors only store fields, so no step does work
 * until its async is started.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using TaggerLibCSharp;
using TaggerLibCSharp.WebServActivation;
using static Tabbles_decl;

public static partial class activation
{
  /// <summary>
  /// Maps a web-service DeactivationResult to an already-completed async pair of flags; it holds no
  /// state, so the single Instance is shared by every DeactivateLicenseOperation.
  /// </summary>
  [Serializable]
  internal sealed class DeactivationHandler : FSharpFunc<DeactivationResult, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal DeactivationHandler(){}

    public override FSharpAsync<Tuple<bool, bool>> Invoke(DeactivationResult ret)
    {
      // The checks run in priority order: duplicate, then a non-blank internal error, then
      // not-found. For example, a result with errorDuplicate set and a non-blank errorInternal
      // logs only the duplicate line and yields (false, true).
      if (ret.errorDuplicate) {
        myLog.logPrint("deactivate license error: duplicate", null, false);
        FSharpAsync<Tuple<bool, bool>> fSharpAsync = AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(new Tuple<bool, bool>(false, true)));

        return fSharpAsync;
      }
      else {
        // A null, empty or whitespace-only errorInternal counts as no internal error and falls
        // through to the not-found check.
        if (!string.IsNullOrWhiteSpace(ret.errorInternal)) {
          myLog.logPrint(string.Concat("deactivate license error: internal : ", ret.errorInternal), null, false);
          FSharpAsync<Tuple<bool, bool>> fSharpAsync = AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(new Tuple<bool, bool>(false, true)));

          return fSharpAsync;
        }
        else {
          if (ret.errorNotFound) {
            myLog.logPrint("deactivate license error: not found", null, false);
            // Not-found yields (false, false), the same pair as a result with no error set, so
            // only this log line tells the two apart.
            FSharpAsync<Tuple<bool, bool>> fSharpAsync = AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(new Tuple<bool, bool>(false, false)));

            return fSharpAsync;
          }
          else {
            // No error flag is set, so nothing is logged; the first item is false in every branch
            // of this handler.
            FSharpAsync<Tuple<bool, bool>> fSharpAsync = AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(new Tuple<bool, bool>(false, false)));

            return fSharpAsync;
          }
        }
      }
    }

    internal static readonly DeactivationHandler Instance = new DeactivationHandler();
  }

  /// <summary>
  /// Sequences the awaited deactivation call into the handler: when started with a continuation
  /// context, Bind runs computation and feeds its DeactivationResult to binder, whose async then
  /// completes ctxt.
  /// </summary>
  [Serializable]
  internal sealed class BoundDeactivation : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal BoundDeactivation(FSharpAsync<DeactivationResult> computation, FSharpFunc<DeactivationResult, FSharpAsync<Tuple<bool, bool>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
    {
      return AsyncPrimitives.Bind<Tuple<bool, bool>, DeactivationResult>(
        ctxt,
        computation,
        binder);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<DeactivationResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<DeactivationResult, FSharpAsync<Tuple<bool, bool>>> binder;
  }

  /// <summary>
  /// Delayed body that sends the deactivation request; the captured values are fixed at
  /// construction, and nothing is sent until the enclosing delayed async is started.
  /// </summary>
  [Serializable]
  internal sealed class DeactivateLicenseOperation : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal DeactivateLicenseOperation(FSharpOption<string> tabblesUserName, FSharpOption<string> windowsUsernameOld, ActivationClient Client, bool isConfidential, string oldserialScrambled) {
      this.tabblesUserName = tabblesUserName;
      this.windowsUsernameOld = windowsUsernameOld;
      this.Client = Client;
      this.isConfidential = isConfidential;
      this.oldserialScrambled = oldserialScrambled;
    }

    public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
    {
      ActivationClient a = Client;
      bool b = isConfidential;
      string tabblesUserName;
      // An F# None option is represented as null, so a missing user name reaches DeactivateAsync
      // as a null string instead of causing an exception.
      if (this.tabblesUserName == null)
        tabblesUserName = null;
      else
        tabblesUserName = this.tabblesUserName.Value;
      string windowsUsernameOld;
      if (this.windowsUsernameOld == null)
        windowsUsernameOld = null;
      else
        windowsUsernameOld = this.windowsUsernameOld.Value;
      // AwaitTask turns the task into an async; if the task faults, its exception is raised inside
      // the async, where the TryCatchOperation built by DeactivateWithKeyOperation catches it.
      FSharpAsync<DeactivationResult> computation = FSharpAsync.AwaitTask(a.DeactivateAsync(b, tabblesUserName, windowsUsernameOld, oldserialScrambled));
      FSharpFunc<DeactivationResult, FSharpAsync<Tuple<bool, bool>>> binder = DeactivationHandler.Instance;

      // The returned async does nothing until started; it then awaits the call and hands the
      // result to DeactivationHandler.
      return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(
        new BoundDeactivation(computation, binder));
    }

    public FSharpOption<string> tabblesUserName;
    public FSharpOption<string> windowsUsernameOld;
    public ActivationClient Client;
    public bool isConfidential;
    public string oldserialScrambled;
  }

  [Serializable]
  internal sealed partial class TupleResult : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal TupleResult(Tuple<bool, bool> value) { this.value = value; }

    /// <summary>
    /// Holds the fixed pair that DeactivationHandler wraps with MakeAsync as its result.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Tuple<bool, bool> value;
  }

  /// <summary>
  /// Handler for TryWith that returns Some for every exception, so no exception escapes the
  /// try-with. The replacement result is the async that acle returns for that exception.
  /// </summary>
  [Serializable]
  internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<bool, bool>>>> {
    [DebuggerNonUserCode]
    internal ExceptionToOption(){}

    public override FSharpOption<FSharpAsync<Tuple<bool, bool>>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<Tuple<bool, bool>>>.Some(
        acle(x));
    }

    internal static readonly ExceptionToOption Instance = new ExceptionToOption();
  }

  /// <summary>
  /// Runs computation under TryWith with the shared ExceptionToOption handler. Exceptions thrown
  /// while DeactivateLicenseOperation.Invoke runs are also caught, because that Invoke runs inside
  /// the delayed computation.
  /// </summary>
  [Serializable]
  internal sealed class TryCatchOperation : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal TryCatchOperation(FSharpAsync<Tuple<bool, bool>> computation) { this.computation = computation; }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
    {
      return AsyncPrimitives.TryWith<Tuple<bool, bool>>(
        ctxt,
        computation,
        ExceptionToOption.Instance);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<bool, bool>> computation;
  }

  /// <summary>
  /// Completes its continuation at once with the stored pair, without awaiting anything.
  /// </summary>
  [Serializable]
  internal sealed class SuccessWrapper : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal SuccessWrapper(Tuple<bool, bool> value) { this.value = value; }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt) { return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value); }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Tuple<bool, bool> value;
  }

  /// <summary>
  /// Decides whether the service is contacted at all, and sets up the scrambled key and client for
  /// the request.
  /// </summary>
  [Serializable]
  internal sealed class DeactivateWithKeyOperation : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal DeactivateWithKeyOperation(FSharpOption<string> tabblesUserName, FSharpOption<string> windowsUsernameOld, string activationKeyOld) {
      this.tabblesUserName = tabblesUserName;
      this.windowsUsernameOld = windowsUsernameOld;
      this.activationKeyOld = activationKeyOld;
    }

    public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
    {
      // Only a non-blank old key contacts the service; a null, empty or whitespace key skips to
      // the (false, false) result below.
      if (!string.IsNullOrWhiteSpace(activationKeyOld)) {
        // The client is obtained and the key is scrambled here, outside the TryCatchOperation, so
        // an exception from getWebServiceActivationClient or scramble3 is not routed to acle.
        ActivationClient cl = getWebServiceActivationClient();
        // The value sent as isConfidential is the negation of gProdForm.IsPfTabbles, read when
        // this delayed body runs rather than when the operation was built.
        bool profiloTabbles = !Tabbles_decl.gProdForm.IsPfTabbles ? true : false;
        string serialScrambled = scr3.scramble3(activationKeyOld);
        // Delay means DeactivateLicenseOperation.Invoke runs only once the try-with starts the
        // computation, which places the service call and its errors under the handler.
        FSharpAsync<Tuple<bool, bool>> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new DeactivateLicenseOperation(
            tabblesUserName,
            windowsUsernameOld,
            cl,
            profiloTabbles,
            serialScrambled));

        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TryCatchOperation(fSharpAsync));
      }
      Tuple<bool, bool> value = new Tuple<bool, bool>(false, false);

      return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new SuccessWrapper(value));
    }

    public FSharpOption<string> tabblesUserName;
    public FSharpOption<string> windowsUsernameOld;
    public string activationKeyOld;
  }

  /// <summary>
  /// Completes its continuation at once with the stored pair; TupleCopier creates one for each pair
  /// it passes on.
  /// </summary>
  [Serializable]
  internal sealed class SuccessTuple : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal SuccessTuple(Tuple<bool, bool> value) { this.value = value; }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt) { return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value); }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Tuple<bool, bool> value;
  }

  /// <summary>
  /// Rebuilds the incoming pair item by item into a new Tuple and completes with it, so the flags
  /// are unchanged: for example, (false, true) in gives (false, true) out.
  /// </summary>
  [Serializable]
  internal sealed class TupleCopier : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal TupleCopier(){}

    public override FSharpAsync<Tuple<bool, bool>> Invoke(Tuple<bool, bool> _arg3)
    {
      bool item = _arg3.Item1;
      bool item2 = _arg3.Item2;
      Tuple<bool, bool> value = new Tuple<bool, bool>(item, item2);

      return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new SuccessTuple(value));
    }

    internal static readonly TupleCopier Instance = new TupleCopier();
  }

  /// <summary>
  /// Runs computation, then hands the resulting pair to binder and lets the binder's async complete
  /// the context; ActivateOperation pairs it with TupleCopier.
  /// </summary>
  [Serializable]
  internal sealed class BindTupleOperation : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal BindTupleOperation(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
    {
      return AsyncPrimitives.Bind<Tuple<bool, bool>, Tuple<bool, bool>>(
        ctxt,
        computation,
        binder);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<bool, bool>> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Tuple<bool, bool>>> binder;
  }

  /// <summary>
  /// Top of the key-deactivation chain: when started, it unwraps the old key, then runs
  /// DeactivateWithKeyOperation followed by TupleCopier.
  /// </summary>
  [Serializable]
  internal sealed class ActivateOperation : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal ActivateOperation(FSharpOption<string> activationKeyOld, FSharpOption<string> tabblesUserName, FSharpOption<string> windowsUsernameOld) {
      this.activationKeyOld = activationKeyOld;
      this.tabblesUserName = tabblesUserName;
      this.windowsUsernameOld = windowsUsernameOld;
    }

    public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
    {
      // A None key calls fail2 with a fixed message in place of a string; this happens when the
      // delayed body runs, before any service call is made.
      string a = activationKeyOld != null ? activationKeyOld.Value : Tabbles_decl.fail2<string>("vjdkjdk");
      FSharpAsync<Tuple<bool, bool>> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        new DeactivateWithKeyOperation(
          tabblesUserName,
          windowsUsernameOld,
          a));

      return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new BindTupleOperation(fSharpAsync, TupleCopier.Instance));
    }

    public FSharpOption<string> activationKeyOld;
    public FSharpOption<string> tabblesUserName;
    public FSharpOption<string> windowsUsernameOld;
  }

  /// <summary>
  /// Performs the database-side deactivation with the stored user name and password, exchanging the
  /// windows user name and key with the caller through the shared FSharpRef cells.
  /// </summary>
  [Serializable]
  internal sealed class DeactivateTabblesOperation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal DeactivateTabblesOperation(userData UserData, FSharpRef<string> windowsUsernameOld, FSharpRef<string> activationKeyOld, tabblesEntities DbContext) {
      this.UserData = UserData;
      this.windowsUsernameOld = windowsUsernameOld;
      this.activationKeyOld = activationKeyOld;
      this.DbContext = DbContext;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // returnCode starts as null and is set by deactivateTabbles through its ref parameter;
      // failIfNoAuth inspects it afterwards.
      int? returnCode = null;
      // The cell values are copied into locals because ref arguments need variables; the locals
      // carry the values in and whatever deactivateTabbles leaves in them back out.
      string windowsUsername = windowsUsernameOld.Value;
      string activationKey = activationKeyOld.Value;
      DbContext.deactivateTabbles(UserData.udUserName, UserData.udPassword, ref returnCode, ref windowsUsername, ref activationKey);
      // The write-back runs before failIfNoAuth, so the cells already hold the returned values
      // even if the auth check throws.
      windowsUsernameOld.Value = windowsUsername;
      activationKeyOld.Value = activationKey;
      Misc.failIfNoAuth(returnCode);

      // Zero completes the step with unit; the useful outputs are the updated ref cells.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public userData UserData;
    public FSharpRef<string> windowsUsernameOld;
    public FSharpRef<string> activationKeyOld;
    public tabblesEntities DbContext;
  }

  /// <summary>
  /// Unit-typed Bind: runs computation, then runs the async that binder builds from its unit
  /// result.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitOperation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal BindUnitOperation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(
        ctxt,
        computation,
        binder);
    }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }

  /// <summary>
  /// The database call is the binder of the async returned by bg, so deactivateTabbles runs only
  /// after that async completes.
  /// </summary>
  [Serializable]
  internal sealed class DeactivateTabblesAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal DeactivateTabblesAsync(userData UserData, FSharpRef<string> windowsUsernameOld, FSharpRef<string> activationKeyOld, tabblesEntities DbContext) {
      this.UserData = UserData;
      this.windowsUsernameOld = windowsUsernameOld;
      this.activationKeyOld = activationKeyOld;
      this.DbContext = DbContext;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> fSharpAsync = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DeactivateTabblesOperation(UserData, windowsUsernameOld, activationKeyOld, DbContext);

      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitOperation(fSharpAsync, binder));
    }

    public userData UserData;
    public FSharpRef<string> windowsUsernameOld;
    public FSharpRef<string> activationKeyOld;
    public tabblesEntities DbContext;
  }

  /// <summary>
  /// Takes the entities context and returns a delayed workflow, so nothing touches the database
  /// until that async is started. The two ref cells given here pass unchanged to
  /// DeactivateTabblesAsync and DeactivateTabblesOperation, so every step shares the same cells.
  /// </summary>
  [Serializable]
  internal sealed class EntitiesDeactivation : FSharpFunc<tabblesEntities, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal EntitiesDeactivation(userData UserData, FSharpRef<string> windowsUsernameOld, FSharpRef<string> activationKeyOld) {
      this.UserData = UserData;
      this.windowsUsernameOld = windowsUsernameOld;
      this.activationKeyOld = activationKeyOld;
    }

    public override FSharpAsync<Unit> Invoke(tabblesEntities dd) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeactivateTabblesAsync(UserData, windowsUsernameOld, activationKeyOld, dd)); }

    public userData UserData;
    public FSharpRef<string> windowsUsernameOld;
    public FSharpRef<string> activationKeyOld;
  }

  /// <summary>
  /// Completes its continuation at once with the stored pair built by LicenseResultOperation.
  /// </summary>
  [Serializable]
  internal sealed class SuccessPair : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal SuccessPair(Tuple<bool, bool> value) { this.value = value; }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt) { return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value); }

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public Tuple<bool, bool> value;
  }

  /// <summary>
  /// Returns the two captured flags as a pair in constructor order; for example,
  /// licenzaNonLiberataPerErroreInternet true and licenzaNonLiberataPerErroreAltro false give
  /// (true, false).
  /// </summary>
  [Serializable]
  internal sealed class LicenseResultOperation : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> {
    [DebuggerNonUserCode]
    internal LicenseResultOperation(bool licenzaNonLiberataPerErroreInternet, bool licenzaNonLiberataPerErroreAltro) {
      this.licenzaNonLiberataPerErroreInternet = licenzaNonLiberataPerErroreInternet;
      this.licenzaNonLiberataPerErroreAltro = licenzaNonLiberataPerErroreAltro;
    }

    public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit _arg4)
    {
      Tuple<bool, bool> value = new Tuple<bool, bool>(licenzaNonLiberataPerErroreInternet, licenzaNonLiberataPerErroreAltro);

      return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new SuccessPair(value));
    }

    public bool licenzaNonLiberataPerErroreInternet;
    public bool licenzaNonLiberataPerErroreAltro;
  }

  [Serializable]
  internal sealed partial class AsyncBindUnitToFlags : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal AsyncBindUnitToFlags(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// The fields hold a unit computation and a binder that maps unit to a flag pair, the same
    /// computation-and-binder pairing that BindUnitOperation holds for unit-only results.
    /// </summary>
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>> binder;
  }
}

/*
 * Builds F# async workflows by hand as closure classes for three checks. A folder check finds the
 * root of a logical folder's path. Its inner result is true only when the path equals that root
 * and the drive reports ready, and CheckFolderDelayAsync then negates it. An extension check asks
 * the database connection whether an extension exists, after an auth check. A shortcut-name chain
 * passes name, machine name and path to UpdateShortcutNameAction once sqlServerInterop.ccr_toDel
 * supplies a connection. Each chain first awaits Tabbles_decl.bg() and is wrapped in Delay, so
 * user data and drive probes are read when the async runs, not when it is built.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Db;

public static partial class dbFunctionsWithTransactions {

  /// <summary>
  /// Final step of the shortcut-name chain, built once a connection is known;
  /// ExecuteOnConnectionAsync copies the four fields in.
  /// </summary>
  internal sealed class ConnectAndRunAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string name;
    public string machineName;
    public string path;
    public tabblesEntities Connection;

    internal ConnectAndRunAsync(string name, string machineName, string path, tabblesEntities connection) {
      this.name = name;
      this.machineName = machineName;
      this.path = path;
      this.Connection = connection;
    }

    /// <summary>
    /// Reads user data when the async runs, awaits Tabbles_decl.bg(), and only then starts
    /// UpdateShortcutNameAction with the fields and that user data, so its bool becomes this
    /// async's result.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      Tabbles_decl.userData uid = Misc.getUid();
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<bool>> updateName = new UpdateShortcutNameAction(name, machineName, path, Connection, uid);
      return AsyncPrimitives.MakeAsync<bool>(new BindUnitThenBool(background, updateName));
    }
  }

  /// <summary>
  /// Connection-taking function handed to sqlServerInterop.ccr_toDel; it holds name, machine name
  /// and path and adds the connection that Invoke receives.
  /// </summary>
  internal sealed class ExecuteOnConnectionAsync : FSharpFunc<tabblesEntities, FSharpAsync<bool>> {
    public string name;
    public string machineName;
    public string path;

    internal ExecuteOnConnectionAsync(string name, string machineName, string path) {
      this.name = name;
      this.machineName = machineName;
      this.path = path;
    }

    public override FSharpAsync<bool> Invoke(tabblesEntities dd) {
      // Delay keeps ConnectAndRunAsync.Invoke, and with it Misc.getUid and Tabbles_decl.bg, from
      // running until the returned async is started.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ConnectAndRunAsync(name, machineName, path, dd));
    }
  }

  internal sealed class RunDeferredAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string name;
    public string machineName;
    public string path;

    internal RunDeferredAsync(string name, string machineName, string path) {
      this.name = name;
      this.machineName = machineName;
      this.path = path;
    }

    /// <summary>
    /// Entry point of the shortcut-name chain: the result is whatever async ccr_toDel builds from
    /// the connection-taking function.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      return sqlServerInterop.ccr_toDel<bool>(new ExecuteOnConnectionAsync(name, machineName, path));
    }
  }

  /// <summary>
  /// Root lookup packaged as a function so DriveLogger.warnIfTakesTooLong can run and time it as
  /// one unit.
  /// </summary>
  internal sealed class PathRootProvider : FSharpFunc<Unit, FSharpOption<string>> {
    public Tabbles_decl.logicalFolderShortcut foldPath;

    internal PathRootProvider(Tabbles_decl.logicalFolderShortcut foldPath) {
      this.foldPath = foldPath;
    }

    public override FSharpOption<string> Invoke(Unit unitVar0) {
      // An F# None is represented as null, which CheckFolderDriveAsync tests for.
      return Misc.getPathRootMaybe2(foldPath.lfPath);
    }
  }

  /// <summary>
  /// Completes the async with false and does nothing else; it holds no state, so one shared
  /// Instance serves every caller.
  /// </summary>
  internal sealed class ReturnFalse : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalse() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalse Instance = new ReturnFalse();
  }

  /// <summary>
  /// Drive probe packaged for warnIfTakesTooLong, since reading IsReady can block on slow or
  /// removable drives.
  /// </summary>
  internal sealed class DriveReadyCheck : FSharpFunc<Unit, bool> {
    public string root;

    internal DriveReadyCheck(string root) {
      this.root = root;
    }

    public override bool Invoke(Unit unitVar0) {
      // IsReady is read synchronously inside the timed call and is not cached between calls.
      return new System.IO.DriveInfo(root).IsReady;
    }
  }

  /// <summary>
  /// Carries a bool computed earlier in CheckFolderDriveAsync and completes the async with it.
  /// </summary>
  internal sealed class DriveCheckResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool value;

    internal DriveCheckResult(bool value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, value);
    }
  }

  internal sealed class CheckFolderDriveAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public Tabbles_decl.logicalFolderShortcut foldPath;

    internal CheckFolderDriveAsync(Tabbles_decl.logicalFolderShortcut foldPath) {
      this.foldPath = foldPath;
    }

    /// <summary>
    /// Runs after Tabbles_decl.bg() has been awaited, so both timed probes happen inside the
    /// running async.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit _arg1) {
      FSharpOption<string> srch = DriveLogger.warnIfTakesTooLong<FSharpOption<string>>(new PathRootProvider(foldPath));
      // No root for the path: the async yields false and no drive is probed.
      if (srch == null)
        return AsyncPrimitives.MakeAsync<bool>(ReturnFalse.Instance);

      string root = srch.Value;
      bool is_a_ready_drive;
      // string.Equals is ordinal and case-sensitive here. With root "D:\" and lfPath "D:\", the
      // drive is probed. With lfPath "D:\music", the result is false with no probe.
      if (string.Equals(root, foldPath.lfPath))
        is_a_ready_drive = DriveLogger.warnIfTakesTooLong<bool>(new DriveReadyCheck(root));
      else
        is_a_ready_drive = false;

      return AsyncPrimitives.MakeAsync<bool>(new DriveCheckResult(is_a_ready_drive));
    }
  }

  /// <summary>
  /// Sequencing helper: Bind runs computation, then passes its unit result to binder, whose async
  /// supplies the final bool.
  /// </summary>
  internal sealed class BindUnitThenBool : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    internal BindUnitThenBool(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind<bool, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class CheckFolderAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public Tabbles_decl.logicalFolderShortcut foldPath;

    internal CheckFolderAsync(Tabbles_decl.logicalFolderShortcut foldPath) {
      this.foldPath = foldPath;
    }

    /// <summary>
    /// bg() is called when this closure runs, which the Delay in CheckFolderDelayAsync postpones
    /// until start.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<bool>> checkDrive = new CheckFolderDriveAsync(foldPath);
      return AsyncPrimitives.MakeAsync<bool>(new BindUnitThenBool(background, checkDrive));
    }
  }

  internal sealed class NegatedReadyResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool value;

    internal NegatedReadyResult(bool value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Turns the drive check's answer into its negation, so true means the folder is not a ready
  /// drive root.
  /// </summary>
  internal sealed class NotReadyMapper : FSharpFunc<bool, FSharpAsync<bool>> {
    internal NotReadyMapper() {
    }

    public override FSharpAsync<bool> Invoke(bool is_a_ready_drive) {
      // E.g. is_a_ready_drive false for "D:\music" gives notReady true; a ready "D:\" gives false.
      bool notReady = !is_a_ready_drive;
      return AsyncPrimitives.MakeAsync<bool>(new NegatedReadyResult(notReady));
    }

    internal static readonly NotReadyMapper Instance = new NotReadyMapper();
  }

  /// <summary>
  /// Like BindUnitThenBool, but the first step yields a bool that the binder consumes.
  /// </summary>
  internal sealed class BindBoolThen : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<bool>> binder;

    internal BindBoolThen(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
    }
  }

  internal sealed class CheckFolderDelayAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public Tabbles_decl.logicalFolderShortcut foldPath;

    internal CheckFolderDelayAsync(Tabbles_decl.logicalFolderShortcut foldPath) {
      this.foldPath = foldPath;
    }

    /// <summary>
    /// Combined result: true unless the folder path is exactly a root whose drive is ready. A
    /// failed root lookup gives inner false and therefore true.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<bool> checkFolder = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new CheckFolderAsync(foldPath));
      FSharpFunc<bool, FSharpAsync<bool>> negate = NotReadyMapper.Instance;
      return AsyncPrimitives.MakeAsync<bool>(new BindBoolThen(checkFolder, negate));
    }
  }

  /// <summary>
  /// Completes the async with true; stateless, so shared through Instance.
  /// </summary>
  internal sealed class ReturnTrue : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnTrue() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, true);
    }

    internal static readonly ReturnTrue Instance = new ReturnTrue();
  }

  /// <summary>
  /// Stateless exception handler for TryWithBoolAsync, shared through Instance.
  /// </summary>
  internal sealed class ExceptionToNone : FSharpFunc<Exception, FSharpOption<FSharpAsync<bool>>> {
    internal ExceptionToNone() {
    }

    /// <summary>
    /// Returning Some means every exception is treated as handled. The async built by onCanDeleteCheckError takes
    /// the place of the failed computation.
    /// </summary>
    public override FSharpOption<FSharpAsync<bool>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<bool>>.Some(onCanDeleteCheckError(x));
    }

    internal static readonly ExceptionToNone Instance = new ExceptionToNone();
  }

  internal sealed class TryWithBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public FSharpAsync<bool> computation;

    internal TryWithBoolAsync(FSharpAsync<bool> computation) {
      this.computation = computation;
    }

    /// <summary>
    /// If computation throws, the handler's Some result runs instead. Failures then reach the
    /// caller as the bool from onCanDeleteCheckError, not as an exception.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.TryWith<bool>(ctxt, computation, ExceptionToNone.Instance);
    }
  }

  /// <summary>
  /// Completes with false; same behavior as ReturnFalse.
  /// </summary>
  internal sealed class ReturnFalseResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalseResult() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalseResult Instance = new ReturnFalseResult();
  }

  /// <summary>
  /// Completes with false; same behavior as ReturnFalse.
  /// </summary>
  internal sealed class ReturnFalseOnce : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalseOnce() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalseOnce Instance = new ReturnFalseOnce();
  }

  /// <summary>
  /// Carries the extension-exists answer read from the database and completes the async with it.
  /// </summary>
  internal sealed class BoolResultWrapper2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool value;

    internal BoolResultWrapper2(bool value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Database step of the extension chain; the connection comes from ExtensionExistsProvider.
  /// </summary>
  internal sealed class ExtensionExistsAsync : FSharpFunc<Unit, FSharpAsync<bool>> {
    public Tabbles_decl.logicalExt ext;
    public tabblesEntities Connection;

    internal ExtensionExistsAsync(Tabbles_decl.logicalExt ext, tabblesEntities connection) {
      this.ext = ext;
      this.Connection = connection;
    }

    /// <summary>
    /// Runs after Tabbles_decl.bg() has been awaited. User data is read here, at run time, so
    /// current credentials are used.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit _arg4) {
      Tabbles_decl.userData uid = Misc.getUid();
      bool? exists = null;
      int? authResult = null;
      // Both output values start null and are filled through ref by the call, which receives the
      // extension text plus the user's name and password.
      Connection.fileExtensionExistsInDb(ext.lfeExt, ref exists, uid.udUserName, uid.udPassword, ref authResult);
      // The auth result is checked before exists is read, so an auth outcome is handled by
      // failIfNoAuth first.
      Misc.failIfNoAuth(authResult);
      // Nullable.Value throws InvalidOperationException if the call left exists null.
      bool result = exists.Value;
      return AsyncPrimitives.MakeAsync<bool>(new BoolResultWrapper2(result));
    }
  }

  /// <summary>
  /// Same sequencing as BindUnitThenBool: awaits the unit computation, then runs the extension
  /// check for the bool.
  /// </summary>
  internal sealed class BindUnitThenExists : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    internal BindUnitThenExists(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind<bool, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class ExtensionExistsDelayed : FSharpFunc<Unit, FSharpAsync<bool>> {
    public Tabbles_decl.logicalExt ext;
    public tabblesEntities Connection;

    internal ExtensionExistsDelayed(Tabbles_decl.logicalExt ext, tabblesEntities connection) {
      this.ext = ext;
      this.Connection = connection;
    }

    /// <summary>
    /// bg() is evaluated only when this runs, which Delay in ExtensionExistsProvider postpones
    /// until start.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<bool>> checkExists = new ExtensionExistsAsync(ext, Connection);
      return AsyncPrimitives.MakeAsync<bool>(new BindUnitThenExists(background, checkExists));
    }
  }

  /// <summary>
  /// Connection-taking entry point for the extension check, shaped like ExecuteOnConnectionAsync.
  /// </summary>
  internal sealed class ExtensionExistsProvider : FSharpFunc<tabblesEntities, FSharpAsync<bool>> {
    public Tabbles_decl.logicalExt ext;

    internal ExtensionExistsProvider(Tabbles_decl.logicalExt ext) {
      this.ext = ext;
    }

    /// <summary>
    /// Delay keeps getUid and the database call from running when the async is only constructed.
    /// </summary>
    public override FSharpAsync<bool> Invoke(tabblesEntities dd) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ExtensionExistsDelayed(ext, dd));
    }
  }

  /// <summary>
  /// Completes with false; stateless and shared through Instance.
  /// </summary>
  internal sealed class ReturnFalseAlt : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalseAlt() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalseAlt Instance = new ReturnFalseAlt();
  }

  /// <summary>
  /// Completes with false; stateless and shared through Instance.
  /// </summary>
  internal sealed class ReturnFalseAlt2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalseAlt2() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalseAlt2 Instance = new ReturnFalseAlt2();
  }

  /// <summary>
  /// Completes with false; stateless and shared through Instance.
  /// </summary>
  internal sealed class ReturnFalseAlt3 : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnFalseAlt3() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly ReturnFalseAlt3 Instance = new ReturnFalseAlt3();
  }

  /// <summary>
  /// Carries a precomputed bool and completes the async with it, like BoolResultWrapper2.
  /// </summary>
  internal sealed class BoolResultWrapper22 : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool value;

    internal BoolResultWrapper22(bool value) {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Completes with true; stateless and shared through Instance.
  /// </summary>
  internal sealed class ReturnTrueAlt : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    internal ReturnTrueAlt() {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, true);
    }

    internal static readonly ReturnTrueAlt Instance = new ReturnTrueAlt();
  }

  [Serializable]
  internal sealed partial class TableUserRunner : FSharpFunc<Unit, FSharpAsync<bool>> {
    /// <summary>
    /// Table captured for the async this closure builds; the constructor stores it as given.
    /// </summary>
    public Tabbles_decl.phTabble Table;
    /// <summary>
    /// User data captured with the table, so it is not read again when the closure runs.
    /// </summary>
    public Tabbles_decl.userData uid;

    internal TableUserRunner(Tabbles_decl.phTabble table, Tabbles_decl.userData uid) {
      this.Table = table;
      this.uid = uid;
    }
  }

}

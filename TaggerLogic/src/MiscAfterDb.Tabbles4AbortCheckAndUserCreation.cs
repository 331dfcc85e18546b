/*
 * Builds F# async workflows out of FSharpFunc and AsyncActivation subclasses for the version 3 or
 * 4 database import: an abort check, a SQL error logger, supervised user creation and password
 * hashing. Each Start class returns an FSharpAsync made with AsyncPrimitives.MakeAsync. Each Bind
 * activation runs one async and passes its result to the next function, so control moves step by
 * step through the chain. AbortCheckStart reads the cancel state and hands it to AbortIfRequested,
 * which throws to stop the workflow. SupervisedUserCreationAsync gives a factory to
 * sqlServerInterop.ccr_toDel; the factory delays a step that first runs Tabbles_decl.bg and then
 * calls the addUserSupervised procedure on the supplied tabblesEntities context.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Db;
using Db4;
using System.Data.Linq;


public static partial class MiscAfterDb
{
  #region importing from db version 3 or 4

  /// <summary>
  /// Chains a bool-producing async to a function that chooses the next bool async. Invoke runs
  /// computation inside the caller's activation and hands its result to binder.
  /// </summary>
  internal sealed class BoolBindActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<bool>> binder;

    internal BoolBindActivation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
    }
  }

  internal sealed class BoolCriticalSectionStart : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    internal static readonly BoolCriticalSectionStart Instance = new BoolCriticalSectionStart();

    internal BoolCriticalSectionStart()
    {
    }

    public override FSharpAsync<bool> Invoke(Unit unit)
    {
      // critSec is given CancelCurrentTaskFlag.Instance and yields a bool. That bool is bound to
      // BoolToAsync3.Instance, so the returned async ends with whatever that function yields.
      FSharpAsync<bool> cancelRequested = Tabbles_decl.critSec<bool>(MiscAfterDb.CancelCurrentTaskFlag.Instance);
      return AsyncPrimitives.MakeAsync<bool>(new BoolBindActivation(cancelRequested, MiscAfterDb.BoolToAsync3.Instance));
    }
  }

  internal sealed class AbortIfRequested : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    internal static readonly AbortIfRequested Instance = new AbortIfRequested();

    internal AbortIfRequested()
    {
    }

    /// <summary>
    /// The throw happens inside the async body, so it surfaces as a failure of the running workflow
    /// instead of a return value. On false the step completes with unit and the chain goes on.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool mustAbort)
    {
      if (mustAbort)
      {
        throw new dbImportExport.UserAskedToAbortImportTabbles3Or4();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape as BoolBindActivation, except that binder turns the bool into a unit async.
  /// AbortCheckStart uses it to feed the cancel check into AbortIfRequested.
  /// </summary>
  internal sealed class BindAbortActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    internal BindAbortActivation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }

  internal sealed class AbortCheckStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly AbortCheckStart Instance = new AbortCheckStart();

    internal AbortCheckStart()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // currentTaskCancelRequested yields true when cancellation was requested; the result is passed to
      // AbortIfRequested, which throws in that case.
      FSharpAsync<bool> check = MiscAfterDb.currentTaskCancelRequested(null);
      return AsyncPrimitives.MakeAsync<Unit>(new BindAbortActivation(check, AbortIfRequested.Instance));
    }
  }

  /// <summary>
  /// Holds one SqlException so that logging it can run later as an async step. The step only writes
  /// the log line and then completes with unit; it does not rethrow.
  /// </summary>
  internal sealed class SqlExceptionLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public SqlException SqlError;

    internal SqlExceptionLogger(SqlException sqlError)
    {
      this.SqlError = sqlError;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      myLog.logPrint("migration from tabbles 4 did not work because of sqlException in ExportDbWholeOrganization: " + Tabbles_decl.stringOfException(SqlError), null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs computation first and gives its unit result to binder. UnitBindContinuationActivation and
  /// UnitBindActivationC have the same shape.
  /// </summary>
  internal sealed class UnitBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal UnitBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Completes at once with unit, whose runtime value is null, and does no work.
  /// </summary>
  internal sealed class ReturnUnitActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly ReturnUnitActivation2 Instance = new ReturnUnitActivation2();

    internal ReturnUnitActivation2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Start function whose async only succeeds, so it can serve as an empty step in a chain.
  /// </summary>
  internal sealed class UnitSuccessStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly UnitSuccessStart Instance = new UnitSuccessStart();

    internal UnitSuccessStart()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation2.Instance);
    }
  }

  internal sealed class UnitBindContinuationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal UnitBindContinuationActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Same immediate unit success as ReturnUnitActivation2, used by ReturnUnitStart.
  /// </summary>
  internal sealed class ReturnUnitActivationAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly ReturnUnitActivationAlt Instance = new ReturnUnitActivationAlt();

    internal ReturnUnitActivationAlt()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  internal sealed class ReturnUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly ReturnUnitStart Instance = new ReturnUnitStart();

    internal ReturnUnitStart()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivationAlt.Instance);
    }
  }

  internal sealed class UnitBindActivationC : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal UnitBindActivationC(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Completes an async with a fixed tuple of the add error, the not-a-supervisor error and the
  /// optional id of the new user.
  /// </summary>
  internal sealed class TupleSuccessActivation : FSharpFunc<AsyncActivation<Tuple<int, int, int?>>, AsyncReturn>
  {
    public Tuple<int, int, int?> value;

    internal TupleSuccessActivation(Tuple<int, int, int?> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int?>> ctxt)
    {
      return AsyncActivation<Tuple<int, int, int?>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Holds the user row, the context and the credentials captured before the call. Invoke does its
  /// work synchronously once the delayed async starts, then returns an already completed async that
  /// carries the result tuple.
  /// </summary>
  internal sealed class SupervisedUserCreation : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>>
  {
    public user2 User;
    public tabblesEntities Database;
    public Tabbles_decl.userData UserData;

    internal SupervisedUserCreation(user2 user, tabblesEntities database, Tabbles_decl.userData userData)
    {
      this.User = user;
      this.Database = database;
      this.UserData = userData;
    }

    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unit)
    {
      // The procedure returns its outputs through these ref nullables. They start as null, so an
      // output that is never set stays null.
      int? errorAddUserResult = null;
      int? errorNotSupervisorResult = null;
      int? idNewUserResult = null;
      int? authResult = null;
      myLog.logPrint("creando utente: " + User.name, null, false);
      bool notTabbles = !Tabbles_decl.gProdForm.IsPfTabbles;
      // Sends User.name with the literal set-later, then the name and password from UserData.
      // notTabbles goes in as the first nullable flag and false as the second; the four outputs
      // come back by ref.
      Database.addUserSupervised(User.name, "set-later", UserData.udUserName, UserData.udPassword, new bool?(notTabbles), new bool?(false), ref authResult, ref idNewUserResult, ref errorAddUserResult, ref errorNotSupervisorResult);
      // Must run before reading the errors: if the server reports no authorization, this stops
      // here instead of failing on a null .Value below.
      Misc.failIfNoAuth(authResult);

      // The errors are assumed set once the auth check passes; if the procedure leaves either
      // null, .Value throws InvalidOperationException.
      int errorAddUser = errorAddUserResult.Value;
      int errorNotSupervisor = errorNotSupervisorResult.Value;
      // idNewUser is not unwrapped, so a null id reaches the caller as null in the tuple instead
      // of throwing.
      int? idNewUser = idNewUserResult;

      Tuple<int, int, int?> result = new Tuple<int, int, int?>(errorAddUser, errorNotSupervisor, idNewUser);
      return AsyncPrimitives.MakeAsync<Tuple<int, int, int?>>(new TupleSuccessActivation(result));
    }
  }

  /// <summary>
  /// Runs a unit async and then the binder that produces the result tuple, which is how bg is put
  /// in front of the user creation.
  /// </summary>
  internal sealed class TupleBindActivation : FSharpFunc<AsyncActivation<Tuple<int, int, int?>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> binder;

    internal TupleBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int?>> ctxt)
    {
      return AsyncPrimitives.Bind<Tuple<int, int, int?>, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class SupervisedUserCreationStart : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>>
  {
    public user2 User;
    public tabblesEntities Database;

    internal SupervisedUserCreationStart(user2 user, tabblesEntities database)
    {
      this.User = user;
      this.Database = database;
    }

    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unit)
    {
      // getUid runs when this step starts, before bg. The userData it returns is the one the
      // procedure call sends later.
      Tabbles_decl.userData ud = Misc.getUid();
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> createUser = new SupervisedUserCreation(User, Database, ud);
      // The background async runs to completion first, and only then is createUser invoked, so the
      // procedure call comes after bg's work.
      return AsyncPrimitives.MakeAsync<Tuple<int, int, int?>>(new TupleBindActivation(background, createUser));
    }
  }

  internal sealed class SupervisedUserCreationFactory : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int, int, int?>>>
  {
    public user2 User;

    internal SupervisedUserCreationFactory(user2 user)
    {
      this.User = user;
    }

    /// <summary>
    /// Delay defers building SupervisedUserCreationStart's async until it is started. As a result,
    /// getUid and bg run each time the async runs, using the context dd passed in here.
    /// </summary>
    public override FSharpAsync<Tuple<int, int, int?>> Invoke(tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int, int?>>(new SupervisedUserCreationStart(User, dd));
    }
  }

  internal sealed class SupervisedUserCreationAsync : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>>
  {
    public user2 User;

    internal SupervisedUserCreationAsync(user2 user)
    {
      this.User = user;
    }

    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unit)
    {
      // ccr_toDel is handed a function from a tabblesEntities context to the async. The context it
      // supplies becomes Database in SupervisedUserCreation.
      return sqlServerInterop.ccr_toDel<Tuple<int, int, int?>>(new SupervisedUserCreationFactory(User));
    }
  }

  /// <summary>
  /// Completes the async with the stored Binary; PasswordHashComputation uses it to return the
  /// hash.
  /// </summary>
  internal sealed class BinarySuccessActivation : FSharpFunc<AsyncActivation<Binary>, AsyncReturn>
  {
    public Binary value;

    internal BinarySuccessActivation(Binary value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Binary> ctxt)
    {
      return AsyncActivation<Binary>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Calls the hashString procedure with the password from uid on the given context. The call runs
  /// when the delayed async starts, and the result comes back as an already completed async.
  /// </summary>
  internal sealed class PasswordHashComputation : FSharpFunc<Unit, FSharpAsync<Binary>>
  {
    public Tabbles_decl.userData uid;
    public tabblesEntities Database;

    internal PasswordHashComputation(Tabbles_decl.userData uid, tabblesEntities database)
    {
      this.uid = uid;
      this.Database = database;
    }

    public override FSharpAsync<Binary> Invoke(Unit unit)
    {
      // Starts as an empty Binary, so if hashString leaves the ref output untouched, the result is
      // a zero-length value rather than null.
      var output = new Binary(Array.Empty<byte>());
      Database.hashString(uid.udPassword, ref output);
      return AsyncPrimitives.MakeAsync<Binary>(new BinarySuccessActivation(output));
    }
  }

  internal sealed class PasswordHashStart : FSharpFunc<tabblesEntities, FSharpAsync<Binary>>
  {
    public Tabbles_decl.userData uid;

    internal PasswordHashStart(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Binary> Invoke(tabblesEntities dd)
    {
      // Delay makes the hash call happen when the async starts, on the context dd given to this
      // factory, rather than when the factory is invoked.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Binary>(new PasswordHashComputation(uid, dd));
    }
  }

  /// <summary>
  /// Same success activation as BinarySuccessActivation: it completes with the stored Binary.
  /// </summary>
  internal sealed class BinarySuccessActivationB : FSharpFunc<AsyncActivation<Binary>, AsyncReturn>
  {
    public Binary value;

    internal BinarySuccessActivationB(Binary value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Binary> ctxt)
    {
      return AsyncActivation<Binary>.Success(ctxt, value);
    }
  }

  internal sealed partial class LoadPasswordHash : FSharpFunc<Unit, FSharpAsync<Binary>>
  {
    /// <summary>
    /// The user data and user row for the hash loading step are set once, in the constructor.
    /// </summary>
    public Tabbles_decl.userData uid;
    public user2 User;

    internal LoadPasswordHash(Tabbles_decl.userData uid, user2 user)
    {
      this.uid = uid;
      this.User = user;
    }
  }

  #endregion
}

/*
 * Runs a list of SQL script pieces against one database inside a single transaction, built as a
 * chain of F# async closures. CreateConnectionStep makes the connection and disposes it at the
 * end. OpenAndBeginTransaction opens the connection, starts the transaction and sends any
 * exception from the later steps to a rollback handler. DisposeAndUpgrade awaits disp() and then
 * hands over to UpgradePiecesStep, which runs the pieces one after another and commits only after
 * the last one. Each piece gets its own command, disposed when that piece ends, and a shared
 * counter ipiece that decides its timeout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
  internal sealed partial class BindStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal BindStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation and then passes its unit result to binder. If computation throws, binder is
    /// skipped and the exception goes to the enclosing try/finally and try/with steps.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Executes one piece. It is wrapped in Delay inside PieceRunner, so this body runs only when the
  /// loop reaches the piece, after PieceRunner has already incremented ipiece for it.
  /// </summary>
  [Serializable]
  internal sealed class ExecutePieceStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public ProgressBar ProgressBar;
    public SqlConnection Connection;
    public SqlTransaction Transaction;
    /// <summary>
    /// Counter shared by every piece of one upgrade run. This class only reads it; PieceRunner
    /// writes it.
    /// </summary>
    public FSharpRef<int> ipiece;
    public string piece;
    public SqlCommand Command;

    [DebuggerNonUserCode]
    internal ExecutePieceStep(
      ProgressBar pb,
      SqlConnection con,
      SqlTransaction tr,
      FSharpRef<int> ipiece,
      string piece,
      SqlCommand cmd2)
    {
      this.ProgressBar = pb;
      this.Connection = con;
      this.Transaction = tr;
      this.ipiece = ipiece;
      this.piece = piece;
      this.Command = cmd2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The command is enlisted in the shared transaction here. SqlClient refuses to run a command
      // on a connection with a pending local transaction unless the command's Transaction is set.
      Command.Connection = Connection;
      Command.Transaction = Transaction;
      ((DbCommand) Command).CommandTimeout = this.ipiece.contents != 1 ? 60 : 8;
      // Execution of the piece is wrapped by retryOnSqlError under the tag "upgrade-db-piece".
      // Whether and how often it repeats is decided by that function.
      FSharpAsync<Unit> computation = retry.retryOnSqlError<Unit>(null, "upgrade-db-piece", new mainSplit2.PieceExecutor(ProgressBar, piece, Command));
      // The retried computation is bound to NoFollowUp, which receives its unit result. An
      // exception skips NoFollowUp and travels out through PieceRunner's try/finally to the
      // rollback handler.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.PieceSteps.NoFollowUp;
      return AsyncPrimitives.MakeAsync<Unit>(
        (FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.BindStep5(computation, binder));
    }
  }

  /// <summary>
  /// Compensation for PieceRunner's try/finally. It disposes the piece's command whether the piece
  /// succeeded or threw.
  /// </summary>
  [Serializable]
  internal sealed class DisposeCommand : FSharpFunc<Unit, Unit>
  {
    public SqlCommand Command;

    [DebuggerNonUserCode]
    internal DisposeCommand(SqlCommand cmd2) => this.Command = cmd2;

    public override Unit Invoke(Unit unitVar)
    {
      ((Component) Command).Dispose();
      // F# represents unit as null, so null is the value returned for unit here.
      return (Unit) null;
    }
  }

  /// <summary>
  /// Runs computation and then compensation, both on success and on exception. An exception from
  /// computation surfaces again after compensation has run.
  /// </summary>
  [Serializable]
  internal sealed class TryFinallyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> compensation;

    [DebuggerNonUserCode]
    internal TryFinallyStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
    {
      this.computation = computation;
      this.compensation = compensation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.TryFinally<Unit>(ctxt, this.computation, this.compensation);
    }
  }

  /// <summary>
  /// Loop body of the For in UpgradePiecesStep, invoked once per piece in list order. Each call
  /// builds its own command and its own try/finally around it.
  /// </summary>
  [Serializable]
  internal sealed class PieceRunner : FSharpFunc<string, FSharpAsync<Unit>>
  {
    public string dbname;
    public ProgressBar ProgressBar;
    public SqlConnection Connection;
    public SqlTransaction Transaction;
    public FSharpRef<int> ipiece;

    [DebuggerNonUserCode]
    internal PieceRunner(
      string dbname,
      ProgressBar pb,
      SqlConnection con,
      SqlTransaction tr,
      FSharpRef<int> ipiece)
    {
      this.dbname = dbname;
      this.ProgressBar = pb;
      this.Connection = con;
      this.Transaction = tr;
      this.ipiece = ipiece;
    }

    public override FSharpAsync<Unit> Invoke(string piece)
    {
      // The increment happens when the loop reaches this piece, before ExecutePieceStep reads the
      // counter, so the first piece sees 1 and the second sees 2.
      int num = this.ipiece.contents + 1;
      this.ipiece.contents = num;
      // Every exact, case-sensitive occurrence of the fixed literal is replaced by dbname, so the
      // same scripts can target any database name. Both the command and ExecutePieceStep receive
      // this replaced text.
      string piece1 = piece.Replace("tabbles4", this.dbname);
      // The command gets the connection now, but the transaction and timeout are set later, in
      // ExecutePieceStep.
      SqlCommand cmd2 = new SqlCommand(piece1, this.Connection);
      FSharpAsync<Unit> async = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2.ExecutePieceStep(this.ProgressBar, this.Connection, this.Transaction, this.ipiece, piece1, cmd2));
      // Disposal is tied to this piece's command alone, so it runs as soon as this piece finishes
      // or fails, before the next piece starts.
      FSharpFunc<Unit, Unit> compensation = (FSharpFunc<Unit, Unit>) new mainSplit2.DisposeCommand(cmd2);
      return AsyncPrimitives.MakeAsync<Unit>(
        (FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.TryFinallyStep(async, compensation));
    }
  }

  /// <summary>
  /// Async that completes at once with the stored value. CommitAndSucceed uses it to return the
  /// success result.
  /// </summary>
  [Serializable]
  internal sealed class SuccessResult3 : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit2.upgradeDbResult value;

    [DebuggerNonUserCode]
    internal SuccessResult3(mainSplit2.upgradeDbResult value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncActivation<mainSplit2.upgradeDbResult>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Final step after the loop. It is reached only if every piece completed without an exception,
  /// because an exception skips the rest of the Bind chain.
  /// </summary>
  [Serializable]
  internal sealed class CommitAndSucceed : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    public SqlTransaction Transaction;

    [DebuggerNonUserCode]
    internal CommitAndSucceed(SqlTransaction tr) => this.Transaction = tr;

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit unitVar)
    {
      ((DbTransaction) Transaction).Commit();
      return AsyncPrimitives.MakeAsync<mainSplit2.upgradeDbResult>(
        (FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>) new mainSplit2.SuccessResult3(upgradeDbResult.UdrOkUpgradedOk));
    }
  }

  /// <summary>
  /// Binder that ignores the loop's unit result and returns the stored, delayed computation.
  /// Because of Delay, the commit inside it runs only when this computation starts, not when
  /// UpgradePiecesStep builds it.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation7 : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<mainSplit2.upgradeDbResult> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputation7(FSharpAsync<mainSplit2.upgradeDbResult> computation2) => this.computation2 = computation2;

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Sequences the piece loop (computation1) before part2. The whole step's result is part2's
  /// upgradeDbResult.
  /// </summary>
  [Serializable]
  internal sealed class BindThenContinue : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> part2;

    [DebuggerNonUserCode]
    internal BindThenContinue(
      FSharpAsync<Unit> computation1,
      FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncPrimitives.Bind<mainSplit2.upgradeDbResult, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Runs all pieces in order and then commits. It is created as the binder after disp(), so
  /// nothing here runs until disp() has finished.
  /// </summary>
  [Serializable]
  internal sealed class UpgradePiecesStep : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    public string dbname;
    public FSharpList<string> pieces;
    public ProgressBar ProgressBar;
    public SqlConnection Connection;
    public SqlTransaction Transaction;

    [DebuggerNonUserCode]
    internal UpgradePiecesStep(
      string dbname,
      FSharpList<string> pieces,
      ProgressBar pb,
      SqlConnection con,
      SqlTransaction tr)
    {
      this.dbname = dbname;
      this.pieces = pieces;
      this.ProgressBar = pb;
      this.Connection = con;
      this.Transaction = tr;
    }

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit _arg5)
    {
      // The bar is set to 1.0 before the first piece. This writes a WPF control, which only works
      // on the thread that owns it.
      this.ProgressBar.Value = 1.0;
      // Fresh counter for this run. It starts at 0 so that PieceRunner's increment gives the first
      // piece the value 1.
      FSharpRef<int> ipiece = new FSharpRef<int>(0);
      // For runs the pieces sequentially; each starts only when the previous one finished. With an
      // empty list the loop ends at once: no command runs, and the transaction is still committed
      // with the success result.
      FSharpAsync<Unit> async1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>((IEnumerable<string>) this.pieces, (FSharpFunc<string, FSharpAsync<Unit>>) new mainSplit2.PieceRunner(this.dbname, this.ProgressBar, this.Connection, this.Transaction, ipiece));
      FSharpAsync<mainSplit2.upgradeDbResult> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<mainSplit2.upgradeDbResult>((FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>) new mainSplit2.CommitAndSucceed(this.Transaction));
      FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> part2 = (FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>) new mainSplit2.ReturnComputation7(computation2);
      return AsyncPrimitives.MakeAsync<mainSplit2.upgradeDbResult>(
        (FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>) new mainSplit2.BindThenContinue(async1, part2));
    }
  }

  /// <summary>
  /// Runs the disp() computation and then passes its unit result to UpgradePiecesStep, whose
  /// upgradeDbResult becomes the result of this step.
  /// </summary>
  [Serializable]
  internal sealed class BindUpgradeResult : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> binder;

    [DebuggerNonUserCode]
    internal BindUpgradeResult(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncPrimitives.Bind<mainSplit2.upgradeDbResult, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Body protected by the rollback handler. It awaits disp() first, then the pieces and the
  /// commit; an exception from disp() skips every piece and reaches the handler.
  /// </summary>
  [Serializable]
  internal sealed class DisposeAndUpgrade : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    public string dbname;
    public FSharpList<string> pieces;
    public ProgressBar ProgressBar;
    public SqlConnection Connection;
    public SqlTransaction Transaction;

    [DebuggerNonUserCode]
    internal DisposeAndUpgrade(
      string dbname,
      FSharpList<string> pieces,
      ProgressBar pb,
      SqlConnection con,
      SqlTransaction tr)
    {
      this.dbname = dbname;
      this.pieces = pieces;
      this.ProgressBar = pb;
      this.Connection = con;
      this.Transaction = tr;
    }

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> async = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>> binder = (FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>) new mainSplit2.UpgradePiecesStep(this.dbname, this.pieces, this.ProgressBar, this.Connection, this.Transaction);
      return AsyncPrimitives.MakeAsync<mainSplit2.upgradeDbResult>(
        (FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>) new mainSplit2.BindUpgradeResult(async, binder));
    }
  }

  /// <summary>
  /// Async that completes immediately with a stored upgradeDbResult, in the same way as
  /// SuccessResult3.
  /// </summary>
  [Serializable]
  internal sealed class UpgradePart2FailedAsync : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainSplit2.upgradeDbResult value;

    [DebuggerNonUserCode]
    internal UpgradePart2FailedAsync(mainSplit2.upgradeDbResult value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncActivation<mainSplit2.upgradeDbResult>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Exception filter for TryWithRollback. It returns Some for every exception type, not only
  /// SqlException, so every failure is caught. It is turned into the result of
  /// RollbackAndUpgradeFailedAsync, called with the same transaction and the caught exception.
  /// </summary>
  [Serializable]
  internal sealed class SqlErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<mainSplit2.upgradeDbResult>>>
  {
    public SqlTransaction Transaction;

    [DebuggerNonUserCode]
    internal SqlErrorHandler(SqlTransaction tr) => this.Transaction = tr;

    public override FSharpOption<FSharpAsync<mainSplit2.upgradeDbResult>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<mainSplit2.upgradeDbResult>>.Some(mainSplit2.RollbackAndUpgradeFailedAsync(this.Transaction, x));
    }
  }

  /// <summary>
  /// Wraps the body in try/with, so a failure becomes an upgradeDbResult from the handler instead
  /// of an exception leaving this step.
  /// </summary>
  [Serializable]
  internal sealed class TryWithRollback : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    public SqlTransaction Transaction;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<mainSplit2.upgradeDbResult> computation;

    [DebuggerNonUserCode]
    internal TryWithRollback(SqlTransaction tr, FSharpAsync<mainSplit2.upgradeDbResult> computation)
    {
      this.Transaction = tr;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncPrimitives.TryWith<mainSplit2.upgradeDbResult>(
        ctxt,
        this.computation,
        (FSharpFunc<Exception, FSharpOption<FSharpAsync<mainSplit2.upgradeDbResult>>>) new mainSplit2.SqlErrorHandler(this.Transaction));
    }
  }

  /// <summary>
  /// Opens the connection and begins the one transaction that every piece and the commit use. It
  /// then runs the rest of the upgrade under TryWithRollback.
  /// </summary>
  [Serializable]
  internal sealed class OpenAndBeginTransaction : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    public string dbname;
    public FSharpList<string> pieces;
    public ProgressBar ProgressBar;
    public SqlConnection Connection;

    [DebuggerNonUserCode]
    internal OpenAndBeginTransaction(string dbname, FSharpList<string> pieces, ProgressBar pb, SqlConnection con)
    {
      this.dbname = dbname;
      this.pieces = pieces;
      this.ProgressBar = pb;
      this.Connection = con;
    }

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit unitVar)
    {
      ((DbConnection) this.Connection).Open();
      SqlTransaction tr = this.Connection.BeginTransaction();
      FSharpAsync<mainSplit2.upgradeDbResult> async = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<mainSplit2.upgradeDbResult>((FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>) new mainSplit2.DisposeAndUpgrade(this.dbname, this.pieces, this.ProgressBar, this.Connection, tr));
      return AsyncPrimitives.MakeAsync<mainSplit2.upgradeDbResult>(
        (FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>) new mainSplit2.TryWithRollback(tr, async));
    }
  }

  /// <summary>
  /// Compensation for CreateConnectionStep. Because TryWithRollback sits inside TryFinallyDispose,
  /// this disposal runs only after the commit or the rollback handler has finished.
  /// </summary>
  [Serializable]
  internal sealed class DisposeConnection2 : FSharpFunc<Unit, Unit>
  {
    public SqlConnection Connection;

    [DebuggerNonUserCode]
    internal DisposeConnection2(SqlConnection con) => this.Connection = con;

    public override Unit Invoke(Unit unitVar)
    {
      ((Component) Connection).Dispose();
      return (Unit) null;
    }
  }

  /// <summary>
  /// Try/finally at the outermost level of the chain. The connection is disposed on success, on a
  /// caught failure, and on failures from Open or BeginTransaction.
  /// </summary>
  [Serializable]
  internal sealed class TryFinallyDispose : FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<mainSplit2.upgradeDbResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> compensation;

    [DebuggerNonUserCode]
    internal TryFinallyDispose(
      FSharpAsync<mainSplit2.upgradeDbResult> computation,
      FSharpFunc<Unit, Unit> compensation)
    {
      this.computation = computation;
      this.compensation = compensation;
    }

    public override AsyncReturn Invoke(AsyncActivation<mainSplit2.upgradeDbResult> ctxt)
    {
      return AsyncPrimitives.TryFinally<mainSplit2.upgradeDbResult>(ctxt, this.computation, this.compensation);
    }
  }

  /// <summary>
  /// Outermost step of the upgrade chain. It creates the connection from conStringTimeoutLungo and
  /// guarantees its disposal around everything that follows.
  /// </summary>
  [Serializable]
  internal sealed class CreateConnectionStep : FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    public string conStringTimeoutLungo;
    public string dbname;
    public FSharpList<string> pieces;
    public ProgressBar ProgressBar;

    [DebuggerNonUserCode]
    internal CreateConnectionStep(
      string conStringTimeoutLungo,
      string dbname,
      FSharpList<string> pieces,
      ProgressBar pb)
    {
      this.conStringTimeoutLungo = conStringTimeoutLungo;
      this.dbname = dbname;
      this.pieces = pieces;
      this.ProgressBar = pb;
    }

    public override FSharpAsync<mainSplit2.upgradeDbResult> Invoke(Unit unitVar)
    {
      // The connection is created but not opened here. Opening happens in OpenAndBeginTransaction,
      // inside the try/finally built below, so a failed Open still leads to disposal.
      SqlConnection con = new SqlConnection(this.conStringTimeoutLungo);
      FSharpAsync<mainSplit2.upgradeDbResult> async = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<mainSplit2.upgradeDbResult>((FSharpFunc<Unit, FSharpAsync<mainSplit2.upgradeDbResult>>) new mainSplit2.OpenAndBeginTransaction(this.dbname, this.pieces, this.ProgressBar, con));
      FSharpFunc<Unit, Unit> compensation = (FSharpFunc<Unit, Unit>) new mainSplit2.DisposeConnection2(con);
      return AsyncPrimitives.MakeAsync<mainSplit2.upgradeDbResult>(
        (FSharpFunc<AsyncActivation<mainSplit2.upgradeDbResult>, AsyncReturn>) new mainSplit2.TryFinallyDispose(async, compensation));
    }
  }

  [Serializable]
  internal sealed partial class UpgradeDbStepAsync<a> : OptimizedClosures.FSharpFunc<a, ProgressBar, FSharpAsync<mainSplit2.upgradeDbResult>>
  {
    /// <summary>
    /// Captured connection string, database name and ordered piece list. CreateConnectionStep takes
    /// these same three values, plus a ProgressBar.
    /// </summary>
    public string conStringTimeoutLungo;
    public string dbname;
    public FSharpList<string> pieces;

    [DebuggerNonUserCode]
    internal UpgradeDbStepAsync(string conStringTimeoutLungo, string dbname, FSharpList<string> pieces)
    {
      this.conStringTimeoutLungo = conStringTimeoutLungo;
      this.dbname = dbname;
      this.pieces = pieces;
    }
  }
}

/*
 * Builds the F# async steps that run a database-creation script one piece at a time and then
 * settle the final result. ScriptPieceRunner is invoked once per piece: it bumps a shared counter,
 * does nothing once the shared createDbPart2Failed cell stops holding CdeOk, picks a connection,
 * rewrites the SQL, and wraps a RunCommandAsync step in try/finally so the SqlCommand is disposed.
 * RunCommandAsync waits on Tabbles_decl.bg() and then hands the command to CreateDbPart2WithRetry.
 * CreateDbAsync waits on Tabbles_decl.disp(), after which CreateDbStep either returns CdeOk or,
 * for a non-local target being created, drops the database while ignoring errors and returns the
 * stored failure.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class mainSplit2
{
	internal sealed partial class AsyncBindRetryHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal AsyncBindRetryHolder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Binds computation into binder under the caller's activation, so binder starts only after
		/// computation completes and an exception from computation reaches ctxt instead of binder.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class RunCommandAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public bool justFillDbNotCreate;

		public string dbnameChosen;

		public ProgressBar ProgressBar;

		/// <summary>
		/// Shared result cell, handed on to CreateDbPart2WithRetry; ScriptPieceRunner and
		/// CreateDbStep read the same cell to decide whether to continue and what to report.
		/// </summary>
		public FSharpRef<createDbResult> createDbPart2Failed;

		public SqlCommand Command;

		[DebuggerNonUserCode]
		internal RunCommandAsync(bool justFillDbNotCreate, string dbnameChosen, ProgressBar progressBar, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand command)
		{
			this.justFillDbNotCreate = justFillDbNotCreate;
			this.dbnameChosen = dbnameChosen;
			this.ProgressBar = progressBar;
			this.createDbPart2Failed = createDbPart2Failed;
			this.Command = command;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The command step is bound after Tabbles_decl.bg(), so it starts only once
			// that completes.
			FSharpAsync<Unit> computation = Tabbles_decl.bg();
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CreateDbPart2WithRetry(justFillDbNotCreate, dbnameChosen, ProgressBar, createDbPart2Failed, Command);
			// MakeAsync only packages the bind, so the retry step is not started until the
			// returned async itself runs.
			return AsyncPrimitives.MakeAsync(new AsyncBindRetryHolder(computation, binder));
		}
	}

	[Serializable]
	internal sealed class DisposeCommand3 : FSharpFunc<Unit, Unit>
	{
		public SqlCommand Command;

		[DebuggerNonUserCode]
		internal DisposeCommand3(SqlCommand command)
		{
			this.Command = command;
		}

		/// <summary>
		/// Serves as the finally compensation for one script piece; returning null is the compiled
		/// form of F# unit.
		/// </summary>
		public override Unit Invoke(Unit unitVar)
		{
			myLog.disposeSafe(Command);
			return null;
		}
	}

	[Serializable]
	internal sealed class TryFinallyAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, Unit> compensation;

		[DebuggerNonUserCode]
		internal TryFinallyAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
		{
			this.computation = computation;
			this.compensation = compensation;
		}

		/// <summary>
		/// Compensation runs after computation ends, whether it completed normally or raised, so
		/// the paired command is released either way.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryFinally(ctxt, computation, compensation);
		}
	}

	[Serializable]
	internal sealed class ScriptPieceRunner : FSharpFunc<string, FSharpAsync<Unit>>
	{
		public createDbWhere createDbWhere;

		public bool justFillDbNotCreate;

		public string dbnameChosen;

		public bool createLoginWithRestrictedPermissions;

		public ProgressBar ProgressBar;

		public SqlConnection conNoDbTimeoutLungo;

		public SqlConnection conNoDbTimeoutBreve;

		public FSharpOption<SqlConnection> mConConDbTimeoutLungo;

		public FSharpOption<SqlConnection> mConConDbTimeoutBreve;

		public FSharpRef<createDbResult> createDbPart2Failed;

		/// <summary>
		/// Shared 1-based piece counter; the first piece seen makes it 1.
		/// </summary>
		public FSharpRef<int> ipiece;

		[DebuggerNonUserCode]
		internal ScriptPieceRunner(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, bool createLoginWithRestrictedPermissions, ProgressBar progressBar, SqlConnection conNoDbTimeoutLungo, SqlConnection conNoDbTimeoutBreve, FSharpOption<SqlConnection> mConConDbTimeoutLungo, FSharpOption<SqlConnection> mConConDbTimeoutBreve, FSharpRef<createDbResult> createDbPart2Failed, FSharpRef<int> ipiece)
		{
			this.createDbWhere = createDbWhere;
			this.justFillDbNotCreate = justFillDbNotCreate;
			this.dbnameChosen = dbnameChosen;
			this.createLoginWithRestrictedPermissions = createLoginWithRestrictedPermissions;
			this.ProgressBar = progressBar;
			this.conNoDbTimeoutLungo = conNoDbTimeoutLungo;
			this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
			this.mConConDbTimeoutLungo = mConConDbTimeoutLungo;
			this.mConConDbTimeoutBreve = mConConDbTimeoutBreve;
			this.createDbPart2Failed = createDbPart2Failed;
			this.ipiece = ipiece;
		}

		public override FSharpAsync<Unit> Invoke(string piece)
		{
			// The counter is incremented before any check, so pieces skipped below still advance
			// it and keep later pieces off the first-piece connection.
			ipiece.contents += 1;
			// Once the shared cell holds anything other than CdeOk, this piece and every later one
			// return an empty async, so the script stops at the first recorded failure.
			bool flag = createDbPart2Failed.contents.Equals(createDbResult.CdeOk, LanguagePrimitives.GenericEqualityComparer);
			if (flag)
			{
				// A piece containing the literal [tabblesClient] runs only when a
				// restricted-permission login is wanted; with the flag false, a piece such as
				// "CREATE USER [tabblesClient] ..." is skipped but still counted.
				bool flag2 = createLoginWithRestrictedPermissions || !piece.Contains("[tabblesClient]");
				if (flag2)
				{
					SqlCommand cmd;
					// For Azure the piece is only trimmed and sent over the optional database
					// connection; no name substitution is done on this path.
					bool flag12 = this.createDbWhere is mainSplit2.createDbWhere.CdbwAzure;
					if (flag12)
					{
						SqlConnection con3;
						// Piece 1 uses mConConDbTimeoutBreve and every later piece
						// mConConDbTimeoutLungo; a None option, null in compiled form, goes to
						// fail2 with a code instead of yielding a connection.
						bool flag13 = ipiece.contents == 1;
						if (flag13)
						{
							FSharpOption<SqlConnection> mCon = mConConDbTimeoutBreve;
							bool flag14 = mCon == null;
							if (flag14)
							{
								con3 = fail2<SqlConnection>("fdkjgf982234");
							}
							else
							{
								con3 = mCon.Value;
							}
						}
						else
						{
							FSharpOption<SqlConnection> mCon = mConConDbTimeoutLungo;
							bool flag15 = mCon == null;
							if (flag15)
							{
								con3 = fail2<SqlConnection>("vfmfkjk3k3kr2");
							}
							else
							{
								con3 = mCon.Value;
							}
						}
						var con = con3;
						SqlCommand cmd2;
						bool flag16 = piece.ToLower().Contains("create login");
						if (flag16)
						{
							cmd2 = new SqlCommand(piece.Trim(), con);
						}
						else
						{
							cmd2 = new SqlCommand(piece.Trim(), con);
						}
						cmd = cmd2;
					}
					else
					{
						SqlConnection con2;
						// Outside Azure, piece 1 runs on conNoDbTimeoutBreve and pieces 2 onward
						// on conNoDbTimeoutLungo.
						bool flag17 = ipiece.contents == 1;
						if (flag17)
						{
							con2 = conNoDbTimeoutBreve;
						}
						else
						{
							con2 = conNoDbTimeoutLungo;
						}
						var con4 = con2;
						// The ordinal, case-sensitive rewrites run in this order: tabbles4 becomes
						// the chosen name as is, [tabblesClient] becomes a bracketed identifier
						// with ] doubled, and 'client' becomes a string literal with ' doubled.
						// For the name a]b, [tabblesClient] becomes [a]]b]; for O'Neil, 'client'
						// becomes 'O''Neil'.
						var pieceTrim = piece.Replace("tabbles4", dbnameChosen);
						var pieceTrim2 = pieceTrim.Replace("[tabblesClient]", "[" + dbnameChosen.Replace("]", "]]") + "]");
						cmd = new SqlCommand(pieceTrim2.Replace("'client'", "'" + dbnameChosen.Replace("'", "''") + "'"), con4);
					}
					// Delay defers building the retry step until the async runs, and the
					// try/finally around it disposes cmd once that step finishes or throws.
					FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RunCommandAsync(justFillDbNotCreate, dbnameChosen, ProgressBar, createDbPart2Failed, cmd));
					FSharpFunc<Unit, Unit> compensation = new DisposeCommand3(cmd);
					return AsyncPrimitives.MakeAsync(new TryFinallyAsync(computation, compensation));
				}
				// Zero is an async that completes at once with unit, so a skipped piece costs
				// nothing.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	[Serializable]
	internal sealed class ReturnOkResultAsync : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public createDbResult value;

		[DebuggerNonUserCode]
		internal ReturnOkResultAsync(createDbResult value)
		{
			this.value = value;
		}

		/// <summary>
		/// Completes the activation immediately with the value captured at construction.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
		{
			return AsyncActivation<createDbResult>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class DropDatabaseAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public string dbnameChosen;

		public SqlConnection conNoDbTimeoutBreve;

		[DebuggerNonUserCode]
		internal DropDatabaseAsync(string dbnameChosen, SqlConnection conNoDbTimeoutBreve)
		{
			this.dbnameChosen = dbnameChosen;
			this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
		}

		/// <summary>
		/// Both commands run synchronously when the delayed async starts, not when it is built; any
		/// SqlException propagates to the surrounding TryWithSwallowAsync.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Switching the session to master comes first, because SQL Server refuses to drop a
			// database the session is still using.
			var dropDatabase2 = new SqlCommand("use master", this.conNoDbTimeoutBreve);
			_ = dropDatabase2.ExecuteNonQuery();
			// The name is bracket-quoted with ] doubled, e.g. a]b yields DROP DATABASE [a]]b].
			var sqlstr = "DROP DATABASE [" + this.dbnameChosen.Replace("]", "]]") + "]";
			var dropDatabase = new SqlCommand(sqlstr, this.conNoDbTimeoutBreve);
			_ = dropDatabase.ExecuteNonQuery();
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	[Serializable]
	internal sealed class SwallowExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		/// <summary>
		/// Stateless, so one shared instance serves every TryWithSwallowAsync.
		/// </summary>
		internal static readonly SwallowExceptionHandler Instance = new SwallowExceptionHandler();

		[DebuggerNonUserCode]
		internal SwallowExceptionHandler()
		{
		}

		/// <summary>
		/// Every exception is mapped to Some(Zero), turning any failure into a successful unit
		/// completion.
		/// </summary>
		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
		}
	}

	[Serializable]
	internal sealed class TryWithSwallowAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal TryWithSwallowAsync(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			// Errors from computation are routed to the swallowing handler, so the enclosing step
			// continues as if the computation had succeeded.
			return AsyncPrimitives.TryWith(ctxt, computation, SwallowExceptionHandler.Instance);
		}
	}

	[Serializable]
	internal sealed class ReturnStoredResultAsync : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public createDbResult value;

		[DebuggerNonUserCode]
		internal ReturnStoredResultAsync(createDbResult value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
		{
			return AsyncActivation<createDbResult>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class ReadFailureAsync : FSharpFunc<Unit, FSharpAsync<createDbResult>>
	{
		public FSharpRef<createDbResult> createDbPart2Failed;

		[DebuggerNonUserCode]
		internal ReadFailureAsync(FSharpRef<createDbResult> createDbPart2Failed)
		{
			this.createDbPart2Failed = createDbPart2Failed;
		}

		public override FSharpAsync<createDbResult> Invoke(Unit unitVar)
		{
			// Read when this delayed step runs, so it sees the cell's value after any drop has
			// finished rather than when the chain was built.
			createDbResult value = createDbPart2Failed.contents;
			return AsyncPrimitives.MakeAsync(new ReturnStoredResultAsync(value));
		}
	}

	[Serializable]
	internal sealed class ReturnComputationAsync : FSharpFunc<Unit, FSharpAsync<createDbResult>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<createDbResult> computation2;

		[DebuggerNonUserCode]
		internal ReturnComputationAsync(FSharpAsync<createDbResult> computation2)
		{
			this.computation2 = computation2;
		}

		/// <summary>
		/// Ignores its unit argument and returns the prebuilt computation, letting a ready async
		/// serve as a bind continuation.
		/// </summary>
		public override FSharpAsync<createDbResult> Invoke(Unit unitVar0)
		{
			return this.computation2;
		}
	}

	[Serializable]
	internal sealed class BindResultStep : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<createDbResult>> part2;

		[DebuggerNonUserCode]
		internal BindResultStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<createDbResult>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
		{
			// Runs computation1 and then part2, and completes ctxt with the createDbResult that
			// part2 produces.
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed class CreateDbStep : FSharpFunc<Unit, FSharpAsync<createDbResult>>
	{
		public createDbWhere createDbWhere;

		public bool justFillDbNotCreate;

		public string dbnameChosen;

		public SqlConnection conNoDbTimeoutBreve;

		public FSharpRef<createDbResult> createDbPart2Failed;

		[DebuggerNonUserCode]
		internal CreateDbStep(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, SqlConnection conNoDbTimeoutBreve, FSharpRef<createDbResult> createDbPart2Failed)
		{
			this.createDbWhere = createDbWhere;
			this.justFillDbNotCreate = justFillDbNotCreate;
			this.dbnameChosen = dbnameChosen;
			this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
			this.createDbPart2Failed = createDbPart2Failed;
		}

		public override FSharpAsync<createDbResult> Invoke(Unit _arg15)
		{
			// A successful run needs no cleanup, so CdeOk is returned directly.
			if (this.createDbPart2Failed.contents.Tag == createDbResult.Tags.CdeOk)
			{
				createDbResult value = createDbResult.CdeOk;
				return AsyncPrimitives.MakeAsync(new ReturnOkResultAsync(value));
			}
			// The database is dropped only when it was being created (justFillDbNotCreate false)
			// and the target is CdbwNonLocal; local, fill-only and every other target, Azure
			// included, skip the drop. Drop errors are swallowed so the original failure is still
			// what gets returned.
			FSharpAsync<Unit> computation = justFillDbNotCreate ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : (this.createDbWhere.IsCdbwLocal ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : (this.createDbWhere.IsCdbwNonLocal ? AsyncPrimitives.MakeAsync(new TryWithSwallowAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DropDatabaseAsync(dbnameChosen, conNoDbTimeoutBreve)))) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()));
			// Delayed so the failure value is read only after the drop step has completed.
			FSharpAsync<createDbResult> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ReadFailureAsync(createDbPart2Failed));
			FSharpFunc<Unit, FSharpAsync<createDbResult>> part = new ReturnComputationAsync(computation2);
			return AsyncPrimitives.MakeAsync(new BindResultStep(computation, part));
		}
	}

	[Serializable]
	internal sealed class BindResultAsync : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<createDbResult>> binder;

		[DebuggerNonUserCode]
		internal BindResultAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<createDbResult>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Runs computation and then binder with its unit result, completing ctxt with binder's
		/// createDbResult.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class CreateDbAsync : FSharpFunc<Unit, FSharpAsync<createDbResult>>
	{
		public createDbWhere createDbWhere;

		public bool justFillDbNotCreate;

		public string dbnameChosen;

		public SqlConnection conNoDbTimeoutBreve;

		public FSharpRef<createDbResult> createDbPart2Failed;

		[DebuggerNonUserCode]
		internal CreateDbAsync(createDbWhere createDbWhere, bool justFillDbNotCreate, string dbnameChosen, SqlConnection conNoDbTimeoutBreve, FSharpRef<createDbResult> createDbPart2Failed)
		{
			this.createDbWhere = createDbWhere;
			this.justFillDbNotCreate = justFillDbNotCreate;
			this.dbnameChosen = dbnameChosen;
			this.conNoDbTimeoutBreve = conNoDbTimeoutBreve;
			this.createDbPart2Failed = createDbPart2Failed;
		}

		public override FSharpAsync<createDbResult> Invoke(Unit unitVar)
		{
			// The result check and any drop run only after Tabbles_decl.disp() completes.
			FSharpAsync<Unit> computation = Tabbles_decl.disp();
			FSharpFunc<Unit, FSharpAsync<createDbResult>> binder = new CreateDbStep(this.createDbWhere, justFillDbNotCreate, dbnameChosen, conNoDbTimeoutBreve, createDbPart2Failed);
			// Wrapping in MakeAsync means neither the result check nor the drop happens until the
			// returned async is started.
			return AsyncPrimitives.MakeAsync(new BindResultAsync(computation, binder));
		}
	}
}

/*
 * Turns the result of a migration command into a chained F# async workflow that either reports a
 * failure or copies the exported users and groups. HandleMigrationResult branches on the result:
 * an Mc4Err or a positive error code shows a message box and removes nextTask from the window,
 * while an error code of zero or less starts the import chain. Each step is a closure class whose
 * Invoke builds the next FSharpAsync and binds it to its successor through a small activation
 * class that calls AsyncPrimitives.Bind, so the steps run in order and only once the returned
 * async is started. The same context values are handed unchanged from step to step, and
 * ExportUsers creates the idNewUserOfIdOldUser dictionary that CopyUserAsync and later
 * ColorsImportWorkflow both receive.
 */
using Db;
using static Db.FromTabbles4;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class MiscAfterDb
	{
		/// <summary>
		/// Activation for ExportGroupsAndUsers: runs the groups loop first and then continues with
		/// FinalContinuation, which wraps the delayed ColorsImportWorkflow step.
		/// </summary>
		[Serializable]
		internal sealed class AsyncBindFirstStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

			[DebuggerNonUserCode]
			internal AsyncBindFirstStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
			{
				this.computation1 = computation1;
				this.part2 = part2;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				// Bind starts computation1 with this activation context, passes its unit result to
				// part2, and continues with the async that part2 returns. Errors and cancellation
				// travel through the same context.
				return AsyncPrimitives.Bind(ctxt, computation1, part2);
			}
		}

		/// <summary>
		/// Step after the user copy. It loops over the exported groups, then hands off to
		/// ColorsImportWorkflow with every context value, including the shared user-id dictionary.
		/// </summary>
		[Serializable]
		internal sealed class ExportGroupsAndUsers : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			/// <summary>
			/// Neither this field nor nextTask, removeTaskFromWnd or progressBar is used here; they
			/// are only handed on to ColorsImportWorkflow.
			/// </summary>
			public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

			public Tabbles_decl.task nextTask;

			public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

			public userData uid;

			public ProgressBar progressBar;

			public ReturnValueExportDb res;

			/// <summary>
			/// The same dictionary instance that ExportUsers created and gave to CopyUserAsync, so
			/// ColorsImportWorkflow sees whatever the user loop put into it.
			/// </summary>
			public Dictionary<int, int> idNewUserOfIdOldUser;

			[DebuggerNonUserCode]
			internal ExportGroupsAndUsers(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res, Dictionary<int, int> idNewUserOfIdOldUser)
			{
				this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
				this.nextTask = nextTask;
				this.removeTaskFromWnd = removeTaskFromWnd;
				this.uid = uid;
				this.progressBar = progressBar;
				this.res = res;
				this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// For walks res.groupsAndUsers in sequence order, running one
				// AddGroupWithUsersAsync body per element and awaiting each before the next. An
				// empty sequence completes at once.
				FSharpAsync<Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.groupsAndUsers, new AddGroupWithUsersAsync(uid));
				// Delay postpones building ColorsImportWorkflow's async until item2 is started,
				// which only happens after the groups loop has finished.
				FSharpAsync<Unit> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorsImportWorkflow(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser));
				FSharpFunc<Unit, FSharpAsync<Unit>> part = new FinalContinuation(item2);
				// MakeAsync only wraps the activation, so nothing in the loop runs until the
				// caller starts the returned async.
				return AsyncPrimitives.MakeAsync(new AsyncBindFirstStep(item, part));
			}
		}

		/// <summary>
		/// Continuation that ignores its unit argument and returns the prebuilt, delayed
		/// ExportGroupsAndUsers async.
		/// </summary>
		[Serializable]
		internal sealed class ReturnComputation10 : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation2;

			[DebuggerNonUserCode]
			internal ReturnComputation10(FSharpAsync<Unit> computation2)
			{
				this.computation2 = computation2;
			}

			/// <summary>
			/// The returned async is the same object each time; because it was built with Delay,
			/// its body is still deferred until it is run.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar0)
			{
				return computation2;
			}
		}

		/// <summary>
		/// Activation for ExportUsers: runs the user loop, then binds to ReturnComputation10 so the
		/// group export starts only afterwards.
		/// </summary>
		[Serializable]
		internal sealed class AsyncBindSecondStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

			[DebuggerNonUserCode]
			internal AsyncBindSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
			{
				this.computation1 = computation1;
				this.part2 = part2;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind(ctxt, computation1, part2);
			}
		}

		/// <summary>
		/// Step that copies the exported users and then starts the group export.
		/// </summary>
		[Serializable]
		internal sealed class ExportUsers : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

			public Tabbles_decl.task nextTask;

			public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

			public userData uid;

			public ProgressBar progressBar;

			public ReturnValueExportDb res;

			[DebuggerNonUserCode]
			internal ExportUsers(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res)
			{
				this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
				this.nextTask = nextTask;
				this.removeTaskFromWnd = removeTaskFromWnd;
				this.uid = uid;
				this.progressBar = progressBar;
				this.res = res;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// A fresh dictionary per run of this step, so mappings from an earlier import
				// cannot leak into this one.
				Dictionary<int, int> idNewUserOfIdOldUser = new Dictionary<int, int>();
				// Each entry of res.users is processed in order by CopyUserAsync, which receives
				// uid and the dictionary created above.
				FSharpAsync<Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.For(res.users, new CopyUserAsync(uid, idNewUserOfIdOldUser));
				// Built with Delay, so ExportGroupsAndUsers.Invoke, and with it the groups loop,
				// is not called before every user has been copied.
				FSharpAsync<Unit> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExportGroupsAndUsers(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res, idNewUserOfIdOldUser));
				FSharpFunc<Unit, FSharpAsync<Unit>> part = new ReturnComputation10(item2);
				return AsyncPrimitives.MakeAsync(new AsyncBindSecondStep(item, part));
			}
		}

		/// <summary>
		/// Sequences the abort check before the user export.
		/// </summary>
		[Serializable]
		internal sealed class AsyncBindWithBinder2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal AsyncBindWithBinder2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			/// <summary>
			/// Runs the second preflight step with this context and then calls binder, which is
			/// ExportUsers, with its unit result.
			/// </summary>
			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind(ctxt, computation, binder);
			}
		}

		/// <summary>
		/// Third link of the chain: runs ImportPreflightStep once more, then continues with
		/// ExportUsers.
		/// </summary>
		[Serializable]
		internal sealed class ClearCacheAndExportUsers : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

			public Tabbles_decl.task nextTask;

			public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

			public userData uid;

			public ProgressBar progressBar;

			public ReturnValueExportDb res;

			[DebuggerNonUserCode]
			internal ClearCacheAndExportUsers(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res)
			{
				this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
				this.nextTask = nextTask;
				this.removeTaskFromWnd = removeTaskFromWnd;
				this.uid = uid;
				this.progressBar = progressBar;
				this.res = res;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// The abort check runs once more after Background has run, then the users are
				// copied.
				FSharpAsync<Unit> computation = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
				FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ExportUsers(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res);
				return AsyncPrimitives.MakeAsync(new AsyncBindWithBinder2(computation, binder));
			}
		}

		/// <summary>
		/// Sequences Background before the second abort check.
		/// </summary>
		[Serializable]
		internal sealed class AsyncBindBackground : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal AsyncBindBackground(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				// Runs the async from Tabbles_decl.bg() first, then continues with
				// ClearCacheAndExportUsers.
				return AsyncPrimitives.Bind(ctxt, computation, binder);
			}
		}

		/// <summary>
		/// Second link of the chain, reached after the first preflight step; it runs bg() before
		/// the rest of the import.
		/// </summary>
		[Serializable]
		internal sealed class WaitAndMigrate : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

			public Tabbles_decl.task nextTask;

			public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

			public userData uid;

			public ProgressBar progressBar;

			public ReturnValueExportDb res;

			[DebuggerNonUserCode]
			internal WaitAndMigrate(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, ProgressBar progressBar, ReturnValueExportDb res)
			{
				this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
				this.nextTask = nextTask;
				this.removeTaskFromWnd = removeTaskFromWnd;
				this.uid = uid;
				this.progressBar = progressBar;
				this.res = res;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				// Background completes before the abort is checked for the second time.
				FSharpAsync<Unit> computation = Tabbles_decl.bg();
				FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ClearCacheAndExportUsers(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, res);
				return AsyncPrimitives.MakeAsync(new AsyncBindBackground(computation, binder));
			}
		}

		/// <summary>
		/// Sequences the first abort check before WaitAndMigrate.
		/// </summary>
		[Serializable]
		internal sealed class AsyncBindFinal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal AsyncBindFinal(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				// Runs the first preflight step and then calls WaitAndMigrate, which starts the
				// rest of the import chain.
				return AsyncPrimitives.Bind(ctxt, computation, binder);
			}
		}

		/// <summary>
		/// Entry continuation for a migration command result: it reports each failure in a message
		/// box and starts the import chain when the export succeeded.
		/// </summary>
		[Serializable]
		internal sealed class HandleMigrationResult : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore;

			public Tabbles_decl.task nextTask;

			public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

			public userData uid;

			/// <summary>
			/// Substituted for the "{U}" placeholder in both user-related error messages.
			/// </summary>
			public string superUserName;

			public ProgressBar progressBar;

			/// <summary>
			/// The migration command result: either Mc4Ok, which carries a ReturnValueExportDb, or
			/// Mc4Err, which carries a SqlException.
			/// </summary>
			public migrateCommandTabbles4Result res;

			[DebuggerNonUserCode]
			internal HandleMigrationResult(FSharpFunc<Unit, FSharpAsync<Unit>> rebuildAllFilePanelsAndSideTrees_updateCacheBefore, Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, userData uid, string superUserName, ProgressBar progressBar, migrateCommandTabbles4Result res)
			{
				this.rebuildAllFilePanelsAndSideTrees_updateCacheBefore = rebuildAllFilePanelsAndSideTrees_updateCacheBefore;
				this.nextTask = nextTask;
				this.removeTaskFromWnd = removeTaskFromWnd;
				this.uid = uid;
				this.superUserName = superUserName;
				this.progressBar = progressBar;
				this.res = res;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				FSharpAsync<Unit> val;
				// Any result that is not Mc4Ok is read as Mc4Err.
				if (!(res is migrateCommandTabbles4Result.Mc4Ok))
				{
					System.Data.SqlClient.SqlException value = ((migrateCommandTabbles4Result.Mc4Err)res).item;
					// The message box is shown while Invoke runs, before the returned async
					// removes the task. Its result is discarded.
					MessageBoxResult val2 = TaggerLibCSharp.MessageBox.Show(value.Message, Tabbles_decl.sd(Resource1.error), null, MessageBoxButton.OK, false);
					// Only builds the removal async; the task leaves the window when the bound
					// activation runs, before SqlExceptionLogger receives the exception.
					val = removeTaskFromWnd.Invoke(nextTask);
					FSharpFunc<Unit, FSharpAsync<Unit>> part = new SqlExceptionLogger(value);
					return AsyncPrimitives.MakeAsync(new UnitBindActivation(val, part));
				}
				ReturnValueExportDb returnValueExportDb = ((migrateCommandTabbles4Result.Mc4Ok)res).item;
				// Error code 1 is the no-user-found case: the message is shown, the task is
				// removed and the workflow ends with unit.
				if (returnValueExportDb.error == 1)
				{
					// Example: with superUserName "admin", each "{U}" in the localized text
					// becomes "admin".
					MessageBoxResult val3 = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.inTabbles3NoUserFound).Replace("{U}", superUserName), Tabbles_decl.sd(Resource1.error), null, MessageBoxButton.OK, false);
					val = removeTaskFromWnd.Invoke(nextTask);
					FSharpFunc<Unit, FSharpAsync<Unit>> part = UnitSuccessStart.Instance;
					return AsyncPrimitives.MakeAsync(new UnitBindContinuationActivation(val, part));
				}
				// Only non-positive codes reach the import chain, which checks for an abort, runs
				// Background, checks again, copies users, copies groups, then runs
				// ColorsImportWorkflow.
				if (!(returnValueExportDb.error > 0))
				{
					// The abort is checked first, then WaitAndMigrate continues with the export
					// result.
					FSharpAsync<Unit> computation = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
					FSharpFunc<Unit, FSharpAsync<Unit>> binder = new WaitAndMigrate(rebuildAllFilePanelsAndSideTrees_updateCacheBefore, nextTask, removeTaskFromWnd, uid, progressBar, returnValueExportDb);
					return AsyncPrimitives.MakeAsync(new AsyncBindFinal(computation, binder));
				}
				// Reached only for error codes above 1, such as 2, which report the user as not
				// being a super user; no import is attempted.
				MessageBoxResult val4 = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.inTabbles3NotSuperUser).Replace("{U}", superUserName), Tabbles_decl.sd(Resource1.error), null, MessageBoxButton.OK, false);
				val = removeTaskFromWnd.Invoke(nextTask);
				// The task is removed and the workflow ends with unit, as in the other error
				// branches.
				FSharpFunc<Unit, FSharpAsync<Unit>> part2 = ReturnUnitStart.Instance;
				return AsyncPrimitives.MakeAsync(new UnitBindActivationC(val, part2));
			}
		}
	}

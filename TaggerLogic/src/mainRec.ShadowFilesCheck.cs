/*
 * Checks a list of context entries for file and directory records that lie under a given folder,
 * on the same machine and in the user's organization, and tests whether each one still exists on
 * disk. RunAllChecksFactory holds the user, the folder, the entries and a shared list reference.
 * Once it is given a cancellation token and a progress bar, it builds RunAllChecks. RunAllChecks
 * turns every entry into a delayed CheckShadowFileAsync through CreateTaskFactory and runs them
 * all through Misc.execTasks. Each check hands matches and existence results to appenders that
 * share the list reference, then ticks the progress bar. ShowShadowFilesDialog later reads that
 * same reference to report the outcome.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
	/// <summary>
	/// Continuation that ProgressTick runs after awaiting Tabbles_decl.disp(); it writes the
	/// captured index into the bar's Value and completes with unit.
	/// </summary>
	[Serializable]
	internal sealed class SetProgressValue : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public ProgressBar Bar;

		public int Value;

		[DebuggerNonUserCode]
		internal SetProgressValue(ProgressBar pb, int i)
		{
			this.Bar = pb;
			this.Value = i;
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg426)
		{
			((System.Windows.Controls.Primitives.RangeBase)Bar).Value = Value;
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Runs computation, then passes its unit result to binder; ProgressTick uses it so that
	/// Tabbles_decl.disp() finishes before SetProgressValue touches the bar.
	/// </summary>
	[Serializable]
	internal sealed class BindContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindContinuation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Progress step appended to every entry check; only some indices actually update the bar,
	/// which keeps bar updates to roughly 30 per run.
	/// </summary>
	[Serializable]
	internal sealed class ProgressTick : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public ProgressBar Bar;

		public int increment;

		public int Index;

		[DebuggerNonUserCode]
		internal ProgressTick(ProgressBar pb, int increment, int i)
		{
			this.Bar = pb;
			this.increment = increment;
			this.Index = i;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// increment is at least 1 (see RunAllChecks), so the modulo is defined; with increment
			// 10, indices 0, 10, 20 … update the bar to that index, and all others complete
			// immediately.
			if (Index % increment == 0)
			{
				FSharpAsync<Unit> computation = Tabbles_decl.disp();
				FSharpFunc<Unit, FSharpAsync<Unit>> binder = new SetProgressValue(Bar, Index);
				return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation3(computation, binder));
			}
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns the captured async, so a ready-made computation can
	/// serve as the second half of a bind.
	/// </summary>
	[Serializable]
	internal sealed class ReturnAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;

		[DebuggerNonUserCode]
		internal ReturnAsync(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 to completion, then part2; in CheckShadowFileAsync this orders the
	/// existence check before the progress tick.
	/// </summary>
	[Serializable]
	internal sealed class SequenceAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal SequenceAsync2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed class CheckShadowFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public userData uid;

		public fileInDbFormat Folder;

		/// <summary>
		/// One reference cell shared by every check created for this run and by
		/// ShowShadowFilesDialog, so results are seen through it rather than returned.
		/// </summary>
		public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

		public CancellationToken cancToken;

		public ProgressBar Bar;

		public int increment;

		public int Index;

		public ctInDbFormat Entry;

		[DebuggerNonUserCode]
		internal CheckShadowFileAsync(userData uid, fileInDbFormat fol, FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, CancellationToken cancToken, ProgressBar pb, int increment, int i, ctInDbFormat ct)
		{
			this.uid = uid;
			this.Folder = fol;
			this.shadowFilesInFolder = shadowFilesInFolder;
			this.cancToken = cancToken;
			this.Bar = pb;
			this.increment = increment;
			this.Index = i;
			this.Entry = ct;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Checked when the delayed check starts, so a cancelled run throws before any disk
			// probe for entries not yet started.
			cancToken.ThrowIfCancellationRequested();
			FSharpAsync<Unit> part;
			ctInDbFormat entry;
			// Only CtFile entries are examined; CtGen or any other case does no work here but
			// still reaches the progress tick below.
			if ((entry = Entry) is ctInDbFormat.CtGen || !(entry is ctInDbFormat.CtFile))
			{
				part = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			else
			{
				ctInDbFormat.CtFile ctFile = (ctInDbFormat.CtFile)Entry;
				fileInDbFormat fileInDbFormat = ctFile.Item;
				// Forces exactly one trailing backslash: folder "C:\Docs" or "C:\Docs\" gives
				// "C:\Docs\", so "C:\Docs\a.txt" matches while "C:\DocsOld\a.txt" and the folder's
				// own path do not; StartsWith here is case-sensitive.
				string b = Misc.removeTrailingSlash(Folder.fiPath) + "\\";
				if (fileInDbFormat.fiPath.StartsWith(b) && string.Equals(fileInDbFormat.fiMachineName, Folder.fiMachineName) && fileInDbFormat.fiOrganization == uid.udOrganization)
				{
					// Directories are probed with directoryExists and the boolean goes to
					// ShadowFileAppender along with the shared list and this entry.
					if (fileInDbFormat.fiIsDir)
					{
						FSharpAsync<bool> computation = DriveLogger.directoryExists(fileInDbFormat.fiPath);
						FSharpFunc<bool, FSharpAsync<Unit>> binder = new ShadowFileAppender(shadowFilesInFolder, fileInDbFormat);
						part = AsyncPrimitives.MakeAsync<Unit>(new AwaitBoolThenContinue(computation, binder));
					}
					else
					{
						// Plain files are probed with fileExists instead, and the boolean goes to
						// ShadowFileFilterAppender.
						FSharpAsync<bool> computation = DriveLogger.fileExists(fileInDbFormat.fiPath);
						FSharpFunc<bool, FSharpAsync<Unit>> binder = new ShadowFileFilterAppender(shadowFilesInFolder, fileInDbFormat);
						part = AsyncPrimitives.MakeAsync<Unit>(new AwaitBoolBindStep(computation, binder));
					}
				}
				else
				{
					part = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}
			}
			// Built for every branch, so each entry advances the progress counter whether or not
			// it matched.
			FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProgressTick(Bar, increment, Index));
			FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnAsync(computation2);
			return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync2(part, part2));
		}
	}

	/// <summary>
	/// Two-argument function fed to ListModule.MapIndexed: the list position becomes the check's
	/// Index, which drives the progress bar.
	/// </summary>
	[Serializable]
	internal sealed class CreateTaskFactory : OptimizedClosures.FSharpFunc<int, ctInDbFormat, FSharpAsync<Unit>>
	{
		public userData uid;

		public fileInDbFormat Folder;

		public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

		public CancellationToken cancToken;

		public ProgressBar Bar;

		public int increment;

		[DebuggerNonUserCode]
		internal CreateTaskFactory(userData uid, fileInDbFormat fol, FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, CancellationToken cancToken, ProgressBar pb, int increment)
		{
			this.uid = uid;
			this.Folder = fol;
			this.shadowFilesInFolder = shadowFilesInFolder;
			this.cancToken = cancToken;
			this.Bar = pb;
			this.increment = increment;
		}

		public override FSharpAsync<Unit> Invoke(int i, ctInDbFormat ct)
		{
			// Delay means nothing, not even the cancellation check, runs until execTasks starts
			// this task.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CheckShadowFileAsync(uid, Folder, shadowFilesInFolder, cancToken, Bar, increment, i, ct));
		}
	}

	/// <summary>
	/// Continuation that discards the list of unit results from execTasks and completes with unit.
	/// </summary>
	[Serializable]
	internal sealed class EmptyListHandler : FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>
	{
		internal static readonly EmptyListHandler Instance = new EmptyListHandler();

		[DebuggerNonUserCode]
		internal EmptyListHandler()
		{
		}

		public override FSharpAsync<Unit> Invoke(FSharpList<Unit> _arg427)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	[Serializable]
	internal sealed class BindListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FSharpList<Unit>> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindListAsync(FSharpAsync<FSharpList<Unit>> computation, FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, FSharpList<Unit>>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Builds and runs one check per context entry, all sharing the same folder, user, list
	/// reference, token and bar.
	/// </summary>
	[Serializable]
	internal sealed class RunAllChecks : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public userData uid;

		public fileInDbFormat Folder;

		public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

		public FSharpList<ctInDbFormat> Contexts;

		public CancellationToken cancToken;

		public ProgressBar Bar;

		[DebuggerNonUserCode]
		internal RunAllChecks(userData uid, fileInDbFormat fol, FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, FSharpList<ctInDbFormat> cts, CancellationToken cancToken, ProgressBar pb)
		{
			this.uid = uid;
			this.Folder = fol;
			this.shadowFilesInFolder = shadowFilesInFolder;
			this.Contexts = cts;
			this.cancToken = cancToken;
			this.Bar = pb;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Integer division: 95 entries give 95/30 = 3, so every third index updates the bar;
			// 10 entries give 0, raised to 1 so every entry updates and the later modulo never
			// divides by zero.
			int increment = Math.Max(1, Contexts.Length / 30);
			FSharpList<FSharpAsync<Unit>> tasks = ListModule.MapIndexed<ctInDbFormat, FSharpAsync<Unit>>(new CreateTaskFactory(uid, Folder, shadowFilesInFolder, cancToken, Bar, increment), Contexts);
			// The list of per-entry asyncs is handed to Misc.execTasks and its unit results are
			// then dropped by EmptyListHandler.
			FSharpAsync<FSharpList<Unit>> computation = Misc.execTasks<Unit>(tasks);
			FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder = EmptyListHandler.Instance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindListAsync(computation, binder));
		}
	}

	/// <summary>
	/// Takes the fixed data first and the token and progress bar later; Delay defers creating the
	/// tasks until the returned async is run, so Contexts.Length is read at that time.
	/// </summary>
	[Serializable]
	internal sealed class RunAllChecksFactory : OptimizedClosures.FSharpFunc<CancellationToken, ProgressBar, FSharpAsync<Unit>>
	{
		public userData uid;

		public fileInDbFormat Folder;

		public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

		public FSharpList<ctInDbFormat> Contexts;

		[DebuggerNonUserCode]
		internal RunAllChecksFactory(userData uid, fileInDbFormat fol, FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, FSharpList<ctInDbFormat> cts)
		{
			this.uid = uid;
			this.Folder = fol;
			this.shadowFilesInFolder = shadowFilesInFolder;
			this.Contexts = cts;
		}

		public override FSharpAsync<Unit> Invoke(CancellationToken cancToken, ProgressBar pb)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RunAllChecks(uid, Folder, shadowFilesInFolder, Contexts, cancToken, pb));
		}
	}

	/// <summary>
	/// Ignores its argument and returns unit, which F# represents as null at runtime.
	/// </summary>
	[Serializable]
	internal sealed class NullUnitFunc : FSharpFunc<Unit, Unit>
	{
		internal static readonly NullUnitFunc Instance = new NullUnitFunc();

		[DebuggerNonUserCode]
		internal NullUnitFunc()
		{
		}

		public override Unit Invoke(Unit unitVar0)
		{
			return null;
		}
	}

	/// <summary>
	/// Same as NullUnitFunc: maps unit to unit, returned as null.
	/// </summary>
	[Serializable]
	internal sealed class ReturnNullUnit : FSharpFunc<Unit, Unit>
	{
		internal static readonly ReturnNullUnit Instance = new ReturnNullUnit();

		[DebuggerNonUserCode]
		internal ReturnNullUnit()
		{
		}

		public override Unit Invoke(Unit unitVar0)
		{
			return null;
		}
	}

	/// <summary>
	/// Completes the given activation successfully with unit, without any further work.
	/// </summary>
	[Serializable]
	internal sealed class SucceedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly SucceedUnitActivation Instance = new SucceedUnitActivation();

		[DebuggerNonUserCode]
		internal SucceedUnitActivation()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
		}
	}

	/// <summary>
	/// Produces an async that finishes immediately with unit; used as the step after the
	/// shadow-files dialog.
	/// </summary>
	[Serializable]
	internal sealed class MakeSucceedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly MakeSucceedAsync Instance = new MakeSucceedAsync();

		[DebuggerNonUserCode]
		internal MakeSucceedAsync()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg429)
		{
			return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitActivation.Instance);
		}
	}

	/// <summary>
	/// Runs computation, then the binder on its unit result; ShowShadowFilesDialog uses it to
	/// follow the dialog with MakeSucceedAsync.
	/// </summary>
	[Serializable]
	internal sealed class BindUnitAsync8 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal BindUnitAsync8(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// The tuple argument is ignored. The shared list is read at the moment this is invoked, so
	/// entries appended after that are not shown.
	/// </summary>
	[Serializable]
	internal sealed class ShowShadowFilesDialog : FSharpFunc<Tuple<bool, FSharpOption<Unit>>, FSharpAsync<Unit>>
	{
		public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

		[DebuggerNonUserCode]
		internal ShowShadowFilesDialog(FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder)
		{
			this.shadowFilesInFolder = shadowFilesInFolder;
		}

		public override FSharpAsync<Unit> Invoke(Tuple<bool, FSharpOption<Unit>> _arg428)
		{
			// An empty F# list has a null TailOrNull, so in that case a popup with no buttons
			// reports that no shadow files were found and no dialog opens.
			if (shadowFilesInFolder.contents.TailOrNull == null)
			{
				popup.showPopup(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.noShadowFilesFound), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// Non-empty case: the whole current list goes to the dialog that displays and resolves
			// shadow files, then the step completes with unit.
			FSharpAsync<Unit> computation = MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(shadowFilesInFolder.contents);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = MakeSucceedAsync.Instance;
			return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync8(computation, binder));
		}
	}
}

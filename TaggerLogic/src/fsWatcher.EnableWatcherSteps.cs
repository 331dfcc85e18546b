/*
 * Sets up a FileSystemWatcher on a drive so that each rename it reports is queued as an
 * FsweRenamed event, and reports the setup outcome as a watcher_enable_success value.
 * EnableFromDrive is the entry point. It builds the watcher, runs Tabbles_decl.bg(), and hands the
 * watcher to EnableWatcherHolder, which sets the filters, attaches the Renamed handler and starts
 * the guarded chain EnableStartAsync → EnableRaisingStep → EnableSuccessAsync. The other small
 * classes are F# async pieces: bind steps that run one async and then a binder, and continuations
 * that finish at once with a stored value. At run time each rename goes through
 * RenamedEventDispatcher, RenamedAsyncHandler and RenamedEventHolder to
 * MiscBeforeDb.gFileSystemWatcherEventQueue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class fsWatcher
{
	internal sealed partial class RenamedHandlerAdder : FSharpFunc<RenamedEventHandler, Unit>
	{
		/// <summary>
		/// Watcher is the watcher whose Renamed event gains each handler passed to Invoke;
		/// CreateEvent in EnableWatcherHolder uses this object as its add function.
		/// </summary>
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal RenamedHandlerAdder(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		public override Unit Invoke(RenamedEventHandler eventDelegate)
		{
			Watcher.Renamed += eventDelegate;
			// F# represents unit as null, so returning null is the unit result the FSharpFunc
			// signature needs.
			return null;
		}
	}

	[Serializable]
	internal sealed class RenamedHandlerRemover : FSharpFunc<RenamedEventHandler, Unit>
	{
		/// <summary>
		/// Counterpart of RenamedHandlerAdder: CreateEvent uses it to detach a handler from the
		/// same watcher's Renamed event.
		/// </summary>
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal RenamedHandlerRemover(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		public override Unit Invoke(RenamedEventHandler eventDelegate)
		{
			Watcher.Renamed -= eventDelegate;
			return null;
		}
	}

	[CompilationMapping(SourceConstructFlags.Closure)]
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal sealed class RenamedCallbackAdapter
	{
		/// <summary>
		/// Curried F# handler taking the sender and then the event args; Invoke below applies both
		/// at once.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<object, FSharpFunc<RenamedEventArgs, Unit>> callback;

		public RenamedCallbackAdapter(FSharpFunc<object, FSharpFunc<RenamedEventArgs, Unit>> callback)
		{
			this.callback = callback;
		}

		internal void Invoke(object delegateArg0, RenamedEventArgs delegateArg1)
		{
			// InvokeFast passes both arguments in one call, which is how the (sender, args)
			// delegate shape is bridged to the curried F# function.
			FSharpFunc<object, RenamedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
		}
	}

	[Serializable]
	internal sealed class RenamedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RenamedEventArgs, Unit>>, RenamedEventHandler>
	{
		[DebuggerNonUserCode]
		internal RenamedHandlerFactory()
		{
		}

		public override RenamedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RenamedEventArgs, Unit>> callback)
		{
			// Turns an F# handler function into a RenamedEventHandler by binding the adapter's
			// Invoke method, which has the delegate's exact signature.
			return new RenamedEventHandler(new RenamedCallbackAdapter(callback).Invoke);
		}

		/// <summary>
		/// Holds no state, so one shared instance serves as CreateEvent's function-to-delegate
		/// converter.
		/// </summary>
		internal static readonly RenamedHandlerFactory Instance = new RenamedHandlerFactory();
	}

	[Serializable]
	internal sealed partial class RenamedEventHolder : FSharpFunc<Unit, Unit>
	{
		/// <summary>
		/// Rename details captured when the event fired; Invoke reads only OldFullPath and FullPath
		/// from them.
		/// </summary>
		public RenamedEventArgs EventArgs;

		[DebuggerNonUserCode]
		internal RenamedEventHolder(RenamedEventArgs ea)
		{
			this.EventArgs = ea;
		}

		/// <summary>
		/// Queues the rename for the thread that processes file-system-watcher events.
		/// </summary>
		public override Unit Invoke(Unit unitVar0)
		{
			// DateTime.Now is read when this step runs, not when the watcher saw the rename. For
			// example, renaming C:\a\x.txt to C:\a\y.txt queues FsweRenamed("C:\a\x.txt",
			// "C:\a\y.txt", now).
			MiscBeforeDb.gFileSystemWatcherEventQueue.Enqueue(MiscBeforeDb.fileSystemWatcherEvent.NewFsweRenamed(EventArgs.OldFullPath, EventArgs.FullPath, DateTime.Now));
			return null;
		}
	}

	/// <summary>
	/// Continuation that completes the async at once with unit; the shared Instance is reused
	/// because it holds no state.
	/// </summary>
	[Serializable]
	internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal UnitSuccessContinuation()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();
	}

	[Serializable]
	internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal UnitAsyncFactory()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg6)
		{
			// Used as a binder that ignores its unit input and yields an async finishing right
			// away, so a bind chain can end with unit.
			return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessContinuation.Instance);
		}

		internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
	}

	/// <summary>
	/// Runs computation and then feeds its unit result to binder; the result of the whole bind is
	/// the binder's async.
	/// </summary>
	[Serializable]
	internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class RenamedAsyncHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public RenamedEventArgs EventArgs;

		[DebuggerNonUserCode]
		internal RenamedAsyncHandler(RenamedEventArgs ea)
		{
			this.EventArgs = ea;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The enqueue step is passed to Tabbles_decl.critSec as an F# function, and the
			// resulting async is followed by the unit-returning binder, so this handler's async
			// ends with unit once critSec's async completes.
			FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new RenamedEventHolder(EventArgs));
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory.Instance;
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindAsync(computation, binder));
		}
	}

	[CompilationMapping(SourceConstructFlags.Closure)]
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	internal static class RenamedEventDispatcher
	{
		internal static void Invoke(object s, RenamedEventArgs ea)
		{
			// Delay means the RenamedAsyncHandler body is only built once the computation starts,
			// not at this line.
			FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RenamedAsyncHandler(ea));
			// StartImmediate begins the async on the thread that raised Renamed. The null argument
			// is an F# None, so the default cancellation token is used. Exceptions are handled by
			// the Misc wrapper rather than escaping into the watcher.
			FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
		}
	}

	/// <summary>
	/// Success continuation for the enable chain: it completes with whatever watcher_enable_success
	/// value it was built with.
	/// </summary>
	[Serializable]
	internal sealed class EnableSuccessContinuation : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public watcher_enable_success value;

		[DebuggerNonUserCode]
		internal EnableSuccessContinuation(watcher_enable_success value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			return AsyncActivation<watcher_enable_success>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class EnableSuccessAsync : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal EnableSuccessAsync(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		public override FSharpAsync<watcher_enable_success> Invoke(Unit _arg8)
		{
			// The Wes_ok case carries the started watcher, so the caller gets the same instance
			// that EnableWatcherHolder configured.
			watcher_enable_success value = watcher_enable_success.NewWes_ok(Watcher);
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableSuccessContinuation(value));
		}
	}

	[Serializable]
	internal sealed class EnableBindContinuation : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;

		[DebuggerNonUserCode]
		internal EnableBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			// Runs the unit computation first, then the binder, whose watcher_enable_success
			// becomes the result.
			return AsyncPrimitives.Bind<watcher_enable_success, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class EnableRaisingStep : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal EnableRaisingStep(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		/// <summary>
		/// Runs after Tabbles_decl.bg() completes. EnableRaisingEvents can throw if the
		/// watched path is gone or invalid, so this is the step where starting can fail.
		/// </summary>
		public override FSharpAsync<watcher_enable_success> Invoke(Unit _arg7)
		{
			Watcher.EnableRaisingEvents = true;
			// The Wes_ok result is produced only after Tabbles_decl.disp() completes.
			FSharpAsync<Unit> computation = Tabbles_decl.disp();
			// The binder only runs if setting EnableRaisingEvents above did not throw, so Wes_ok
			// is never produced for a watcher that failed to start.
			FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder = new EnableSuccessAsync(Watcher);
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableBindContinuation(computation, binder));
		}
	}

	[Serializable]
	internal sealed class EnableWaitBind : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;

		[DebuggerNonUserCode]
		internal EnableWaitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			// Same bind shape as EnableBindContinuation; here it sequences Tabbles_decl.bg()
			// before EnableRaisingStep.
			return AsyncPrimitives.Bind<watcher_enable_success, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class EnableStartAsync : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal EnableStartAsync(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		public override FSharpAsync<watcher_enable_success> Invoke(Unit unitVar)
		{
			// EnableRaisingEvents is only set after this async completes, because
			// EnableRaisingStep is its binder.
			FSharpAsync<Unit> computation = Tabbles_decl.bg();
			FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder = new EnableRaisingStep(Watcher);
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableWaitBind(computation, binder));
		}
	}

	/// <summary>
	/// Completes the async with the stored value; EnableFailedAsync uses it to return Wes_fail.
	/// </summary>
	[Serializable]
	internal sealed class EnableValueSuccess : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public watcher_enable_success value;

		[DebuggerNonUserCode]
		internal EnableValueSuccess(watcher_enable_success value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			return AsyncActivation<watcher_enable_success>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed class EnableFailedAsync : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		[DebuggerNonUserCode]
		internal EnableFailedAsync()
		{
		}

		public override FSharpAsync<watcher_enable_success> Invoke(Unit _arg10)
		{
			// Wes_fail carries no watcher, so callers on this path have nothing to dispose or
			// reuse.
			watcher_enable_success value = watcher_enable_success.Wes_fail;
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableValueSuccess(value));
		}

		internal static readonly EnableFailedAsync Instance = new EnableFailedAsync();
	}

	/// <summary>
	/// Bind used only on the path where the watcher could not be constructed: Tabbles_decl.disp()
	/// runs and then the chain yields Wes_fail.
	/// </summary>
	[Serializable]
	internal sealed class EnableFailBind : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;

		[DebuggerNonUserCode]
		internal EnableFailBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			return AsyncPrimitives.Bind<watcher_enable_success, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class ExceptionToFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<watcher_enable_success>>>
	{
		[DebuggerNonUserCode]
		internal ExceptionToFallback()
		{
		}

		public override FSharpOption<FSharpAsync<watcher_enable_success>> Invoke(Exception x)
		{
			// Every exception maps to Some, so TryWith never rethrows. The outcome of the enable
			// chain becomes whatever RecoverWatcherEnableFailure returns for that exception.
			return FSharpOption<FSharpAsync<watcher_enable_success>>.Some(RecoverWatcherEnableFailure(x));
		}

		internal static readonly ExceptionToFallback Instance = new ExceptionToFallback();
	}

	[Serializable]
	internal sealed class EnableTryWith : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<watcher_enable_success> computation;

		[DebuggerNonUserCode]
		internal EnableTryWith(FSharpAsync<watcher_enable_success> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			// Guards the delayed computation only. Exceptions from bg(), from setting
			// EnableRaisingEvents and from disp() reach ExceptionToFallback, while the property
			// settings and handler attachment in EnableWatcherHolder run outside this guard.
			return AsyncPrimitives.TryWith<watcher_enable_success>(ctxt, computation, ExceptionToFallback.Instance);
		}
	}

	[Serializable]
	internal sealed partial class EnableWatcherHolder : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		public FileSystemWatcher Watcher;

		[DebuggerNonUserCode]
		internal EnableWatcherHolder(FileSystemWatcher fw)
		{
			this.Watcher = fw;
		}

		/// <summary>
		/// Watches the whole drive for renamed files and folders, then starts raising events; any
		/// failure while starting gives Wes_fail.
		/// </summary>
		public override FSharpAsync<watcher_enable_success> Invoke(Unit _arg2)
		{
			// Subdirectories are included, so renames anywhere below the watcher's path are
			// reported, not just direct children.
			Watcher.IncludeSubdirectories = true;
			// Only name changes of files and directories are watched, which matches the single
			// Renamed handler attached below.
			Watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
			// The handler is attached before EnableRaisingEvents is set in EnableRaisingStep, so
			// no rename can be raised while the handler is absent.
			Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RenamedEventHandler, RenamedEventArgs>(new RenamedHandlerAdder(Watcher), new RenamedHandlerRemover(Watcher), RenamedHandlerFactory.Instance).AddHandler(new RenamedEventHandler(RenamedEventDispatcher.Invoke));
			// Delay defers EnableStartAsync.Invoke into the async run, which puts its call to
			// Tabbles_decl.bg() inside the TryWith guard below.
			FSharpAsync<watcher_enable_success> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<watcher_enable_success>(new EnableStartAsync(Watcher));
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableTryWith(computation));
		}
	}

	[Serializable]
	internal sealed class EnableFinalBind : FSharpFunc<AsyncActivation<watcher_enable_success>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;

		[DebuggerNonUserCode]
		internal EnableFinalBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<watcher_enable_success> ctxt)
		{
			return AsyncPrimitives.Bind<watcher_enable_success, Unit>(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed class EnableFromDrive : FSharpFunc<Unit, FSharpAsync<watcher_enable_success>>
	{
		/// <summary>
		/// Passed unchanged as the FileSystemWatcher path; the constructor decides whether it is
		/// usable.
		/// </summary>
		public string driveLetter;

		[DebuggerNonUserCode]
		internal EnableFromDrive(string driveLetter)
		{
			this.driveLetter = driveLetter;
		}

		public override FSharpAsync<watcher_enable_success> Invoke(Unit _arg1)
		{
			FSharpOption<FileSystemWatcher> option;
			FSharpOption<FileSystemWatcher> fSharpOption;
			try
			{
				// The FileSystemWatcher constructor throws for paths it rejects, and any such
				// exception is caught here.
				fSharpOption = FSharpOption<FileSystemWatcher>.Some(new FileSystemWatcher(driveLetter));
			}
			catch (Exception)
			{
				// A null FSharpOption is F# None, so a failed construction is recorded without
				// rethrowing.
				fSharpOption = null;
			}
			option = fSharpOption;
			FSharpAsync<Unit> computation;
			FSharpFunc<Unit, FSharpAsync<watcher_enable_success>> binder;
			// With no watcher, the chain runs Tabbles_decl.disp() and then yields Wes_fail through
			// EnableFailedAsync; no handler is attached on this path.
			if (option == null)
			{
				computation = Tabbles_decl.disp();
				binder = EnableFailedAsync.Instance;
				return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableFailBind(computation, binder));
			}
			fSharpOption = option;
			FileSystemWatcher fw = fSharpOption.Value;
			// A watcher exists, so the remaining work continues after Tabbles_decl.bg()
			// and is handed to EnableWatcherHolder.
			computation = Tabbles_decl.bg();
			binder = new EnableWatcherHolder(fw);
			return AsyncPrimitives.MakeAsync<watcher_enable_success>(new EnableFinalBind(computation, binder));
		}
	}
}

/*
 * Builds the asynchronous steps for pasting files into a directory and for dropping files, each
 * step written as a serializable function object. For pasting, each path becomes a file record in
 * two steps: DriveLogger.directoryExists checks it, and the bool result goes to LocalFileOfPath.
 * The resulting list goes to PasteFilesHandler, which either shows an informational popup for an
 * empty list or runs pasteFilesToDir under an exception handler. Most other classes only chain one
 * async into the next through AsyncPrimitives.Bind, or finish with a unit result. The stateless
 * ones are shared through static instances.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2b
{
    /// <summary>
    /// Runs computation in the caller's context ctxt and passes its bool result to binder, so the
    /// file record from binder's async becomes the result of the whole async.
    /// </summary>
    [Serializable]
	internal sealed class DirectoryCheckContinuation : FSharpFunc<AsyncActivation<fileInDbFormat>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<bool> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<bool, FSharpAsync<fileInDbFormat>> binder;

		[DebuggerNonUserCode]
		internal DirectoryCheckContinuation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<fileInDbFormat>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<fileInDbFormat> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Builds, per path f, the async that checks the directory and then resolves the path via LocalFileOfPath.
	/// </summary>
	[Serializable]
	internal sealed class DirectoryCheckAsync : FSharpFunc<Unit, FSharpAsync<fileInDbFormat>>
	{
		/// <summary>
		/// User data passed unchanged to LocalFileOfPath together with the path f.
		/// </summary>
		public userData uid;

		public string f;

		[DebuggerNonUserCode]
		internal DirectoryCheckAsync(userData uid, string f)
		{
			this.uid = uid;
			this.f = f;
		}

		public override FSharpAsync<fileInDbFormat> Invoke(Unit unitVar)
		{
			// The existence check runs first. Its bool result and the same uid and f are then
			// handed to LocalFileOfPath.
			FSharpAsync<bool> computation = DriveLogger.directoryExists(f);
			FSharpFunc<bool, FSharpAsync<fileInDbFormat>> binder = new LocalFileOfPath(uid, f);
			return AsyncPrimitives.MakeAsync(new DirectoryCheckContinuation(computation, binder));
		}
	}

	/// <summary>
	/// Maps a path string to a delayed async that resolves it to a file record. Because Delay calls
	/// DirectoryCheckAsync.Invoke each time the async starts, the directory check is rebuilt on
	/// every run.
	/// </summary>
	[Serializable]
	internal sealed class DirectoryCheckFactory : FSharpFunc<string, FSharpAsync<fileInDbFormat>>
	{
		public userData uid;

		[DebuggerNonUserCode]
		internal DirectoryCheckFactory(userData uid)
		{
			this.uid = uid;
		}

		public override FSharpAsync<fileInDbFormat> Invoke(string f)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DirectoryCheckAsync(uid, f));
		}
	}

	/// <summary>
	/// Tests whether a path has the same root as the destination directory. If either root cannot
	/// be obtained, the answer is false.
	/// </summary>
	[Serializable]
	internal sealed class SameRootPredicate : FSharpFunc<string, bool>
	{
		public fileInDbFormat fiDestDir;

		[DebuggerNonUserCode]
		internal SameRootPredicate(fileInDbFormat fiDestDir)
		{
			this.fiDestDir = fiDestDir;
		}

		public override bool Invoke(string pathFull)
		{
			// A pasted path without a root fails the predicate, which makes PasteFilesWorkflow
			// pass true as the third argument of pasteFilesToDir.
			FSharpOption<string> pathRootMaybe = getPathRootMaybe2(pathFull);
			if (pathRootMaybe == null)
			{
				return false;
			}
			FSharpOption<string> pathRootMaybe2 = pathRootMaybe;
			string value = pathRootMaybe2.Value;
			FSharpOption<string> pathRootMaybe3 = getPathRootMaybe2(fiDestDir.fiPath);
			if (pathRootMaybe3 == null)
			{
				return false;
			}
			FSharpOption<string> pathRootMaybe4 = pathRootMaybe3;
			// string.Equals compares ordinally, so two roots that differ only in letter case count
			// as different.
			return string.Equals(value, pathRootMaybe4.Value);
		}
	}

	/// <summary>
	/// Completes the async at once with unit, which is passed to Success as null.
	/// </summary>
	[Serializable]
	internal sealed class UnitSuccessContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly UnitSuccessContinuation2 SuccessInstance = new UnitSuccessContinuation2();

		[DebuggerNonUserCode]
		internal UnitSuccessContinuation2()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}
	}

	/// <summary>
	/// Supplies the trailing step after pasteFilesToDir, so the workflow yields unit once the paste
	/// has finished.
	/// </summary>
	[Serializable]
	internal sealed class ReturnUnitAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly ReturnUnitAsync3 ReturnUnitInstance = new ReturnUnitAsync3();

		[DebuggerNonUserCode]
		internal ReturnUnitAsync3()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg7)
		{
			return AsyncPrimitives.MakeAsync(UnitSuccessContinuation2.SuccessInstance);
		}
	}

	[Serializable]
	internal sealed class UnitBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Pastes the resolved records into fiDestDir, telling pasteFilesToDir whether any source lies
	/// outside the destination's root.
	/// </summary>
	[Serializable]
	internal sealed class PasteFilesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public fileInDbFormat fiDestDir;

		public FSharpList<string> filesFullPaths;

		/// <summary>
		/// Records that are pasted; filesFullPaths is used only for the root comparison.
		/// </summary>
		public FSharpList<fileInDbFormat> files;

		[DebuggerNonUserCode]
		internal PasteFilesWorkflow(fileInDbFormat fiDestDir, FSharpList<string> filesFullPaths, FSharpList<fileInDbFormat> files)
		{
			this.fiDestDir = fiDestDir;
			this.filesFullPaths = filesFullPaths;
			this.files = files;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// b is true only when every path shares the destination's root, and ForAll gives true
			// for an empty list. Example: with one path on another root, b is false and
			// pasteFilesToDir receives true.
			bool b = ListModule.ForAll(new SameRootPredicate(fiDestDir), filesFullPaths);
			FSharpAsync<Unit> computation = pasteFilesToDir(files, fiDestDir, !b);
			FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnUnitAsync3.ReturnUnitInstance;
			return AsyncPrimitives.MakeAsync(new UnitBindContinuation(computation, binder));
		}
	}

	/// <summary>
	/// Returns noActionA() for any input; a single shared instance suffices because the class holds
	/// no state.
	/// </summary>
	[Serializable]
	internal sealed class PathErrorPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly PathErrorPopupHandler NoActionInstance = new PathErrorPopupHandler();

		[DebuggerNonUserCode]
		internal PathErrorPopupHandler()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit a)
		{
			return noActionA();
		}
	}

	/// <summary>
	/// Like PathErrorPopupHandler, returns noActionA() for any input through one shared instance.
	/// </summary>
	[Serializable]
	internal sealed class PathTooLongPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly PathTooLongPopupHandler NoActionInstance = new PathTooLongPopupHandler();

		[DebuggerNonUserCode]
		internal PathTooLongPopupHandler()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit a)
		{
			return noActionA();
		}
	}

	/// <summary>
	/// Maps every exception to Some(HandlePathError(x)). The TryWith in TryWithHandler therefore
	/// treats all exceptions as handled and continues with HandlePathError's async instead of
	/// failing.
	/// </summary>
	[Serializable]
	internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		internal static readonly ExceptionToOption ExceptionToOptionInstance = new ExceptionToOption();

		[DebuggerNonUserCode]
		internal ExceptionToOption()
		{
		}

		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
		{
			return FSharpOption<FSharpAsync<Unit>>.Some(HandlePathError(x));
		}
	}

	/// <summary>
	/// Wraps computation in AsyncPrimitives.TryWith, using ExceptionToOption as the handler
	/// selector.
	/// </summary>
	[Serializable]
	internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal TryWithHandler(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToOption.ExceptionToOptionInstance);
		}
	}

	/// <summary>
	/// Receives the list of resolved file records and decides whether a paste happens at all.
	/// </summary>
	[Serializable]
	internal sealed class PasteFilesHandler : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
	{
		public fileInDbFormat fiDestDir;

		public FSharpList<string> filesFullPaths;

		[DebuggerNonUserCode]
		internal PasteFilesHandler(fileInDbFormat fiDestDir, FSharpList<string> filesFullPaths)
		{
			this.fiDestDir = fiDestDir;
			this.filesFullPaths = filesFullPaths;
		}

		public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> files)
		{
			// A null TailOrNull marks the empty F# list. With no records, a popup is shown with an
			// empty list of labelled actions, and the async completes without pasting.
			if (files.TailOrNull == null)
			{
				popup.showPopup(sd(Resource1.infoLong), sd(Resource1.diskDetachedOperationNotCompleted), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
			// Delay postpones the root check and the paste until the async runs. Exceptions they
			// raise therefore occur inside the TryWith and reach HandlePathError.
			FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PasteFilesWorkflow(fiDestDir, filesFullPaths, files));
			return AsyncPrimitives.MakeAsync(new TryWithHandler(computation));
		}
	}

	/// <summary>
	/// Runs the async that produces the file-record list, then hands the list to binder, whose
	/// async supplies the unit result.
	/// </summary>
	[Serializable]
	internal sealed class FileListBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FSharpList<fileInDbFormat>> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal FileListBindContinuation(FSharpAsync<FSharpList<fileInDbFormat>> computation, FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Passes a reference cell holding an optional curried function to MiscBeforeDb.callRef and
	/// returns whatever function that call gives back. One instance is shared because the class has
	/// no state.
	/// </summary>
	[Serializable]
	internal sealed class CallRefInvoker : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>
	{
		internal static readonly CallRefInvoker CallRefInstance = new CallRefInvoker();

		[DebuggerNonUserCode]
		internal CallRefInvoker()
		{
		}

		public override FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>> mf)
		{
			return MiscBeforeDb.callRef(mf);
		}
	}

	/// <summary>
	/// Same unit completion as UnitSuccessContinuation2, with its own shared instance.
	/// </summary>
	[Serializable]
	internal sealed class ReturnUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		internal static readonly ReturnUnitContinuation2 ReturnUnitSuccessInstance = new ReturnUnitContinuation2();

		[DebuggerNonUserCode]
		internal ReturnUnitContinuation2()
		{
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}
	}

	/// <summary>
	/// Same as ReturnUnitAsync3: builds an async that succeeds immediately with unit.
	/// </summary>
	[Serializable]
	internal sealed class ReturnUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly ReturnUnitAsyncFactory ReturnUnitAsyncFactoryInstance = new ReturnUnitAsyncFactory();

		[DebuggerNonUserCode]
		internal ReturnUnitAsyncFactory()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit _arg9)
		{
			return AsyncPrimitives.MakeAsync(ReturnUnitContinuation2.ReturnUnitSuccessInstance);
		}
	}

	/// <summary>
	/// Runs computation first, then the async that binder builds from its unit result, in that
	/// order within ctxt.
	/// </summary>
	[Serializable]
	internal sealed class UnitSequenceContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		[DebuggerNonUserCode]
		internal UnitSequenceContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, binder);
		}
	}

	[Serializable]
	internal sealed partial class DropFileContext : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Captured state for a drop onto a file item: the user data, the target item ifi and the
		/// drag event arguments ea.
		/// </summary>
		public userData uid;

		public i_file_item ifi;

		public DragEventArgs ea;

		[DebuggerNonUserCode]
		internal DropFileContext(userData uid, i_file_item ifi, DragEventArgs ea)
		{
			this.uid = uid;
			this.ifi = ifi;
			this.ea = ea;
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns the stored computation2. This lets an already built
	/// async serve as the second half of a Bind, as part2 of SequentialComputation does.
	/// </summary>
	[Serializable]
	internal sealed class ContinuationResult : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;

		[DebuggerNonUserCode]
		internal ContinuationResult(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 to completion and then the async that part2 returns, so the two parts
	/// never overlap.
	/// </summary>
	[Serializable]
	internal sealed class SequentialComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal SequentialComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed partial class DropFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Same drop state as DropFileContext, plus the file panel fp.
		/// </summary>
		public wnd_file_panel fp;

		public userData uid;

		public i_file_item ifi;

		public DragEventArgs ea;

		[DebuggerNonUserCode]
		internal DropFileAsync(wnd_file_panel fp, userData uid, i_file_item ifi, DragEventArgs ea)
		{
			this.fp = fp;
			this.uid = uid;
			this.ifi = ifi;
			this.ea = ea;
		}
	}
}

/*
 * Models a serializable result of a suggested-tabbles computation and builds an F# async that
 * opens a file exclusively, retrying until the open succeeds. The record holds eight collections
 * and gives them F# structural equality, hashing and printing through helper routines. The
 * file-opening closures share one ref cell holding an optional FileStream. A while loop keeps
 * trying File.Open, and every failure is routed to OnFileMissingAsync. When the loop ends, a bound
 * step reads the cell and returns the stream. The cell must be filled by the loop before that
 * final read, and the Bind ordering guarantees this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;

public static partial class Tabbles_decl {
	/// <summary>
	/// Immutable record of eight collections, where each ser_ property exposes one backing field at
	/// a fixed CompilationMapping index from 0 to 7. The properties return the stored collection
	/// itself, so a caller that mutates it also changes this record and its hash.
	/// </summary>
	[global::System.Serializable,
	CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class suggestedTabblesComputationResultSerializable :
	global::System.IEquatable<suggestedTabblesComputationResultSerializable>,
	IStructuralEquatable {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<KeyValuePair<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>> childrenOf;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<KeyValuePair<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>> parentsOfIncludingWs;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal HashSet<logicalTabbleWithInitData> allSuggestedNodes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<KeyValuePair<phTabble, HashSet<logicalTabbleWithInitData>>> parentsOfIncludingWs2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal HashSet<phTabble> allSuggestedNodes2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<KeyValuePair<phTabble, HashSet<phTabble>>> childrenOf2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<KeyValuePair<phTabble, initTabbleElementData>> initDataOfTabble;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal HashSet<phTabble> tabblesInWs;

		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public List<KeyValuePair<logicalTabbleWithInitData,
			HashSet<logicalTabbleWithInitData>>> ser_stcrChildrenOf => childrenOf;

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public List<KeyValuePair<logicalTabbleWithInitData,
			HashSet<logicalTabbleWithInitData>>> ser_stcrParentsOfIncludingWs => parentsOfIncludingWs;

		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public HashSet<logicalTabbleWithInitData> ser_stcrAllSuggestedNodes => allSuggestedNodes;

		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public List<KeyValuePair<phTabble, HashSet<logicalTabbleWithInitData>>>
			ser_stcrParentsOfIncludingWs2 => parentsOfIncludingWs2;

		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public HashSet<phTabble> ser_stcrAllSuggestedNodes2 => allSuggestedNodes2;

		[CompilationMapping(SourceConstructFlags.Field, 5)]
		public List<KeyValuePair<phTabble, HashSet<phTabble>>> ser_stcrChildrenOf2 =>
			childrenOf2;

		[CompilationMapping(SourceConstructFlags.Field, 6)]
		public List<KeyValuePair<phTabble, initTabbleElementData>>
			ser_stcrInitDataOfTabble => initDataOfTabble;

		[CompilationMapping(SourceConstructFlags.Field, 7)]
		public HashSet<phTabble> ser_stcTabblesInWs => tabblesInWs;

		/// <summary>
		/// Stores each argument as given, with no null checks and no copying, so callers keep
		/// shared references to these collections.
		/// </summary>
		public suggestedTabblesComputationResultSerializable(
			List<KeyValuePair<logicalTabbleWithInitData,
				HashSet<logicalTabbleWithInitData>>>
				ser_stcrChildrenOf,
			List<KeyValuePair<logicalTabbleWithInitData,
				HashSet<logicalTabbleWithInitData>>>
				ser_stcrParentsOfIncludingWs,
			HashSet<logicalTabbleWithInitData> ser_stcrAllSuggestedNodes,
			List<KeyValuePair<phTabble, HashSet<logicalTabbleWithInitData>>>
				ser_stcrParentsOfIncludingWs2,
			HashSet<phTabble> ser_stcrAllSuggestedNodes2,
			List<KeyValuePair<phTabble, HashSet<phTabble>>> ser_stcrChildrenOf2,
			List<KeyValuePair<phTabble, initTabbleElementData>>
				ser_stcrInitDataOfTabble, HashSet<phTabble> ser_stcTabblesInWs) {
			childrenOf = ser_stcrChildrenOf;
			parentsOfIncludingWs = ser_stcrParentsOfIncludingWs;
			allSuggestedNodes = ser_stcrAllSuggestedNodes;
			parentsOfIncludingWs2 = ser_stcrParentsOfIncludingWs2;
			allSuggestedNodes2 = ser_stcrAllSuggestedNodes2;
			childrenOf2 = ser_stcrChildrenOf2;
			initDataOfTabble = ser_stcrInitDataOfTabble;
			tabblesInWs = ser_stcTabblesInWs;
		}

		/// <summary>
		/// Formats the whole record with the F# "%+A" structured printer, which includes field
		/// names in the output.
		/// </summary>
		public override string
			ToString() =>
			ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<suggestedTabblesComputationResultSerializable
					, string>>(new
				PrintfFormat<FSharpFunc<suggestedTabblesComputationResultSerializable
					, string>, Unit, string, string, suggestedTabblesComputationResultSerializable
				>("%+A")).Invoke(this);

		/// <summary>
		/// The `this is null` test cannot be true for an instance call in C#. The hash itself comes
		/// from HashSuggestedResult using the given comparer.
		/// </summary>
		public int
			GetHashCode(IEqualityComparer comp) =>
			this is null
				? 0
				: HashSuggestedResult(comp, this, null);

		/// <summary>
		/// Routes the parameterless hash through the comparer overload, using the F# generic
		/// equality comparer.
		/// </summary>
		public sealed override int
			GetHashCode() =>
			GetHashCode(LanguagePrimitives.
				GenericEqualityComparer);

		/// <summary>
		/// Returns false for any other type or for null; otherwise equality is decided by
		/// EqualsSuggestedTabblesSerializable with the given comparer.
		/// </summary>
		public bool
			Equals(object obj, IEqualityComparer comp) =>
			this is null
				? obj is null
				: obj is suggestedTabblesComputationResultSerializable &&
				  EqualsSuggestedTabblesSerializable(this, (suggestedTabblesComputationResultSerializable)obj,
					  comp, null);

		/// <summary>
		/// Compares the eight fields in declaration order with F# ER generic equality and stops at
		/// the first mismatch; a null argument gives false.
		/// </summary>
		public bool
			Equals(suggestedTabblesComputationResultSerializable
				obj) =>
			this is null
				? obj is null
				: !(obj is null) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(childrenOf, obj.childrenOf) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(parentsOfIncludingWs, obj.parentsOfIncludingWs) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(allSuggestedNodes, obj.allSuggestedNodes) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(parentsOfIncludingWs2, obj.parentsOfIncludingWs2) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(allSuggestedNodes2, obj.allSuggestedNodes2) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(childrenOf2, obj.childrenOf2) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(initDataOfTabble, obj.initDataOfTabble) &&
				  LanguagePrimitives.HashCompare.
					  GenericEqualityERIntrinsic(tabblesInWs, obj.tabblesInWs);

		/// <summary>
		/// Type-checks the object and then delegates to the typed Equals, so it uses the same
		/// field-by-field test.
		/// </summary>
		public sealed override bool
			Equals(object obj) =>
			obj is suggestedTabblesComputationResultSerializable &&
			Equals((suggestedTabblesComputationResultSerializable)obj);
	}

	/// <summary>
	/// Closure that projects a KeyValuePair to its Key, for example turning (k, v) into k.
	/// </summary>
	[Serializable,
	StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto),
	SpecialName,
	CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class
		keyOfPair<a,
			b> {
		public keyOfPair() {
		}

		internal a Invoke(KeyValuePair<a, b> x) =>
			x.Key;
	}

	/// <summary>
	/// Closure that projects a KeyValuePair to its Value.
	/// </summary>
	[Serializable,
	StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto),
	SpecialName,
	CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class
		valueOfPair<a,
			b> {
		public valueOfPair() {
		}

		internal b Invoke(KeyValuePair<a, b> y) =>
			y.Value;
	}

	/// <summary>
	/// Loop condition for the open loop: it stays true while the shared cell still holds None,
	/// which is represented as null.
	/// </summary>
	[Serializable]
	internal sealed class fileStreamNotOpenYet : FSharpFunc<Unit, bool> {
		public FSharpRef<FSharpOption<FileStream>> ret;

		[DebuggerNonUserCode]
		internal fileStreamNotOpenYet(FSharpRef<FSharpOption<FileStream>> ret) =>
			this.ret = ret;

		public override bool
			Invoke(Unit unitVar) =>
			LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ret.contents,
				null);
	}

	/// <summary>
	/// Body of one open attempt, which writes into the same cell that the loop condition reads.
	/// </summary>
	[Serializable]
	internal sealed class openFileStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
		public string filename;

		public FSharpRef<FSharpOption<FileStream>> ret;

		[DebuggerNonUserCode]
		internal openFileStep(string filename,
			FSharpRef<FSharpOption<FileStream>> ret) {
			this.filename = filename;
			this.ret = ret;
		}

		public override FSharpAsync<Unit>
			Invoke(Unit unitVar) {
			// OpenOrCreate creates the file if it does not exist, and FileShare.None makes this
			// attempt throw while any other handle has the file open.
			var newFileStream = File.Open(filename, FileMode.OpenOrCreate,
				FileAccess.ReadWrite, FileShare.None);
			// Storing Some makes the loop condition false, which ends the retry loop.
			ret.contents = FSharpOption<FileStream>.Some(newFileStream);
			// Completes the async step with no value.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Error handler for one attempt; because it always returns Some, every exception is handled by
	/// running OnFileMissingAsync before the loop checks the cell again.
	/// </summary>
	[Serializable]
	internal sealed class openFileErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
		public string filename;

		[DebuggerNonUserCode]
		internal openFileErrorHandler(string filename) =>
			this.filename = filename;

		public override FSharpOption<FSharpAsync<Unit>>
			Invoke(Exception edi) =>
			FSharpOption<FSharpAsync<Unit>>.Some(OnFileMissingAsync(filename, edi));
	}

	/// <summary>
	/// Runs the delayed open attempt inside TryWith, so an exception from File.Open is caught here
	/// instead of escaping the loop.
	/// </summary>
	[Serializable]
	internal sealed class tryOpenFile : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		public string filename;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal tryOpenFile(string filename,
			FSharpAsync<Unit> computation) {
			this.filename = filename;
			this.computation = computation;
		}

		public override AsyncReturn
			Invoke(AsyncActivation<Unit> ctxt) =>
			AsyncPrimitives.TryWith(ctxt, computation, new openFileErrorHandler(filename));
	}

	/// <summary>
	/// Builds the loop body lazily: it delays openFileStep and wraps it in tryOpenFile, so each
	/// iteration makes a fresh attempt.
	/// </summary>
	[Serializable]
	internal sealed class tryOpenFileDelayed : FSharpFunc<Unit, FSharpAsync<Unit>> {
		public string filename;

		public FSharpRef<FSharpOption<FileStream>> ret;

		[DebuggerNonUserCode]
		internal tryOpenFileDelayed(string filename,
			FSharpRef<FSharpOption<FileStream>> ret) {
			this.filename = filename;
			this.ret = ret;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar) {
			var computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
				new openFileStep(filename, ret));
			return AsyncPrimitives
				.MakeAsync(new tryOpenFile(filename, computation1));
		}
	}

	/// <summary>
	/// Async that completes successfully with the stream it was given.
	/// </summary>
	[Serializable]
	internal sealed class returnOpenedStream : FSharpFunc<AsyncActivation<FileStream>, AsyncReturn> {
		public FileStream ret;

		[DebuggerNonUserCode]
		internal returnOpenedStream(FileStream ret) =>
			this.ret = ret;

		public override AsyncReturn
			Invoke(AsyncActivation<FileStream> ctxt) =>
			ctxt.OnSuccess(ret);
	}

	/// <summary>
	/// Async that completes successfully with whatever value it holds, which here is the result of
	/// fail2.
	/// </summary>
	[Serializable]
	internal sealed class returnFailedStream : FSharpFunc<AsyncActivation<FileStream>, AsyncReturn> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FileStream value;

		[DebuggerNonUserCode]
		internal returnFailedStream(FileStream value) =>
			this.value = value;

		public override AsyncReturn
			Invoke(AsyncActivation<FileStream> ctxt) =>
			ctxt.OnSuccess(value);
	}

	/// <summary>
	/// Final step, run only after the loop has finished.
	/// </summary>
	[Serializable]
	internal sealed class returnFileStream : FSharpFunc<Unit, FSharpAsync<FileStream>> {
		public FSharpRef<FSharpOption<FileStream>> ret;

		[DebuggerNonUserCode]
		internal returnFileStream(FSharpRef<FSharpOption<FileStream>> ret) =>
			this.ret = ret;

		public override FSharpAsync<FileStream>
			Invoke(Unit unitVar) {
			// Reads the cell shared with the loop; a non-null option means a stream was stored.
			var fSharpOption = ret.contents;
			FileStream value2;
			if (fSharpOption != null) {
				value2 = fSharpOption.Value;
				return AsyncPrimitives.
					MakeAsync(new returnOpenedStream(value2));
			}

			// When the cell is empty, the value returned by fail2 is what this async produces.
			value2 = fail2<FileStream>("fdkdjkfjkf3344r");
			return AsyncPrimitives.
				MakeAsync(new returnFailedStream(value2));
		}
	}

	/// <summary>
	/// Continuation for Bind that ignores the loop's unit result and yields the prepared final
	/// computation.
	/// </summary>
	[Serializable]
	internal sealed class returnComputation : FSharpFunc<Unit, FSharpAsync<FileStream>> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FileStream> computation2;

		[DebuggerNonUserCode]
		internal returnComputation(FSharpAsync<FileStream> computation2) =>
			this.computation2 = computation2;

		public override FSharpAsync<FileStream>
			Invoke(Unit unitVar0) =>
			computation2;
	}

	/// <summary>
	/// Sequences the open loop and then the continuation, so returnFileStream always reads the cell
	/// after the loop completes.
	/// </summary>
	[Serializable]
	internal sealed class bindOpenThenReturn
		: FSharpFunc<AsyncActivation<FileStream>, AsyncReturn> {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit>
			computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<FileStream>> part2;

		[DebuggerNonUserCode]
		internal bindOpenThenReturn(FSharpAsync<Unit>
				computation1,
			FSharpFunc<Unit, FSharpAsync<FileStream>> part2) {
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn
			Invoke(AsyncActivation<FileStream> ctxt) =>
			AsyncPrimitives.Bind(ctxt, computation1, part2);
	}

	/// <summary>
	/// Entry point closure: the async it returns yields the FileStream opened with ReadWrite access
	/// and FileShare.None. The caller owns that stream and must dispose it.
	/// </summary>
	[Serializable]
	internal sealed class openFileExclusively : FSharpFunc<Unit, FSharpAsync<FileStream>> {
		public string filename;

		[DebuggerNonUserCode]
		internal openFileExclusively(string filename) =>
			this.filename = filename;

		public override FSharpAsync<FileStream>
			Invoke(Unit unitVar) {
			// Fresh cell per invocation, starting as None, so two runs of the async never share a
			// stream.
			var fileStreamRef =
				new FSharpRef<FSharpOption<FileStream>>(null);
			// While loop that repeats the guarded open attempt until the cell holds a stream. Each
			// failed attempt first runs the handler's async, so the retry pace depends on that
			// computation.
			var computation1 =
				ExtraTopLevelOperators.DefaultAsyncBuilder.While(new fileStreamNotOpenYet(
						fileStreamRef),
					ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new tryOpenFileDelayed(filename,
						fileStreamRef)));
			// Delayed so the cell is read when this step runs, not when the async is built.
			var first = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new returnFileStream(fileStreamRef));
			FSharpFunc<Unit, FSharpAsync<FileStream>> part2 = new returnComputation(first);
			// Wraps the bind in an async that starts only when the returned computation is run.
			return AsyncPrimitives.MakeAsync(new bindOpenThenReturn(computation1, part2));
		}
	}

	/// <summary>
	/// Async that completes at once with the unit value, which is represented as null.
	/// </summary>
	[Serializable]
	internal sealed class returnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
		[DebuggerNonUserCode]
		internal returnUnit() {
		}

		public override AsyncReturn
			Invoke(AsyncActivation<Unit> ctxt) =>
			ctxt.OnSuccess(null);
	}

	/// <summary>
	/// Delayed wrapper that produces a new immediately-completing unit async on each call.
	/// </summary>
	[Serializable]
	internal sealed class returnUnitDelayed : FSharpFunc<Unit, FSharpAsync<Unit>> {
		[DebuggerNonUserCode]
		internal returnUnitDelayed() {
		}

		public override FSharpAsync<Unit>
			Invoke(Unit _arg3) =>
			AsyncPrimitives.MakeAsync(new returnUnit());
	}
}

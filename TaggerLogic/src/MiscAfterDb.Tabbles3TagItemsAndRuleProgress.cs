/*
 * Builds F# async workflows that import tags with their tagged items in chunks and then step
 * through rules, moving a WPF ProgressBar as they go. For each tag, TagImportStep first awaits
 * stopIfCurrentTaskCanceled and only then continues into TagImportState, which carries the lookup
 * dictionaries, the item maps and the tag. Each chunk goes through TagChunkProcessor, which defers
 * to TagChunkAsync: the same cancellation check runs first, then TagChunkStep handles the chunk.
 * TagProgressReporter and RuleProgressReporter place the bar in the 0.3–0.9 band for tags and the
 * 0.9–1.0 band for rules, reading counters held in shared FSharpRef cells. The grouping functions
 * pull out the integer key that rows are grouped by.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb
{
	/// <summary>
	/// Async step that runs computation and then hands its unit result to binder, so the whole step
	/// completes with binder's optional tagResult.
	/// </summary>
	internal sealed class TagResultBindStep : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder;

		internal TagResultBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		/// <summary>
		/// Bind starts binder only after computation completes. Binder's result becomes the result
		/// of the whole activation ctxt.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.tagResult>> ctxt)
		{
			return AsyncPrimitives.Bind<FSharpOption<dbFunctionsWithTransactions.tagResult>, Unit>(ctxt, computation, binder);
		}
	}

	/// <summary>
	/// Deferred body for one chunk: it holds the user, the tag with its taggables, the tag itself
	/// and the item array to tag.
	/// </summary>
	internal sealed class TagChunkAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
	{
		public Tabbles_decl.userData uid;
		public Db.FromTabbles3.tagWithItsTaggables tt;
		public Tabbles_decl.phTag tag;
		public Tabbles_decl.ctInDbFormat[] chunk;

		internal TagChunkAsync(Tabbles_decl.userData uid, Db.FromTabbles3.tagWithItsTaggables tt, Tabbles_decl.phTag tag, Tabbles_decl.ctInDbFormat[] chunk)
		{
			this.uid = uid;
			this.tt = tt;
			this.tag = tag;
			this.chunk = chunk;
		}

		public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(Unit unitVar)
		{
			// stopIfCurrentTaskCanceled(null) must finish before the chunk is tagged, because the Bind below starts the
			// continuation only after it completes.
			FSharpAsync<Unit> first = stopIfCurrentTaskCanceled(null);
			FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>> rest = new TagChunkStep(uid, tt, tag, chunk);
			return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new TagResultBindStep(first, rest));
		}
	}

	/// <summary>
	/// Maps a chunk to an async that yields an optional tagResult. The same uid, tt and tag are
	/// shared by every chunk of one tag.
	/// </summary>
	internal sealed class TagChunkProcessor : OptimizedClosures.FSharpFunc<int, Tabbles_decl.ctInDbFormat[], FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>
	{
		public Tabbles_decl.userData uid;
		public Db.FromTabbles3.tagWithItsTaggables tt;
		public Tabbles_decl.phTag tag;

		internal TagChunkProcessor(Tabbles_decl.userData uid, Db.FromTabbles3.tagWithItsTaggables tt, Tabbles_decl.phTag tag)
		{
			this.uid = uid;
			this.tt = tt;
			this.tag = tag;
		}

		public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(int i, Tabbles_decl.ctInDbFormat[] chunk)
		{
			// Delay means TagChunkAsync.Invoke runs only when the returned async starts, not when
			// this method returns. As a result the cancellation check happens once per chunk, at
			// the time that chunk actually runs.
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<dbFunctionsWithTransactions.tagResult>>(new TagChunkAsync(uid, tt, tag, chunk));
		}
	}

	/// <summary>
	/// Shared, stateless step that returns an async which completes with unit and does nothing
	/// else.
	/// </summary>
	internal sealed class EmptyAsyncStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly EmptyAsyncStep2 Instance = new EmptyAsyncStep2();

		internal EmptyAsyncStep2()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Ignores its unit input and returns the async it was built with.
	/// </summary>
	internal sealed class ReturnAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpAsync<Unit> computation2;

		internal ReturnAsyncStep(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 and then part2, completing with part2's unit result.
	/// </summary>
	internal sealed class UnitBindStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		internal UnitBindStep5(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Called with the list of tag results after a tag's chunks finish. It bumps the shared tag
	/// counter and advances the bar.
	/// </summary>
	internal sealed class TagProgressReporter : FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>>
	{
		public ProgressBar progressBar;
		/// <summary>
		/// Shared mutable counter. Every reporter built over this same cell sees the other
		/// reporters' increments.
		/// </summary>
		public FSharpRef<int> iTag;
		/// <summary>
		/// Total count as a double, so the division below is floating-point rather than integer.
		/// </summary>
		public double countCtsF;

		internal TagProgressReporter(ProgressBar progressBar, FSharpRef<int> iTag, double countCtsF)
		{
			this.progressBar = progressBar;
			this.iTag = iTag;
			this.countCtsF = countCtsF;
		}

		public override FSharpAsync<Unit> Invoke(FSharpList<dbFunctionsWithTransactions.tagResult> results)
		{
			// Increments before computing progress, so the first completed tag already moves the
			// bar off 0.3.
			iTag.contents = iTag.contents + 1;
			// Skipping a zero total keeps Value finite. Dividing 0.6 by 0.0 would give infinity,
			// and scaling that by the counter would give an infinite or NaN value.
			if (countCtsF > 0d)
			{
				// Maps the counter linearly onto 0.3–0.9. For example, with countCtsF = 10, after
				// the 5th call iTag = 5, so the value is 0.3 + 0.6/10*5 = 0.6, and the 10th call
				// gives 0.9.
				progressBar.Value = 0.3 + (0.9 - 0.3) / countCtsF * iTag.contents;
			}
			// The bar is set while this binder is invoked. The async returned here only chains
			// Zero into a delayed Zero and completes with unit.
			FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsyncStep2.Instance);
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep5(first, new ReturnAsyncStep(rest)));
		}
	}

	/// <summary>
	/// Runs the computation that produces the tag result list and passes that list to binder, which
	/// is typically a TagProgressReporter. The whole step completes with unit.
	/// </summary>
	internal sealed class TagListBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<FSharpList<dbFunctionsWithTransactions.tagResult>> computation;
		public FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>> binder;

		internal TagListBindStep(FSharpAsync<FSharpList<dbFunctionsWithTransactions.tagResult>> computation, FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>> binder)
		{
			this.computation = computation;
			this.binder = binder;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, FSharpList<dbFunctionsWithTransactions.tagResult>>(ctxt, computation, binder);
		}
	}

	internal sealed partial class TagImportState : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Everything one tag's import step needs: the user, the bar, disk-id and user-id lookups,
		/// item maps keyed by id, the shared tag counter and total, and the tag with its taggables.
		/// </summary>
		public Tabbles_decl.userData uid;
		public ProgressBar progressBar;
		public Dictionary<string, string> pathOfDiskId;
		public Dictionary<int, int> idNewUserOfIdOldUser;
		public FSharpMap<int, Db3.@file> fileOfId;
		public FSharpMap<int, Db3.generic> genOfId;
		public FSharpMap<int, Db3.url> urlOfId;
		public FSharpRef<int> iTag;
		public double countCtsF;
		public Db.FromTabbles3.tagWithItsTaggables tt;

		internal TagImportState(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<string, string> pathOfDiskId, Dictionary<int, int> idNewUserOfIdOldUser, FSharpMap<int, Db3.@file> fileOfId, FSharpMap<int, Db3.generic> genOfId, FSharpMap<int, Db3.url> urlOfId, FSharpRef<int> iTag, double countCtsF, Db.FromTabbles3.tagWithItsTaggables tt)
		{
			this.uid = uid;
			this.progressBar = progressBar;
			this.pathOfDiskId = pathOfDiskId;
			this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
			this.fileOfId = fileOfId;
			this.genOfId = genOfId;
			this.urlOfId = urlOfId;
			this.iTag = iTag;
			this.countCtsF = countCtsF;
			this.tt = tt;
		}
	}

	/// <summary>
	/// Runs the cancellation check and then the TagImportState continuation, completing with unit.
	/// </summary>
	internal sealed class TagImportBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

		internal TagImportBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
	/// Per-tag entry point. It captures everything except the tag, which comes in as the argument,
	/// so one instance can be applied to each tag in turn.
	/// </summary>
	internal sealed class TagImportStep : FSharpFunc<Db.FromTabbles3.tagWithItsTaggables, FSharpAsync<Unit>>
	{
		public Tabbles_decl.userData uid;
		public ProgressBar progressBar;
		public Dictionary<string, string> pathOfDiskId;
		public Dictionary<int, int> idNewUserOfIdOldUser;
		public FSharpMap<int, Db3.@file> fileOfId;
		public FSharpMap<int, Db3.generic> genOfId;
		public FSharpMap<int, Db3.url> urlOfId;
		public FSharpRef<int> iTag;
		public double countCtsF;

		internal TagImportStep(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<string, string> pathOfDiskId, Dictionary<int, int> idNewUserOfIdOldUser, FSharpMap<int, Db3.@file> fileOfId, FSharpMap<int, Db3.generic> genOfId, FSharpMap<int, Db3.url> urlOfId, FSharpRef<int> iTag, double countCtsF)
		{
			this.uid = uid;
			this.progressBar = progressBar;
			this.pathOfDiskId = pathOfDiskId;
			this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
			this.fileOfId = fileOfId;
			this.genOfId = genOfId;
			this.urlOfId = urlOfId;
			this.iTag = iTag;
			this.countCtsF = countCtsF;
		}

		public override FSharpAsync<Unit> Invoke(Db.FromTabbles3.tagWithItsTaggables tt)
		{
			// stopIfCurrentTaskCanceled(null) must finish before this tag's state is built and imported.
			FSharpAsync<Unit> first = stopIfCurrentTaskCanceled(null);
			// A fresh TagImportState is created for each call, pairing the shared context with
			// this particular tag.
			FSharpFunc<Unit, FSharpAsync<Unit>> rest = new TagImportState(uid, progressBar, pathOfDiskId, idNewUserOfIdOldUser, fileOfId, genOfId, urlOfId, iTag, countCtsF, tt);
			return AsyncPrimitives.MakeAsync<Unit>(new TagImportBindStep(first, rest));
		}
	}

	/// <summary>
	/// Key selector that returns a row's id_atrule, so that tag rows can be grouped by the rule
	/// they belong to.
	/// </summary>
	internal sealed class AtruleTagGrouping : FSharpFunc<Db3.atrule_tag, int>
	{
		internal static readonly AtruleTagGrouping Instance = new AtruleTagGrouping();

		internal AtruleTagGrouping()
		{
		}

		public override int Invoke(Db3.atrule_tag ta)
		{
			return ta.id_atrule;
		}
	}

	/// <summary>
	/// Key selector on id_atrule, so that path rows can be grouped by their rule.
	/// </summary>
	internal sealed class AtrulePathGrouping : FSharpFunc<Db3.atrule_path, int>
	{
		internal static readonly AtrulePathGrouping Instance = new AtrulePathGrouping();

		internal AtrulePathGrouping()
		{
		}

		public override int Invoke(Db3.atrule_path ta)
		{
			return ta.id_atrule;
		}
	}

	/// <summary>
	/// Key selector on id_atrule, so that pattern rows can be grouped by their rule.
	/// </summary>
	internal sealed class AtrulePatternGrouping : FSharpFunc<Db3.atrule_pattern, int>
	{
		internal static readonly AtrulePatternGrouping Instance = new AtrulePatternGrouping();

		internal AtrulePatternGrouping()
		{
		}

		public override int Invoke(Db3.atrule_pattern ta)
		{
			return ta.id_atrule;
		}
	}

	/// <summary>
	/// Key selector that returns a tag's own id.
	/// </summary>
	internal sealed class TagGrouping : FSharpFunc<Db3.tag, int>
	{
		internal static readonly TagGrouping Instance = new TagGrouping();

		internal TagGrouping()
		{
		}

		public override int Invoke(Db3.tag t)
		{
			return t.id;
		}
	}

	/// <summary>
	/// Shared, stateless step whose async completes with unit and does nothing.
	/// </summary>
	internal sealed class EmptyUnitStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		internal static readonly EmptyUnitStep2 Instance = new EmptyUnitStep2();

		internal EmptyUnitStep2()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
		}
	}

	/// <summary>
	/// Returns the async it captured and ignores the unit input.
	/// </summary>
	internal sealed class ReturnUnitStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpAsync<Unit> computation2;

		internal ReturnUnitStep2(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Runs computation1 and then part2, which yields unit.
	/// </summary>
	internal sealed class UnitBindStep22 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation1;
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		internal UnitBindStep22(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
		}
	}

	/// <summary>
	/// Advances the bar for rule processing. It reads iRule but never changes it, so whatever code
	/// increments that cell decides which step is shown.
	/// </summary>
	internal sealed class RuleProgressReporter : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public ProgressBar progressBar;
		public FSharpRef<int> iRule;
		public double countRulesF;

		internal RuleProgressReporter(ProgressBar progressBar, FSharpRef<int> iRule, double countRulesF)
		{
			this.progressBar = progressBar;
			this.iRule = iRule;
			this.countRulesF = countRulesF;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// The guard against a zero rule total keeps the bar value finite.
			if (countRulesF > 0d)
			{
				// Maps the rule counter onto the final 0.9–1.0 band. For example, with countRulesF
				// = 4 and iRule = 2, the value is 0.9 + 0.1/4*2 = 0.95.
				progressBar.Value = 0.9 + (1d - 0.9) / countRulesF * iRule.contents;
			}
			// As in TagProgressReporter, the bar is set when this is invoked. The returned async
			// just completes with unit.
			FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyUnitStep2.Instance);
			return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep22(first, new ReturnUnitStep2(rest)));
		}
	}

	internal sealed partial class BindUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public FSharpAsync<Unit> computation;
		public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
	
        /// <summary>
        /// Binds computation to binder, so binder runs only after computation finishes. The result
        /// completes ctxt with unit.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
}
}

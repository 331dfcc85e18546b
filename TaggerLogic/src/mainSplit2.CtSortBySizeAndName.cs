/*
 * Sorts lists of ctInDbFormat items for asynchronous callers, either by a size key with a name or
 * by each item's logical name, using F# list functions and async primitives. The size path takes
 * (item, size, name) triples, sorts them with a curried comparer built per left-hand element, and
 * keeps only the items. The name path first pairs each item with Misc.getNameOfLogicalTaggable,
 * then sorts and unpairs the same way. Each sort is wrapped in DriveLogger.warnIfTakesTooLong and
 * run only after the async from Tabbles_decl.bg() completes, so the sorting happens in that
 * async's continuation rather than at the call site.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using static Tabbles_decl;

public static partial class mainSplit2
{

    internal sealed partial class ListBindState : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        /// <summary>
        /// Chains two async steps: the stored computation yields a list of (item, optional
        /// DateTime, string) triples, and the binder turns that list into the async list of items
        /// that completes ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, FSharpList<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Projection used after the size sort: keeps the item and drops the size and name, which
    /// mattered only for ordering.
    /// </summary>
    [Serializable]
    internal sealed class TakeCtItem : FSharpFunc<Tuple<ctInDbFormat, long, string>, ctInDbFormat>
    {
        [DebuggerNonUserCode]
        internal TakeCtItem()
        {
        }

        public override ctInDbFormat Invoke(Tuple<ctInDbFormat, long, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            long item2 = tupledArg.Item2;
            string item3 = tupledArg.Item3;
            return item1;
        }

        /// <summary>
        /// Shared instance; it captures nothing, so one object serves every map call.
        /// </summary>
        internal static readonly mainSplit2.TakeCtItem CtItemSelector = new mainSplit2.TakeCtItem();
    }

    /// <summary>
    /// Right-hand half of the curried size comparer: holds the left element's item, size and name,
    /// and each Invoke compares them with one right-hand triple.
    /// </summary>
    [Serializable]
    internal sealed class SizeComparison : FSharpFunc<Tuple<ctInDbFormat, long, string>, int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ctInDbFormat Ct;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public long Size;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string name1;

        [DebuggerNonUserCode]
        internal SizeComparison(ctInDbFormat ct1, long d1, string name1)
        {
            this.Ct = ct1;
            this.Size = d1;
            this.name1 = name1;
        }

        /// <summary>
        /// Passes left fields first, then right fields, to Misc.ct_comparison_size; a negative
        /// result places the stored left element before the argument, following the usual sortWith
        /// sign rule.
        /// </summary>
        public override int Invoke(Tuple<ctInDbFormat, long, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            long item2 = tupledArg.Item2;
            string item3 = tupledArg.Item3;

            return Misc.ct_comparison_size<long>(this.Ct, this.Size, this.name1, item1, item2, item3);
        }
    }

    /// <summary>
    /// Left-hand half of the curried comparer that ListModule.SortWith needs: applying it to a
    /// triple captures that triple in a new SizeComparison, which is then applied to the other
    /// triple.
    /// </summary>
    [Serializable]
    internal sealed class SizeComparisonFactory : FSharpFunc<Tuple<ctInDbFormat, long, string>, FSharpFunc<Tuple<ctInDbFormat, long, string>, int>>
    {
        [DebuggerNonUserCode]
        internal SizeComparisonFactory()
        {
        }

        public override FSharpFunc<Tuple<ctInDbFormat, long, string>, int> Invoke(Tuple<ctInDbFormat, long, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            long item2 = tupledArg.Item2;
            string item3 = tupledArg.Item3;
            // A fresh SizeComparison is allocated for each comparison the sort performs, so the
            // captured fields are never shared between comparisons.
            return new mainSplit2.SizeComparison(item1, item2, item3);
        }

        /// <summary>
        /// Stateless, so a single instance is passed to every size sort.
        /// </summary>
        internal static readonly mainSplit2.SizeComparisonFactory SizeComparisonFactorySingleton = new mainSplit2.SizeComparisonFactory();
    }

    /// <summary>
    /// Deferred size sort over captured triples; nothing is sorted until Invoke is called with
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class SortedBySizeList : FSharpFunc<Unit, FSharpList<ctInDbFormat>>
    {
        public FSharpList<Tuple<ctInDbFormat, long, string>> SizedEntries;

        [DebuggerNonUserCode]
        internal SortedBySizeList(FSharpList<Tuple<ctInDbFormat, long, string>> ann)
        {
            this.SizedEntries = ann;
        }

        public override FSharpList<ctInDbFormat> Invoke(Unit unitVar0)
        {
            // Sorts, then strips to items. For [(A,10,"a"),(B,5,"b")] the factory captures
            // (A,10,"a"), ct_comparison_size(A,10,"a",B,5,"b") decides the order, and the result
            // is [A,B] or [B,A] with sizes and names gone. F# List.sortWith is stable, so triples
            // that compare as 0 keep their input order; an empty input gives an empty list.
            return ListModule.Map<Tuple<ctInDbFormat, long, string>, ctInDbFormat>(mainSplit2.TakeCtItem.CtItemSelector, ListModule.SortWith<Tuple<ctInDbFormat, long, string>>(mainSplit2.SizeComparisonFactory.SizeComparisonFactorySingleton, this.SizedEntries));
        }
    }

    /// <summary>
    /// Async body that completes immediately with a list computed before it was built, doing no
    /// further work when started.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCtListAsync : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpList<ctInDbFormat> Result;

        [DebuggerNonUserCode]
        internal ReturnCtListAsync(FSharpList<ctInDbFormat> re)
        {
            this.Result = re;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, this.Result);
        }
    }

    /// <summary>
    /// Binder run after the background step of the size path: it performs the sort when invoked and
    /// returns an async that only delivers the finished list.
    /// </summary>
    [Serializable]
    internal sealed class BuildSortedListAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
        public FSharpList<Tuple<ctInDbFormat, long, string>> SizedEntries;

        [DebuggerNonUserCode]
        internal BuildSortedListAsync(FSharpList<Tuple<ctInDbFormat, long, string>> ann)
        {
            this.SizedEntries = ann;
        }

        public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit _arg6)
        {
            // The sort is handed over as a deferred function so warnIfTakesTooLong can run it
            // under its timing check; its returned list becomes the result.
            FSharpList<ctInDbFormat> fsSourceMaterial = DriveLogger.warnIfTakesTooLong<FSharpList<ctInDbFormat>>(new mainSplit2.SortedBySizeList(this.SizedEntries));
            // Wrapping the finished list keeps the binder's return type an async, as
            // AsyncPrimitives.Bind expects.
            return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new mainSplit2.ReturnCtListAsync(fsSourceMaterial));
        }
    }

    /// <summary>
    /// Links the unit async from bg() to BuildSortedListAsync, so the sort starts only after that
    /// async has produced its unit.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitThenList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

        [DebuggerNonUserCode]
        internal BindUnitThenList(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry point of the size path: maps a list of (item, size, name) triples to an async list of
    /// items in sorted order.
    /// </summary>
    [Serializable]
    internal sealed class SortAndLoadCtsAsync : FSharpFunc<FSharpList<Tuple<ctInDbFormat, long, string>>, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
        [DebuggerNonUserCode]
        internal SortAndLoadCtsAsync()
        {
        }

        public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(FSharpList<Tuple<ctInDbFormat, long, string>> ann)
        {
            // bg() is called as soon as this Invoke runs, but the sort is captured in the binder
            // and runs only when the composed async is started and bg()'s async completes.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder = new mainSplit2.BuildSortedListAsync(ann);
            return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new mainSplit2.BindUnitThenList(computation, binder));
        }

        /// <summary>
        /// Stateless, so one instance is shared by all callers.
        /// </summary>
        internal static readonly mainSplit2.SortAndLoadCtsAsync SortAndLoadSingleton = new mainSplit2.SortAndLoadCtsAsync();
    }

    /// <summary>
    /// Bind step whose first computation produces (item, size, name) triples and whose binder, such
    /// as SortAndLoadCtsAsync, turns them into the async item list completing ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindTaggedSizesList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Tuple<ctInDbFormat, long, string>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Tuple<ctInDbFormat, long, string>>, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

        [DebuggerNonUserCode]
        internal BindTaggedSizesList(FSharpAsync<FSharpList<Tuple<ctInDbFormat, long, string>>> computation, FSharpFunc<FSharpList<Tuple<ctInDbFormat, long, string>>, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, FSharpList<Tuple<ctInDbFormat, long, string>>>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class DeferredCtSnapshot<a> : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
        /// <summary>
        /// Holds a generic payload, a list of items and a captured time together, so a later
        /// unit-taking async function can use all three without extra arguments.
        /// </summary>
        public a Payload;
        public FSharpList<ctInDbFormat> CtItems;
        public DateTime now;

        [DebuggerNonUserCode]
        internal DeferredCtSnapshot(a dp, FSharpList<ctInDbFormat> cts, DateTime now)
        {
            this.Payload = dp;
            this.CtItems = cts;
            this.now = now;
        }
    }

    /// <summary>
    /// Same bind shape as BindUnitThenList: a unit async runs first and the binder then supplies
    /// the async item list for ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitToCtList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

        [DebuggerNonUserCode]
        internal BindUnitToCtList(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Projection after the name sort: drops the logical name that was attached only for
    /// comparison.
    /// </summary>
    [Serializable]
    internal sealed class TakeCtFromNamedPair : FSharpFunc<Tuple<ctInDbFormat, string>, ctInDbFormat>
    {
        [DebuggerNonUserCode]
        internal TakeCtFromNamedPair()
        {
        }

        public override ctInDbFormat Invoke(Tuple<ctInDbFormat, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            string item2 = tupledArg.Item2;

            return item1;
        }

        internal static readonly mainSplit2.TakeCtFromNamedPair NamedPairCtSelector = new mainSplit2.TakeCtFromNamedPair();
    }

    /// <summary>
    /// Right-hand half of the ascending name comparer: captures the left item and its name and
    /// compares them with one right-hand pair via Misc.ct_comparison_alphabetic.
    /// </summary>
    [Serializable]
    internal sealed class AlphabeticComparison : FSharpFunc<Tuple<ctInDbFormat, string>, int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ctInDbFormat Ct;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string name1;

        [DebuggerNonUserCode]
        internal AlphabeticComparison(ctInDbFormat ct1, string name1)
        {
            this.Ct = ct1;
            this.name1 = name1;
        }

        public override int Invoke(Tuple<ctInDbFormat, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            string item2 = tupledArg.Item2;

            return Misc.ct_comparison_alphabetic(this.Ct, this.name1, item1, item2);
        }
    }

    /// <summary>
    /// Curried comparer for the name sort: each application captures one (item, name) pair in a new
    /// AlphabeticComparison.
    /// </summary>
    [Serializable]
    internal sealed class AlphabeticComparisonFactory : FSharpFunc<Tuple<ctInDbFormat, string>, FSharpFunc<Tuple<ctInDbFormat, string>, int>>
    {
        [DebuggerNonUserCode]
        internal AlphabeticComparisonFactory()
        {
        }

        public override FSharpFunc<Tuple<ctInDbFormat, string>, int> Invoke(Tuple<ctInDbFormat, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            string item2 = tupledArg.Item2;
            return new mainSplit2.AlphabeticComparison(item1, item2);
        }

        internal static readonly mainSplit2.AlphabeticComparisonFactory AlphabeticComparisonFactorySingleton = new mainSplit2.AlphabeticComparisonFactory();
    }

    /// <summary>
    /// Attaches each item's logical name so the sort compares precomputed strings instead of
    /// looking names up again on every comparison.
    /// </summary>
    [Serializable]
    internal sealed class PairWithLogicalName : FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>>
    {
        [DebuggerNonUserCode]
        internal PairWithLogicalName()
        {
        }

        public override Tuple<ctInDbFormat, string> Invoke(ctInDbFormat ct)
        {
            // The name is taken once per item here; with n items the sort's comparisons then reuse
            // those n names.
            return new Tuple<ctInDbFormat, string>(ct, Misc.getNameOfLogicalTaggable(ct));
        }

        internal static readonly mainSplit2.PairWithLogicalName LogicalNamePairer = new mainSplit2.PairWithLogicalName();
    }

    /// <summary>
    /// Deferred ascending name sort over the captured items; nothing runs until Invoke.
    /// </summary>
    [Serializable]
    internal sealed class SortedByNameList : FSharpFunc<Unit, FSharpList<ctInDbFormat>>
    {
        public FSharpList<ctInDbFormat> CtItems;

        [DebuggerNonUserCode]
        internal SortedByNameList(FSharpList<ctInDbFormat> cts)
        {
            this.CtItems = cts;
        }

        public override FSharpList<ctInDbFormat> Invoke(Unit unitVar0)
        {
            // Three passes, read innermost first: pair each item with its logical name, stably
            // sort the pairs with the ascending comparer, then drop the names. For [X,Y] this
            // builds [(X,nameX),(Y,nameY)], orders them by ct_comparison_alphabetic, and returns
            // the items alone; an empty list stays empty.
            return ListModule.Map<Tuple<ctInDbFormat, string>, ctInDbFormat>(mainSplit2.TakeCtFromNamedPair.NamedPairCtSelector, ListModule.SortWith<Tuple<ctInDbFormat, string>>(mainSplit2.AlphabeticComparisonFactory.AlphabeticComparisonFactorySingleton, ListModule.Map<ctInDbFormat, Tuple<ctInDbFormat, string>>(mainSplit2.PairWithLogicalName.LogicalNamePairer, this.CtItems)));
        }
    }

    /// <summary>
    /// Completes the name path's async with a list already sorted before this object was built.
    /// </summary>
    [Serializable]
    internal sealed class ReturnNamedCtListAsync : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpList<ctInDbFormat> Result;

        [DebuggerNonUserCode]
        internal ReturnNamedCtListAsync(FSharpList<ctInDbFormat> re)
        {
            this.Result = re;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, this.Result);
        }
    }

    /// <summary>
    /// Binder run after the background step of the name path: sorts when invoked and wraps the
    /// finished list in an async.
    /// </summary>
    [Serializable]
    internal sealed class BuildNamedCtListAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
        public FSharpList<ctInDbFormat> CtItems;

        [DebuggerNonUserCode]
        internal BuildNamedCtListAsync(FSharpList<ctInDbFormat> cts)
        {
            this.CtItems = cts;
        }

        public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit _arg7)
        {
            // As in the size path, the sort passes through warnIfTakesTooLong as a deferred
            // function and its returned list is the result.
            FSharpList<ctInDbFormat> fsSourceMaterial = DriveLogger.warnIfTakesTooLong<FSharpList<ctInDbFormat>>(new mainSplit2.SortedByNameList(this.CtItems));
            return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new mainSplit2.ReturnNamedCtListAsync(fsSourceMaterial));
        }
    }

    /// <summary>
    /// Runs the unit async first, then the name-sort binder, and passes the binder's list to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitToNamedList : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder;

        [DebuggerNonUserCode]
        internal BindUnitToNamedList(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<ctInDbFormat>, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Same projection as TakeCtFromNamedPair: keeps the item and drops the paired name.
    /// </summary>
    [Serializable]
    internal sealed class TakeCtFromNamePair : FSharpFunc<Tuple<ctInDbFormat, string>, ctInDbFormat>
    {
        [DebuggerNonUserCode]
        internal TakeCtFromNamePair()
        {
        }

        public override ctInDbFormat Invoke(Tuple<ctInDbFormat, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            string item2 = tupledArg.Item2;

            return item1;
        }

        internal static readonly mainSplit2.TakeCtFromNamePair NameTupleSelector = new mainSplit2.TakeCtFromNamePair();
    }

    /// <summary>
    /// Name comparer that calls Misc.ct_comparison_alphabetic_descending, keeping the same
    /// left/right argument order as the ascending comparer so that only the direction differs.
    /// </summary>
    [Serializable]
    internal sealed class DescendingAlphabeticComparison : FSharpFunc<Tuple<ctInDbFormat, string>, int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ctInDbFormat Ct;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string name1;

        [DebuggerNonUserCode]
        internal DescendingAlphabeticComparison(ctInDbFormat ct1, string name1)
        {
            this.Ct = ct1;
            this.name1 = name1;
        }

        public override int Invoke(Tuple<ctInDbFormat, string> tupledArg)
        {
            ctInDbFormat item1 = tupledArg.Item1;
            string item2 = tupledArg.Item2;

            return Misc.ct_comparison_alphabetic_descending(this.Ct, this.name1, item1, item2);
        }
    }

    [Serializable]
    internal sealed partial class CtNameComparison : FSharpFunc<Tuple<ctInDbFormat, string>, FSharpFunc<Tuple<ctInDbFormat, string>, int>>
    {
        /// <summary>
        /// Typed as a curried comparer over (item, name) pairs, the same shape as
        /// AlphabeticComparisonFactory, so it can be handed straight to ListModule.SortWith.
        /// </summary>
        [DebuggerNonUserCode]
        internal CtNameComparison()
        {
        }
    }
}

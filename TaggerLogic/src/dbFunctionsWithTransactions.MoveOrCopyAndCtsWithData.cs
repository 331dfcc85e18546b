/*
 * Builds asynchronous workflows for two jobs: moving or copying a batch of items under a
 * destination tag, and loading tag data for a single item. For the batch, TransactionalMoveOrCopy
 * hands DelayedMoveOrCopy2 to execInTransactionAsync. DelayedMoveOrCopy2 defers
 * MoveOrCopyPathSource, which turns the destination tag into a tabble, looks up every path from it
 * to the desktop, and passes those paths to MoveOrCopyBatch. MoveOrCopyBatch starts one task per
 * child and collects the results. For loading, LogicalSytadorFetcher and CtsWithDataFetcher each
 * start a query and bind its result to a follow-up step; the Bind classes only link a computation
 * to its continuation.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class MoveOrCopyBatch : FSharpFunc<FSharpList<FSharpList<phTabble>>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>>
    {
        /// <summary>
        /// Every child in the batch shares this state: the destination tag, the user, the move flag
        /// and the destination wrapped as a tabble.
        /// </summary>
        internal MoveOrCopyBatch(FSharpList<akAndParent> aksChild, phTag ltagParentDest, userData uid, bool move, phTabble akParent)
        {
            this.aksChild = aksChild;
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.move = move;
            this.akParent = akParent;
        }

        /// <summary>
        /// Runs as the binder after getAllPathsFromAkToDesktop has finished, so the path list it
        /// receives is already resolved.
        /// </summary>
        public override FSharpAsync<FSharpList<moveOrCopyTabblesResult>> Invoke(FSharpList<FSharpList<phTabble>> pathsFromParentToRoot)
        {
            // A single DelayedMoveOrCopy instance is mapped over every child, so the task list has
            // the same length and order as aksChild; an empty aksChild gives an empty task list.
            FSharpList<FSharpAsync<moveOrCopyTabblesResult>> tasks = ListModule.Map<akAndParent, FSharpAsync<moveOrCopyTabblesResult>>(
                new DelayedMoveOrCopy(ltagParentDest, uid, move, akParent, pathsFromParentToRoot), aksChild);

            // Misc.execTasks merges the per-child tasks into one async that yields the list of
            // their results.
            FSharpAsync<FSharpList<moveOrCopyTabblesResult>> atask0 = Misc.execTasks<moveOrCopyTabblesResult>(tasks);

            // A shared singleton continuation, applied to the merged result list.
            FSharpFunc<FSharpList<moveOrCopyTabblesResult>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> fAfterChildrenTagged = ReturnResultListFunc.Instance;

            // BindResultList chains the continuation after atask0, so it runs only once all child
            // tasks have produced their results.
            return AsyncPrimitives.MakeAsync<FSharpList<moveOrCopyTabblesResult>>(new BindResultList(atask0, fAfterChildrenTagged));
        }
    }

    /// <summary>
    /// Links the destination's path lookup to MoveOrCopyBatch as one async step.
    /// </summary>
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<FSharpList<moveOrCopyTabblesResult>>, AsyncReturn>
    {
        /// <summary>
        /// The async whose value, a list of paths, is handed to the binder.
        /// </summary>
        public FSharpAsync<FSharpList<FSharpList<phTabble>>> computation;
        /// <summary>
        /// Called with the paths; its async supplies the final result list.
        /// </summary>
        public FSharpFunc<FSharpList<FSharpList<phTabble>>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> binder;

        internal BindAsyncStep(FSharpAsync<FSharpList<FSharpList<phTabble>>> computation, FSharpFunc<FSharpList<FSharpList<phTabble>>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<moveOrCopyTabblesResult>> ctxt)
        {
            // Bind runs the computation, passes its value to the binder, and continues ctxt with
            // the async the binder returns, so the batch never starts before the paths are known.
            return AsyncPrimitives.Bind<FSharpList<moveOrCopyTabblesResult>, FSharpList<FSharpList<phTabble>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Holds the batch arguments until the workflow runs, then starts the path lookup for the
    /// destination.
    /// </summary>
    internal sealed class MoveOrCopyPathSource : FSharpFunc<Unit, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>>
    {
        public FSharpList<akAndParent> aksChild;
        public phTag ltagParentDest;
        public userData uid;
        public bool move;

        internal MoveOrCopyPathSource(FSharpList<akAndParent> aksChild, phTag ltagParentDest, userData uid, bool move)
        {
            this.aksChild = aksChild;
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.move = move;
        }

        public override FSharpAsync<FSharpList<moveOrCopyTabblesResult>> Invoke(Unit unitVar)
        {
            // The destination tag becomes a tabble that points to a tag set, which is the form
            // getAllPathsFromAkToDesktop takes.
            phTabble akParent = phTabble.NewPts(physicalTabbleSet.NewPtsTag(ltagParentDest));

            // This only builds the lookup; the lookup runs when BindAsyncStep is invoked.
            FSharpAsync<FSharpList<FSharpList<phTabble>>> fAfterParentKnown1 = getAllPathsFromAkToDesktop(akParent);

            FSharpFunc<FSharpList<FSharpList<phTabble>>, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>> fAfterParentKnown1b =
                new MoveOrCopyBatch(aksChild, ltagParentDest, uid, move, akParent);

            // akParent goes to MoveOrCopyBatch as well, so the children use the same destination
            // value that the paths were computed from.
            return AsyncPrimitives.MakeAsync<FSharpList<moveOrCopyTabblesResult>>(new BindAsyncStep(fAfterParentKnown1, fAfterParentKnown1b));
        }
    }

    /// <summary>
    /// Wraps MoveOrCopyPathSource in the async builder's Delay.
    /// </summary>
    internal sealed class DelayedMoveOrCopy2 : FSharpFunc<Unit, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>>
    {
        public FSharpList<akAndParent> aksChild;
        public phTag ltagParentDest;
        public userData uid;
        public bool move;

        internal DelayedMoveOrCopy2(FSharpList<akAndParent> aksChild, phTag ltagParentDest, userData uid, bool move)
        {
            this.aksChild = aksChild;
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.move = move;
        }

        public override FSharpAsync<FSharpList<moveOrCopyTabblesResult>> Invoke(Unit unitVar0)
        {
            // With Delay, MoveOrCopyPathSource.Invoke runs each time the async is run, not when
            // this method is called, so the lookup and the child tasks are built inside whatever
            // execInTransactionAsync wraps around the run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<moveOrCopyTabblesResult>>(
                new MoveOrCopyPathSource(aksChild, ltagParentDest, uid, move));
        }
    }

    /// <summary>
    /// Entry object for a batch move or copy: invoking it with unit returns the async that produces
    /// one moveOrCopyTabblesResult per child.
    /// </summary>
    internal sealed class TransactionalMoveOrCopy : FSharpFunc<Unit, FSharpAsync<FSharpList<moveOrCopyTabblesResult>>>
    {
        public FSharpList<akAndParent> aksChild;
        public phTag ltagParentDest;
        public userData uid;
        public bool move;

        internal TransactionalMoveOrCopy(FSharpList<akAndParent> aksChild, phTag ltagParentDest, userData uid, bool move)
        {
            this.aksChild = aksChild;
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.move = move;
        }

        public override FSharpAsync<FSharpList<moveOrCopyTabblesResult>> Invoke(Unit unitVar)
        {
            // The whole chain (path lookup, per-child tasks, result collection) is passed to
            // execInTransactionAsync as one delayed unit.
            return execInTransactionAsync<FSharpList<moveOrCopyTabblesResult>>(new DelayedMoveOrCopy2(aksChild, ltagParentDest, uid, move));
        }
    }

    /// <summary>
    /// Finishes an async step at once with a list of tabbles it already holds, without further
    /// work.
    /// </summary>
    internal sealed class SucceedWithSytador : FSharpFunc<AsyncActivation<FSharpList<phTabble>>, AsyncReturn>
    {
        public FSharpList<phTabble> value;

        internal SucceedWithSytador(FSharpList<phTabble> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<phTabble>> ctxt)
        {
            return AsyncActivation<FSharpList<phTabble>>.Success(ctxt, value);
        }
    }

    internal sealed partial class TagsToSytadorMapper : FSharpFunc<FSharpList<phTag>, FSharpAsync<FSharpList<phTabble>>>
    {
        /// <summary>
        /// The item whose tags are mapped; passed in by LogicalSytadorFetcher.
        /// </summary>
        public ctInDbFormat ltaggable;

        internal TagsToSytadorMapper(ctInDbFormat ltaggable)
        {
            this.ltaggable = ltaggable;
        }
    }

    /// <summary>
    /// Links the tag query for one item to TagsToSytadorMapper.
    /// </summary>
    internal sealed class BindTagsToSytador : FSharpFunc<AsyncActivation<FSharpList<phTabble>>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<phTag>> computation;
        public FSharpFunc<FSharpList<phTag>, FSharpAsync<FSharpList<phTabble>>> binder;

        internal BindTagsToSytador(FSharpAsync<FSharpList<phTag>> computation, FSharpFunc<FSharpList<phTag>, FSharpAsync<FSharpList<phTabble>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<phTabble>> ctxt)
        {
            // The mapper runs only after the tag list has arrived.
            return AsyncPrimitives.Bind<FSharpList<phTabble>, FSharpList<phTag>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Gets the merged tags of a single item and turns them into sytador through
    /// TagsToSytadorMapper.
    /// </summary>
    internal sealed class LogicalSytadorFetcher : FSharpFunc<Unit, FSharpAsync<FSharpList<phTabble>>>
    {
        /// <summary>
        /// The single item whose tags are fetched.
        /// </summary>
        public ctInDbFormat ltaggable;

        internal LogicalSytadorFetcher(ctInDbFormat ltaggable)
        {
            this.ltaggable = ltaggable;
        }

        public override FSharpAsync<FSharpList<phTabble>> Invoke(Unit unitVar)
        {
            // The item is wrapped in a one-element list, so the merged tag query covers only this
            // item; the first argument is a fixed label string.
            FSharpAsync<FSharpList<phTag>> x = getTagsOfCtsMerged
               (
               "getLogicalSytadorOfLogicalTaggableIncludingFextension ",
               FSharpList<ctInDbFormat>.Cons(ltaggable, FSharpList<ctInDbFormat>.Empty)
               );

            FSharpFunc<FSharpList<phTag>, FSharpAsync<FSharpList<phTabble>>> fAfterTagsKnown = new TagsToSytadorMapper(ltaggable);

            // The mapper gets the same ltaggable as the query, so it can relate the tags back to
            // the item.
            return AsyncPrimitives.MakeAsync<FSharpList<phTabble>>(new BindTagsToSytador(x, fAfterTagsKnown));
        }
    }

    internal sealed class ShowSubordinateTagsGetter : FSharpFunc<Unit, bool>
    {
        /// <summary>
        /// Stateless, so one shared instance is enough.
        /// </summary>
        internal static readonly ShowSubordinateTagsGetter Instance = new ShowSubordinateTagsGetter();

        internal ShowSubordinateTagsGetter()
        {
        }

        public override bool Invoke(Unit unitVar0)
        {
            // Reads the global flag at each call, so a change to it is seen the next time this is
            // invoked.
            return Misc.gShowTagsOfSubordinateUsers;
        }
    }

    internal sealed class DataTableRowWriter : FSharpFunc<DataTable, Unit>
    {
        public ctInDbFormat ct;

        internal DataTableRowWriter(ctInDbFormat ct)
        {
            this.ct = ct;
        }

        public override Unit Invoke(DataTable dt)
        {
            // The columns must exist before the row is added; DataTable.Rows.Add rejects more
            // values than there are columns.
            sqlServerInterop.datatableAddColumnsForCt(dt);
            // Exactly one row is added; the 1 passed to objArrOfCt goes into the values for that
            // row.
            dt.Rows.Add(sqlServerInterop.objArrOfCt(1, ct));
            // Unit has no real value, so null is returned.
            return null;
        }
    }

    internal sealed class NoAuthParamMatcher3 : FSharpFunc<SqlParameter, bool>
    {
        internal static readonly NoAuthParamMatcher3 Instance = new NoAuthParamMatcher3();

        internal NoAuthParamMatcher3()
        {
        }

        public override bool Invoke(SqlParameter pa)
        {
            // string.Equals with two strings compares ordinally, so the name must be exactly
            // "@noAuth", case included.
            return string.Equals(pa.ParameterName, "@noAuth");
        }
    }

    /// <summary>
    /// Finishes an async step at once with a ctInfo it already holds.
    /// </summary>
    internal sealed class SucceedWithCtInfo : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        public ctInfo value;

        internal SucceedWithCtInfo(ctInfo value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            return AsyncActivation<ctInfo>.Success(ctxt, value);
        }
    }

    internal sealed partial class CtInfoAfterLoad : FSharpFunc<ctInfo, FSharpAsync<ctInfo>>
    {
        /// <summary>
        /// The item that was queried, passed on to the step that runs after loading.
        /// </summary>
        public ctInDbFormat ct;

        internal CtInfoAfterLoad(ctInDbFormat ct)
        {
            this.ct = ct;
        }
    }

    /// <summary>
    /// Links the parsing of the result tables to CtInfoAfterLoad.
    /// </summary>
    internal sealed class BindCtInfo : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        public FSharpAsync<ctInfo> computation;
        public FSharpFunc<ctInfo, FSharpAsync<ctInfo>> binder;

        internal BindCtInfo(FSharpAsync<ctInfo> computation, FSharpFunc<ctInfo, FSharpAsync<ctInfo>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            return AsyncPrimitives.Bind<ctInfo, ctInfo>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Handles the stored procedure result: checks authorization first, then parses the returned
    /// tables.
    /// </summary>
    internal sealed class StoredProcResultHandler2 : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<ctInfo>>
    {
        public ctInDbFormat ct;

        internal StoredProcResultHandler2(ctInDbFormat ct)
        {
            this.ct = ct;
        }

        public override FSharpAsync<ctInfo> Invoke(sqlServerInterop.storedProcResult l)
        {
            // The unboxing cast needs the output value to be a boxed int; any other type throws
            // InvalidCastException, and null throws NullReferenceException.
            int noAuth = (int)ListUtils.pickUnico<SqlParameter>(NoAuthParamMatcher3.Instance, l.outParams).Value;
            // The check comes before the tables are read, so Misc.failIfNoAuth can stop the
            // workflow before any data is turned into a ctInfo.
            Misc.failIfNoAuth(new int?(noAuth));

            // The parsed info plus who-tagged data is built from l.tables in their returned order.
            FSharpAsync<ctInfo> ctInfoAsync = sqlServerInterop.tabbleInitDataAndWhoTaggedOfDataTables(l.tables);
            FSharpFunc<ctInfo, FSharpAsync<ctInfo>> fAfterCtInfo = new CtInfoAfterLoad(ct);

            // CtInfoAfterLoad gets the parsed ctInfo together with the original ct.
            return AsyncPrimitives.MakeAsync<ctInfo>(new BindCtInfo(ctInfoAsync, fAfterCtInfo));
        }
    }

    /// <summary>
    /// Links the stored procedure call to StoredProcResultHandler2.
    /// </summary>
    internal sealed class BindStoredProcResult3 : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<ctInfo>> binder;

        internal BindStoredProcResult3(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<ctInfo>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            return AsyncPrimitives.Bind<ctInfo, sqlServerInterop.storedProcResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Loads full tag data for one item through a stored procedure; the bool argument chooses
    /// whether tags of subordinate users are included.
    /// </summary>
    internal sealed class CtsWithDataFetcher : FSharpFunc<bool, FSharpAsync<ctInfo>>
    {
        public ctInDbFormat ct;
        /// <summary>
        /// A label passed through to the stored procedure helper for diagnostics.
        /// </summary>
        public string debugCaller;

        internal CtsWithDataFetcher(ctInDbFormat ct, string debugCaller)
        {
            this.ct = ct;
            this.debugCaller = debugCaller;
        }

        public override FSharpAsync<ctInfo> Invoke(bool subords)
        {
            // Credentials are read at each invocation, so the query uses the user current at that
            // moment.
            userData uid = Misc.getUid();

            FSharpFunc<DataTable, Unit> fillCt = new DataTableRowWriter(ct);

            // @noAuth is the only output parameter; it starts at 0 and is read back in
            // StoredProcResultHandler2.
            FSharpList<sqlServerInterop.param> pars = ListModule.OfArray(new[]
            {
                sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@ct", fillCt)),
                sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@uname", uid.udUserName)),
                sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", uid.udPassword)),
                sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", (object)0)),
                sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@includeTagsOfSubordUsers", (object)subords)),
                sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@machineName", Environment.MachineName))
            });

            // The two leading nulls go unchanged to the helper; the procedure name and the
            // parameter list must match what the database defines.
            FSharpAsync<sqlServerInterop.storedProcResult> res =
                sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, debugCaller, "getTagsOfCtsWithDataMerged", pars);

            FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<ctInfo>> fAfterProc = new StoredProcResultHandler2(ct);

            // Nothing runs until the returned async is started; then the procedure runs and its
            // result goes to the handler.
            return AsyncPrimitives.MakeAsync<ctInfo>(new BindStoredProcResult3(res, fAfterProc));
        }
    }
}

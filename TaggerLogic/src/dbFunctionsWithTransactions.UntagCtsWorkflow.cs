/*
 * Removes tags from containers as a chain of F# async steps, written out as explicit closure
 * classes. BindStoredProc runs a stored-procedure computation and passes its result to
 * StoredProcResultHandler. That handler reads three output parameters and returns a refusal result
 * when one applies; otherwise it turns the returned tables into containers and binds them into
 * UntagAfterTags. When the user has a shared data folder, PermissionCheckWorkflow runs
 * CtXmlTagUpdater over ctsWhichDecreasedTags and then starts TagRemovalWorkflow, which runs
 * PluginUpdateClosure for each plugin and then starts DelayedTagUpdate. The Bind classes sequence
 * two steps through AsyncPrimitives.Bind, and the Return classes yield a computation captured when
 * they were built.
 */
using System;
using System.Data.SqlClient;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class ResultThunk : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        /// <summary>
        /// Ignores the unit argument and yields the stored computation unchanged, so a bind that
        /// ends in this continuation produces computation2's result.
        /// </summary>
        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 under the caller's activation context, then calls part2 with unit and
    /// continues with the async it returns.
    /// </summary>
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2;

        internal BindContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            // Bind passes ctxt on, so the outer workflow's cancellation and exception
            // continuations also cover computation1; if computation1 raises, part2 is never
            // called.
            return AsyncPrimitives.Bind<untagResultSingleFile, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class DelayedTagUpdate : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        /// <summary>
        /// These lists are immutable F# lists, so every closure in the chain that captures them
        /// sees the same contents.
        /// </summary>
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags;

        /// <summary>
        /// Built by TagRemovalWorkflow and handed to Delay, so its Invoke runs only when the
        /// delayed async is started, after the plugin loop has finished.
        /// </summary>
        internal DelayedTagUpdate(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.tagsToRemove = tagsToRemove;
            this.cts = cts;
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }
    }

    /// <summary>
    /// Continuation for BindAfterFor in TagRemovalWorkflow: it discards the unit from the plugin
    /// loop and yields the delayed DelayedTagUpdate computation.
    /// </summary>
    internal sealed class ReturnResult : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpAsync<untagResultSingleFile> computation2;

        internal ReturnResult(FSharpAsync<untagResultSingleFile> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind shape as BindContinuation; in TagRemovalWorkflow, computation1 is the loop over
    /// plugins and part2 is a ReturnResult.
    /// </summary>
    internal sealed class BindAfterFor : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2;

        internal BindAfterFor(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncPrimitives.Bind<untagResultSingleFile, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Started through Delay by PermissionCheckWorkflow, so nothing here is built until the shared
    /// XML step has completed; the constructor's cts argument is stored in the field TagContainers.
    /// </summary>
    internal sealed class TagRemovalWorkflow : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> TagContainers;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags;

        internal TagRemovalWorkflow(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts, FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.tagsToRemove = tagsToRemove;
            this.TagContainers = cts;
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            // Yields one async that runs a PluginUpdateClosure step for each plugin in list order,
            // each step finishing before the next starts; an empty gPlugins completes at once and
            // the chain goes straight on to DelayedTagUpdate.
            FSharpAsync<Unit> notifyPlugins = ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerApi.IPlugin>(
                MiscBeforeDb.gPlugins,
                new PluginUpdateClosure(tagsToRemove, TagContainers, ctsWhichDecreasedTags));
            // Delay keeps DelayedTagUpdate's Invoke from running now; without it, that work would
            // be triggered while the async is being built, before any plugin step had run.
            FSharpAsync<untagResultSingleFile> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<untagResultSingleFile>(
                new DelayedTagUpdate(tagsToRemove, TagContainers, ctsWhichDecreasedTags));
            FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> continuation = new ReturnResult(rest);
            // MakeAsync wraps the bind, so nothing runs until the returned async is started; then
            // the plugin steps run first and the DelayedTagUpdate work second.
            return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new BindAfterFor(notifyPlugins, continuation));
        }
    }

    /// <summary>
    /// Continuation in PermissionCheckWorkflow: it discards the unit from the XML step and yields
    /// the delayed TagRemovalWorkflow computation.
    /// </summary>
    internal sealed class ReturnResultAfterDelay : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpAsync<untagResultSingleFile> computation2;

        internal ReturnResultAfterDelay(FSharpAsync<untagResultSingleFile> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Places the shared XML update, or the empty Zero step, ahead of the rest of the chain.
    /// </summary>
    internal sealed class BindAfterDelay : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2;

        internal BindAfterDelay(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncPrimitives.Bind<untagResultSingleFile, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// The user data is read only for udSharedDataFolder; the three lists are passed unchanged to
    /// TagRemovalWorkflow.
    /// </summary>
    internal sealed class PermissionCheckWorkflow : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags;

        internal PermissionCheckWorkflow(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts, Tabbles_decl.userData uid, FSharpList<Tabbles_decl.ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.tagsToRemove = tagsToRemove;
            this.cts = cts;
            this.uid = uid;
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> updateSharedXml;
            FSharpOption<string> sharedDataFolder = uid.udSharedDataFolder;
            // In compiled code an F# None option is null, so this branch is the None case; Zero
            // gives a unit step that finishes at once, so the chain still reaches
            // TagRemovalWorkflow.
            if (sharedDataFolder == null)
            {
                updateSharedXml = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Only ctsWhichDecreasedTags is iterated, not cts, with one CtXmlTagUpdater step
                // per entry in order; for example, two entries and a set folder give two updater
                // runs, one after the other, before TagRemovalWorkflow starts.
                updateSharedXml = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tabbles_decl.ctInDbFormat>(
                    ctsWhichDecreasedTags,
                    new CtXmlTagUpdater(tagsToRemove, sharedDataFolder.Value));
            }
            FSharpAsync<untagResultSingleFile> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<untagResultSingleFile>(
                new TagRemovalWorkflow(tagsToRemove, cts, ctsWhichDecreasedTags));
            // The continuation yields rest, which was built by Delay, so TagRemovalWorkflow's
            // Invoke runs only after updateSharedXml completes.
            FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> continuation = new ReturnResultAfterDelay(rest);
            return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new BindAfterDelay(updateSharedXml, continuation));
        }
    }

    /// <summary>
    /// Same bind pattern as BindContinuation, with the fields named computation and binder.
    /// </summary>
    internal sealed class BindContinuationTwo : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> binder;

        internal BindContinuationTwo(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncPrimitives.Bind<untagResultSingleFile, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class UntagAfterTags : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Created by StoredProcResultHandler as the binder for the container list built from the
        /// procedure's tables; that list arrives as the Invoke argument, separate from the cts
        /// captured here.
        /// </summary>
        internal UntagAfterTags(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts, Tabbles_decl.userData uid)
        {
            this.tagsToRemove = tagsToRemove;
            this.cts = cts;
            this.uid = uid;
        }
    }

    /// <summary>
    /// Binds the table-to-container conversion to its binder, and the binder's
    /// untagResultSingleFile becomes this step's result.
    /// </summary>
    internal sealed class BindTagList : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation;
        public FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<untagResultSingleFile>> binder;

        internal BindTagList(FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<untagResultSingleFile>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncPrimitives.Bind<untagResultSingleFile, FSharpList<Tabbles_decl.ctInDbFormat>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder for the stored procedure's result: it picks the outcome of the untag operation from
    /// the output parameters.
    /// </summary>
    internal sealed class StoredProcResultHandler : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> cts;
        public Tabbles_decl.userData uid;

        internal StoredProcResultHandler(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts, Tabbles_decl.userData uid)
        {
            this.tagsToRemove = tagsToRemove;
            this.cts = cts;
            this.uid = uid;
        }

        public override FSharpAsync<untagResultSingleFile> Invoke(sqlServerInterop.storedProcResult l)
        {
            // pickUnico picks one SqlParameter from l.outParams with each matcher; unboxing DBNull
            // to int throws, so the noAuth and error parameters must come back with values, while
            // noPermission stays an object because it may be DBNull.
            int noAuth = (int)ListUtils.pickUnico<SqlParameter>(NoAuthParamMatcher.Instance, l.outParams).Value;
            int error = (int)ListUtils.pickUnico<SqlParameter>(ErrorParamMatcher.Instance, l.outParams).Value;
            object noPermission = ListUtils.pickUnico<SqlParameter>(NoPermissionParamMatcher.Instance, l.outParams).Value;
            // Runs before either refusal check, so it acts on noAuth whatever the other parameters
            // hold.
            Misc.failIfNoAuth(noAuth);

            // The order of the checks matters: a non-null noPermission wins over error, so
            // noPermission "x" together with error 1 gives UrNoPermission carrying "x", not the
            // general refusal.
            if (!Convert.IsDBNull(noPermission))
            {
                untagResultSingleFile noPermissionResult = untagResultSingleFile.NewUrNoPermission((string)noPermission);
                return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new NoPermissionUntagResult(noPermissionResult));
            }
            // Only the value 1 gives the general refusal; any other value, such as 0 or 2, goes on
            // to the untag path below.
            if (error == 1)
            {
                untagResultSingleFile generalResult = untagResultSingleFile.UrNoPermissionToUntagInGeneral;
                return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new GeneralNoPermissionResult(generalResult));
            }

            // Reached only when neither refusal applies. The tables in l become containers,
            // which go to UntagAfterTags together with the original arguments.
            FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> ctsOfTables = sqlServerInterop.ctsOfDataTables(null, l.tables);
            // This binder receives the original tagsToRemove, cts and uid as well as the
            // containers that come from the tables.
            FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<untagResultSingleFile>> continuation = new UntagAfterTags(tagsToRemove, cts, uid);
            // MakeAsync defers the table conversion until the async is started, and
            // UntagAfterTags' result becomes this handler's result.
            return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new BindTagList(ctsOfTables, continuation));
        }
    }

    /// <summary>
    /// Runs the stored-procedure computation and passes its storedProcResult to the binder, such as
    /// a StoredProcResultHandler.
    /// </summary>
    internal sealed class BindStoredProc : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<untagResultSingleFile>> binder;

        internal BindStoredProc(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<untagResultSingleFile>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncPrimitives.Bind<untagResultSingleFile, sqlServerInterop.storedProcResult>(ctxt, computation, binder);
        }
    }

    internal sealed partial class UntagCtsWithoutDescendantsWorkflow : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<Tabbles_decl.phTag> tagsToRemove;
        public FSharpList<Tabbles_decl.ctInDbFormat> TagContainers;

        /// <summary>
        /// Keeps the tag list and the containers, storing cts in the field TagContainers; unlike
        /// the other workflow closures, it captures no user data.
        /// </summary>
        internal UntagCtsWithoutDescendantsWorkflow(FSharpList<Tabbles_decl.phTag> tagsToRemove, FSharpList<Tabbles_decl.ctInDbFormat> cts)
        {
            this.tagsToRemove = tagsToRemove;
            this.TagContainers = cts;
        }
    }
}

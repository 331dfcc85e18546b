/*
 * Carries out the later steps of moving a tabble (akChild) under a new parent tag, as a chain of
 * asynchronous continuations that each yield a moveOrCopyTabblesResult.
 * AddParentAfterRemoveHandler takes the outcome of a remove-parents step. Unless that outcome has
 * tag 1, it calls dbAddParentToAkE and passes the addParentResult to AddParentResultHandler. That
 * handler, like RemoveParentsBinder, maps each failure tag to a fixed Mocr value. On success it
 * re-reads curParents through GetCurrentParentsAsync and gives the list to
 * TabbleMovedFromLostParents, which wraps it in a MocrTabbleMoved result. Each Bind class pairs a
 * computation with the continuation that consumes its result, and each Return class completes the
 * activation with one stored value.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class RemoveParentsBinder : FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>>
    {
        /// <summary>
        /// Continuation for a removeParentsResult. It either stops with shared tags or re-reads the
        /// parents from curParents and hands them to TabbleMovedFromLostParents with the same child.
        /// </summary>
        [DebuggerNonUserCode]
        internal RemoveParentsBinder(Tabbles_decl.akAndParent akChild, FSharpList<Tabbles_decl.phTabble> curParents)
        {
            // akChild is used only on the non-tag-1 path, where it goes to
            // TabbleMovedFromLostParents so the final result names this same child.
            this.akChild = akChild;
            // curParents is never read here; it is only the input to GetCurrentParentsAsync, and
            // the list that call returns is what ends up in the result.
            this.curParents = curParents;
        }
        /// <summary>
        /// Nothing runs here: the method only builds and returns an async, so the parents read
        /// happens only when the enclosing Bind starts it.
        /// </summary>
        public override FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult> Invoke(dbFunctionsWithTransactions.removeParentsResult resRemove)
        {
            FSharpAsync<FSharpList<Tabbles_decl.phTabble>> a;
            FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> b;
            // Same tag test as AddParentAfterRemoveHandler. Tag 1 ends with
            // MocrCannotMoveSharedTags without reading the parents again; any other tag goes on to
            // TabbleMovedFromLostParents.
            if (resRemove.Tag != 1)
            {
                // The second argument is null here and in AddParentResultHandler's default branch,
                // so both success paths read the parents with identical arguments.
                a = dbFunctionsWithTransactions.GetCurrentParentsAsync(curParents, null);
                b = new dbFunctionsWithTransactions.TabbleMovedFromLostParents(akChild);
                // MakeAsync only stores the closure. When the outer async runs,
                // BindLostParentsList starts a and feeds its list to b, so the read always comes
                // before the result is built.
                return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.BindLostParentsList(a, b));
            }
            // Tag 1 ends the chain at once with this fixed value, and no further database call is
            // made on this path.
            dbFunctionsWithTransactions.moveOrCopyTabblesResult c = dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrCannotMoveSharedTags;
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnRemoveParentsOutcome(c));
        }
    }
    /// <summary>
    /// Pairs a computation yielding removeParentsResult with a binder that turns it into the final
    /// moveOrCopyTabblesResult; it has the same shape as BindRemoveParentsResult.
    /// </summary>
    [Serializable]
    internal sealed class BindMoveResultAfterRemove : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        /// <summary>
        /// Runs first; its result is the only input binder receives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> computation;
        /// <summary>
        /// Called with computation's result; the async it returns decides the final value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder;
        [DebuggerNonUserCode]
        internal BindMoveResultAfterRemove(FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> computation, FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // Bind starts computation on ctxt and, on success, calls binder with its result and
            // continues with the returned async; exceptions and cancellation flow through the same
            // ctxt instead of reaching binder.
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.moveOrCopyTabblesResult, dbFunctionsWithTransactions.removeParentsResult>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Completes an async with a moveOrCopyTabblesResult fixed at construction; Invoke does no
    /// other work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnMoveResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnMoveResult(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // Success passes value to ctxt's success continuation, which ends this branch of the
            // chain.
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Used by TabbleMovedFromLostParents to deliver its MocrTabbleMoved value to the waiting
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnMovedTabbleResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnMovedTabbleResult(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Last step on both success paths, after RemoveParentsBinder and after AddParentResultHandler.
    /// It turns the re-read parent list into a MocrTabbleMoved result.
    /// </summary>
    [Serializable]
    internal sealed class TabbleMovedFromLostParents : FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>>
    {
        /// <summary>
        /// Only akChild.Tabble is read; the parent part of akAndParent plays no role in the result.
        /// </summary>
        public Tabbles_decl.akAndParent akChild;
        [DebuggerNonUserCode]
        internal TabbleMovedFromLostParents(Tabbles_decl.akAndParent akChild)
        {
            this.akChild = akChild;
        }
        public override FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult> Invoke(FSharpList<Tabbles_decl.phTabble> plost)
        {
            // tabbleMovedInfo receives the child's Tabble, two constant true values and plost
            // unchanged. If plost is empty, the result still reports a move, just with an empty
            // list.
            dbFunctionsWithTransactions.moveOrCopyTabblesResult a = dbFunctionsWithTransactions.moveOrCopyTabblesResult.NewMocrTabbleMoved(new dbFunctionsWithTransactions.tabbleMovedInfo(akChild.Tabble, true, true, plost));
            // Wrapping the finished value in an async lets it be returned from a Bind
            // continuation, which must produce an async and not a plain value.
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnMovedTabbleResult(a));
        }
    }
    /// <summary>
    /// Joins the parents read (computation) to TabbleMovedFromLostParents (binder); both
    /// RemoveParentsBinder and AddParentResultHandler build it the same way.
    /// </summary>
    [Serializable]
    internal sealed class BindLostParentsList : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<Tabbles_decl.phTabble>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder;
        [DebuggerNonUserCode]
        internal BindLostParentsList(FSharpAsync<FSharpList<Tabbles_decl.phTabble>> computation, FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // The list reaches binder only after computation succeeds; if the read throws, binder
            // is skipped and the error goes to ctxt.
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.moveOrCopyTabblesResult, FSharpList<Tabbles_decl.phTabble>>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Holds MocrParentDoesNotExistAnymore, the outcome AddParentResultHandler picks for
    /// addParentResult tag 2.
    /// </summary>
    [Serializable]
    internal sealed class ReturnParentMissingResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnParentMissingResult(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // Completes with the stored failure value, without reading parents or touching the
            // child again.
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Holds MocrChildDoesNotExistAnymore, chosen for addParentResult tag 1.
    /// </summary>
    [Serializable]
    internal sealed class ReturnChildMissingResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnChildMissingResult(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Holds MocrCannotMoveSharedTags, chosen for addParentResult tag 3 after the add step has
    /// already run.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSharedTagsResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnSharedTagsResult(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Continuation for dbAddParentToAkE's outcome. It decides whether the move ends in a failure
    /// value or goes on to re-read the parents.
    /// </summary>
    [Serializable]
    internal sealed class AddParentResultHandler : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>>
    {
        /// <summary>
        /// Forwarded to TabbleMovedFromLostParents on success; unused on the failure tags.
        /// </summary>
        public Tabbles_decl.akAndParent akChild;
        /// <summary>
        /// Input for GetCurrentParentsAsync on the default branch only.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> curParents;
        [DebuggerNonUserCode]
        internal AddParentResultHandler(Tabbles_decl.akAndParent akChild, FSharpList<Tabbles_decl.phTabble> curParents)
        {
            this.akChild = akChild;
            this.curParents = curParents;
        }
        public override FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult> Invoke(dbFunctionsWithTransactions.addParentResult addRes)
        {
            dbFunctionsWithTransactions.moveOrCopyTabblesResult c;
            // Tags 1, 2 and 3 each end the chain with a fixed failure, and every other tag falls
            // to default as success. For example, addRes.Tag == 2 yields
            // MocrParentDoesNotExistAnymore, and GetCurrentParentsAsync is never called.
            switch (addRes.Tag)
            {
                case 1:
                    c = dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrChildDoesNotExistAnymore;
                    return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnChildMissingResult(c));
                case 2:
                    c = dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrParentDoesNotExistAnymore;
                    return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnParentMissingResult(c));
                case 3:
                    c = dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrCannotMoveSharedTags;
                    return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnSharedTagsResult(c));
                default:
                    // This read starts only after dbAddParentToAkE has completed, because this
                    // handler is itself the binder that receives that call's result.
                    FSharpAsync<FSharpList<Tabbles_decl.phTabble>> a = dbFunctionsWithTransactions.GetCurrentParentsAsync(curParents, null);
                    FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> b = new dbFunctionsWithTransactions.TabbleMovedFromLostParents(akChild);
                    return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.BindLostParentsList(a, b));
            }
        }
    }
    /// <summary>
    /// Pairs the dbAddParentToAkE computation with AddParentResultHandler;
    /// AddParentAfterRemoveHandler creates it only on its non-tag-1 path.
    /// </summary>
    [Serializable]
    internal sealed class BindAddParentResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder;
        [DebuggerNonUserCode]
        internal BindAddParentResult(FSharpAsync<dbFunctionsWithTransactions.addParentResult> computation, FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // addParentResult reaches binder only after the add completes; a thrown exception
            // bypasses AddParentResultHandler entirely.
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.moveOrCopyTabblesResult, dbFunctionsWithTransactions.addParentResult>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Holds MocrCannotMoveSharedTags for removeParentsResult tag 1 inside
    /// AddParentAfterRemoveHandler.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSharedTagsError : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnSharedTagsError(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Continuation for the remove-parents step. It adds the destination parent and only then
    /// builds the move result, so the add always follows the removal.
    /// </summary>
    [Serializable]
    internal sealed class AddParentAfterRemoveHandler : FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>>
    {
        /// <summary>
        /// Destination parent tag handed to dbAddParentToAkE; used nowhere else.
        /// </summary>
        public Tabbles_decl.phTag ltagParentDest;
        /// <summary>
        /// Only udUid is read from this value.
        /// </summary>
        public Tabbles_decl.userData uid;
        public Tabbles_decl.akAndParent akChild;
        /// <summary>
        /// Not used by this handler itself; it is passed to AddParentResultHandler for the final
        /// parents read.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> curParents;
        [DebuggerNonUserCode]
        internal AddParentAfterRemoveHandler(Tabbles_decl.phTag ltagParentDest, Tabbles_decl.userData uid, Tabbles_decl.akAndParent akChild, FSharpList<Tabbles_decl.phTabble> curParents)
        {
            this.ltagParentDest = ltagParentDest;
            this.uid = uid;
            this.akChild = akChild;
            this.curParents = curParents;
        }
        public override FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult> Invoke(dbFunctionsWithTransactions.removeParentsResult resRemove)
        {
            FSharpAsync<dbFunctionsWithTransactions.addParentResult> a;
            FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> b;
            // Tag 1 returns MocrCannotMoveSharedTags before any add is tried, so no parent link is
            // written in that case.
            if (resRemove.Tag != 1)
            {
                // The child is identified by akChild.Tabble, the same value later stored in the
                // moved-info result. uid.udUid is passed through unchanged.
                a = dbFunctionsWithTransactions.dbAddParentToAkE<int>(ltagParentDest, akChild.Tabble, uid.udUid);
                // AddParentResultHandler gets the addParentResult only after a finishes, through
                // the Bind in BindAddParentResult, which keeps add-then-evaluate ordering.
                b = new dbFunctionsWithTransactions.AddParentResultHandler(akChild, curParents);
                return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.BindAddParentResult(a, b));
            }
            dbFunctionsWithTransactions.moveOrCopyTabblesResult c = dbFunctionsWithTransactions.moveOrCopyTabblesResult.MocrCannotMoveSharedTags;
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>(new dbFunctionsWithTransactions.ReturnSharedTagsError(c));
        }
    }
    /// <summary>
    /// Runs a removeParentsResult computation and then its binder. Any binder of that type fits,
    /// such as AddParentAfterRemoveHandler or RemoveParentsBinder.
    /// </summary>
    [Serializable]
    internal sealed class BindRemoveParentsResult : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder;
        [DebuggerNonUserCode]
        internal BindRemoveParentsResult(FSharpAsync<dbFunctionsWithTransactions.removeParentsResult> computation, FSharpFunc<dbFunctionsWithTransactions.removeParentsResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            // The remove step's result is handed to binder on ctxt, so the rest of the chain runs
            // as one continuous async.
            return AsyncPrimitives.Bind<dbFunctionsWithTransactions.moveOrCopyTabblesResult, dbFunctionsWithTransactions.removeParentsResult>(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Holds the tag-1 outcome of RemoveParentsBinder and completes with it directly.
    /// </summary>
    [Serializable]
    internal sealed class ReturnRemoveParentsOutcome : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnRemoveParentsOutcome(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Same completion behaviour as the other Return classes: whatever moveOrCopyTabblesResult is
    /// passed in is delivered unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAddParentOutcome : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnAddParentOutcome(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Delivers its stored value to ctxt's success continuation; it adds no check of its own.
    /// </summary>
    [Serializable]
    internal sealed class ReturnMoveCompletedOutcome : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnMoveCompletedOutcome(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Like the other Return classes, it never fails on its own; it only reports the value given at
    /// construction as the async's success.
    /// </summary>
    [Serializable]
    internal sealed class ReturnMoveFailedOutcome : FSharpFunc<AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public dbFunctionsWithTransactions.moveOrCopyTabblesResult value;
        [DebuggerNonUserCode]
        internal ReturnMoveFailedOutcome(dbFunctionsWithTransactions.moveOrCopyTabblesResult value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult> ctxt)
        {
            return AsyncActivation<dbFunctionsWithTransactions.moveOrCopyTabblesResult>.Success(ctxt, value);
        }
    }
    [Serializable]
    internal sealed partial class AddParentResultHandler2 : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<dbFunctionsWithTransactions.moveOrCopyTabblesResult>>
    {
        public Tabbles_decl.akAndParent akChild;
    }
}

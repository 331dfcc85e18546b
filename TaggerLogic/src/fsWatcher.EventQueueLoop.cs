/*
 * Runs the background loop that takes queued file-system watcher events in batches and handles
 * them one at a time. WatchLoopAsync repeats a round for ever under a try-with. In each round,
 * WaitSignalCheck and AwaitWakeSignal wait up to 3000 ms on
 * Misc.gAwakeThreadCheProcessaEventiFileSystemWatcher. ProcessQueueOnSignal then gets the event
 * array from Tabbles_decl.critSec and passes it through ProcessEventBatch and EventBatchWorker to
 * QueueProcessor, which runs WatcherEventHandler on each element. The Bind* classes chain one
 * async step to the next, and the Return* classes are continuations that ignore the unit result
 * and yield a stored computation.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class fsWatcher {
internal sealed partial class WatcherEventHandler : FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
/// <summary>
/// Turns one watcher event into an async that runs the matching handler. Any event that is not
/// FsweCreated is cast to FsweRenamed, so this code expects only those two union cases; any other
/// case throws InvalidCastException when the For loop reaches it.
/// </summary>
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(MiscBeforeDb.fileSystemWatcherEvent ev) {
if (!(ev is MiscBeforeDb.fileSystemWatcherEvent.FsweCreated)) {
MiscBeforeDb.fileSystemWatcherEvent.FsweRenamed a = (MiscBeforeDb.fileSystemWatcherEvent.FsweRenamed)ev;
// item1 is the value null-checked as oldFullPath. item2 and item3 go unchanged, with uid, to
// RenameNullPathCheck.
string b = a.item1;
string c = a.item2;
System.DateTime d = a.item3;
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> i;
// The check runs when Invoke is called, that is when the loop reaches this element, not when the
// returned async runs. Both branches yield Zero, so a null path differs only by the fail2 call.
if (string.Equals(b, null)) {
Tabbles_decl.fail2<Microsoft.FSharp.Core.Unit>("oldFullPath is null");
i = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
else {
i = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
// Delay postpones running RenameNullPathCheck until the sequence reaches it, so it starts only
// after the Zero step i has completed.
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> f = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new RenameNullPathCheck(uid, b, c, d));
FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> g = new AsyncReturnTail(f);
// i is bound to g, and g ignores its unit and returns f. The net effect is Zero followed by the
// rename handler, and the handler's outcome is the outcome for this element.
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncSequenceUnitTail(i, g));
}
MiscBeforeDb.fileSystemWatcherEvent.FsweCreated h = (MiscBeforeDb.fileSystemWatcherEvent.FsweCreated)ev;
// For a created event, item1 is the path that is null-checked as fullPath, and item2 is the
// DateTime passed on to FileCreatedHandler.
string e = h.item1;
System.DateTime k = h.item2;
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> j;
// Same eager null check as the rename branch: fail2 is called while the element's async is being
// built, and both branches still produce Zero.
if (string.Equals(e, null)) {
Tabbles_decl.fail2<Microsoft.FSharp.Core.Unit>("fullPath  is null");
j = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
else {
j = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
// FileCreatedHandler runs only when l is executed, after j, through the ReturnSecondComputation
// continuation and the BindSequenceStep bind on the next lines.
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> l = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new FileCreatedHandler(uid, e, k));
FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> m = new ReturnSecondComputation(l);
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindSequenceStep(j, m));
}
}
/// <summary>
/// Holds one drained batch together with the user data fetched for that batch, so every event in
/// the batch is handled with the same uid.
/// </summary>
[Serializable]
internal sealed class QueueProcessor : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
public MiscBeforeDb.fileSystemWatcherEvent[] queue;
public Tabbles_decl.userData uid;
internal QueueProcessor(MiscBeforeDb.fileSystemWatcherEvent[] queue, Tabbles_decl.userData uid) {
this.queue = queue;
this.uid = uid;
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
// For runs WatcherEventHandler on the elements in array order and starts the next only after the
// previous element's async has finished. For example, [created A, renamed B] runs A's handler to
// completion, then B's. An empty array gives a computation that completes at once, and the round
// ends.
return ExtraTopLevelOperators.DefaultAsyncBuilder.For<MiscBeforeDb.fileSystemWatcherEvent>(queue, new WatcherEventHandler(uid));
}
}
/// <summary>
/// Continuation for EventBatchWorker: it ignores the unit from the Zero step and returns the stored
/// delayed QueueProcessor computation.
/// </summary>
[Serializable]
internal sealed class ReturnComputation2 : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
internal ReturnComputation2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
this.computation2 = computation2;
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _) {
return computation2;
}
}
/// <summary>
/// Runs computation1 and, when it completes, passes its unit result to part2 under the same
/// AsyncActivation ctxt. Continuation, exception and cancellation handling therefore carry over
/// from the caller.
/// </summary>
[Serializable]
internal sealed class BindComputation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
internal BindComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
this.computation1 = computation1;
this.part2 = part2;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
}
}
/// <summary>
/// Fetches the user data for one batch, checks the machine name, then runs QueueProcessor on the
/// batch.
/// </summary>
[Serializable]
internal sealed class EventBatchWorker : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
public MiscBeforeDb.fileSystemWatcherEvent[] queue;
internal EventBatchWorker(MiscBeforeDb.fileSystemWatcherEvent[] queue) {
this.queue = queue;
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
// Misc.getUid is called each time this delayed step runs, so once per batch, and before the
// machine-name check.
Tabbles_decl.userData a = Misc.getUid();
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> d;
// Both branches produce Zero. A null machine name differs only by the fail2 call made before the
// chain is built.
if (string.Equals(System.Environment.MachineName, null)) {
Tabbles_decl.fail2<Microsoft.FSharp.Core.Unit>("Environment.MachineName is null");
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
else {
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> b = d;
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> c = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new QueueProcessor(queue, a));
FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> e = new ReturnComputation2(c);
// Chains b then c: the Zero step completes first, then the delayed QueueProcessor computation runs
// with queue and a.
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindComputation(b, e));
}
}
/// <summary>
/// Continuation for ProcessEventBatch: it ignores the unit result and returns the delayed
/// EventBatchWorker computation.
/// </summary>
[Serializable]
internal sealed class ReturnQueueComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
internal ReturnQueueComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
this.computation2 = computation2;
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _) {
return computation2;
}
}
/// <summary>
/// Same bind shape as BindComputation; ProcessEventBatch uses it to run the null-check step before
/// the worker.
/// </summary>
[Serializable]
internal sealed class BindQueueComputation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
internal BindQueueComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
this.computation1 = computation1;
this.part2 = part2;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
}
}
/// <summary>
/// Stateless first step for a drained array; it is shared through Instance.
/// </summary>
[Serializable]
internal sealed class ProcessEventBatch : FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent[], Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
internal ProcessEventBatch() {
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(MiscBeforeDb.fileSystemWatcherEvent[] queue) {
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> d;
// GenericEqualityIntrinsic with null is true only for a null array reference. An empty array is
// not null and goes on to an empty For.
if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<MiscBeforeDb.fileSystemWatcherEvent[]>(queue, null)) {
Tabbles_decl.fail2<Microsoft.FSharp.Core.Unit>("queue is null");
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
else {
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> b = d;
// Because of Delay, EventBatchWorker.Invoke, and so getUid, runs only after the null-check step
// has completed.
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> c = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new EventBatchWorker(queue));
FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> e = new ReturnQueueComputation(c);
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindQueueComputation(b, e));
}
internal static readonly ProcessEventBatch Instance = new ProcessEventBatch();
}
/// <summary>
/// Binds the array-producing computation to binder. The array that computation returns becomes the
/// queue argument of ProcessEventBatch.Invoke.
/// </summary>
[Serializable]
internal sealed class BindEventBatch : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<MiscBeforeDb.fileSystemWatcherEvent[]> computation;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent[], Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal BindEventBatch(Microsoft.FSharp.Control.FSharpAsync<MiscBeforeDb.fileSystemWatcherEvent[]> computation, FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent[], Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
this.computation = computation;
this.binder = binder;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, MiscBeforeDb.fileSystemWatcherEvent[]>(ctxt, computation, binder);
}
}
[Serializable]
internal sealed class ProcessQueueOnSignal : FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
internal ProcessQueueOnSignal() {
}
/// <summary>
/// The bool from the wait is ignored. A batch is taken both when the handle was signalled (true)
/// and when the 3000 ms timeout passed (false).
/// </summary>
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(bool _arg2) {
// critSec is given DrainFileSystemWatcherEvents.Instance and returns an async that produces the
// event array. That async runs only when the bind below runs, which is once per round.
Microsoft.FSharp.Control.FSharpAsync<MiscBeforeDb.fileSystemWatcherEvent[]> a = Tabbles_decl.critSec<MiscBeforeDb.fileSystemWatcherEvent[]>(DrainFileSystemWatcherEvents.Instance);
FSharpFunc<MiscBeforeDb.fileSystemWatcherEvent[], Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> b = ProcessEventBatch.Instance;
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindEventBatch(a, b));
}
internal static readonly ProcessQueueOnSignal Instance = new ProcessQueueOnSignal();
}
/// <summary>
/// Binds the wait result to ProcessQueueOnSignal. The bool from computation is handed to binder
/// under the caller's activation.
/// </summary>
[Serializable]
internal sealed class BindSignalResult : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<bool> computation;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal BindSignalResult(Microsoft.FSharp.Control.FSharpAsync<bool> computation, FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
this.computation = computation;
this.binder = binder;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, bool>(ctxt, computation, binder);
}
}
[Serializable]
internal sealed class AwaitWakeSignal : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
internal AwaitWakeSignal() {
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
// AwaitWaitHandle with Some(3000) completes with true if the handle is signalled within 3000 ms
// and with false on timeout. For example, if the handle is signalled at 500 ms, the round goes on
// after about 500 ms. If it is never signalled, the round goes on after about 3000 ms, so a queued
// event waits at most about three seconds plus the time taken by the previous batch.
Microsoft.FSharp.Control.FSharpAsync<bool> a = FSharpAsync.AwaitWaitHandle(Misc.gAwakeThreadCheProcessaEventiFileSystemWatcher, FSharpOption<int>.Some(3000));
FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> b = ProcessQueueOnSignal.Instance;
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindSignalResult(a, b));
}
internal static readonly AwaitWakeSignal Instance = new AwaitWakeSignal();
}
/// <summary>
/// Continuation for WaitSignalCheck: it ignores the unit result and returns the delayed
/// AwaitWakeSignal computation.
/// </summary>
[Serializable]
internal sealed class ReturnWaitStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
internal ReturnWaitStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) {
this.computation2 = computation2;
}
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _) {
return computation2;
}
}
/// <summary>
/// Same unit-to-unit bind as the other Bind* classes, used here to run the handle null check before
/// the wait.
/// </summary>
[Serializable]
internal sealed class BindWaitComputation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
internal BindWaitComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2) {
this.computation1 = computation1;
this.part2 = part2;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
}
}
[Serializable]
internal sealed class WaitSignalCheck : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
internal WaitSignalCheck() {
}
/// <summary>
/// Invoked afresh for every round because WatchLoopAsync wraps it in Delay. The handle is therefore
/// read from Misc each round, both here and in AwaitWakeSignal.
/// </summary>
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg1) {
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> d;
if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<System.Threading.WaitHandle>(Misc.gAwakeThreadCheProcessaEventiFileSystemWatcher, null)) {
// Both branches give Zero, so the null case differs only by this fail2 call, made before the wait
// step is built.
Tabbles_decl.fail2<Microsoft.FSharp.Core.Unit>("gAwakeThreadCheProcessaEventiFileSystemWatcher null");
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
else {
d = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> b = d;
// Delay keeps AwaitWakeSignal.Invoke, and so the AwaitWaitHandle call, from running until the Zero
// step b has completed.
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> c = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(AwaitWakeSignal.Instance);
FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> e = new ReturnWaitStep(c);
return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindWaitComputation(b, e));
}
internal static readonly WaitSignalCheck Instance = new WaitSignalCheck();
}
/// <summary>
/// General unit-to-unit bind with the same behaviour as BindWaitComputation: it runs computation,
/// then passes its unit result to binder under ctxt.
/// </summary>
[Serializable]
internal sealed class BindSequence : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal BindSequence(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
this.computation = computation;
this.binder = binder;
}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
}
}
[Serializable]
internal sealed partial class ZeroComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
internal ZeroComputation() {
}
/// <summary>
/// Returns Zero, an async that completes at once with unit and has no side effects.
/// </summary>
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
}
}
/// <summary>
/// Body of taskCheProcessaGliEventiFileSystemWatcher: repeats WaitSignalCheck for ever; a
/// NullReferenceException in one round is logged and the loop goes on.
/// </summary>
[Serializable]
internal sealed class WatchLoopAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
// round is built once, but Delay makes WaitSignalCheck.Invoke run again on every execution. Each
// iteration therefore repeats the null check, the wait and the batch. Exceptions raised anywhere
// in that chain go to IgnoreNullReferenceCrash.
Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> round = ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith<Microsoft.FSharp.Core.Unit>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(WaitSignalCheck.Instance), FSharpFunc<System.Exception, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(IgnoreNullReferenceCrash));
// The condition is true on every check, so the returned async never completes normally. It ends
// only if an exception escapes the TryWith handler or if the computation is cancelled.
return ExtraTopLevelOperators.DefaultAsyncBuilder.While(FSharpFunc<Microsoft.FSharp.Core.Unit, bool>.FromConverter(_ => true), round);
}
internal static readonly WatchLoopAsync Instance = new WatchLoopAsync();
}
}

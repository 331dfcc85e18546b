/*
 * Builds F# async workflows by hand as closure objects, each step being a function that either
 * completes an AsyncActivation with a value or chains one computation into a binder through
 * AsyncPrimitives.Bind. DelayedStoredProcTimer captures a start time, forces a delayed body and
 * hands its result, together with a name and that time, to TimedSprocLogger. FileEntryLookup turns
 * a database entry into a doubly nested option carrying path and directory flag, and IsNullOption
 * tests such an option for None. DirectoryWalkStep and DirectoryWalkRoot carry the same four
 * captured values (two per-item callbacks, an abort check and a pending list) into
 * TraverseCtsToDoAsync. The parameterless steps are stateless singletons reached through their
 * static Instance fields, so one object is shared by every caller.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using static Tabbles_decl;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class MiscBeforeDb
{
    /// <summary>
    /// Async step that runs computation in the caller's activation context and then feeds its
    /// result of type a to binder, whose async then produces the final value of the same type a.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep2<a> : FSharpFunc<AsyncActivation<a>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<a> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, FSharpAsync<a>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep2(FSharpAsync<a> computation, FSharpFunc<a, FSharpAsync<a>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        /// <summary>
        /// Bind takes its continuation and cancellation from ctxt, so the stored pair adds no state
        /// of its own beyond the two fields.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<a> ctxt) {
            return AsyncPrimitives.Bind<a, a>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Delayed async that wraps body so that the moment it is forced and the value it later yields
    /// can both be passed to TimedSprocLogger under functionName.
    /// </summary>
    [Serializable]
    internal sealed class DelayedStoredProcTimer<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        /// <summary>
        /// Passed unchanged to TimedSprocLogger alongside the start time.
        /// </summary>
        public string functionName;
        /// <summary>
        /// Called with a null Unit argument, which is how F# represents the unit value.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<a>> body;

        [DebuggerNonUserCode]
        internal DelayedStoredProcTimer(string functionName, FSharpFunc<Unit, FSharpAsync<a>> body) {
            this.functionName = functionName;
            this.body = body;
        }

        public override FSharpAsync<a> Invoke(Unit unitVar) {
            // Wall-clock local time is read when the delayed body is forced, so the measured span
            // starts before body builds its computation.
            DateTime start = System.DateTime.Now;
            // Only builds the inner async here; its work runs later, when the bind step below is
            // started.
            FSharpAsync<a> computation = body.Invoke(null);
            // The binder is created with the start time already fixed, so it receives the body's
            // result only after that result is available and can compare against the earlier
            // timestamp.
            FSharpFunc<a, FSharpAsync<a>> binder = new TimedSprocLogger<a>(functionName, start);
            // The returned async binds body's computation into the timing binder, so callers still
            // receive a value of type a.
            return AsyncPrimitives.MakeAsync<a>(new AsyncBindStep2<a>(computation, binder));
        }
    }
    /// <summary>
    /// Completes an activation immediately with a stored doubly nested option; it is used for
    /// entries that are not files, where the stored value is None.
    /// </summary>
    [Serializable]
    internal sealed class ReturnOptionPair : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpOption<Tuple<String, bool>>> value;

        [DebuggerNonUserCode]
        internal ReturnOptionPair(FSharpOption<FSharpOption<Tuple<String, bool>>> value) {
            this.value = value;
        }
        /// <summary>
        /// Success hands value straight to the activation's continuation without any further async
        /// work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>> ctxt) {
            return AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Same immediate completion as ReturnOptionPair, used for the file-entry branch where value is
    /// Some(Some(path, isDir)).
    /// </summary>
    [Serializable]
    internal sealed class ReturnCachedOption : FSharpFunc<AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpOption<Tuple<String, bool>>> value;

        [DebuggerNonUserCode]
        internal ReturnCachedOption(FSharpOption<FSharpOption<Tuple<String, bool>>> value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>> ctxt) {
            return AsyncActivation<FSharpOption<FSharpOption<Tuple<String, bool>>>>.Success(ctxt, this.value);
        }
    }
    /// <summary>
    /// Delayed async that classifies one ctInDbFormat entry; only CtFile entries produce a path,
    /// everything else yields None.
    /// </summary>
    [Serializable]
    internal sealed class FileEntryLookup : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpOption<Tuple<String, bool>>>>> {
        public ctInDbFormat dbEntry;

        [DebuggerNonUserCode]
        internal FileEntryLookup(ctInDbFormat dbEntry) {
            this.dbEntry = dbEntry;
        }

        /// <summary>
        /// The result shape is an outer option wrapping an inner option of (path, isDir), so
        /// consumers can tell an entry that produced nothing (outer None) from one that produced a
        /// pair.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpOption<Tuple<String, bool>>>> Invoke(Unit unitVar) {
            ctInDbFormat ct = this.dbEntry;
            FSharpOption<FSharpOption<Tuple<String, bool>>> value;
            // The combined test is true for every case except CtFile, so a CtGen entry and any
            // other non-file case both take this branch.
            if (ct is ctInDbFormat.CtGen || !(ct is ctInDbFormat.CtFile))
            {
                // A null FSharpOption is F#'s None, so the outer option is empty here.
                value = null;
                return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Tuple<String, bool>>>>(
                    new ReturnOptionPair(value));
            }
            // Reached only when ct is a CtFile, so the cast cannot fail.
            ctInDbFormat.CtFile ctFile = (ctInDbFormat.CtFile)((object)ct);
            fileInDbFormat item = ctFile.Item;
            string fiPath = item.fiPath;
            bool fiIsDir = item.fiIsDir;
            // For example, a file entry with fiPath "docs" and fiIsDir false becomes ("docs",
            // false), then Some of that, then Some again.
            Tuple<string, bool> tuple = new Tuple<string, bool>(fiPath, fiIsDir);
            FSharpOption<Tuple<string, bool>> value2 = FSharpOption<Tuple<string, bool>>.Some(tuple);
            // Both option layers are filled, so a file entry never yields an inner None from this
            // method.
            value = 
                FSharpOption<FSharpOption<Tuple<string, bool>>>.Some(value2);
            return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Tuple<string, bool>>>>(
                new ReturnCachedOption(value));
        }
    }
    /// <summary>
    /// Predicate over an inner option that returns true exactly when it is None.
    /// </summary>
    [Serializable]
    internal sealed class IsNullOption : FSharpFunc<FSharpOption<Tuple<String, bool>>, bool> {

        [DebuggerNonUserCode]
        internal IsNullOption() {
        }
        /// <summary>
        /// Because None is represented as null, Some(("x", true)) gives false and None gives true.
        /// </summary>
        public override bool Invoke(FSharpOption<Tuple<string, bool>> pa) {
            return !(pa != null);
        }
        /// <summary>
        /// Shared instance; the class has no fields, so reuse carries no state between calls.
        /// </summary>
        internal static readonly IsNullOption Instance = new IsNullOption();
    }

    /// <summary>
    /// Completes an activation with a fixed Misc.iterCtsResult captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIterCtsResult : FSharpFunc<AsyncActivation<Misc.iterCtsResult>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.iterCtsResult value;

        [DebuggerNonUserCode]
        internal ReturnIterCtsResult(Misc.iterCtsResult value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<Misc.iterCtsResult> ctxt) {
            return AsyncActivation<Misc.iterCtsResult>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Completes a unit activation at once, passing null as the unit value.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal ReturnUnit() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly ReturnUnit Instance = new ReturnUnit();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async finishing with unit through
    /// ReturnUnit.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal EmptyAsyncUnit() {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg2) {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnit.Instance);
        }
        internal static readonly EmptyAsyncUnit Instance = new EmptyAsyncUnit();
    }

    /// <summary>
    /// Chains a unit async into a unit binder in the caller's activation context; the result is
    /// unit once the binder's async finishes.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Same immediate unit completion as ReturnUnit, kept as its own singleton for EmptyAsyncUnitB.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal ReturnUnitEmpty() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly ReturnUnitEmpty Instance = new ReturnUnitEmpty();
    }

    /// <summary>
    /// Unit continuation that returns an already-finished async, used to end a chain with no
    /// further work.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncUnitB : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal EmptyAsyncUnitB() {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg4) {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitEmpty.Instance);
        }
        internal static readonly EmptyAsyncUnitB Instance = new EmptyAsyncUnitB();
    }

    /// <summary>
    /// Another unit-to-unit bind step: computation runs first, then binder receives its unit
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Predicate that returns false whatever unit argument it gets.
    /// </summary>
    [Serializable]
    internal sealed class AlwaysFalse : FSharpFunc<Unit, bool> {
        [DebuggerNonUserCode]
        internal AlwaysFalse() {
        }
        public override bool Invoke(Unit unitVar0) {
            return false;
        }
        internal static readonly AlwaysFalse Instance = new AlwaysFalse();
    }

    /// <summary>
    /// Immediate unit completion used by VoidAsyncWrapper.
    /// </summary>
    [Serializable]
    internal sealed class ReturnVoid : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerNonUserCode]
        internal ReturnVoid() {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly ReturnVoid Instance = new ReturnVoid();
    }

    /// <summary>
    /// Terminal unit continuation passed as binder after TraverseCtsToDoAsync in DirectoryWalkStep.
    /// </summary>
    [Serializable]
    internal sealed class VoidAsyncWrapper : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [DebuggerNonUserCode]
        internal VoidAsyncWrapper() {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg6) {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnVoid.Instance);
        }
        internal static readonly VoidAsyncWrapper Instance = new VoidAsyncWrapper();
    }

    /// <summary>
    /// Unit-to-unit bind used by DirectoryWalkStep so that traversal of rest completes before the
    /// trailing unit continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindVoidStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindVoidStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Delayed async that resumes work on the pending list rest with the same callbacks and abort
    /// check.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryWalkStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachDir;
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachFile;
        /// <summary>
        /// Returns an async bool rather than a plain bool, so the abort decision can itself be
        /// asynchronous.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        /// <summary>
        /// Each element pairs a path with a bool flag, the same (path, isDir) shape that
        /// FileEntryLookup produces.
        /// </summary>
        public FSharpList<Tuple<string, bool>> rest;

        [DebuggerNonUserCode]
        internal DirectoryWalkStep(FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpList<Tuple<string, bool>> rest) {
            this.funForEachDir = funForEachDir;
            this.funForEachFile = funForEachFile;
            this.mustAbort = mustAbort;
            this.rest = rest;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5) {
            // The traversal async is only built here; nothing runs until the returned async is
            // started.
            FSharpAsync<Unit> computation = TraverseCtsToDoAsync(this.funForEachDir, this.funForEachFile, this.mustAbort, this.rest);
            // The trailing continuation adds no work, so the step's outcome is whatever
            // TraverseCtsToDoAsync does, ending in unit.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = MiscBeforeDb.VoidAsyncWrapper.Instance;
            // Wrapping in MakeAsync keeps the step lazy and lets it run in whatever activation
            // context it is bound into.
            return AsyncPrimitives.MakeAsync<Unit>(new BindVoidStep(computation, binder));
        }
    }

    /// <summary>
    /// Unit-to-unit bind that runs computation and then its binder in sequence within the caller's
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class BindWalkStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindWalkStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class DirectoryWalkRoot : FSharpFunc<FSharpOption<DirectoryInfo>, FSharpAsync<Unit>> {
        /// <summary>
        /// Invoked with a directory path string; the async it returns must finish before the bind
        /// that started it continues.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachDir;
        /// <summary>
        /// Invoked with a file path string, in the same async style as funForEachDir.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachFile;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        /// <summary>
        /// Pending (path, bool) pairs carried alongside the callbacks, in the same shape
        /// DirectoryWalkStep receives.
        /// </summary>
        public FSharpList<Tuple<string, bool>> rest;

        /// <summary>
        /// Stores the four captured values as given, without copying the list or calling any of the
        /// functions.
        /// </summary>
        [DebuggerNonUserCode]
        internal DirectoryWalkRoot(FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpList<Tuple<string, bool>> rest) {
            this.funForEachDir = funForEachDir;
            this.funForEachFile = funForEachFile;
            this.mustAbort = mustAbort;
            this.rest = rest;
        }
    }
}

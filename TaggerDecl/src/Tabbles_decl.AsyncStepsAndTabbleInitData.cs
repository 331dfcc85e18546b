/*
 * Builds F# async workflows by hand so that a synchronous function can run as one step of a larger
 * async, and defines three records with structural equality. DispatcherComputation is the entry
 * point. When it starts, it records whether the current thread owns the WPF application
 * dispatcher, gives that flag to a GuardedAsync step, combines that step with a ScopedComputation
 * body through tryFinally2, and passes the combined value through unchanged. The body waits for
 * disp() and then lets TimedComputation run the function, run a TimedLogger step under try-with,
 * and return the function's result; the small FSharpFunc classes supply the Bind, Delay and return
 * pieces that link these steps. logicalFolderToWatch and logicalTabbleWithInitData compare field
 * by field in declaration order, while activeTabbleAndData supports only equality and hashing.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


public static partial class Tabbles_decl {
    
    internal sealed partial class ComputationHolder : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        /// <summary>
        /// Runs the held computation through AsyncPrimitives.TryWith, which gives any exception it
        /// raises to ExceptionToNoneHandler. Under F# TryWith rules, a Some result from that
        /// handler supplies a replacement computation, and None lets the exception reach ctxt.
        /// Inside TimedComputation this wraps only the step that runs after the function has
        /// already produced its value.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Unit>(ctxt, computation, ((FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>)(new ExceptionToNoneHandler())));
        }
    }
    
    /// <summary>
    /// Async body that finishes at once with a value fixed at construction. DelayedResult wraps it
    /// to build the final return step of TimedComputation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnResult<a> : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn> {
        public a res;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnResult(a res) {
            this.res = res;
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<a> ctxt) {
            // Every start of the async passes the same stored res to the success continuation.
            // Nothing is recomputed.
            return ctxt.OnSuccess(res);
        }
    }
    
    /// <summary>
    /// Delay body for the closing return of TimedComputation. Each invocation builds a fresh async
    /// around a new ReturnResult that carries the stored value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DelayedResult<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        public a res;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DelayedResult(a res) {
            this.res = res;
        }
        public override FSharpAsync<a> Invoke(Unit unitVar) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<a>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn>)(new ReturnResult<a>(res))));
        }
    }
    
    /// <summary>
    /// Binder that ignores its unit argument and yields a prebuilt async. It chains the return step
    /// after the unit logging step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ComputationProvider<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpAsync<a> computation2;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ComputationProvider(FSharpAsync<a> computation2) {
            this.computation2 = computation2;
        }
        /// <summary>
        /// Returns the same computation2 instance on every call instead of building a new one.
        /// </summary>
        public override FSharpAsync<a> Invoke(Unit unitVar0) {
            return computation2;
        }
    }
    
    /// <summary>
    /// Async body that runs a unit computation before a continuation. Bind runs computation1 under
    /// ctxt, and only when that succeeds with () does it invoke part2 to get the async that
    /// produces the final value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindSequence<a> : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpAsync<Unit> computation1;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpFunc<Unit, FSharpAsync<a>> part2;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<a>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<a> ctxt) {
            // If computation1 fails or is cancelled, Bind routes that outcome to ctxt and part2 is
            // never invoked.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<a, Unit>(ctxt, computation1, part2);
        }
    }
    
    /// <summary>
    /// Binder that does the timed work once the preceding unit step has finished. It runs Function
    /// synchronously during Invoke, then returns an async that runs a TimedLogger step under
    /// try-with and afterwards yields the function's result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TimedComputation<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        /// <summary>
        /// The synchronous work. It is called exactly once for each call of Invoke.
        /// </summary>
        public FSharpFunc<Unit, a> Function;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal TimedComputation(FSharpFunc<Unit, a> function) {
            this.Function = function;
        }
        public override FSharpAsync<a> Invoke(Unit _arg2) {
            // t0 is taken before Function runs, so the start time handed to TimedLogger comes
            // before the whole call.
            DateTime t0 = System.DateTime.Now;
            // Function runs here, on whichever thread invokes this binder, not later when the
            // returned async executes. An exception from it leaves Invoke before any logging
            // computation is built.
            a res = Function.Invoke(null);
            // The logging step is delayed, so TimedLogger builds its async only when the returned
            // computation runs, which is after Function has finished.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(((FSharpFunc<Unit, FSharpAsync<Unit>>)(new TimedLogger<a>(Function, t0))));
            // Wrapping the step in ComputationHolder puts it under TryWith, so an exception from
            // TimedLogger goes through ExceptionToNoneHandler.
            FSharpAsync<Unit> computation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)(new ComputationHolder(computation1))));
            // The result is already fixed at this point. For example, if Function returned 42, the
            // returned async yields 42 as long as the guarded logging step completes.
            FSharpAsync<a> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<a>(((FSharpFunc<Unit, FSharpAsync<a>>)(new DelayedResult<a>(res))));
            FSharpFunc<Unit, FSharpAsync<a>> binder = ((FSharpFunc<Unit, FSharpAsync<a>>)(new ComputationProvider<a>(computation2)));
            // Order of the returned async: the guarded logging step runs first, then
            // ComputationProvider hands over computation2, which yields res.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<a>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn>)(new BindSequence<a>(computation, binder))));
        }
    }
    
    /// <summary>
    /// Same Bind shape as BindSequence: it runs a unit computation, then the binder.
    /// ScopedComputation uses it to run disp() before TimedComputation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindComputation<a> : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpAsync<Unit> computation;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpFunc<Unit, FSharpAsync<a>> binder;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<a>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<a> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<a, Unit>(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Delay body for the work section. It runs the async returned by disp(), and only after that
    /// completes does TimedComputation run Function.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ScopedComputation<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        public FSharpFunc<Unit, a> Function;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ScopedComputation(FSharpFunc<Unit, a> function) {
            this.Function = function;
        }
        public override FSharpAsync<a> Invoke(Unit unitVar) {
            // disp() is called while Invoke runs, which happens each time the enclosing Delay
            // starts, so every start gets a fresh async from it.
            FSharpAsync<Unit> computation1 = disp();
            // Function is not invoked here. TimedComputation runs it only when Bind passes on
            // disp()'s unit result, so if disp()'s async fails, Function never runs.
            FSharpFunc<Unit, FSharpAsync<a>> binder = ((FSharpFunc<Unit, FSharpAsync<a>>)(new TimedComputation<a>(Function)));
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<a>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn>)(new BindComputation<a>(computation1, binder))));
        }
    }
    
    /// <summary>
    /// Finishes at once with the value received from the preceding bind. It has the same shape as
    /// ReturnResult, but ResultWrapper creates one per result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SuccessResult<a> : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public a _arg4;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SuccessResult(a _arg4) {
            this._arg4 = _arg4;
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<a> ctxt) {
            return ctxt.OnSuccess(_arg4);
        }
    }
    
    /// <summary>
    /// Binder that turns a value into an async returning that value unchanged, the equivalent of
    /// returning x right after binding it. DispatcherComputation uses it so its own result equals
    /// the result of the tryFinally2 computation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ResultWrapper<a> : FSharpFunc<a, FSharpAsync<a>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ResultWrapper() {
        }
        public override FSharpAsync<a> Invoke(a _arg4) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<a>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn>)(new SuccessResult<a>(_arg4))));
        }
    }
    
    /// <summary>
    /// Bind from a to a: it runs computation and feeds its value to binder. Paired with
    /// ResultWrapper, the final value is the computation's own value, and a failure in computation
    /// skips binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindResult<a> : FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpAsync<a> computation;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        public FSharpFunc<a, FSharpAsync<a>> binder;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindResult(FSharpAsync<a> computation, FSharpFunc<a, FSharpAsync<a>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<a> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<a, a>(ctxt, computation, binder);
        }
    }
    
    /// <summary>
    /// Top-level delayed body. It records whether the caller is on the application's dispatcher
    /// thread, pairs a GuardedAsync built from that flag with the scoped work through tryFinally2,
    /// and passes the result on.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DispatcherComputation<a> : FSharpFunc<Unit, FSharpAsync<a>> {
        /// <summary>
        /// Passed unchanged through ScopedComputation to TimedComputation, which is where it runs.
        /// </summary>
        public FSharpFunc<Unit, a> Function;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal DispatcherComputation(FSharpFunc<Unit, a> function) {
            this.Function = function;
        }
        public override FSharpAsync<a> Invoke(Unit unitVar) {
            // CheckAccess is true only when the current thread owns the dispatcher of
            // Application.Current. It is read once, when this Delay body starts, and GuardedAsync
            // receives that snapshot. Application.Current is null when no WPF Application exists
            // in the process, and then this statement throws NullReferenceException.
            bool isLocked1 = ((global::System.Windows.Threading.DispatcherObject)global::System.Windows.Application.Current).Dispatcher.CheckAccess();
            DateTime t0 = System.DateTime.Now;
            // Both parts are delayed, so neither GuardedAsync nor ScopedComputation builds its
            // async until tryFinally2's computation starts them.
            FSharpAsync<Unit> guard = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(((FSharpFunc<Unit, FSharpAsync<Unit>>)(new GuardedAsync(isLocked1))));
            FSharpAsync<a> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<a>(((FSharpFunc<Unit, FSharpAsync<a>>)(new ScopedComputation<a>(Function))));
            // EmptyContinuation.Invoke builds the same Delay over ScopedComputation on its own,
            // without GuardedAsync or tryFinally2.
            FSharpAsync<a> computation1 = tryFinally2<a>(guard, body);
            FSharpFunc<a, FSharpAsync<a>> binder = ((FSharpFunc<a, FSharpAsync<a>>)(new ResultWrapper<a>()));
            // The ResultWrapper bind passes computation1's value through unchanged, so the outer
            // async yields whatever computation1 yields.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<a>(((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<a>, global::Microsoft.FSharp.Control.AsyncReturn>)(new BindResult<a>(computation1, binder))));
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class EmptyContinuation<a> : FSharpFunc<FSharpFunc<Unit, a>, FSharpAsync<a>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyContinuation() {
        }
        /// <summary>
        /// Each call wraps f in a fresh Delay, so f runs only when the returned async is started,
        /// and again on every later start. No dispatcher check is made on this path.
        /// </summary>
        public override FSharpAsync<a> Invoke(FSharpFunc<Unit, a> f) {
            // The body of critSec without the guard that re-enables the GUI: disp(), then the
            // timed function.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<a>(((FSharpFunc<Unit, FSharpAsync<a>>)(new ScopedComputation<a>(f))));
        }
    }

    /// <summary>
    /// Record of a folder path, a machine name and an integer id, exposed through read-only
    /// properties. Equality, hashing and ordering all use these three fields.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(2)))]
    public sealed class logicalFolderToWatch : global::System.IEquatable<logicalFolderToWatch>, global::System.Collections.IStructuralEquatable, global::System.IComparable<logicalFolderToWatch>, global::System.IComparable, global::System.Collections.IStructuralComparable {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal string path;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal string machineName;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal int folderId;
        
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 0)]
        public string lftPath {
            get {
                return this.path;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 1)]
        public string lftMachineName {
            get {
                return this.machineName;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 2)]
        public int lftId {
            get {
                return this.folderId;
            }
        }
        public logicalFolderToWatch(string lftPath, string lftMachineName, int lftId) {
            this.path = lftPath;
            this.machineName = lftMachineName;
            this.folderId = lftId;
        }
        /// <summary>
        /// Uses F# "%+A" structured formatting, so the text shows the current field values in a
        /// layout chosen by FSharp.Core's printer.
        /// </summary>
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalFolderToWatch, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<logicalFolderToWatch, string>, Unit, string, string, logicalFolderToWatch>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by path, then by machine name, both compared ordinally, and then by folderId. A
        /// null argument sorts before any instance, so x.CompareTo(null) returns 1. Only the sign
        /// of the result matters, because the string steps return CompareOrdinal's value directly
        /// and it need not be -1 or 1.
        /// </summary>
        public int CompareTo(logicalFolderToWatch obj) {
            if ((this) != null) {
                if ((obj) != null) {
                    int num = 0;
                    System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // Ordinal comparison is case-sensitive and ignores culture: "B" sorts before
                    // "a" because 'B' is 66 and 'a' is 97. A null path sorts before any non-null
                    // path.
                    num = string.CompareOrdinal(this.path, obj.path);
                    if (num < 0) {
                        return num;
                    }
                    else if (num > 0) {
                        return num;
                    }
                    else {
                        comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        int num1 = string.CompareOrdinal(this.machineName, obj.machineName);
                        if (num1 < 0) {
                            return num1;
                        }
                        else if (num1 > 0) {
                            return num1;
                        }
                        else {
                            comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            // The ints are compared with < and > rather than by subtraction, so
                            // ids such as int.MinValue and 1 still order correctly without
                            // overflow.
                            int x = this.folderId;
                            int y = obj.folderId;
                            if (x < y) {
                                return -1;
                            }
                            else if (x > y) {
                                return 1;
                            }
                            else {
                                return 0;
                            }
                        }
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                if ((obj) != null) {
                    return -1;
                }
                else {
                    return 0;
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException for a non-null object of another type. A null
        /// argument passes through and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo(((logicalFolderToWatch)(obj)));
        }
        /// <summary>
        /// IStructuralComparable entry point with the same path, machine name, id ordering as the
        /// typed CompareTo. It also throws InvalidCastException for other types.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            logicalFolderToWatch tupledArg = ((logicalFolderToWatch)(obj));
            if ((this) != null) {
                if (((logicalFolderToWatch)(obj)) != null) {
                    int num = 0;
                    num = string.CompareOrdinal(this.path, tupledArg.path);
                    if (num < 0) {
                        return num;
                    }
                    else if (num > 0) {
                        return num;
                    }
                    else {
                        int num1 = string.CompareOrdinal(this.machineName, tupledArg.machineName);
                        if (num1 < 0) {
                            return num1;
                        }
                        else if (num1 > 0) {
                            return num1;
                        }
                        else {
                            int x = this.folderId;
                            int y = tupledArg.folderId;
                            if (x < y) {
                                return -1;
                            }
                            else if (x > y) {
                                return 1;
                            }
                            else {
                                return 0;
                            }
                        }
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                if (((logicalFolderToWatch)(obj)) != null) {
                    return -1;
                }
                else {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Mixes the fields in reverse declaration order (folderId, machineName, path); each step
        /// sets num to -1640531527 + (field + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Starting from 0
        /// with folderId 5, the first step gives -1640531522, and a null string contributes 0. The
        /// arithmetic wraps silently in C#'s default unchecked context.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if ((this) != null) {
                int num = 0;
                num = -1640531527 + (this.folderId + ((num << 6) + (num >> 2)));

                num = -1640531527 + (((this.machineName) != null ? this.machineName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));

                num = -1640531527 + (((this.path) != null ? this.path.GetHashCode() : 0) + ((num << 6) + (num >> 2)));

                return num;
            }
            else {
                return 0;
            }
        }
        /// <summary>
        /// The parameterless hash equals the structural one. Both hash the same three fields that
        /// Equals compares, so equal records always hash alike.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Structural equality with the same field checks as Equals(logicalFolderToWatch). It
        /// returns false for null and for any other type.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if ((this) != null) {
                logicalFolderToWatch tmp;
                if ((tmp = obj as logicalFolderToWatch) != null) {
                    logicalFolderToWatch that = tmp;
                    // String.Equals(string, string) is ordinal and accepts nulls: two null paths
                    // are equal, while a null path never equals a non-null one.
                    bool eq = System.String.Equals(this.path, that.path);
                    if (eq != true) {
                        return false;
                    }
                    else {
                        bool eq1 = System.String.Equals(this.machineName, that.machineName);
                        if (eq1 != true) {
                            return false;
                        }
                        else {
                            int x = this.folderId;
                            int y = that.folderId;
                            bool eq2 = x == y;
                            if (eq2 != true) {
                                return false;
                            }
                            else {
                                return true;
                            }
                        }
                    }
                }
                else {
                    return false;
                }
            }
            else {
                if (((object)(obj)) == null) {
                    return true;
                }
                else {
                    return (((object)(obj)) == null);
                }
            }
        }
        /// <summary>
        /// Compares path, then machine name, then id, and stops at the first mismatch; a null
        /// argument gives false. It returns true exactly when CompareTo returns 0, because both
        /// test the same fields ordinally.
        /// </summary>
        public bool Equals(logicalFolderToWatch obj) {
            if ((this) != null) {
                if ((obj) != null) {
                    bool eq = System.String.Equals(this.path, obj.path);
                    if (eq != true) {
                        return false;
                    }
                    else {
                        bool eq1 = System.String.Equals(this.machineName, obj.machineName);
                        if (eq1 != true) {
                            return false;
                        }
                        else {
                            int x = this.folderId;
                            int y = obj.folderId;
                            bool eq2 = x == y;
                            if (eq2 != true) {
                                return false;
                            }
                            else {
                                return true;
                            }
                        }
                    }
                }
                else {
                    return false;
                }
            }
            else {
                if ((obj) == null) {
                    return true;
                }
                else {
                    return ((obj) == null);
                }
            }
        }
        /// <summary>
        /// Calls the typed Equals only for instances of this class. Null and objects of other types
        /// give false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            logicalFolderToWatch tmp;
            if ((tmp = obj as logicalFolderToWatch) != null) {
                logicalFolderToWatch that = tmp;
                return this.Equals(that);
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Record that pairs an active_tabble with its initTabbleElementData. It has equality and
    /// hashing but no comparison, so it works as a key in hash-based collections but cannot be
    /// sorted through IComparable.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(2)))]
    public sealed class activeTabbleAndData : global::System.IEquatable<activeTabbleAndData>, global::System.Collections.IStructuralEquatable {
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal active_tabble tabble;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal initTabbleElementData tabbleData;
        
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 0)]
        public active_tabble atdAt {
            get {
                return this.tabble;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 1)]
        public initTabbleElementData atdData {
            get {
                return this.tabbleData;
            }
        }
        public activeTabbleAndData(active_tabble atdAt, initTabbleElementData atdData) {
            this.tabble = atdAt;
            this.tabbleData = atdData;
        }
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<activeTabbleAndData, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<activeTabbleAndData, string>, Unit, string, string, activeTabbleAndData>("%+A")).Invoke(this);
        }
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if ((this) != null) {
                int num = 0;
                // Hashes tabbleData first and then tabble, using the same mixing step as
                // logicalFolderToWatch. Both fields are dereferenced, so a null field throws
                // NullReferenceException here, and the same is true in both Equals overloads.
                num = -1640531527 + (this.tabbleData.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.tabble.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            else {
                return 0;
            }
        }
        public sealed override int GetHashCode() {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if ((this) != null) {
                activeTabbleAndData tmp;
                if ((tmp = obj as activeTabbleAndData) != null) {
                    activeTabbleAndData that = tmp;
                    // Checks tabble before tabbleData and stops at the first mismatch. comp is
                    // passed into each field's structural Equals.
                    bool eq = this.tabble.Equals((object)that.tabble, comp);
                    if (eq != true) {
                        return false;
                    }
                    else {
                        bool eq1 = this.tabbleData.Equals((object)that.tabbleData, comp);
                        if (eq1 != true) {
                            return false;
                        }
                        else {
                            return true;
                        }
                    }
                }
                else {
                    return false;
                }
            }
            else {
                if (((object)(obj)) == null) {
                    return true;
                }
                else {
                    return (((object)(obj)) == null);
                }
            }
        }
        /// <summary>
        /// Typed equality compares the same two fields in the same order, through their own Equals
        /// overloads. A null argument gives false.
        /// </summary>
        public bool Equals(activeTabbleAndData obj) {
            if ((this) != null) {
                if ((obj) != null) {
                    bool eq = this.tabble.Equals(obj.tabble);
                    if (eq != true) {
                        return false;
                    }
                    else {
                        bool eq1 = this.tabbleData.Equals(obj.tabbleData);
                        if (eq1 != true) {
                            return false;
                        }
                        else {
                            return true;
                        }
                    }
                }
                else {
                    return false;
                }
            }
            else {
                if ((obj) == null) {
                    return true;
                }
                else {
                    return ((obj) == null);
                }
            }
        }
        /// <summary>
        /// Calls the typed Equals only for instances of this class; null and other types give
        /// false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            activeTabbleAndData tmp;
            if ((tmp = obj as activeTabbleAndData) != null) {
                activeTabbleAndData that = tmp;
                return this.Equals(that);
            }
            else {
                return false;
            }
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(2)))]
    public sealed partial class logicalTabbleWithInitData : global::System.IEquatable<logicalTabbleWithInitData>, global::System.Collections.IStructuralEquatable, global::System.IComparable<logicalTabbleWithInitData>, global::System.IComparable, global::System.Collections.IStructuralComparable {
        /// <summary>
        /// ltiLt and ltiDat expose these two fields. CompareTo orders by tabble first and looks at
        /// initData only on a tie.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal phTabble tabble;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute((global::System.Diagnostics.DebuggerBrowsableState)(0))]
        internal initTabbleElementData initData;
        
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 0)]
        public phTabble ltiLt {
            get {
                return this.tabble;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(((global::Microsoft.FSharp.Core.SourceConstructFlags)(4)), 1)]
        public initTabbleElementData ltiDat {
            get {
                return this.initData;
            }
        }
        public logicalTabbleWithInitData(phTabble ltiLt, initTabbleElementData ltiDat) {
            this.tabble = ltiLt;
            this.initData = ltiDat;
        }
        public override string ToString() {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalTabbleWithInitData, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<logicalTabbleWithInitData, string>, Unit, string, string, logicalTabbleWithInitData>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by tabble, then by initData, each through its CompareTo(object, IComparer) with
        /// F#'s GenericComparer. A null argument sorts before any instance. Both results are
        /// returned as they are, so only the sign matters, and a null tabble or initData on this
        /// instance throws NullReferenceException.
        /// </summary>
        public int CompareTo(logicalTabbleWithInitData obj) {
            if ((this) != null) {
                if ((obj) != null) {
                    int num = 0;
                    System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    num = this.tabble.CompareTo((object)obj.tabble, comp);
                    if (num < 0) {
                        return num;
                    }
                    else if (num > 0) {
                        return num;
                    }
                    else {
                        comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        int ret = this.initData.CompareTo((object)obj.initData, comp);
                        return ret;
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                if ((obj) != null) {
                    return -1;
                }
                else {
                    return 0;
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException for a non-null object of another type. Null passes
        /// through and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo(((logicalTabbleWithInitData)(obj)));
        }
    }
}

/*
 * Builds F# async workflows by hand out of closure classes. One chain turns a full path into an
 * optional content entry by probing the disk. FileExistsThenResolve checks for a file and passes
 * the result to CheckFileThenResolve. That step checks for a directory only when no file was
 * found, then hands both results to ResolveCtFile, which picks the file or directory form or
 * yields None. A second chain takes a list of entries and either deletes them or shows an error
 * popup when the list is empty. Each Bind-style class passes a computation and its continuation to
 * AsyncPrimitives.Bind, and each Return-style class completes the activation with a stored value.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class FileExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal FileExistsCheck(string pathFull, bool filesi)
        {
            this.pathFull = pathFull;
            this.filesi = filesi;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // When the file probe has already succeeded, the directory probe is skipped.
            // ResolveCtFile ignores its directory flag in that case, so the false value handed on
            // here has no effect.
            if (filesi)
            {
                return AsyncPrimitives.MakeAsync<bool>(CompletedFalseAsync.CompletedFalseInstance);
            }
            // Reached only when no file exists at the path, so a true result here means the path
            // names a directory.
            return DriveLogger.directoryExists(pathFull);
        }
    }

    /// <summary>
    /// Completes an option-typed activation with the value captured at construction. ResolveCtFile
    /// builds it with null, which F# treats as None.
    /// </summary>
    internal sealed class ReturnCtOption : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<ctInDbFormat> value;

        internal ReturnCtOption(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as ReturnCtOption; ResolveCtFile uses it to carry the Some result.
    /// </summary>
    internal sealed class ReturnCtOptionResult : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<ctInDbFormat> value;

        internal ReturnCtOptionResult(FSharpOption<ctInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<ctInDbFormat>>.Success(ctxt, value);
        }
    }

    internal sealed class ResolveCtFile : FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public userData uid;
        public string pathFull;
        public bool filesi;

        internal ResolveCtFile(userData uid, string pathFull, bool filesi)
        {
            this.uid = uid;
            this.pathFull = pathFull;
            this.filesi = filesi;
        }

        /// <summary>
        /// Combines the directory probe result passed in here with the file probe result captured
        /// earlier. For example, a found file gives a flag of false whatever diresi is, no file but
        /// a directory gives true, and neither logs an error and yields None.
        /// </summary>
        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(bool diresi)
        {
            FSharpOption<bool> clif;
            if (filesi) {
                clif = FSharpOption<bool>.Some(false);
            } else if (diresi) {
                clif = FSharpOption<bool>.Some(true);
            } else {
                // Null stands for None, so the caller gets no entry rather than an exception.
                myLog.logPrint($"Error: file does not exist: {pathFull}", null, false);
                clif = null;
            }
            if (clif == null) {
                return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new ReturnCtOption(null));
            }
            bool ci = clif.Value;
            // The entry records the path, this machine's name, the user's organization and, as its
            // fourth argument, the flag worked out above.
            var ct = ctInDbFormat.NewCtFile(new fileInDbFormat(pathFull,
                Environment.MachineName, uid.udOrganization, ci));
            return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(
                new ReturnCtOptionResult(FSharpOption<ctInDbFormat>.Some(ct)));
        }
    }

    /// <summary>
    /// Runs the directory probe and feeds its boolean to the ResolveCtFile continuation.
    /// </summary>
    internal sealed class BindExistenceCheck : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder;

        internal BindExistenceCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ctInDbFormat>, bool>(ctxt, computation, binder);
        }
    }

    internal sealed class CheckFileThenResolve : FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public userData uid;
        public string pathFull;

        internal CheckFileThenResolve(userData uid, string pathFull)
        {
            this.uid = uid;
            this.pathFull = pathFull;
        }

        /// <summary>
        /// Second step of the chain, where filesi is the file probe result. It is captured by both
        /// the directory probe and the resolver so each can branch on it.
        /// </summary>
        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(bool filesi)
        {
            // Delay defers calling FileExistsCheck.Invoke until the bound workflow actually
            // starts, so no disk access happens while the chain is only being built.
            FSharpAsync<bool> dirCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FileExistsCheck(pathFull, filesi));
            FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> resolve = new ResolveCtFile(uid, pathFull, filesi);
            return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new BindExistenceCheck(dirCheck, resolve));
        }
    }

    /// <summary>
    /// Same shape as BindExistenceCheck, used for the first probe so that its result reaches
    /// CheckFileThenResolve.
    /// </summary>
    internal sealed class BindFileCheck : FSharpFunc<AsyncActivation<FSharpOption<ctInDbFormat>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder;

        internal BindFileCheck(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ctInDbFormat>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ctInDbFormat>, bool>(ctxt, computation, binder);
        }
    }

    internal sealed class FileExistsThenResolve : FSharpFunc<Unit, FSharpAsync<FSharpOption<ctInDbFormat>>>
    {
        public userData uid;
        public string pathFull;

        internal FileExistsThenResolve(userData uid, string pathFull)
        {
            this.uid = uid;
            this.pathFull = pathFull;
        }

        /// <summary>
        /// The file probe always runs first, and the directory probe follows only if it returns
        /// false. A path that passes the file probe is therefore always resolved as a file.
        /// </summary>
        public override FSharpAsync<FSharpOption<ctInDbFormat>> Invoke(Unit unitVar)
        {
            FSharpAsync<bool> fileCheck = DriveLogger.fileExists(pathFull);
            FSharpFunc<bool, FSharpAsync<FSharpOption<ctInDbFormat>>> next = new CheckFileThenResolve(uid, pathFull);
            return AsyncPrimitives.MakeAsync<FSharpOption<ctInDbFormat>>(new BindFileCheck(fileCheck, next));
        }
    }

    internal sealed class ReturnUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnit3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# represents unit as null, so this completes the workflow with ().
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every use; the same holds for
        /// the other static instances below.
        /// </summary>
        internal static readonly ReturnUnit3 UnitResult = new ReturnUnit3();
    }

    internal sealed class ReturnUnitAsync4 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnUnitAsync4()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Used as the continuation after the deletion, so that branch ends with a plain unit
            // result.
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnit3.UnitResult);
        }

        internal static readonly ReturnUnitAsync4 ReturnUnitAsyncInstance = new ReturnUnitAsync4();
    }

    internal sealed class BindUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnit2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Zero is the async that does nothing and completes with unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly EmptyAsync EmptyAsyncInstance = new EmptyAsync();
    }

    internal sealed class ThenAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ThenAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores the unit from the previous step and returns the stored workflow. This lets
        /// SequenceUnit run two unit workflows one after the other.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class SequenceUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceUnit(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed class DeleteCtsAndUpdate : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>
    {
        internal DeleteCtsAndUpdate()
        {
        }

        /// <summary>
        /// Continuation that receives the resolved entries. An empty list means nothing is deleted,
        /// and the user sees the error popup keyed by diskDetachedOperationNotCompleted instead.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<ctInDbFormat> cts)
        {
            FSharpAsync<Unit> first;
            if (cts.IsEmpty) {
                // The popup is shown while Invoke runs, when the list arrives, not when the
                // returned workflow is later started.
                popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoShort),
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.diskDetachedOperationNotCompleted),
                    Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            } else {
                // Hands the whole list to MiscAfterDb.uiDeleteCtsFromDiskAndDb with the
                // DoNotUpdateAks option and null as its last argument. This happens in one call
                // rather than entry by entry.
                FSharpAsync<Unit> deletion = MiscAfterDb.uiDeleteCtsFromDiskAndDb(
                    Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, cts, null);
                // Binding the deletion to ReturnUnitAsync4 gives both branches the same unit
                // workflow type.
                first = AsyncPrimitives.MakeAsync<Unit>(new BindUnit2(deletion, ReturnUnitAsync4.ReturnUnitAsyncInstance));
            }
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsync.EmptyAsyncInstance);
            // Either branch is followed by an empty delayed step, so the result completes with
            // unit once the first part finishes.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnit(first, new ThenAsync(rest)));
        }

        internal static readonly DeleteCtsAndUpdate DeleteCtsAndUpdateInstance = new DeleteCtsAndUpdate();
    }

    /// <summary>
    /// Binds a workflow that yields a list of entries to a continuation taking that list, such as
    /// DeleteCtsAndUpdate.
    /// </summary>
    internal sealed class BindCtList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<ctInDbFormat>> computation;
        public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder;

        internal BindCtList(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<ctInDbFormat>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes a file-option activation with its stored value; a stored null completes it with
    /// None.
    /// </summary>
    internal sealed class ReturnFileOption : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<fileInDbFormat> value;

        internal ReturnFileOption(FSharpOption<fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<fileInDbFormat>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as ReturnFileOption, keeping the Some and None results in separate closure
    /// types as on the entry side.
    /// </summary>
    internal sealed class ReturnFileOptionResult : FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<fileInDbFormat> value;

        internal ReturnFileOptionResult(FSharpOption<fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<fileInDbFormat>>.Success(ctxt, value);
        }
    }

    internal sealed partial class ResolveFileBinder : FSharpFunc<bool, FSharpAsync<FSharpOption<fileInDbFormat>>>
    {
        /// <summary>
        /// Captures the same state as ResolveCtFile: the user whose organization is recorded, the
        /// full path, and the file probe result.
        /// </summary>
        public userData uid;
        public string pathFull;
        public bool filesi;

        internal ResolveFileBinder(userData uid, string pathFull, bool filesi)
        {
            this.uid = uid;
            this.pathFull = pathFull;
            this.filesi = filesi;
        }
    }
}

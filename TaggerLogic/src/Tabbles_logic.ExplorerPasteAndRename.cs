/*
 * Closure classes built on F# async primitives implement three small workflows. The first resolves
 * a path into an optional fileInDbFormat: FileExistsCheck2 runs DriveLogger.fileExists,
 * CheckDirectoryThenResolve then runs DriveLogger.directoryExists, and ResolveFileBinder combines
 * both booleans into Some record or None. The second, BrowseAndPasteFiles, takes a list of files,
 * asks the user for a destination folder and starts mainSplit2b.pasteFilesToDir. The third,
 * CreateCtFileAndRename, wraps a path as a file item and starts MiscAfterDb2.uiRenameCt. Each
 * Bind* class only links one async result to the next step through AsyncPrimitives.Bind, and the
 * Success* and Completed* singletons end a chain with unit.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using TaggerLibCSharp;
using static Tabbles_decl;



public static partial class Tabbles_logic 
{
    internal sealed partial class ResolveFileBinder : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>>
    {
        /// <summary>
        /// Last step of the path-resolution chain: receives the directory-existence result as
        /// diresi and combines it with filesi, the file-existence result passed into the
        /// constructor by CheckDirectoryThenResolve. The outcome is an async yielding an optional
        /// fileInDbFormat, None when the path is neither a file nor a directory.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>> Invoke(bool diresi)
        {
            // a holds Some(isDirectory) once the path is known to exist, and stays None (null)
            // otherwise; it decides whether a record is built below.
            Microsoft.FSharp.Core.FSharpOption<bool> a;

            // The file check takes priority: when filesi is true the entry is marked as not a
            // directory and diresi is not consulted, so filesi=true, diresi=true still gives
            // Some(false).
            if (filesi)
            {
                a = Microsoft.FSharp.Core.FSharpOption<bool>.Some(false);
            }
            else
            {
                // Only reached when no file exists at pathFull; a directory there gives
                // Some(true), e.g. filesi=false, diresi=true yields a record with isDir true.
                if (diresi)
                {
                    a = Microsoft.FSharp.Core.FSharpOption<bool>.Some(true);
                }
                else
                {
                    // Neither check succeeded, so the failure is logged with the path and the
                    // chain continues with None rather than throwing.
                    myLog.logPrint("Error: file does not exist: " + pathFull, null, false);
                    a = null;
                }
            }

            Microsoft.FSharp.Core.FSharpOption<bool> FSharpOption;
            Microsoft.FSharp.Core.FSharpOption<fileInDbFormat> result;

            // F# represents None as null, so this null test is the None case; it must come before
            // reading .Value, which would fail on a null option.
            if (a == null)
            {
                result = null;
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.ReturnFileOption(result));
            }

            // At this point a is Some, and its value tells whether the path is a directory.
            bool isDir = (FSharpOption = a).Value;
            // The record ties the path to the current machine name and the user's organization,
            // with the directory flag worked out above.
            Tabbles_decl.fileInDbFormat a2 = new Tabbles_decl.fileInDbFormat(pathFull, Environment.MachineName, uid.udOrganization, isDir);
            result = Microsoft.FSharp.Core.FSharpOption<fileInDbFormat>.Some(a2);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.ReturnFileOptionResult(result));
        }
    }
    /// <summary>
    /// Joins the directory-existence computation to ResolveFileBinder: when run, Bind starts
    /// computation and hands its boolean to binder, whose async then produces the final optional
    /// record for ctxt.
    /// </summary>
    internal sealed class BindDirectoryCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindDirectoryCheck(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Invoked by the async machinery with the caller's continuation context; it returns
        /// whatever Bind returns, so success, error and cancellation all flow on through ctxt.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Middle step of the resolution chain: receives the file-existence result and schedules the
    /// directory-existence check, carrying the user data and path forward.
    /// </summary>
    internal sealed class CheckDirectoryThenResolve : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>>
    {
        public Tabbles_decl.userData uid;

        public string pathFull;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CheckDirectoryThenResolve(Tabbles_decl.userData uid, string pathFull)
        {
            this.uid = uid;
            this.pathFull = pathFull;
        }

        /// <summary>
        /// filesi is the boolean produced by DriveLogger.fileExists in FileExistsCheck2.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>> Invoke(bool filesi)
        {
            // The directory check is started even when filesi is already true; in that case
            // ResolveFileBinder ignores its result.
            Microsoft.FSharp.Control.FSharpAsync<bool> computation = DriveLogger.directoryExists(this.pathFull);
            // The binder captures filesi so that both booleans are available together once the
            // directory check finishes.
            Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder = new Tabbles_logic.ResolveFileBinder(this.uid, this.pathFull, filesi);

            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.BindDirectoryCheck(computation, binder));
        }
    }
    /// <summary>
    /// Joins the file-existence computation to CheckDirectoryThenResolve, which receives the
    /// boolean result when it is ready.
    /// </summary>
    internal sealed class BindFileExistsCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindFileExistsCheck(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Entry point of the resolution chain: invoked with unit, it builds the async that first asks
    /// whether pathFull is a file, then whether it is a directory, and finally yields Some
    /// fileInDbFormat or None.
    /// </summary>
    internal sealed class FileExistsCheck2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>>
    {
        public Tabbles_decl.userData uid;

        public string pathFull;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FileExistsCheck2(Tabbles_decl.userData uid, string pathFull)
        {
            this.uid = uid;
            this.pathFull = pathFull;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // fileExists runs first; its boolean becomes the filesi argument of the next step.
            Microsoft.FSharp.Control.FSharpAsync<bool> computation = DriveLogger.fileExists(this.pathFull);
            // The same uid and pathFull are passed along, so every step in the chain works on one
            // path for one user.
            Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<Tabbles_decl.fileInDbFormat>>> binder = new Tabbles_logic.CheckDirectoryThenResolve(this.uid, this.pathFull);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.BindFileExistsCheck(computation, binder));
        }
    }
    /// <summary>
    /// Shared, stateless continuation that completes an async of unit at once; F# represents the
    /// unit value as null, hence the null argument to Success.
    /// </summary>
    internal sealed class CompletedUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedUnit()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// One shared instance is enough because the class holds no state.
        /// </summary>
        internal static readonly Tabbles_logic.CompletedUnit Instance = new Tabbles_logic.CompletedUnit();
    }
    /// <summary>
    /// Unit-to-async step that ignores its input and returns an async finishing immediately with
    /// unit; it ends the paste chain after pasteFilesToDir.
    /// </summary>
    internal sealed class CompletedUnitAsync2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CompletedUnitAsync2()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(Tabbles_logic.CompletedUnit.Instance);
        }

        internal static readonly Tabbles_logic.CompletedUnitAsync2 Instance = new Tabbles_logic.CompletedUnitAsync2();
    }
    /// <summary>
    /// Runs the paste computation and, when it succeeds, continues with the binder, here
    /// CompletedUnitAsync2, so the result of the whole branch is unit.
    /// </summary>
    internal sealed class BindUnitAsync4 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindUnitAsync4(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Unit-to-async step whose async does nothing; used via Delay as the trailing part of the
    /// paste workflow.
    /// </summary>
    internal sealed class EmptyAsyncUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EmptyAsyncUnit()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Zero is the async builder's empty computation, which completes with unit and no side
            // effects.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly Tabbles_logic.EmptyAsyncUnit Instance = new Tabbles_logic.EmptyAsyncUnit();
    }
    /// <summary>
    /// Adapts a ready-made computation into a unit-to-async step by ignoring the unit argument and
    /// returning the stored computation each time.
    /// </summary>
    internal sealed class ReturnAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ReturnAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return this.computation2;
        }
    }
    /// <summary>
    /// Sequences two unit computations: computation1 runs first, and only on its success is part2
    /// invoked to get the next async.
    /// </summary>
    internal sealed class SequenceAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequenceAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }
    /// <summary>
    /// Binder that receives the resolved list of files and builds the async that pastes them into a
    /// folder chosen by the user; uid supplies the organization for the destination record.
    /// </summary>
    internal sealed class BrowseAndPasteFiles : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.userData uid;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BrowseAndPasteFiles(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        /// <summary>
        /// The popup and the folder dialog below run when Invoke is called, that is, when the list
        /// arrives, not later when the returned async is run.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> part1;
            // An F# list is empty when TailOrNull is null; an empty list means nothing could be
            // resolved, so the user is told the operation was not completed and nothing is pasted.
            if (files.TailOrNull == null)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.diskDetachedOperationNotCompleted), Tabbles_decl.popupKind.PkNormal, 
                    Misc.popupColor.PopupColorError);
                part1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Only reached when there is at least one file; the dialog lets the user create a
                // new folder as the destination.
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                    dialog.ShowNewFolderButton = true;
                dialog.Description = Tabbles_decl.sd(Resource1.selectDestinationFolder);
                // ShowDialog is modal, so the thread running this binder waits here until the user
                // confirms or cancels.
                DialogResult result = dialog.ShowDialog();

                // Any result other than OK, such as Cancel, is treated as "do nothing" and the
                // workflow finishes quietly with unit.
                if (result == DialogResult.OK)
                {
                    // The chosen folder is described as a directory (isDir true) on this machine
                    // for the user's organization, the same shape used for resolved files.
                    fileInDbFormat pastefi = new fileInDbFormat(dialog.SelectedPath, Environment.MachineName, uid.udOrganization, true);
                    // pasteFilesToDir only builds the paste computation here; it does not run
                    // until the async returned from this method is started.
                    Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 =
                    mainSplit2b.pasteFilesToDir(files, pastefi, false);
                    Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = 
                        Tabbles_logic.CompletedUnitAsync2.Instance;
                    // The paste is bound to CompletedUnitAsync2 so this branch, like the others,
                    // yields a single async of unit.
                    part1 = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.BindUnitAsync4(computation1, part2));
                }
                else
                {
                    // Cancelled dialog: no paste, an empty computation instead.
                    part1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
            // The trailing step is a delayed Zero, so after part1 the workflow finishes with unit
            // and no further effects.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(Tabbles_logic.EmptyAsyncUnit.Instance);
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part20 = new Tabbles_logic.ReturnAsync(computation2);
            // Whichever branch was chosen, part1 runs first and the empty trailing step second,
            // giving the caller one async of unit.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.SequenceAsync(part1, part20));
        }
    }
    /// <summary>
    /// Links an async producing the list of files to a binder such as BrowseAndPasteFiles, so the
    /// list flows straight into the paste step once it is computed.
    /// </summary>
    internal sealed class BindFileListThenPaste : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindFileListThenPaste(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Stateless continuation that completes an async of unit at once, with the null unit value;
    /// one shared instance serves every use.
    /// </summary>
    internal sealed class SuccessUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SuccessUnit()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly Tabbles_logic.SuccessUnit Instance = new Tabbles_logic.SuccessUnit();
    }
    /// <summary>
    /// Unit-to-async step returning an async that succeeds immediately; it is the final step after
    /// the rename computation in CreateCtFileAndRename.
    /// </summary>
    internal sealed class SuccessUnitAsync2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SuccessUnitAsync2()
        {
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(Tabbles_logic.SuccessUnit.Instance);
        }

        internal static readonly Tabbles_logic.SuccessUnitAsync2 Instance = new Tabbles_logic.SuccessUnitAsync2();
    }
    /// <summary>
    /// Runs the rename computation and then the binder, so the rename's completion is turned into
    /// plain unit success.
    /// </summary>
    internal sealed class BindUnitSequence4 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindUnitSequence4(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Binder that receives a directory flag and starts the rename for the captured path; uid
    /// supplies the organization for the item record.
    /// </summary>
    internal sealed class CreateCtFileAndRename : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Tabbles_decl.userData uid;

        public string path;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CreateCtFileAndRename(Tabbles_decl.userData uid, string path)
        {
            this.uid = uid;
            this.path = path;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(bool diresi)
        {
            // diresi becomes the isDir flag of the record, which is then wrapped as a file case of
            // ctInDbFormat, the form uiRenameCt takes.
            Tabbles_decl.ctInDbFormat ctfi = Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(this.path, Environment.MachineName, this.uid.udOrganization, diresi));
            // Like the paste, uiRenameCt only yields a computation; the rename runs when the
            // returned async is run.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = MiscAfterDb2.uiRenameCt(ctfi, null);
            // Bound to an immediately successful step so the caller sees an async of unit once the
            // rename completes.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = Tabbles_logic.SuccessUnitAsync2.Instance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new Tabbles_logic.BindUnitSequence4(computation, binder));
        }
    }
    /// <summary>
    /// Links an async producing a boolean, the directory flag, to a binder such as
    /// CreateCtFileAndRename, which receives that flag.
    /// </summary>
    internal sealed class BindBoolRename : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<bool> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindBoolRename(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Another stateless continuation completing with unit at once; it keeps no state, so its
    /// single shared instance can be reused freely.
    /// </summary>
    internal sealed class SuccessUnitValue : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SuccessUnitValue()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly Tabbles_logic.SuccessUnitValue Instance = new Tabbles_logic.SuccessUnitValue();
    }
}

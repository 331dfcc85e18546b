/*
 * Builds, as hand-written F# closure classes, an async workflow that first runs
 * ProcessFilePanelAsync over each file panel in a list and then runs ProcessFolderCategoriesAsync
 * over the folders, handing that call's result list to FolderResultsContinuation. The user data,
 * the phTag list akStrL and the folder list cartelle are copied into each closure through its
 * constructor, so every step sees the same values. Steps are chained with AsyncPrimitives.Bind,
 * which starts the second part only after the first completes; this is what puts the panels before
 * the folders. FolderPopupCallback is a separate step that shows an informational popup about one
 * folder.
 */
using System;
using System.Windows.Media;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class mainSplit4
{
    internal sealed partial class NoActionCallbackC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared singleton, so no new object is allocated per popup; FolderPopupCallback passes it
        /// as the final argument of showPopup3 whenever akStrL does not hold exactly one tag.
        /// </summary>
        internal static readonly NoActionCallbackC Instance = new NoActionCallbackC();
    }

    /// <summary>
    /// Continuation that receives a (tags, optional image, button) triple and shows one popup for
    /// the folder it captured, choosing the message text by how many tags are in akStrL.
    /// </summary>
    [Serializable]
    internal sealed class FolderPopupCallback : FSharpFunc<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Tag list captured at construction; only its length, and its head when the length is one,
        /// affect the message, while the tags shown in the popup come from the invocation argument.
        /// </summary>
        public FSharpList<Tabbles_decl.phTag> akStrL;
        /// <summary>
        /// Folder whose fiPath replaces the "(F)" placeholder in either message.
        /// </summary>
        public Tabbles_decl.fileInDbFormat folderName;

        internal FolderPopupCallback(FSharpList<Tabbles_decl.phTag> akStrL, Tabbles_decl.fileInDbFormat folderName)
        {
            this.akStrL = akStrL;
            this.folderName = folderName;
        }

        /// <summary>
        /// The popup is shown synchronously while Invoke runs, that is, when the binder is called;
        /// the returned async is already complete and does no work of its own.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>> args)
        {
            FSharpList<Tabbles_decl.phTag> tags = args.Item1;
            FSharpOption<ImageSource> image = args.Item2;
            Tuple<string, FSharpAsync<Unit>> button = args.Item3;
            string folderPath;

            // exactly one tag: name it in the message
            if (akStrL.TailOrNull != null && akStrL.TailOrNull.TailOrNull == null)
            {
                // Reading the head cannot miss here, because the test above has just shown that
                // the list has exactly one element.
                Tabbles_decl.phTag singleTag = akStrL.HeadOrDefault;
                folderPath = folderName.fiPath;
                // The popup gets a single button, made by consing the button from the argument
                // onto an empty list; "(F)" and "(T)" in the resource text are replaced with the
                // folder path and the tag's pgName.
                popup.showPopup3(
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
                    Tabbles_decl.sd(TaggerLibCSharp.Resource1.fold_msg_1_2).Replace("(F)", folderPath).Replace("(T)", singleTag.pgName),
                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(button, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty),
                    Tabbles_decl.popupKind.PkNormal,
                    Misc.popupColor.PopupColorNormal,
                    image,
                    tags,
                    NoActionCallbackB.NoActionCallbackBInstance);
                // Zero is an async that finishes at once with unit, so the caller's workflow goes
                // straight on.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Reached for zero tags as well as for two or more: an empty F# list has a null
            // TailOrNull, so the first test fails; for two tags the tail's tail is the empty list,
            // not null. Only "(F)" is filled in, because no single tag can be named.
            folderPath = folderName.fiPath;
            popup.showPopup3(
                Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong),
                Tabbles_decl.sd(TaggerLibCSharp.Resource1.fold_msg_3_2).Replace("(F)", folderPath),
                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(button, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty),
                Tabbles_decl.popupKind.PkNormal,
                Misc.popupColor.PopupColorNormal,
                image,
                tags,
                NoActionCallbackC.Instance);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step that runs computation, which yields the (tags, image, button) triple, and then
    /// passes that triple to binder; the types match FolderPopupCallback.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> computation;
        public FSharpFunc<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>> binder;

        internal AsyncBindStep2(FSharpAsync<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> computation, FSharpFunc<Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs within the caller's activation context, so cancellation and exception handling
            // flow through to the bound continuation.
            return AsyncPrimitives.Bind<Unit, Tuple<FSharpList<Tabbles_decl.phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class FolderProcessingState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured state for one step of folder processing: the user data, tag list,
        /// folderCatResult list cartelleProcessateAnnotate, paths with permission errors and
        /// folders listed in foldersWhichIncreasedTheirTabblesImmediately; the constructor only
        /// stores them.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate;
        public FSharpList<string> existsFolderWithPermissionError;
        public FSharpList<Tabbles_decl.fileInDbFormat> foldersWhichIncreasedTheirTabblesImmediately;

        internal FolderProcessingState(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate, FSharpList<string> existsFolderWithPermissionError, FSharpList<Tabbles_decl.fileInDbFormat> foldersWhichIncreasedTheirTabblesImmediately)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
            this.existsFolderWithPermissionError = existsFolderWithPermissionError;
            this.foldersWhichIncreasedTheirTabblesImmediately = foldersWhichIncreasedTheirTabblesImmediately;
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the stored computation, letting a
    /// Bind run computation2 after a first unit computation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncConstantUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncConstantUnit(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the same FSharpAsync instance on every call; it is not rebuilt.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequencing step, run computation1, then call part2 with its unit result; paired with
    /// AsyncConstantUnit it amounts to "computation1 then computation2".
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncSequenceUnit(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If computation1 fails or is cancelled, the activation context carries that outcome
            // and part2 is not invoked.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class FolderCheckState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Same captured state as FolderProcessingState without the list of folders that increased;
        /// the constructor only stores the four values.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate;
        public FSharpList<string> existsFolderWithPermissionError;

        internal FolderCheckState(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<MiscAfterDb2.folderCatResult> cartelleProcessateAnnotate, FSharpList<string> existsFolderWithPermissionError)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
            this.existsFolderWithPermissionError = existsFolderWithPermissionError;
        }
    }

    /// <summary>
    /// Same behaviour as AsyncConstantUnit: ignores the unit argument and hands back the stored
    /// computation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncConstantUnitAfterStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal AsyncConstantUnitAfterStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same "computation1, then part2" sequencing as AsyncSequenceUnit, built on Bind&lt;Unit,
    /// Unit&gt;.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnitAfterStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncSequenceUnitAfterStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class FolderResultsContinuation : FSharpFunc<FSharpList<MiscAfterDb2.folderCatResult>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Continuation that receives the folderCatResult list produced by
        /// ProcessFolderCategoriesAsync; it captures only the user data and tag list, not the
        /// folders.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;

        internal FolderResultsContinuation(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL)
        {
            this.uid = uid;
            this.akStrL = akStrL;
        }
    }

    /// <summary>
    /// Bind step that awaits the folder result list and passes it to binder, which FolderScanStart
    /// sets to a FolderResultsContinuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFolderResults : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<MiscAfterDb2.folderCatResult>> computation;
        public FSharpFunc<FSharpList<MiscAfterDb2.folderCatResult>, FSharpAsync<Unit>> binder;

        internal AsyncBindFolderResults(FSharpAsync<FSharpList<MiscAfterDb2.folderCatResult>> computation, FSharpFunc<FSharpList<MiscAfterDb2.folderCatResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<MiscAfterDb2.folderCatResult>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body of the folder phase; because PanelIterationStart wraps it in Delay, nothing
    /// here runs until the panel loop has finished.
    /// </summary>
    [Serializable]
    internal sealed class FolderScanStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<Tabbles_decl.fileInDbFormat> cartelle;

        internal FolderScanStart(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.fileInDbFormat> cartelle)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelle = cartelle;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The folder pass starts with an empty result list and a null final argument; the call
            // only builds the async, and that async is run by the Bind below.
            FSharpAsync<FSharpList<MiscAfterDb2.folderCatResult>> folderResults =
                mainSplit4.ProcessFolderCategoriesAsync(uid, akStrL, cartelle, FSharpList<MiscAfterDb2.folderCatResult>.Empty, null);
            FSharpFunc<FSharpList<MiscAfterDb2.folderCatResult>, FSharpAsync<Unit>> continuation = new FolderResultsContinuation(uid, akStrL);
            // MakeAsync turns the bind step into an FSharpAsync, so the returned value starts the
            // folder processing only when it is executed.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFolderResults(folderResults, continuation));
        }
    }

    /// <summary>
    /// Another constant continuation; PanelIterationStart uses it to run the delayed folder step
    /// once the panel loop completes.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsyncReturn : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantAsyncReturn(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequencing step used between the panel loop and the folder step, via Bind&lt;Unit, Unit&gt;.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceOfUnits : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncSequenceOfUnits(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Binder that receives the list of file panels and builds the whole panels-then-folders
    /// workflow, passing its captured uid, akStrL and cartelle on to FolderScanStart.
    /// </summary>
    [Serializable]
    internal sealed class PanelIterationStart : FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<Tabbles_decl.fileInDbFormat> cartelle;

        internal PanelIterationStart(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.fileInDbFormat> cartelle)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelle = cartelle;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<TaggerLibCSharp.wnd_file_panel> fps)
        {
            // first every file panel, then the folders
            FSharpAsync<Unit> panelsStep = ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggerLibCSharp.wnd_file_panel>(fps, ProcessFilePanelAsync.ProcessFilePanelInstance);
            // Delay defers creating FolderScanStart's workflow until the async is run; with an
            // empty fps the For loop finishes at once and the folder step still runs.
            FSharpAsync<Unit> foldersStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FolderScanStart(uid, akStrL, cartelle));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ConstantAsyncReturn(foldersStep);
            // Joins the two phases: the panel loop runs as computation1, and the constant
            // continuation then returns the delayed folder step.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceOfUnits(panelsStep, next));
        }
    }

    /// <summary>
    /// Bind step that awaits a computation producing the file-panel list and passes that list to
    /// binder; PanelIterationStart has the matching binder type.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPanels : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation;
        public FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder;

        internal AsyncBindPanels(FSharpAsync<FSharpList<TaggerLibCSharp.wnd_file_panel>> computation, FSharpFunc<FSharpList<TaggerLibCSharp.wnd_file_panel>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<TaggerLibCSharp.wnd_file_panel>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class FolderScanState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured state for the folder scan: user data, tag list and folder list, the same three
        /// values that PanelIterationStart and FolderScanStart take; the constructor only stores
        /// them.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Tabbles_decl.phTag> akStrL;
        public FSharpList<Tabbles_decl.fileInDbFormat> cartelle;

        internal FolderScanState(Tabbles_decl.userData uid, FSharpList<Tabbles_decl.phTag> akStrL, FSharpList<Tabbles_decl.fileInDbFormat> cartelle)
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelle = cartelle;
        }
    }
}

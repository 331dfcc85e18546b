/*
 * Builds the F# async steps for tagging folders. One chain reads a folder's merged tags, loads an
 * optional icon and turns both into a tuple of tags, image and one labelled action. Another chain
 * walks a folder list, asks about each folder and collects the answers. Each Bind-style class
 * holds a computation and a binder and, when run, hands the computation's result to the binder
 * through AsyncPrimitives.Bind; MakeAsync wraps such a class as an FSharpAsync.
 * ShowFolderPopupContinuation turns the tuple into an information popup, and nothing runs until
 * the returned async values are started.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows.Media;
using TaggerLibCSharp;
using static MiscAfterDb2;
using static Tabbles_decl;

public static partial class mainSplit4
{
    internal sealed partial class TabblesLoaderFactory : FSharpFunc<FSharpList<phTag>, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>>
    {
        /// <summary>
        /// Runs once the folder's tags are known. The tags passed in here reach PrepareTabblesAsync
        /// together with the uid and folderName fields, after the icon step has produced its
        /// optional image.
        /// </summary>
        public override FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> Invoke(FSharpList<phTag> tabbles)
        {
            // Delay means the icon loader is not run here; it runs only when the returned async is
            // started and reaches this bind.
            FSharpAsync<FSharpOption<ImageSource>> imageAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ImageSource>>(new LoadFolderIconFunc(folderName));
            FSharpFunc<FSharpOption<ImageSource>, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>> binder = new PrepareTabblesAsync(uid, folderName, tabbles);
            // The result completes only after the icon async and then the binder's async have both
            // finished; the binder receives the optional image as its input.
            return AsyncPrimitives.MakeAsync(new BindTabblesResult(imageAsync, binder));
        }
    }

    /// <summary>
    /// Bind step of the tag-reading chain: the tag list produced by computation is handed to
    /// binder, whose async supplies the final tuple.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<phTag>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<phTag>, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<FSharpList<phTag>> computation, FSharpFunc<FSharpList<phTag>, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> ctxt)
        {
            // Bind continues ctxt with whatever binder's async returns, so an exception or
            // cancellation in computation means binder is never called.
            return AsyncPrimitives.Bind<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpList<phTag>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the tag-reading chain for one folder, delayed behind a unit argument so the
    /// database is read only when the async is started.
    /// </summary>
    [Serializable]
    internal sealed class FolderTaggingOptions : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>>
    {
        /// <summary>
        /// uid and folderName are kept only to be passed on to TabblesLoaderFactory once the tags
        /// have been read.
        /// </summary>
        public userData uid;

        public fileInDbFormat folderName;

        [DebuggerNonUserCode]
        internal FolderTaggingOptions(userData uid, fileInDbFormat folderName) : base()
        {
            this.uid = uid;
            this.folderName = folderName;
        }

        public override FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> Invoke(Unit unitVar)
        {
            // The merged tag query gets a one-element list holding a file entry rebuilt from
            // folderName's path, machine name and organization, with true as the last constructor
            // argument; the label string is passed through as given.
            FSharpAsync<FSharpList<phTag>> tagsAsync = dbFunctionsWithTransactions.getTagsOfCtsMerged("7 tagCtsMaybeRecursiveAndCreateRulesAndPopup", FSharpList<ctInDbFormat>.Cons(ctInDbFormat.NewCtFile(new fileInDbFormat(folderName.fiPath, folderName.fiMachineName, folderName.fiOrganization, true)), FSharpList<ctInDbFormat>.Empty));
            // Chain order is tags, then icon, then PrepareTabblesAsync; the factory carries uid
            // and folderName forward to the later steps.
            FSharpFunc<FSharpList<phTag>, FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>> binder = new TabblesLoaderFactory(uid, folderName);
            return AsyncPrimitives.MakeAsync(new AsyncBindStep(tagsAsync, binder));
        }
    }

    /// <summary>
    /// Ends the folder walk when the list is exhausted, completing with the accumulated answers as
    /// they stand, newest first.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCollectedFolders : FSharpFunc<AsyncActivation<FSharpList<folderCatResult>>, AsyncReturn>
    {
        public FSharpList<folderCatResult> cartelleProcessateAnnotate;

        [DebuggerNonUserCode]
        internal ReturnCollectedFolders(FSharpList<folderCatResult> cartelleProcessateAnnotate) : base()
        {
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<folderCatResult>> ctxt)
        {
            return AsyncActivation<FSharpList<folderCatResult>>.Success(ctxt, cartelleProcessateAnnotate);
        }
    }

    /// <summary>
    /// Behaves like ReturnCollectedFolders; this one is used when a dialog yields no answer.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCollectedFoldersSuccess : FSharpFunc<AsyncActivation<FSharpList<folderCatResult>>, AsyncReturn>
    {
        public FSharpList<folderCatResult> cartelleProcessateAnnotate;

        [DebuggerNonUserCode]
        internal ReturnCollectedFoldersSuccess(FSharpList<folderCatResult> cartelleProcessateAnnotate) : base()
        {
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<folderCatResult>> ctxt)
        {
            return AsyncActivation<FSharpList<folderCatResult>>.Success(ctxt, cartelleProcessateAnnotate);
        }
    }

    /// <summary>
    /// Continuation of one dialog step. It decides whether the folder walk goes on, and carries the
    /// tags, the accumulator and the folders still to ask about.
    /// </summary>
    [Serializable]
    internal sealed class FolderDialogResultHandler : FSharpFunc<FSharpOption<folderCatResult>, FSharpAsync<FSharpList<folderCatResult>>>
    {
        public userData uid;

        public FSharpList<phTag> akStrL;

        public FSharpList<folderCatResult> cartelleProcessateAnnotate;

        public FSharpList<fileInDbFormat> rest;

        [DebuggerNonUserCode]
        internal FolderDialogResultHandler(userData uid, FSharpList<phTag> akStrL, FSharpList<folderCatResult> cartelleProcessateAnnotate, FSharpList<fileInDbFormat> rest) : base()
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
            this.rest = rest;
        }

        public override FSharpAsync<FSharpList<folderCatResult>> Invoke(FSharpOption<folderCatResult> maybeResult)
        {
            // F# represents None as null, so a dialog with no answer stops the walk here: folders
            // still in rest get no dialog, and the list collected so far is returned.
            if (maybeResult == null)
            {
                return AsyncPrimitives.MakeAsync(new ReturnCollectedFoldersSuccess(cartelleProcessateAnnotate));
            }

            FSharpOption<folderCatResult> result = maybeResult;
            folderCatResult value = result.Value;
            // Each answer is put at the head of the accumulator, so the final list runs from the
            // last folder answered to the first. The walk continues with rest, and value.ChoiceForNextFolders is
            // passed along to the next step.
            return ProcessFolderCategoriesAsync(uid, akStrL, rest, FSharpList<folderCatResult>.Cons(value, cartelleProcessateAnnotate), value.ChoiceForNextFolders);
        }
    }

    /// <summary>
    /// Bind step of the folder walk: it runs the dialog async and passes its optional answer to
    /// FolderDialogResultHandler.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFolderDialog : FSharpFunc<AsyncActivation<FSharpList<folderCatResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<folderCatResult>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<folderCatResult>, FSharpAsync<FSharpList<folderCatResult>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFolderDialog(FSharpAsync<FSharpOption<folderCatResult>> computation, FSharpFunc<FSharpOption<folderCatResult>, FSharpAsync<FSharpList<folderCatResult>>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<folderCatResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpList<folderCatResult>, FSharpOption<folderCatResult>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// One iteration of the folder walk, delayed behind a unit argument. Together with
    /// FolderDialogResultHandler and ProcessFolderCategoriesAsync, it forms the recursion over the
    /// folders.
    /// </summary>
    [Serializable]
    internal sealed class FolderTaggingStep : FSharpFunc<Unit, FSharpAsync<FSharpList<folderCatResult>>>
    {
        public userData uid;

        public FSharpList<phTag> akStrL;

        public FSharpList<fileInDbFormat> folders;

        public FSharpList<folderCatResult> cartelleProcessateAnnotate;

        /// <summary>
        /// Passed to the dialog for the current folder; the handler replaces it with the answer's
        /// ChoiceForNextFolders for later folders.
        /// </summary>
        public FSharpOption<dct.t> whatToDo;

        [DebuggerNonUserCode]
        internal FolderTaggingStep(userData uid, FSharpList<phTag> akStrL, FSharpList<fileInDbFormat> folders, FSharpList<folderCatResult> cartelleProcessateAnnotate, FSharpOption<dct.t> whatToDo) : base()
        {
            this.uid = uid;
            this.akStrL = akStrL;
            this.folders = folders;
            this.cartelleProcessateAnnotate = cartelleProcessateAnnotate;
            this.whatToDo = whatToDo;
        }

        public override FSharpAsync<FSharpList<folderCatResult>> Invoke(Unit unitVar)
        {
            // An empty F# list has a null tail, so this check marks the end of the walk.
            if (folders.TailOrNull == null)
            {
                return AsyncPrimitives.MakeAsync(new ReturnCollectedFolders(cartelleProcessateAnnotate));
            }

            FSharpList<fileInDbFormat> folderList = folders;
            FSharpList<fileInDbFormat> remainingFolders = folderList.TailOrNull;
            fileInDbFormat currentFolder = folderList.HeadOrDefault;
            // The dialog receives how many folders follow the current one. For example, for
            // folders [A; B; C] the dialog for A gets 2.
            FSharpAsync<FSharpOption<folderCatResult>> dialogAsync = mainRec.maybeShowDialogThatAsksHowToTagThisFolder(uid, whatToDo, remainingFolders.Length, currentFolder, akStrL);
            // The handler gets remainingFolders rather than folders, so each step consumes exactly
            // one folder.
            FSharpFunc<FSharpOption<folderCatResult>, FSharpAsync<FSharpList<folderCatResult>>> binder = new FolderDialogResultHandler(uid, akStrL, cartelleProcessateAnnotate, remainingFolders);
            return AsyncPrimitives.MakeAsync(new AsyncBindFolderDialog(dialogAsync, binder));
        }
    }

    /// <summary>
    /// Do-nothing callback passed to the popup shown for exactly one tag; one shared instance is
    /// kept in SingleFolderNoAction.
    /// </summary>
    [Serializable]
    internal sealed class PopupNoActionSingle : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly PopupNoActionSingle SingleFolderNoAction = new PopupNoActionSingle();

        [DebuggerNonUserCode]
        internal PopupNoActionSingle()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
    }

    /// <summary>
    /// Same do-nothing callback, used for the popup shown when the tag count is not one.
    /// </summary>
    [Serializable]
    internal sealed class PopupNoActionMulti : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly PopupNoActionMulti MultiFolderNoAction = new PopupNoActionMulti();

        [DebuggerNonUserCode]
        internal PopupNoActionMulti()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
    }

    /// <summary>
    /// Final step of the tag-reading chain. It shows an information popup for the folder, using the
    /// tuple produced earlier and the tags in akStrL.
    /// </summary>
    [Serializable]
    internal sealed class ShowFolderPopupContinuation : FSharpFunc<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>>
    {
        public FSharpList<phTag> akStrL;

        public fileInDbFormat folderName;

        [DebuggerNonUserCode]
        internal ShowFolderPopupContinuation(FSharpList<phTag> akStrL, fileInDbFormat folderName) : base()
        {
            this.akStrL = akStrL;
            this.folderName = folderName;
        }

        /// <summary>
        /// popupData holds the tags, the optional icon and one labelled action; the action becomes
        /// the only entry in the popup's action list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>> popupData)
        {
            FSharpList<phTag> tags = popupData.Item1;
            FSharpOption<ImageSource> image = popupData.Item2;
            Tuple<string, FSharpAsync<Unit>> action = popupData.Item3;
            // A non-null tail means akStrL is non-empty, and a null tail of that tail means it
            // holds exactly one tag. For example, [t] uses fold_msg_2_2 with (T) replaced by t's
            // pgName, while [] or [t1; t2] fall through to fold_msg_4_2, which fills only (F).
            if (akStrL.TailOrNull != null)
            {
                FSharpList<phTag> tagList = akStrL;
                if (tagList.TailOrNull.TailOrNull == null)
                {
                    phTag singleTag = tagList.HeadOrDefault;
                    string fiPath = folderName.fiPath;
                    // The popup is shown synchronously when this continuation runs, before Zero
                    // returns a completed unit async. The tags displayed come from popupData, not
                    // from akStrL.
                    popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.fold_msg_2_2).Replace("(F)", fiPath).Replace("(T)", singleTag.pgName), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(action, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty), popupKind.PkNormal, Misc.popupColor.PopupColorNormal, image, tags, PopupNoActionSingle.SingleFolderNoAction);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }

            string fiPath2 = folderName.fiPath;
            // Reached for an empty akStrL as well as for two or more tags.
            popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.fold_msg_4_2).Replace("(F)", fiPath2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(action, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty), popupKind.PkNormal, Misc.popupColor.PopupColorNormal, image, tags, PopupNoActionMulti.MultiFolderNoAction);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step linking the tuple-producing chain to ShowFolderPopupContinuation, so the popup
    /// appears only after the tags, icon and action are ready.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPopupResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindPopupResult(FSharpAsync<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>> computation, FSharpFunc<Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<FSharpList<phTag>, FSharpOption<ImageSource>, Tuple<string, FSharpAsync<Unit>>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Another shared do-nothing callback, reachable through NoActionCallbackBInstance.
    /// </summary>
    [Serializable]
    internal sealed class NoActionCallbackB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly NoActionCallbackB NoActionCallbackBInstance = new NoActionCallbackB();

        [DebuggerNonUserCode]
        internal NoActionCallbackB()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
    }

    [Serializable]
    internal sealed partial class NoActionCallbackC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionCallbackC()
        {
        }

        /// <summary>
        /// Ignores its unit argument and returns Misc.noActionA.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
    }
}

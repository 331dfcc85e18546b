/*
 * Builds an asynchronous pipeline that reads several pending change lists in a fixed order and
 * then hands all of them to ProcessDeletedTabblesAsync. TagOperationProcessor receives tag
 * operations and takes URL renames. UrlRenameProcessor takes generic renames, GenRenameProcessor
 * takes created tabbles, CreatedTabblesProcessor takes suggested-area tags, and
 * CreatedTabblesState takes deleted tabbles before making the final call. Each stage builds the
 * next from its own fields plus the list it just received, so the carried state grows by one list
 * per step. The binder classes each wrap AsyncPrimitives.Bind for one list type, so every take
 * finishes before the next stage is created.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Tabbles_logic {

    internal sealed partial class CreatedTabblesState : FSharpFunc<FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>> {
        /// <summary>
        /// Values gathered by earlier stages. This class only reads them and passes them unchanged
        /// to ProcessDeletedTabblesAsync, so they are fixed once this object is built.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram;
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;
        public FSharpList<Misc.ctUnknown> ctusRenamed;
        public FSharpList<Misc.ctUnknown> ctusMovedManually;
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;
        public FSharpList<Misc.urlRenameData> urlsRenamed;
        public FSharpList<Misc.genRenameData> gensRenamed;
        /// <summary>
        /// Result of the created-tabbles take that GenRenameProcessor starts.
        /// CreatedTabblesProcessor receives it and stores it here as the newest carried list.
        /// </summary>
        public FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated;

        internal CreatedTabblesState(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.ctUnknown> ctusMovedManually, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed, FSharpList<Misc.genRenameData> gensRenamed, FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated) {
            this.uid = uid;
            this.ctusCreatedByUserOrProgram = ctusCreatedByUserOrProgram;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusMovedManually = ctusMovedManually;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
            this.gensRenamed = gensRenamed;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
        }

        /// <summary>
        /// Called with the suggested-area tags once their take has completed. It returns a new
        /// async that, when run, takes the deleted tabbles and then continues into
        /// ProcessDeletedTabblesAsync, so the deleted-tabbles list is the last one read before
        /// processing. Returning from this method starts no work; it begins only when the returned
        /// async runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc) {
            // Only builds the take from the TakeDeletedTabbles instance through critSec; nothing
            // is read on this line.
            FSharpAsync<FSharpList<Tabbles_decl.phTabble>> takeTabbles = Tabbles_decl.critSec<FSharpList<Tabbles_decl.phTabble>>(TakeDeletedTabbles.Instance);
            // The argument order must match ProcessDeletedTabblesAsync's parameters. Most of the
            // list arguments share a type, so a swap would still compile.
            FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>> next = FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>>.FromConverter(aksToProcessBecauseTheyWereDeleted => ProcessDeletedTabblesAsync(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps, urlsRenamed, gensRenamed, aksToProcessBecauseTheyWereCreated, aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, aksToProcessBecauseTheyWereDeleted));
            // MakeAsync defers the bind until the async runs in the caller's context. When the
            // take yields a list, the lambda above receives it. If the take fails, the lambda is
            // skipped and the failure goes through that same context.
            return AsyncPrimitives.MakeAsync<Unit>(new TabbleListBinder(takeTabbles, next));
        }
    }

    /// <summary>
    /// Bind step for a tag list: it runs computation, passes the resulting list to binder and
    /// continues with the async that binder returns. CreatedTabblesProcessor uses it to link the
    /// suggested-area take to CreatedTabblesState.
    /// </summary>
    [Serializable]
    internal sealed class TagListBinder2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// Async that produces the tag list; it starts only when Invoke runs, not when this object
        /// is constructed.
        /// </summary>
        public FSharpAsync<FSharpList<Tabbles_decl.phTag>> computation;
        /// <summary>
        /// Continuation that receives the tag list; in this file it is always a
        /// CreatedTabblesState.
        /// </summary>
        public FSharpFunc<FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>> binder;

        internal TagListBinder2(FSharpAsync<FSharpList<Tabbles_decl.phTag>> computation, FSharpFunc<FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// The async machinery calls this with the activation created by MakeAsync. The whole bind
        /// completes through ctxt, so its final Unit comes from the async that binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.phTag>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Stage four: holds uid, the four ctu lists, the tag operations and both rename lists, and
    /// waits for the created-tabbles list.
    /// </summary>
    [Serializable]
    internal sealed class CreatedTabblesProcessor : FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram;
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;
        public FSharpList<Misc.ctUnknown> ctusRenamed;
        public FSharpList<Misc.ctUnknown> ctusMovedManually;
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;
        public FSharpList<Misc.urlRenameData> urlsRenamed;
        public FSharpList<Misc.genRenameData> gensRenamed;

        internal CreatedTabblesProcessor(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.ctUnknown> ctusMovedManually, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed, FSharpList<Misc.genRenameData> gensRenamed) {
            this.uid = uid;
            this.ctusCreatedByUserOrProgram = ctusCreatedByUserOrProgram;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusMovedManually = ctusMovedManually;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
            this.gensRenamed = gensRenamed;
        }

        /// <summary>
        /// Adds the created tabbles to the carried values, then reads the suggested-area tags
        /// before moving on to CreatedTabblesState.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.phTabble> aksToProcessBecauseTheyWereCreated) {
            FSharpAsync<FSharpList<Tabbles_decl.phTag>> takeTags = Tabbles_decl.critSec<FSharpList<Tabbles_decl.phTag>>(TakeAksToUpdateInSuggestedArea.Instance);
            // The next stage is built here rather than earlier because its constructor needs
            // aksToProcessBecauseTheyWereCreated, which exists only after the previous take has
            // finished.
            FSharpFunc<FSharpList<Tabbles_decl.phTag>, FSharpAsync<Unit>> next = new CreatedTabblesState(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps, urlsRenamed, gensRenamed, aksToProcessBecauseTheyWereCreated);
            return AsyncPrimitives.MakeAsync<Unit>(new TagListBinder2(takeTags, next));
        }
    }

    /// <summary>
    /// Bind step for tabble lists, shared by two stages: GenRenameProcessor uses it for the
    /// created-tabbles take and CreatedTabblesState uses it for the deleted-tabbles take. Only
    /// computation and binder differ between the two uses.
    /// </summary>
    [Serializable]
    internal sealed class TabbleListBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<FSharpList<Tabbles_decl.phTabble>> computation;
        public FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>> binder;

        internal TabbleListBinder(FSharpAsync<FSharpList<Tabbles_decl.phTabble>> computation, FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Same pattern as the other binders: the result of computation goes to binder inside ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.phTabble>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Stage three: receives the generic renames and carries them forward with everything gathered
    /// before.
    /// </summary>
    [Serializable]
    internal sealed class GenRenameProcessor : FSharpFunc<FSharpList<Misc.genRenameData>, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram;
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;
        public FSharpList<Misc.ctUnknown> ctusRenamed;
        public FSharpList<Misc.ctUnknown> ctusMovedManually;
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;
        public FSharpList<Misc.urlRenameData> urlsRenamed;

        internal GenRenameProcessor(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.ctUnknown> ctusMovedManually, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<Misc.urlRenameData> urlsRenamed) {
            this.uid = uid;
            this.ctusCreatedByUserOrProgram = ctusCreatedByUserOrProgram;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusMovedManually = ctusMovedManually;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.urlsRenamed = urlsRenamed;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Misc.genRenameData> gensRenamed) {
            // This take must follow the generic-renames take, because CreatedTabblesProcessor's
            // constructor needs gensRenamed.
            FSharpAsync<FSharpList<Tabbles_decl.phTabble>> takeTabbles = Tabbles_decl.critSec<FSharpList<Tabbles_decl.phTabble>>(TakeCreatedTabbles.Instance);
            // Argument order follows the constructor's parameters. Four of them share
            // FSharpList<Misc.ctUnknown>, so swapping two of those would still compile and route
            // the wrong list onward.
            FSharpFunc<FSharpList<Tabbles_decl.phTabble>, FSharpAsync<Unit>> next = new CreatedTabblesProcessor(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps, urlsRenamed, gensRenamed);
            return AsyncPrimitives.MakeAsync<Unit>(new TabbleListBinder(takeTabbles, next));
        }
    }

    /// <summary>
    /// Bind step for generic-rename lists, linking the take in UrlRenameProcessor to a
    /// GenRenameProcessor.
    /// </summary>
    [Serializable]
    internal sealed class GenRenameBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<FSharpList<Misc.genRenameData>> computation;
        public FSharpFunc<FSharpList<Misc.genRenameData>, FSharpAsync<Unit>> binder;

        internal GenRenameBinder(FSharpAsync<FSharpList<Misc.genRenameData>> computation, FSharpFunc<FSharpList<Misc.genRenameData>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Misc.genRenameData>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Stage two: holds the tag operations and the values passed in from the first stage, and waits
    /// for the URL renames.
    /// </summary>
    [Serializable]
    internal sealed class UrlRenameProcessor : FSharpFunc<FSharpList<Misc.urlRenameData>, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram;
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;
        public FSharpList<Misc.ctUnknown> ctusRenamed;
        public FSharpList<Misc.ctUnknown> ctusMovedManually;
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;

        internal UrlRenameProcessor(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.ctUnknown> ctusMovedManually, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps) {
            this.uid = uid;
            this.ctusCreatedByUserOrProgram = ctusCreatedByUserOrProgram;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusMovedManually = ctusMovedManually;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
        }

        /// <summary>
        /// Receives the URL renames, then reads the generic renames and moves on to
        /// GenRenameProcessor with one more carried list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Misc.urlRenameData> urlsRenamed) {
            FSharpAsync<FSharpList<Misc.genRenameData>> takeGenRenames = Tabbles_decl.critSec<FSharpList<Misc.genRenameData>>(TakeGensRenamed.Instance);
            FSharpFunc<FSharpList<Misc.genRenameData>, FSharpAsync<Unit>> next = new GenRenameProcessor(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps, urlsRenamed);
            return AsyncPrimitives.MakeAsync<Unit>(new GenRenameBinder(takeGenRenames, next));
        }
    }

    /// <summary>
    /// Bind step for URL-rename lists, used by TagOperationProcessor to continue into
    /// UrlRenameProcessor.
    /// </summary>
    [Serializable]
    internal sealed class UrlRenameBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<FSharpList<Misc.urlRenameData>> computation;
        public FSharpFunc<FSharpList<Misc.urlRenameData>, FSharpAsync<Unit>> binder;

        internal UrlRenameBinder(FSharpAsync<FSharpList<Misc.urlRenameData>> computation, FSharpFunc<FSharpList<Misc.urlRenameData>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Misc.urlRenameData>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First stage of the chain: built with uid and the four ctu lists, then invoked with the
    /// tag-update operations, for example by a TagOperationBinder.
    /// </summary>
    [Serializable]
    internal sealed class TagOperationProcessor : FSharpFunc<FSharpList<Misc.operationUpdateTagsOfCts>, FSharpAsync<Unit>> {
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram;
        public FSharpList<Misc.ctUnknown> ctusDeletedManually;
        public FSharpList<Misc.ctUnknown> ctusRenamed;
        public FSharpList<Misc.ctUnknown> ctusMovedManually;

        internal TagOperationProcessor(Tabbles_decl.userData uid, FSharpList<Misc.ctUnknown> ctusCreatedByUserOrProgram, FSharpList<Misc.ctUnknown> ctusDeletedManually, FSharpList<Misc.ctUnknown> ctusRenamed, FSharpList<Misc.ctUnknown> ctusMovedManually) {
            this.uid = uid;
            this.ctusCreatedByUserOrProgram = ctusCreatedByUserOrProgram;
            this.ctusDeletedManually = ctusDeletedManually;
            this.ctusRenamed = ctusRenamed;
            this.ctusMovedManually = ctusMovedManually;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps) {
            // URL renames are read only after the tag operations have arrived, because the next
            // stage is built from them.
            FSharpAsync<FSharpList<Misc.urlRenameData>> takeUrlRenames = Tabbles_decl.critSec<FSharpList<Misc.urlRenameData>>(TakeUrlsRenamed.Instance);
            FSharpFunc<FSharpList<Misc.urlRenameData>, FSharpAsync<Unit>> next = new UrlRenameProcessor(uid, ctusCreatedByUserOrProgram, ctusDeletedManually, ctusRenamed, ctusMovedManually, ctusChangedTabblesOps);
            return AsyncPrimitives.MakeAsync<Unit>(new UrlRenameBinder(takeUrlRenames, next));
        }
    }

    /// <summary>
    /// Bind step for lists of tag-update operations. Its binder type matches
    /// TagOperationProcessor's input, so it can feed a take of those operations into the first
    /// stage.
    /// </summary>
    [Serializable]
    internal sealed class TagOperationBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<FSharpList<Misc.operationUpdateTagsOfCts>> computation;
        public FSharpFunc<FSharpList<Misc.operationUpdateTagsOfCts>, FSharpAsync<Unit>> binder;

        internal TagOperationBinder(FSharpAsync<FSharpList<Misc.operationUpdateTagsOfCts>> computation, FSharpFunc<FSharpList<Misc.operationUpdateTagsOfCts>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation and then continues with binder's async in the same ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, FSharpList<Misc.operationUpdateTagsOfCts>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class MovedPathsProcessor : FSharpFunc<FSharpList<Tuple<Tabbles_decl.fileInDbFormat, Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>> {
        /// <summary>
        /// Carries uid and three path lists: moved paths as pairs of fileInDbFormat, created paths
        /// as fileInDbFormat, and deleted paths as ctInDbFormat. The constructor only stores them.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Tuple<Tabbles_decl.fileInDbFormat, Tabbles_decl.fileInDbFormat>> pathsToProcessMovedManually;
        public FSharpList<Tabbles_decl.fileInDbFormat> pathsToProcessCreatedByUserOrProgram;
        public FSharpList<Tabbles_decl.ctInDbFormat> pathsToProcessDeletedManually;

        internal MovedPathsProcessor(Tabbles_decl.userData uid, FSharpList<Tuple<Tabbles_decl.fileInDbFormat, Tabbles_decl.fileInDbFormat>> pathsToProcessMovedManually, FSharpList<Tabbles_decl.fileInDbFormat> pathsToProcessCreatedByUserOrProgram, FSharpList<Tabbles_decl.ctInDbFormat> pathsToProcessDeletedManually) {
            this.uid = uid;
            this.pathsToProcessMovedManually = pathsToProcessMovedManually;
            this.pathsToProcessCreatedByUserOrProgram = pathsToProcessCreatedByUserOrProgram;
            this.pathsToProcessDeletedManually = pathsToProcessDeletedManually;
        }
    }
}

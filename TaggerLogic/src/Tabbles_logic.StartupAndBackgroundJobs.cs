using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types, values and closures of Tabbles_logic that no file of the module held, written from their
/// callers.
/// </summary>
public static partial class Tabbles_logic
{
    /// <summary>
    /// What handling the command line decided: go on (MclOk, tag 0), or the launch only handed its
    /// arguments on and the program ends (MclQuit, tag 1).
    /// </summary>
    public sealed class manageCommandLineResult
    {
        private manageCommandLineResult(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }
        public static manageCommandLineResult MclOk { get; } = new manageCommandLineResult(0);
        public static manageCommandLineResult MclQuit { get; } = new manageCommandLineResult(1);
        public bool IsMclOk => Tag == 0;
    }

    /// <summary>
    /// Whether the start-up checks passed, so the program goes on to the login.
    /// </summary>
    public sealed class tabblesStartupResult
    {
        private tabblesStartupResult()
        {
        }

        public static tabblesStartupResult Success { get; } = new tabblesStartupResult();
        public bool IsSuccess => this == Success;
    }

    /// <summary>
    /// What the program's own clipboard holds; it starts empty.
    /// </summary>
    public sealed class clipboard
    {
        public static clipboard Cl_empty { get; } = new clipboard();
    }

    /// <summary>
    /// The animation state of the cross on the ground floor: at rest it is not animated and the
    /// mouse is not over it.
    /// </summary>
    public sealed class stato_animazione_croce_1_piano
    {
        public static stato_animazione_croce_1_piano Sac_non_animato_non_mouse_over { get; } = new stato_animazione_croce_1_piano();
    }

    // ---- The internet icons ----

    /// <summary>
    /// The program's own internet icons are pictures that this source does not hold: each is a
    /// blank placeholder of its size.
    /// </summary>
    private static BitmapSource blankIcon(int size)
    {
        BitmapSource b = BitmapSource.Create(size, size, 96, 96, PixelFormats.Bgra32, null, new byte[size * size * 4], size * 4);
        b.Freeze();
        return b;
    }

    /// <summary>
    /// The small internet icon when no default browser is known.
    /// </summary>
    internal static BitmapSource internetIconNoBrowser(Unit unitVar)
    {
        return blankIcon(16);
    }

    /// <summary>
    /// The small internet icon when the default browser is a store app, whose executable has no
    /// icon to read.
    /// </summary>
    internal static BitmapSource internetIconStoreAppBrowser(Unit unitVar)
    {
        return blankIcon(16);
    }

    internal sealed class IconResult : AsyncValue<BitmapSource> { internal IconResult(BitmapSource v) : base(v) { } }

    /// <summary>
    /// The browser's own icon, or the no-browser icon when it cannot be read.
    /// </summary>
    internal sealed class OptionIconUnwrapper : FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<BitmapSource>>
    {
        internal static readonly OptionIconUnwrapper Instance = new OptionIconUnwrapper();

        public override FSharpAsync<BitmapSource> Invoke(FSharpOption<BitmapSource> icon)
        {
            return AsyncPrimitives.MakeAsync(new IconResult(icon == null ? internetIconNoBrowser(null) : icon.Value));
        }
    }

    internal sealed class OptionIconBindContinuation : AsyncBinding<BitmapSource, FSharpOption<BitmapSource>> { internal OptionIconBindContinuation(FSharpAsync<FSharpOption<BitmapSource>> c, FSharpFunc<FSharpOption<BitmapSource>, FSharpAsync<BitmapSource>> b) : base(c, b) { } }

    /// <summary>
    /// The large internet icons, for the views that show big icons.
    /// </summary>
    internal sealed class InternetIconOfSize : FSharpFunc<Unit, FSharpAsync<BitmapSource>>
    {
        internal static readonly InternetIconOfSize Jumbo = new InternetIconOfSize(256);
        internal static readonly InternetIconOfSize ExtraLarge = new InternetIconOfSize(48);

        public int size;

        internal InternetIconOfSize(int size)
        {
            this.size = size;
        }

        public override FSharpAsync<BitmapSource> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new IconResult(blankIcon(size)));
        }
    }

    // ---- Login ----

    internal sealed class ReturnUserDataOption : AsyncValue<FSharpOption<userData>> { internal ReturnUserDataOption(FSharpOption<userData> v) : base(v) { } }

    /// <summary>
    /// No login came back: there is no user.
    /// </summary>
    internal sealed class NoUserDataAfterDispatch : FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>>
    {
        internal static readonly NoUserDataAfterDispatch Instance = new NoUserDataAfterDispatch();

        public override FSharpAsync<FSharpOption<userData>> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new ReturnUserDataOption(null));
        }
    }

    internal sealed class BindDispatchThenNoUserData : AsyncBinding<FSharpOption<userData>, Unit> { internal BindDispatchThenNoUserData(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<FSharpOption<userData>>> b) : base(c, b) { } }

    /// <summary>
    /// A login that already succeeded (with the credentials saved from the last session) is used
    /// as it is; otherwise the login window is shown.
    /// </summary>
    internal sealed class LoginDialogOrCachedAuth : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>>
    {
        public FSharpOption<dbFunctionsWithTransactions.authResult> doNotShowWndLoginIfThisAuthResultIsOk;

        internal LoginDialogOrCachedAuth(FSharpOption<dbFunctionsWithTransactions.authResult> doNotShowWndLoginIfThisAuthResultIsOk)
        {
            this.doNotShowWndLoginIfThisAuthResultIsOk = doNotShowWndLoginIfThisAuthResultIsOk;
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> Invoke(Unit unitVar)
        {
            dbFunctionsWithTransactions.authResult.AuthOk ok = doNotShowWndLoginIfThisAuthResultIsOk == null ? null : doNotShowWndLoginIfThisAuthResultIsOk.Value as dbFunctionsWithTransactions.authResult.AuthOk;
            if (ok != null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>.Some(ok.item));
            }
            return mainSplit2.showWndLoginAndReturnUid();
        }
    }

    // ---- Background jobs that end on an exception ----

    /// <summary>
    /// A background job that stopped on an error shows the crash report; cancelling is not an
    /// error.
    /// </summary>
    internal static FSharpAsync<Unit> crashOfBackgroundJob(string job, Exception e)
    {
        if (e is OperationCanceledException)
        {
            myLog.logPrint(job + " canceled", null, false);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        return Misc.showCrashDialog(e, null, job + " crashed - ");
    }

    /// <summary>
    /// A pass of a repeating job that failed is logged, and the job goes on with its next pass.
    /// </summary>
    internal static FSharpAsync<Unit> logAndGoOn(string job, Exception e)
    {
        myLog.logPrint(job + ": " + stringOfException(e), null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static FSharpAsync<Unit> HandleLoopException(Exception e) => crashOfBackgroundJob("thread removing deleted files", e);

    internal static FSharpAsync<Unit> HandleProcessPathsException(Exception e) => crashOfBackgroundJob("thread updating the file panels", e);

    internal static FSharpAsync<Unit> HandleExceptionAsync(Exception e) => logAndGoOn("probe of the user's data", e);

    internal static FSharpAsync<Unit> HandleBackgroundException(Exception e) => logAndGoOn("smooth scrolling of the file panels", e);

    internal static FSharpAsync<Unit> handleDriveScanException(Exception e) => logAndGoOn("scan of the drives", e);

    // ---- The queues of changes shown in the file panels ----

    /// <summary>
    /// Takes a queue of changes and leaves it empty, so each change is handed out once.
    /// </summary>
    internal sealed class TakeAndClear<T> : FSharpFunc<Unit, FSharpList<T>>
    {
        public Func<FSharpList<T>> read;
        public Action<FSharpList<T>> write;

        internal TakeAndClear(Func<FSharpList<T>> read, Action<FSharpList<T>> write)
        {
            this.read = read;
            this.write = write;
        }

        public override FSharpList<T> Invoke(Unit unitVar)
        {
            FSharpList<T> taken = read();
            write(FSharpList<T>.Empty);
            return taken;
        }
    }

    internal static class TakeMovedPaths
    {
        internal static readonly TakeAndClear<Tuple<fileInDbFormat, fileInDbFormat>> Instance = new TakeAndClear<Tuple<fileInDbFormat, fileInDbFormat>>(() => Misc.gFilesToUpdateInFpanelsBecauseMovedManually, l => Misc.gFilesToUpdateInFpanelsBecauseMovedManually = l);
    }

    internal static class TakeCreatedPaths
    {
        internal static readonly TakeAndClear<fileInDbFormat> Instance = new TakeAndClear<fileInDbFormat>(() => Misc.gFilesToUpdateInFpanelsBecauseCreatedByUserOrProgram, l => Misc.gFilesToUpdateInFpanelsBecauseCreatedByUserOrProgram = l);
    }

    internal static class TakeDeletedPaths
    {
        internal static readonly TakeAndClear<ctInDbFormat> Instance = new TakeAndClear<ctInDbFormat>(() => Misc.gCtsToDeleteFromFpanelsBecauseDeletedManually, l => Misc.gCtsToDeleteFromFpanelsBecauseDeletedManually = l);
    }

    internal static class TakeRenamedPaths
    {
        internal static readonly TakeAndClear<Tuple<fileInDbFormat, fileInDbFormat>> Instance = new TakeAndClear<Tuple<fileInDbFormat, fileInDbFormat>>(() => Misc.gFilesToUpdateInFpanelsBecauseRenamed, l => Misc.gFilesToUpdateInFpanelsBecauseRenamed = l);
    }

    internal static class TakeCreatedTabbles
    {
        internal static readonly TakeAndClear<phTabble> Instance = new TakeAndClear<phTabble>(() => Misc.gAksToBuildInFilePanelsBecauseTheyWereCreated, l => Misc.gAksToBuildInFilePanelsBecauseTheyWereCreated = l);
    }

    internal static class TakeAksToUpdateInSuggestedArea
    {
        internal static readonly TakeAndClear<phTag> Instance = new TakeAndClear<phTag>(() => Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, l => Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = l);
    }

    internal static class TakeDeletedTabbles
    {
        internal static readonly TakeAndClear<phTabble> Instance = new TakeAndClear<phTabble>(() => Misc.gAksToRemoveFromFilePanelsBecauseTheyWereDeleted, l => Misc.gAksToRemoveFromFilePanelsBecauseTheyWereDeleted = l);
    }

    internal static class TakeRenamedTabbles
    {
        internal static readonly TakeAndClear<Tuple<phTabble, phTabble>> Instance = new TakeAndClear<Tuple<phTabble, phTabble>>(() => Misc.gAksToUpdateInFilePanelsBecauseTheyWereRenamed, l => Misc.gAksToUpdateInFilePanelsBecauseTheyWereRenamed = l);
    }

    internal static class TakeUrlsRenamed
    {
        internal static readonly TakeAndClear<Misc.urlRenameData> Instance = new TakeAndClear<Misc.urlRenameData>(() => Misc.gUrlsToUpdateInFpanelsBecauseRenamed, l => Misc.gUrlsToUpdateInFpanelsBecauseRenamed = l);
    }

    internal static class TakeGensRenamed
    {
        internal static readonly TakeAndClear<Misc.genRenameData> Instance = new TakeAndClear<Misc.genRenameData>(() => Misc.gGensToUpdateInFpanelsBecauseRenamed, l => Misc.gGensToUpdateInFpanelsBecauseRenamed = l);
    }

    internal static class TakeFilesToRemoveFromHistory
    {
        internal static readonly TakeAndClear<fileInDbFormat> Instance = new TakeAndClear<fileInDbFormat>(() => Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent, l => Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent = l);
    }

    /// <summary>
    /// The tag changes queued so far, oldest first; the queue is left empty.
    /// </summary>
    internal sealed class TakeTagOperations : FSharpFunc<Unit, FSharpList<Misc.operationUpdateTagsOfCts>>
    {
        internal static readonly TakeTagOperations Instance = new TakeTagOperations();

        public override FSharpList<Misc.operationUpdateTagsOfCts> Invoke(Unit unitVar)
        {
            System.Collections.Generic.List<Misc.operationUpdateTagsOfCts> ops = new System.Collections.Generic.List<Misc.operationUpdateTagsOfCts>();
            Misc.operationUpdateTagsOfCts op;
            while (Misc.gCtsToUpdateInFpanelsBecauseTheyChangedTabbles.TryDequeue(out op))
            {
                ops.Add(op);
            }
            return ListModule.OfSeq(ops);
        }
    }

    /// <summary>
    /// The updater of the file panels waits until a change is queued (or a few seconds have
    /// passed) before each pass; it runs for as long as the program does.
    /// </summary>
    internal sealed class KeepProcessingPaths : FSharpFunc<Unit, bool>
    {
        internal static readonly KeepProcessingPaths Instance = new KeepProcessingPaths();

        public override bool Invoke(Unit unitVar)
        {
            Misc.gAwakeThreadWhoUpdatesFilePanel.WaitOne(3000);
            return true;
        }
    }

    /// <summary>
    /// A file as the file panels know it: its path, machine and organization, whether it is a
    /// folder, and the path it had before a move or rename, if any.
    /// </summary>
    internal static Misc.ctUnknown ctuOfFile(fileInDbFormat fi, FSharpOption<fileInDbFormat> before)
    {
        FSharpOption<Misc.pathAndMachineName> old = before == null ? null : FSharpOption<Misc.pathAndMachineName>.Some(new Misc.pathAndMachineName(before.Value.fiPath, before.Value.fiMachineName, before.Value.fiOrganization));
        return Misc.ctUnknown.NewCtuFile(new Misc.fileKeyUnknown(new Misc.pathAndMachineName(fi.fiPath, fi.fiMachineName, fi.fiOrganization), fi.fiIsDir, old));
    }

    internal static Misc.ctUnknown ctuOfCt(ctInDbFormat ct)
    {
        ctInDbFormat.CtFile file = ct as ctInDbFormat.CtFile;
        if (file != null)
        {
            return ctuOfFile(file.Item, null);
        }
        ctInDbFormat.CtUrl url = ct as ctInDbFormat.CtUrl;
        if (url != null)
        {
            return Misc.ctUnknown.NewCtuUrl(new Misc.urlUnknown(url.Item));
        }
        return Misc.ctUnknown.NewCtuGen(new Misc.genUnknown(((ctInDbFormat.CtGen)ct).Item));
    }

    internal static class CreatedFileToUnknown
    {
        internal static readonly FSharpFunc<fileInDbFormat, Misc.ctUnknown> Instance = FSharpFunc<fileInDbFormat, Misc.ctUnknown>.FromConverter(fi => ctuOfFile(fi, null));
    }

    internal static class DeletedCtToUnknown
    {
        internal static readonly FSharpFunc<ctInDbFormat, Misc.ctUnknown> Instance = FSharpFunc<ctInDbFormat, Misc.ctUnknown>.FromConverter(ctuOfCt);
    }

    internal static class RenamedPairToUnknown
    {
        internal static readonly FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, Misc.ctUnknown> Instance = FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, Misc.ctUnknown>.FromConverter(p => ctuOfFile(p.Item2, FSharpOption<fileInDbFormat>.Some(p.Item1)));
    }

    internal static class MovedPairToUnknown
    {
        internal static readonly FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, Misc.ctUnknown> Instance = RenamedPairToUnknown.Instance;
    }

    internal static FSharpAsync<Unit> processMovedCtuAsync(userData uid, Misc.ctUnknown ctu) => mainAfterRec.onCtModifiedInDbUpdateFpsAndDesktop(FSharpOption<string>.Some("moved"), ctu, Misc.whyIsTheCtBeingUpdated.WctbuMoved, uid);

    internal static FSharpAsync<Unit> processCreatedCtuAsync(userData uid, Misc.ctUnknown ctu) => mainAfterRec.onCtModifiedInDbUpdateFpsAndDesktop(FSharpOption<string>.Some("created"), ctu, Misc.whyIsTheCtBeingUpdated.WctbuCreated, uid);

    /// <summary>
    /// One item of a queue of changes, shown again in the file panels for the given reason.
    /// </summary>
    internal sealed class CtuUpdateStep<T> : FSharpFunc<T, FSharpAsync<Unit>>
    {
        public userData uid;
        public Func<T, Misc.ctUnknown> ctuOf;
        public Misc.whyIsTheCtBeingUpdated why;

        internal CtuUpdateStep(userData uid, Func<T, Misc.ctUnknown> ctuOf, Misc.whyIsTheCtBeingUpdated why)
        {
            this.uid = uid;
            this.ctuOf = ctuOf;
            this.why = why;
        }

        public override FSharpAsync<Unit> Invoke(T item)
        {
            return mainAfterRec.onCtModifiedInDbUpdateFpsAndDesktop(null, ctuOf(item), why, uid);
        }
    }

    /// <summary>
    /// A file deleted by hand leaves the panels that show it.
    /// </summary>
    internal sealed class CtuDeleteStep : FSharpFunc<Misc.ctUnknown, FSharpAsync<Unit>>
    {
        public userData uid;

        internal CtuDeleteStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Misc.ctUnknown ctu) => new CtuUpdateStep<Misc.ctUnknown>(uid, x => x, Misc.whyIsTheCtBeingUpdated.WctbuContentChanged).Invoke(ctu);
    }

    internal sealed class CtuRenameStep : FSharpFunc<Misc.ctUnknown, FSharpAsync<Unit>>
    {
        public userData uid;

        internal CtuRenameStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Misc.ctUnknown ctu) => new CtuUpdateStep<Misc.ctUnknown>(uid, x => x, Misc.whyIsTheCtBeingUpdated.WctbuRenamed).Invoke(ctu);
    }

    internal sealed class UrlRenameStep : FSharpFunc<Misc.urlRenameData, FSharpAsync<Unit>>
    {
        public userData uid;

        internal UrlRenameStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Misc.urlRenameData d) => new CtuUpdateStep<Misc.urlRenameData>(uid, x => Misc.ctUnknown.NewCtuUrl(new Misc.urlUnknown(x.urdUrl)), Misc.whyIsTheCtBeingUpdated.WctbuRenamed).Invoke(d);
    }

    internal sealed class GenRenameStep : FSharpFunc<Misc.genRenameData, FSharpAsync<Unit>>
    {
        public userData uid;

        internal GenRenameStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Misc.genRenameData d) => new CtuUpdateStep<Misc.genRenameData>(uid, x => Misc.ctUnknown.NewCtuGen(new Misc.genUnknown(x.grdGen)), Misc.whyIsTheCtBeingUpdated.WctbuRenamed).Invoke(d);
    }

    /// <summary>
    /// The last stage: items whose tags changed are shown again; tabbles created, deleted or
    /// renamed are rebuilt in the desktop and the panels (the tree of tabbles is read again from
    /// the database first); when tags were added or removed, the suggested tabbles are computed
    /// again.
    /// </summary>
    internal sealed class TabbleChangeWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps;
        public FSharpList<phTabble> aksToProcessBecauseTheyWereCreated;
        public FSharpList<phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
        public FSharpList<phTabble> aksToProcessBecauseTheyWereDeleted;
        public FSharpList<Tuple<phTabble, phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed;

        internal TabbleChangeWorkflow(userData uid, FSharpList<Misc.operationUpdateTagsOfCts> ctusChangedTabblesOps, FSharpList<phTabble> aksToProcessBecauseTheyWereCreated, FSharpList<phTag> aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc, FSharpList<phTabble> aksToProcessBecauseTheyWereDeleted, FSharpList<Tuple<phTabble, phTabble>> aksToUpdateInFilePanelsBecauseTheyWereRenamed)
        {
            this.uid = uid;
            this.ctusChangedTabblesOps = ctusChangedTabblesOps;
            this.aksToProcessBecauseTheyWereCreated = aksToProcessBecauseTheyWereCreated;
            this.aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc;
            this.aksToProcessBecauseTheyWereDeleted = aksToProcessBecauseTheyWereDeleted;
            this.aksToUpdateInFilePanelsBecauseTheyWereRenamed = aksToUpdateInFilePanelsBecauseTheyWereRenamed;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpList<ctInDbFormat> cts = ListModule.Collect(FSharpFunc<Misc.operationUpdateTagsOfCts, FSharpList<ctInDbFormat>>.FromConverter(op => op.ouCts), ctusChangedTabblesOps);
            FSharpAsync<Unit> tagsChanged = b.For(cts, new CtuUpdateStep<ctInDbFormat>(uid, ctuOfCt, Misc.whyIsTheCtBeingUpdated.WctbuTagsChanged));
            FSharpList<phTabble> aks = ListModule.Append(aksToProcessBecauseTheyWereCreated, ListModule.Append(aksToProcessBecauseTheyWereDeleted, ListModule.Map(FSharpFunc<Tuple<phTabble, phTabble>, phTabble>.FromConverter(p => p.Item2), aksToUpdateInFilePanelsBecauseTheyWereRenamed)));
            return b.Bind(tagsChanged, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                FSharpAsync<Unit> tabbles = aks.IsEmpty ? b.Zero() : mainRec.onAksModifiedInDbUpdateDesktopAndFps(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni, ListModule.Map(FSharpFunc<phTabble, Tuple<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>>.FromConverter(ak => Tuple.Create<phTabble, FSharpOption<phTabble>, Misc.bringIntoView>(ak, null, Misc.bringIntoView.DoNotBringIntoView)), aks), uid);
                return b.Bind(tabbles, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                {
                    if (aksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc.IsEmpty)
                    {
                        return b.Zero();
                    }
                    return b.Bind(MiscAfterDb.computeSuggestedTabblesForWorkspace2("tags of files changed", Misc.gShowTagsOfSubordinateUsers, uid, null), FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>>.FromConverter(r => critSec(new StoreAllTabbles(r))));
                }));
            }));
        }
    }

    internal sealed partial class DelayedAsyncBinding
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed partial class UserDataAsyncStep
    {
        /// <summary>
        /// The updater of the file panels, which runs for as long as the program does; an error
        /// that stops it is reported.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new TryWithAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProcessPathsLoop(uid))));
        }
    }

    internal sealed partial class RenamedPairsHandler
    {
        /// <summary>
        /// One group of moves done in the file system: each item is moved in the database in
        /// turn, and one popup tells of the files whose new path was too long.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pairs)
        {
            FSharpAsync<FSharpList<FSharpOption<Misc.resultChangePathFileOrFolder>>> moves = Misc.execTasks(ListModule.Map(FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>>.FromConverter(p => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MoveOrRenameInDbAsync(p.Item1, p.Item2))), pairs));
            FSharpAsync<FSharpList<Misc.resultChangePathFileOrFolder>> tooLong = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(moves, FSharpFunc<FSharpList<FSharpOption<Misc.resultChangePathFileOrFolder>>, FSharpAsync<FSharpList<Misc.resultChangePathFileOrFolder>>>.FromConverter(rs => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.Choose(FSharpFunc<FSharpOption<Misc.resultChangePathFileOrFolder>, FSharpOption<Misc.resultChangePathFileOrFolder>>.FromConverter(r => r), rs))));
            return AsyncPrimitives.MakeAsync(new BindResultListToUnit(tooLong, ReportPathTooLong.PathTooLongReporter));
        }
    }

    internal sealed partial class DeleteFilesFromDbStep
    {
        /// <summary>
        /// The files gone from the file system leave the database with their tags; then the moves
        /// and renames seen in the file system are taken into the database.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<ctInDbFormat> cts = ListModule.Map(FSharpFunc<fileInDbFormat, ctInDbFormat>.FromConverter(ctInDbFormat.NewCtFile), filesDeletedFromFileSystemIAmAboutToDeleteFromDb);
            FSharpAsync<Unit> purge = MiscAfterDb.dbPurgeCtsWithOrWithoutDescendantsIntelligent_CAREFUL_removesTaggingMadeByOthers(Misc.recalculateSuggestedAndUpdateAks.RecalculateSuggestedAndUpdateAks_Slow, MiscAfterDb.whyAreWeDeletingTheCtFromTheDb.WeAreDeletingTheCtFromDbBecauseDeletedFromDisk, true, cts);
            return AsyncPrimitives.MakeAsync(new BindUnitAsync3(purge, new ProcessMovedFilesWorkflow(uid)));
        }
    }

    // ---- Messages from Outlook, and the refresh of Explorer's overlay icons ----

    /// <summary>
    /// Waits for the Outlook add-in to connect, reads its message (an XML document) and hands it
    /// on; the pipe is closed afterwards, and the loop makes a new one for the next message.
    /// </summary>
    internal static void receiveOneMessageFromOutlook(System.IO.Pipes.NamedPipeServerStream server)
    {
        XDocument xdoc = receiveOneMessage(server);
        FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OutlookRealTimeHandler(xdoc))), null);
    }

    internal static XDocument receiveOneMessage(System.IO.Pipes.NamedPipeServerStream server)
    {
        using (server)
        {
            server.WaitForConnection();
            using (StreamReader reader = new StreamReader(server))
            {
                return XDocument.Parse(reader.ReadToEnd());
            }
        }
    }

    // ---- Requests from Explorer's shell extension, through a pipe of their own ----

    /// <summary>
    /// Serves the pipe of Explorer's requests as the Outlook one is served: a new server for each
    /// request, made again three seconds after it could not be made; an error is logged and the
    /// loop goes on. The shell extension opens the pipe by this name.
    /// </summary>
    internal static FSharpAsync<Unit> serveRequestsFromExplorer()
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpAsync<Unit> onePass = async.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u => async.Bind(Misc.createPipeServerSafeForMainExe("TAGGER_PIPE_FROM_EXPLORER"),
            FSharpFunc<Misc.createPipeServerResult, FSharpAsync<Unit>>.FromConverter(res =>
            {
                System.IO.Pipes.NamedPipeServerStream server = (res as Misc.createPipeServerResult.CpsrOkFirstTry)?.Item
                    ?? (res as Misc.createPipeServerResult.CpsrOkSecondTry)?.Item1 ?? (res as Misc.createPipeServerResult.CpsrOkThirdTry)?.Item1;
                if (server == null)
                {
                    myLog.logPrint(">> failed creating pipe server for receiving from explorer", null, false);
                    return AsyncPrimitives.MakeAsync(new BindUnitStep(bg(), SleepThenContinueStep.SleepThenContinueInstance));
                }
                FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(handleMessageFromExplorerRealTime(receiveOneMessage(server))), null);
                return async.Zero();
            }))));
        return async.While(AlwaysTrueFunc.AlwaysTrueInstance, async.TryWith(onePass, FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(e => logAndGoOn("pipe server from Explorer", e))));
    }

    /// <summary>
    /// A request that Explorer's shell extension sent through its pipe, handled for the logged-in
    /// user. The extension is not in this source, so the request's form is chosen here: the root
    /// element names what is asked, a file stands as &lt;file path=""/&gt;.
    ///   &lt;operation type="new|rename|move|delete"&gt;...: a file operation, as
    ///     handleFileOperationFromExplorerRealTime reads it (any other root element is logged there).
    ///   &lt;quick_tag handle_explorer="0"&gt;&lt;file/&gt;...&lt;/quick_tag&gt;, &lt;quick_untag ...&gt;: the
    ///     quick-tag (or untag) dialog for the files; handle_explorer is Explorer's window.
    ///   &lt;locate_file path=""/&gt;: the file shown among its tags.
    ///   &lt;open_tag name="" owner=""/&gt;: the tag opens; owner is the id of its owner, the user by default.
    ///   &lt;special_tag level="0"&gt;&lt;file/&gt;...&lt;/special_tag&gt;: the files get the user's tag of
    ///     that confidentiality level.
    /// </summary>
    public static FSharpAsync<Unit> handleMessageFromExplorerRealTime(XDocument xdoc)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return async.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            userData uid = Misc.getUid();
            XElement x = xdoc.Root;
            switch (x.Name.LocalName)
            {
                case "quick_tag":
                case "quick_untag":
                    return AsyncPrimitives.MakeAsync(new BindOptionTagsAsync(async.Delay(new ElementTagsFetcher(uid, x, x.Name.LocalName == "quick_tag")), new QuickTagOrUntagAction(uid)));
                case "locate_file":
                    string path = (string)x.Attribute("path");
                    return AsyncPrimitives.MakeAsync(new BindBoolAsync(DriveLogger.directoryExists(path), new LocateFileAction(uid, path)));
                case "open_tag":
                    phTabble tag = dbFunctionsWithTransactions.tabbleOfTag(new phTag((string)x.Attribute("name"), (int?)x.Attribute("owner") ?? uid.udUid));
                    return AsyncPrimitives.MakeAsync(new BindBoolTagsAsync(critSec(ShowTagsOfSubordinateUsersGetter.ShowTagsInstance), new InitTabbleFromExplorerAction(uid, tag)));
                case "special_tag":
                    int level = (int)x.Attribute("level");
                    FSharpList<string> paths = ListModule.OfSeq(System.Linq.Enumerable.Select(x.Elements("file"), e => (string)e.Attribute("path")));
                    return AsyncPrimitives.MakeAsync(new SpecialTagBinder(dbFunctionsWithTransactions.dbGetTagOfConfidLevel(level), new SpecialTagHandler(uid, x, level, paths)));
                default:
                    return MiscBeforeDb.handleFileOperationFromExplorerRealTime(xdoc);
            }
        }));
    }

    internal sealed partial class UnitBindActivation
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [System.Runtime.InteropServices.DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern void SHChangeNotify(int eventId, uint flags, string item1, IntPtr item2);

    /// <summary>
    /// Every two seconds the files whose tags changed are announced to Explorer, which then draws
    /// their overlay icons again; a short pause between files keeps Explorer responsive.
    /// </summary>
    internal sealed class ShellRefreshLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ShellRefreshLoop Instance = new ShellRefreshLoop();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<Unit> pass = b.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                AsyncPrimitives.MakeAsync(new UnitBindActivation(b.Delay(SleepTwoSecondsStep.SleepTwoSecondsStepInstance), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                    b.Bind(critSec(DrainPendingFileNotifications.DrainPendingFileNotificationsInstance), FSharpFunc<FSharpList<string>, FSharpAsync<Unit>>.FromConverter(paths =>
                        b.For(paths, FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(path =>
                        {
                            // SHCNE_UPDATEITEM, SHCNF_PATHW | SHCNF_FLUSH
                            SHChangeNotify(0x2000, 0x1005, path, IntPtr.Zero);
                            return b.Delay(SleepFiftyMsStep.SleepFiftyMsStepInstance);
                        })))))))));
            return b.While(AlwaysTrueCondition.AlwaysTrueConditionInstance, pass);
        }
    }

    /// <summary>
    /// Every two seconds the documents that the file-system watcher queued are read, each with the
    /// reader of its kind, and the file is tagged as a drop on tags does with the tags of the
    /// database that the document's custom properties name (a property names a tag by its own
    /// name; the code gives no other form); a document that cannot be read gives no tag.
    /// </summary>
    internal sealed class DocumentTagsScanLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        internal DocumentTagsScanLoop(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<Unit> pass = b.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                AsyncPrimitives.MakeAsync(new UnitBindActivation(b.Delay(SleepTwoSecondsStep.SleepTwoSecondsStepInstance), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                {
                    FSharpList<Misc.taskScanMetadataInDocument> docs = FSharpList<Misc.taskScanMetadataInDocument>.Empty;
                    while (Misc.gPdfFilesToScanForTagsFullPaths.TryTake(out Misc.taskScanMetadataInDocument doc))
                        docs = FSharpList<Misc.taskScanMetadataInDocument>.Cons(doc, docs);
                    return b.For(docs, FSharpFunc<Misc.taskScanMetadataInDocument, FSharpAsync<Unit>>.FromConverter(d =>
                        b.Bind(d.DocType == Misc.docType.DtDocx ? docxTag.getTagsFromOpenXml2(d.FullPath) : metadataDocOle.getTagsFromOleDoc(d.FullPath), FSharpFunc<Misc.resultGetTagsFromDocument, FSharpAsync<Unit>>.FromConverter(r =>
                        {
                            FSharpOption<suggestedTabblesComputationResult> all = Misc.gAllTabblesWithTheirParentChildRels;
                            FSharpList<phTag> tags = !(r is Misc.resultGetTagsFromDocument.RgtpOk ok) || all == null ? FSharpList<phTag>.Empty : ListModule.Choose(FSharpFunc<phTabble, FSharpOption<phTag>>.FromConverter(ak =>
                                ak is phTabble.PhysicalSetCase s && s.Item is physicalTabbleSet.PtsTag t && ListModule.Exists(FSharpFunc<Tuple<string, string>, bool>.FromConverter(p => p.Item1 == t.Item.pgName), ok.item) ? FSharpOption<phTag>.Some(t.Item) : null), SeqModule.ToList(all.Value.stcrAllSuggestedNodes2));
                            return tags.IsEmpty ? b.Zero() : b.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(___ =>
                                mainSplit4.tagCtsMaybeRecursiveAndCreateRulesAndPopup(uid, FSharpList<ctInDbFormat>.Cons(ctInDbFormat.NewCtFile(new fileInDbFormat(d.FullPath, Environment.MachineName, uid.udOrganization, false)), FSharpList<ctInDbFormat>.Empty), tags)));
                        }))));
                })))));
            return b.While(AlwaysTrueCondition.AlwaysTrueConditionInstance, pass);
        }
    }

    // ---- The quick-tag window ----

    /// <summary>
    /// Creates the window in which files are tagged quickly (its pictures are read from it at
    /// start) and connects its OK button, its "create tabble" link, its text box and its keys.
    /// The window is shown again for each request, so Esc and closing it only hide it.
    /// </summary>
    internal static void initWndQuickTag(userData uid)
    {
        wnd_add_or_combine_tabbles w = new wnd_add_or_combine_tabbles();
        Misc.gWndQuickTag = w;
        new ButtonClickSubscriber2(w.ts.btn_ok).Invoke(new System.Windows.RoutedEventHandler(new OkButtonPressedHandler(uid).Invoke));
        new MouseDownSubscriber2(w.ts.lblCreateNew).Invoke(new System.Windows.Input.MouseButtonEventHandler(new CreateTabbleClickHandler(uid).Invoke));
        // As in the bookmark dialog: what is typed is tags to add, and the list follows it.
        w.ts.txt_tabble.TextChanged += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            Misc.QuickDialogSettings.gCcs = FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera>.Some(Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_tabbles_to_add_to_files);
            return mainSplit2.onTextChangedInQuickDialog_RebuildList(mainRec.QuickFillState.Instance, mainRec.RecentTabbleListBuilder.Instance, w.ts, w, Misc.gArrangeModeQuickTag, Misc.QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu);
        }))), null);
        // The main action of the keys (Enter) is the OK button's.
        FSharpFunc<Unit, Unit> hide = FSharpFunc<Unit, Unit>.FromConverter(_ => { w.Hide(); return null; });
        w.PreviewKeyDown += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(mainRec.onTextBoxKeyDownQuick(ea, w.ts, false, false, w, mainRec.on_ok_button_pressed_in_wnd_quick_link(false, uid), Misc.gArrangeModeQuickTag, hide, uid)), null);
        w.Closing += (s, ea) => { ea.Cancel = true; w.Hide(); };
    }

    // ---- The rules window and the applied-rules window ----

    /// <summary>
    /// The rules window, made the first time Globals.gWndRules is read: closing hides it, Ctrl+F
    /// and Ctrl+E go to its search box, whose text filters the list, and its links make, edit,
    /// delete a rule and undo the last deletion.
    /// </summary>
    internal static wnd_rules newWndRules(userData uid)
    {
        wnd_rules w = new wnd_rules();
        new WindowClosingAdder(w).Invoke(new System.ComponentModel.CancelEventHandler(WindowCloseHandler.Invoke));
        new KeyDownAdder(w).Invoke(new System.Windows.Input.KeyEventHandler(SearchShortcutHandler.Invoke));
        new SearchTextChangedSubscriber(w.txtSearch).Invoke(new TextChangedEventHandler((s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(rulesDialog.fillListboxWithRules(mainRec.EditRuleFunc(), uid)), null)));
        new AddLeftButtonHandlerSetter(w.lblNewRule).Invoke(new System.Windows.Input.MouseButtonEventHandler(new EditSingleRuleClickHandler(uid).Invoke));
        new MouseDownSubscriber(w.lblEditRule).Invoke(new System.Windows.Input.MouseButtonEventHandler(new EditRuleClickHandler(uid).Invoke));
        new AddLeftClickHandler(w.lblDeleteRule).Invoke(new System.Windows.Input.MouseButtonEventHandler(new SelectedRulesClickHandler(uid).Invoke));
        new AddLeftClickHandler(w.lblUndo).Invoke(new System.Windows.Input.MouseButtonEventHandler(new DelayedClickHandler(uid).Invoke));
        return w;
    }

    /// <summary>
    /// Connects the applied-rules window when it is made: closing it and its Close button hide it
    /// (the tray shows it again), Clear empties its list, Undo untags what the selected rules
    /// tagged, Tag tags their files with tags the user picks, Locate shows their files in Explorer
    /// and Locate in a file panel in a new file panel.
    /// </summary>
    internal static wndAppliedRules wireWndAppliedRules(wndAppliedRules w)
    {
        new AppliedRulesCloseSubscriber(w).Invoke(new System.ComponentModel.CancelEventHandler(HideAppliedRulesOnClose.Invoke));
        new ButtonClickAttacher(w.btnClose).Invoke(new System.Windows.RoutedEventHandler(HideAppliedRulesWindow.Invoke));
        new ButtonClickHolder(w.btnClear).Invoke(new System.Windows.RoutedEventHandler(ClearAppliedRulesHandler.Invoke));
        w.btnTag.Click += new System.Windows.RoutedEventHandler(new QuickOpenClickHandler(Misc.getUid()).Invoke);
        new ButtonClickSubscribeSecond(w.btnUndo).Invoke(new System.Windows.RoutedEventHandler(RunSelectedRulesLoopHandler.Invoke));
        new ButtonClickSubscribeThird(w.btnLocate).Invoke(new System.Windows.RoutedEventHandler(RunSelectedRulesLoopSecondHandler.Invoke));
        new ButtonClickSubscribeFourth(w.btnLocateInPanel).Invoke(new System.Windows.RoutedEventHandler(new ClickStartAsyncHandler(Misc.getUid()).Invoke));
        return w;
    }

    /// <summary>
    /// A drive was taken away: the file panels are built again, so that its files show as out of
    /// reach.
    /// </summary>
    internal static FSharpAsync<Unit> removeElementForDrive(string machineName, string path, string driveLetter, userData uid)
    {
        myLog.logPrint("drive removed: " + driveLetter + " (" + path + " on " + machineName + ")", null, false);
        return mainRec.rebuildAllFilePanelsWithoutSideTrees_updateCacheBefore();
    }

    internal sealed partial class RefreshDelay
    {
        /// <summary>
        /// Undoes the last deletion in the rules window: each deleted rule is added again with all
        /// its settings, then the rules list is refreshed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            userData uid = this.uid;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(rulesDialog.gLastDeletedRules, FSharpFunc<logicalRule, FSharpAsync<Unit>>.FromConverter(ru =>
            {
                FSharpAsync<dbFunctionsWithTransactions.addRuleResult> add = dbFunctionsWithTransactions.dbAddRule(
                    ru.ruName, ru.ruRegExpInContent, ru.ruPath, ru.ruRegExp, ListModule.Map(FSharpFunc<logicalTagWithColor, phTag>.FromConverter(t => t.ltcLt), ru.ruTags),
                    ru.ruPatterns.rpnPatterns, ru.ruPatternEnd, ru.ruPatternsNeg.rpnPatterns, ru.ruShowPopup, ru.ruIdUserOwner,
                    ru.ruPatterns.rpnWholeWord, ru.ruPatterns.rpnSearchInPath, ru.ruPatterns.rpnSearchInName, ru.ruPatterns.rpnSearchInContent,
                    ru.ruPatternsNeg.rpnWholeWord, ru.ruPatternsNeg.rpnSearchInPath, ru.ruPatternsNeg.rpnSearchInName, ru.ruPatternsNeg.rpnSearchInContent,
                    ru.ruStartDay, ru.ruStartMonth, ru.ruStartYear, ru.ruEndDay, ru.ruEndMonth, ru.ruEndYear, null);
                return AsyncPrimitives.MakeAsync(new AddRuleBindStep(add, new AddRuleResultHandler(uid)));
            }));
        }
    }

    // ---- Explorer's overlay icon handlers ----
    // STAND-IN: the overlay icon handlers are shell extensions outside this repository, and how
    // their cache messages reach them is not known. The message for handler n is written, under
    // the named mutex the workflow holds, to overlay_handler_n.xml in the temporary folder.

    /// <summary>
    /// A message from one of Explorer's overlay icon handlers; the refresh only checks that there
    /// was one.
    /// </summary>
    public sealed class messageFromOverlayHandler
    {
    }

    internal sealed partial class FileElementWriter
    {
        public int idHandler;
        public System.Xml.Linq.XElement xelMessaggioPerLOverlayHandler;

        internal FileElementWriter(int idHandler, System.Xml.Linq.XElement xelMessaggioPerLOverlayHandler)
        {
            this.idHandler = idHandler;
            this.xelMessaggioPerLOverlayHandler = xelMessaggioPerLOverlayHandler;
        }
    }

    internal sealed partial class DelayedHandlerWork
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            xelMessaggioPerLOverlayHandler.Save(Path.Combine(Path.GetTempPath(), "overlay_handler_" + idHandler + ".xml"));
            if (MiscBeforeDb.gLogOverlayHandlerEvents)
            {
                myLog.logPrint("cache update sent to overlay handler " + idHandler, null, false);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class CacheStampUpdate
    {
        /// <summary>
        /// Stamps the message with its time and group, then hands it on while holding the
        /// handler's mutex.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            xelMessaggioPerLOverlayHandler.Add(new System.Xml.Linq.XAttribute("time", curTime.Ticks), new System.Xml.Linq.XAttribute("msg_group_id", msgGroupId));
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, "overlay_handler_" + idHandler);
            mutex.WaitOne();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GuardedCacheUpdate(idHandler, xelMessaggioPerLOverlayHandler, mutex));
        }
    }

    internal sealed partial class BindFinalStep
    {
        internal BindFinalStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    // ---- Entry points of the start-up ----

    /// <summary>
    /// Handles the command line of this launch.
    /// </summary>
    public static FSharpAsync<manageCommandLineResult> manageCommandLine(FSharpList<string> args)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CommandLineArgsThunk(args));
    }

    /// <summary>
    /// A second launch of the program hands its command line to the running one.
    /// </summary>
    public static FSharpAsync<Unit> onStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new NextInstanceArgsHandler(e));
    }

    /// <summary>
    /// Shows the login window (or uses the given login when it is valid) and reads the data of
    /// the user who logged in; None when the user gave up.
    /// </summary>
    public static FSharpAsync<FSharpOption<userData>> showLoginDialogAndCheckDbVersion2(tabblesStartupResult startResult, FSharpOption<dbFunctionsWithTransactions.authResult> doNotShowWndLoginIfThisAuthResultIsOk)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ShowLoginDialogAsync(startResult, doNotShowWndLoginIfThisAuthResultIsOk));
    }

    /// <summary>
    /// After a valid login: records the user, checks the activation, then loads the data, the
    /// windows and the background jobs, and ends with the tray icon.
    /// </summary>
    public static FSharpAsync<Unit> continueAfterValidLogin(userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CriticalSectionStarter(uid));
    }

    /// <summary>
    /// Hands the functions that the earlier modules call through reference cells to them, connects
    /// the log, and shows the crash window for an error that the UI thread does not handle.
    /// </summary>
    public static void registerGlobalFunctions(System.Windows.Application app)
    {
        Tabbles_decl.gLogPrint.contents = FSharpOption<FSharpFunc<string, Unit>>.Some(LogPrinter.Instance);
        mainRec.gFillTabbleContextMenu2.contents = FSharpOption<FSharpFunc<userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>.Some(ContextMenuBuilder.Instance);
        mainRec.gFillFileContextMenu.contents = FSharpOption<FSharpFunc<ItemsControl, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>>.Some(FileContextMenuBuilder.Instance);
        mainRec.gFilePanelInit.contents = FSharpOption<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>.Some(FilePanelInitializer.Instance);
        mainRec.gTagCtsMaybeRecursiveAndCreateRulesAndPopup.contents = FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>.Some(TagCtsRulesPopup.Instance);
        mainRec.gShowTaggingPopupAux.contents = FSharpOption<FSharpFunc<appliedRuleGrouped, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpAsync<Unit>>>>>.Some(TaggingPopupShower.Instance);
        mainSplit2b.gRebuildFilePanel.contents = FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>.Some(FileRebuilder.Instance);
        mainSplit2b.gUiCreateTabbleElementOfAk.contents = FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>.Some(TabbleElementFactory.Instance);
        mainSplit2b.gonCtsDroppedOnAtomsOrVicev.contents = FSharpOption<FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTabble>, FSharpFunc<userData, FSharpAsync<Unit>>>>>.Some(CtsDropHandler.Instance);
        wndInvisible.gactivateSearchDesktop.contents = FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<logicalTabbleWithInitData, FSharpFunc<TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>.Some(SearchDesktopActivator.Instance);
        MiscAfterDb.guiOpenRulesDialog.contents = FSharpOption<FSharpFunc<FSharpOption<logicalRule>, FSharpFunc<userData, FSharpAsync<Unit>>>>.Some(RulesDialogOpener2.Instance);
        retry.gSaveDbBlocking.contents = FSharpOption<FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>>>.Some(SaveDbHandler.SaveDbInstance);
        retry.showPopup2.contents = FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<popupKind, FSharpFunc<Misc.popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<phTag>, Unit>>>>>>>>.Some(popupBeforeDb.PopupShower.Instance);
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Threading.DispatcherUnhandledExceptionEventHandler, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs>(
                new UnhandledExceptionHook(app), new UnhandledExceptionUnhook(app), DispatcherHandlerFactory.Instance)
            .AddHandler(new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(onUnhandledUiException));
    }

    private static void onUnhandledUiException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
        e.Handled = true;
        FSharpAsync.StartImmediate(crashOfBackgroundJob("user interface", e.Exception), null);
    }

    internal sealed partial class EmptyAsyncActivation
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    // ---- The background jobs of the user ----

    internal sealed partial class UserContextComputation
    {
        /// <summary>
        /// Starts the jobs that run for as long as the program does: the one that takes the
        /// changes seen in the file system into the database, the updater of the file panels,
        /// the smooth scroll, the processing of the file-system watchers' events, the reading of
        /// the tags of the documents they queue and the daily update check; then goes on with the
        /// end of the start-up.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(b.Delay(new DelayedStart(uid))), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(b.Delay(new UserDataAsyncStep(uid))), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(b.Delay(DelayedLoop.DelayedLoopInstance)), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(fsWatcher.taskCheProcessaGliEventiFileSystemWatcher), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(b.Delay(new DocumentTagsScanLoop(uid))), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(b.While(AlwaysTrue.Instance, b.Delay(DailyUpdateCheckPass.Instance))), null);
            FSharpAsync<Unit> rest = b.Delay(new UserRandomContext(uid, new Random()));
            return AsyncPrimitives.MakeAsync(new SequenceParts(b.Zero(), new ReturnSecondComputation2(rest)));
        }
    }

    /// <summary>
    /// One pass of the daily update check: the check, when a day has passed since the last one
    /// (a check never made counts as long ago), then the background and the sleep before the
    /// next pass.
    /// </summary>
    internal sealed class DailyUpdateCheckPass : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DailyUpdateCheckPass Instance = new DailyUpdateCheckPass();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpOption<DateTime> last = MiscAfterDb2.g_last_check_for_new_version;
            FSharpAsync<Unit> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DailyUpdateCheck(last == null ? DateTime.MinValue : last.Value));
            FSharpAsync<Unit> sleep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(StartDeclThenSleepStep.StartDeclThenSleepInstance);
            return AsyncPrimitives.MakeAsync(new BindTwoPartsStep(check, new ConstantComputationStep(sleep)));
        }
    }

    internal sealed partial class UserRandomContext
    {
        /// <summary>
        /// The last step of the start-up: the tray icon, with the kind of database in use, and
        /// the plug-ins of the plugins folder beside the program.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpOption<tabblesMode> mode = Tabbles_decl.gTabblesMode;
            string cloudOrLan = mode == null ? "unknown" : mode.Value.IsTmCloud ? "Cloud" : mode.Value.IsTmLan ? "Lan" : "Local";
            FSharpList<TaggerApi.IPlugin> plugins = loadPlugins(Path.Combine(Misc.g_tabbles_root_dir_common, "plugins"));
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new StartupContinuation(uid, cloudOrLan, plugins));
            return AsyncPrimitives.MakeAsync(new SequenceComputations(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(), new ReturnComputation2(rest)));
        }
    }

    /// <summary>
    /// The plug-ins in the assemblies (*.dll) of the folder: each public class that implements
    /// IPlugin, made with its parameterless constructor; none when there is no such folder.
    /// </summary>
    internal static FSharpList<TaggerApi.IPlugin> loadPlugins(string folder)
    {
        System.Collections.Generic.List<TaggerApi.IPlugin> plugins = new System.Collections.Generic.List<TaggerApi.IPlugin>();
        foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dll") : new string[0])
        {
            foreach (Type t in System.Reflection.Assembly.LoadFrom(file).GetExportedTypes())
            {
                if (t.IsClass && !t.IsAbstract && typeof(TaggerApi.IPlugin).IsAssignableFrom(t))
                {
                    plugins.Add((TaggerApi.IPlugin)Activator.CreateInstance(t));
                }
            }
        }
        return ListModule.OfSeq(plugins);
    }

    internal sealed class TrayMouseClickAdder : FSharpFunc<System.Windows.Forms.MouseEventHandler, Unit>
    {
        public System.Windows.Forms.NotifyIcon eventTarget;

        internal TrayMouseClickAdder(System.Windows.Forms.NotifyIcon eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.Forms.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseClick += eventDelegate;
            return null;
        }
    }

    internal sealed class TrayMouseClickRemover : FSharpFunc<System.Windows.Forms.MouseEventHandler, Unit>
    {
        public System.Windows.Forms.NotifyIcon eventTarget;

        internal TrayMouseClickRemover(System.Windows.Forms.NotifyIcon eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(System.Windows.Forms.MouseEventHandler eventDelegate)
        {
            eventTarget.MouseClick -= eventDelegate;
            return null;
        }
    }

    internal sealed class TrayMouseEventForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Forms.MouseEventArgs, Unit>>, System.Windows.Forms.MouseEventHandler>
    {
        internal static readonly TrayMouseEventForwarderFactory Instance = new TrayMouseEventForwarderFactory();

        public override System.Windows.Forms.MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Forms.MouseEventArgs, Unit>> callback)
        {
            return (s, e) => FSharpFunc<object, System.Windows.Forms.MouseEventArgs>.InvokeFast(callback, s, e);
        }
    }

    /// <summary>
    /// The menu of the tray icon: the history of the automatic tagging, and the exit.
    /// </summary>
    internal static FSharpAsync<Unit> openTrayMenu(userData uid)
    {
        ContextMenu cm = new ContextMenu();
        MenuItem history = new MenuItem { Header = sd(Resource1.history) };
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new ClickAdder(history), new ClickRemover(history), RoutedHandlerFactory.Instance)
            .AddHandler(new System.Windows.RoutedEventHandler(ShowMainWindowHandler.Invoke));
        MenuItem exit = new MenuItem { Header = sd(Resource1.exit_tabbles) };
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new ClickAdder(exit), new ClickRemover(exit), RoutedEventForwarderFactory.Instance)
            .AddHandler(new System.Windows.RoutedEventHandler(HideTrayIconHandler.Invoke));
        cm.Items.Add(history);
        cm.Items.Add(exit);
        cm.IsOpen = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    // ---- Opening the tabbles of an item ----

    public static FSharpAsync<Unit> openTabblesWindowWithGivenAks(FSharpList<phTabble> aks, userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TabblesOpenWorkflow(aks, uid));
    }

    // ---- Requests from Explorer ----
    // Nothing in the first commit receives these requests: how Explorer hands them over is not
    // known, so the two polls that would take them (ProbeLoop, RandomDelayContinuation) are not
    // started.

    internal sealed partial class UserDataStep
    {
        public userData UserInfo;

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class UserDataContinuation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class RandomDelayContinuation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new ChainedBinder(Tabbles_decl.bg(), new RandomDelayStep2(uid, rnd)));
        }
    }

    internal sealed partial class TagListContinuation
    {
        /// <summary>
        /// Tags the items of the request with the special tag.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<ctInDbFormat>> mcts)
        {
            if (mcts == null)
            {
                popup.showPopupNoLists(sd(Resource1.infoShort), sd(Resource1.tabblesCannotManageDoubleSlash), popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            phTabble.PhysicalSetCase set = tabble as phTabble.PhysicalSetCase;
            physicalTabbleSet.PtsTag ptsTag = set == null ? null : set.Item as physicalTabbleSet.PtsTag;
            if (ptsTag == null)
            {
                fail2<Unit>("the special tag is not a tag");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<dbFunctionsWithTransactions.tagResult> tagging = dbFunctionsWithTransactions.tagCtsInDbAndQueueForAddingMetadata("special tag from explorer", mcts.Value, FSharpList<phTag>.Cons(ptsTag.Item, FSharpList<phTag>.Empty));
            return AsyncPrimitives.MakeAsync(new TagResultBinder(tagging, TagResultHandler.Instance));
        }
    }

    internal sealed partial class ElementTagsFetcher
    {
        /// <summary>
        /// The files of the request (the path of each "file" child) and the Explorer window it
        /// came from; None when a path is a network share path, which is not handled.
        /// </summary>
        public override FSharpAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> Invoke(Unit unitVar)
        {
            FSharpList<string> paths = ListModule.OfSeq(System.Linq.Enumerable.Select(elementoDaGestire.Elements("file"), e => (string)e.Attribute("path")));
            int handle_explorer = (int?)elementoDaGestire.Attribute("handle_explorer") ?? 0;
            if (SeqModule.Exists(UncPathCheck.Instance, paths))
            {
                return AsyncPrimitives.MakeAsync(new OptionResult(null));
            }
            FSharpAsync<FSharpList<ctInDbFormat>> cts = Misc.execTasks(ListModule.Map(new DirectoryEntryFactory(uid), paths));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(cts, new ListToTupleStep(categorize, handle_explorer));
        }
    }
}

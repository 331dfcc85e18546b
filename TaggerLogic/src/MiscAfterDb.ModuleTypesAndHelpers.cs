using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types and members of MiscAfterDb that its other files use.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Why items are being taken out of the database: it tells the open file panels whether the
    /// items go away (deleted from disk) or only change their tags.
    /// </summary>
    public sealed class whyAreWeDeletingTheCtFromTheDb : FsStructural<whyAreWeDeletingTheCtFromTheDb>
    {
        private whyAreWeDeletingTheCtFromTheDb(int tag) : base(tag)
        {
        }

        public static whyAreWeDeletingTheCtFromTheDb WeAreDeletingTheCtFromDbBecauseDeletedFromDisk { get; } = new whyAreWeDeletingTheCtFromTheDb(0);
    }

    /// <summary>
    /// What the category dialog gives back: the colour and the name, if one was typed.
    /// </summary>
    public sealed class cad_dialog
    {
        public Color Color { get; }
        public FSharpOption<string> Name { get; }

        public cad_dialog(Color Color, FSharpOption<string> Name)
        {
            this.Color = Color;
            this.Name = Name;
        }
    }

    private static wndAppliedRules wndAppliedRules;

    /// <summary>
    /// The window listing the tagging rules applied lately; made, with its handlers, the first time
    /// it is needed.
    /// </summary>
    public static wndAppliedRules gWndAppliedRules => wndAppliedRules ?? (wndAppliedRules = Tabbles_logic.wireWndAppliedRules(new wndAppliedRules()));

    // ---- the suggested tabbles ----

    /// <summary>
    /// The suggested tabbles as the panels use them, out of the intermediate result of the query.
    /// </summary>
    internal sealed class SuggestedTabblesPart2Computation : FSharpFunc<Unit, FSharpAsync<suggestedTabblesComputationResult>>
    {
        public sqlServerInterop.suggestedTabblesCalculationOutputIntermediate data;

        internal SuggestedTabblesPart2Computation(sqlServerInterop.suggestedTabblesCalculationOutputIntermediate data)
        {
            this.data = data;
        }

        public override FSharpAsync<suggestedTabblesComputationResult> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new suggestedTabblesComputationResult(
                data.stcChildrenOfAk, data.stcParentsOfAk, data.stcAllSuggested, data.stcParentsOfAk2,
                data.stcAllSuggested2, data.stcChildrenOfAk2, data.stcInitDataOfTabble, data.stcTabblesInWs));
        }
    }

    /// <summary>
    /// Reads the tree of the tabbles the user sees (the tabbles with their data, and which tabble
    /// stands under which tag) and gives the suggested tabbles that start from aks.
    /// </summary>
    internal static FSharpAsync<suggestedTabblesComputationResult> suggestedTabblesOfTree<a>(string debugChiHaChiamato, Func<DataTable[], FSharpList<phTabble>> aks, a workspaceSpecialLogic, FSharpOption<FSharpList<activeTabbleAndData>> fpAts)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return dbFunctionsWithTransactions.procOfUser(debugChiHaChiamato, "computeSuggestedTabblesTreeForWorkspace", new sqlServerInterop.param[0], res =>
            builder.Bind(builder.Delay(new sqlServerInterop.BuildTabbleLookup(aks(res.tables), res.tables)),
                FSharpFunc<sqlServerInterop.suggestedTabblesCalculationOutputIntermediate, FSharpAsync<suggestedTabblesComputationResult>>.FromConverter(data =>
                    computeSuggestedTabblesPart2CalcolaOutmost(fpAts, workspaceSpecialLogic, data))));
    }

    /// <summary>
    /// The suggested tabbles of tabbles that some items have: those tabbles and the tags above them.
    /// Whose tags are seen (the subordinate users' too) is the database's choice for the user.
    /// </summary>
    internal sealed class SuggestedTabblesFromAssociatedComputation<a> : FSharpFunc<Unit, FSharpAsync<suggestedTabblesComputationResult>>
    {
        public string debugChiHaChiamato;
        public bool includeTagsOfSubordUsers;
        public FSharpList<phTabble> aksDirectlyAssociatedWithCts;
        public a workspaceSpecialLogic;
        public FSharpList<activeTabbleAndData> fpAts;

        internal SuggestedTabblesFromAssociatedComputation(string debugChiHaChiamato, bool includeTagsOfSubordUsers, FSharpList<phTabble> aksDirectlyAssociatedWithCts, a workspaceSpecialLogic, FSharpList<activeTabbleAndData> fpAts)
        {
            this.debugChiHaChiamato = debugChiHaChiamato;
            this.includeTagsOfSubordUsers = includeTagsOfSubordUsers;
            this.aksDirectlyAssociatedWithCts = aksDirectlyAssociatedWithCts;
            this.workspaceSpecialLogic = workspaceSpecialLogic;
            this.fpAts = fpAts;
        }

        public override FSharpAsync<suggestedTabblesComputationResult> Invoke(Unit unitVar)
        {
            return suggestedTabblesOfTree(debugChiHaChiamato, tables => aksDirectlyAssociatedWithCts, workspaceSpecialLogic, FSharpOption<FSharpList<activeTabbleAndData>>.Some(fpAts));
        }
    }

    /// <summary>
    /// The whole tree of the tabbles the user sees: every tabble is a starting point.
    /// </summary>
    internal sealed class SuggestedTabblesForWorkspaceComputation : FSharpFunc<Unit, FSharpAsync<suggestedTabblesComputationResult>>
    {
        public string debugChiHaChiamato;
        public bool includeTagsOfSubordUsers;
        public FSharpOption<FSharpList<activeTabbleAndData>> fpAts;

        internal SuggestedTabblesForWorkspaceComputation(string debugChiHaChiamato, bool includeTagsOfSubordUsers, FSharpOption<FSharpList<activeTabbleAndData>> fpAts)
        {
            this.debugChiHaChiamato = debugChiHaChiamato;
            this.includeTagsOfSubordUsers = includeTagsOfSubordUsers;
            this.fpAts = fpAts;
        }

        public override FSharpAsync<suggestedTabblesComputationResult> Invoke(Unit unitVar)
        {
            return suggestedTabblesOfTree(debugChiHaChiamato, tables => ListModule.OfSeq(tables[0].Rows.Cast<DataRow>()
                .Select(sqlServerInterop.tabbleInitDataOfDataRow).Where(o => o != null).Select(o => o.Value.ltiLt)), true, fpAts);
        }
    }

    /// <summary>
    /// Reads again every tabble with its parents and children into Misc.gAllTabblesWithTheirParentChildRels.
    /// </summary>
    internal sealed class RefreshGlobalTabbleCacheOperation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string debugInfoChiamante;

        internal RefreshGlobalTabbleCacheOperation(string debugInfoChiamante)
        {
            this.debugInfoChiamante = debugInfoChiamante;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                computeSuggestedTabblesForWorkspace2(debugInfoChiamante, Misc.gShowTagsOfSubordinateUsers, Misc.getUid(), null),
                FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>>.FromConverter(all =>
                    critSec(FSharpFunc<Unit, Unit>.FromConverter(_ =>
                    {
                        Misc.gAllTabblesWithTheirParentChildRels = FSharpOption<suggestedTabblesComputationResult>.Some(all);
                        return null;
                    }))));
        }
    }

    internal sealed class RenameFolderShortcutOperation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public logicalFolderShortcut lf;
        public string name;

        internal RenameFolderShortcutOperation(logicalFolderShortcut lf, string name)
        {
            this.lf = lf;
            this.name = name;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            userData uid = Misc.getUid();
            return sqlServerInterop.ccr_toDel(FSharpFunc<tabblesEntities, FSharpAsync<Unit>>.FromConverter(dd =>
                builder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    int? noAuth = null;
                    dd.renameFolderShortcut(lf.lfPath, lf.lfMachineName, name, uid.udUserName, uid.udPassword, ref noAuth);
                    Misc.failIfNoAuth(noAuth);
                    return builder.Zero();
                }))));
        }
    }

    // ---- purging items from the database ----

    /// <summary>
    /// Folders go with the items under them, the other items alone. Every caller wants the open
    /// file panels told (updateFpanels), which the purge always does.
    /// </summary>
    internal sealed class PurgeCtsOperation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks;
        public whyAreWeDeletingTheCtFromTheDb why;
        public bool updateFpanels;
        public IEnumerable<ctInDbFormat> cts;

        internal PurgeCtsOperation(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, bool updateFpanels, IEnumerable<ctInDbFormat> cts)
        {
            this.recalculateSuggestedAndUpdateAks = recalculateSuggestedAndUpdateAks;
            this.why = why;
            this.updateFpanels = updateFpanels;
            this.cts = cts;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            List<ctInDbFormat> all = cts.ToList();
            FSharpList<ctInDbFormat> folders = ListModule.OfSeq(all.Where(ct => ct is ctInDbFormat.CtFile && ((ctInDbFormat.CtFile)ct).Item.fiIsDir));
            FSharpList<ctInDbFormat> others = ListModule.OfSeq(all.Where(ct => !(ct is ctInDbFormat.CtFile && ((ctInDbFormat.CtFile)ct).Item.fiIsDir)));
            FSharpAsync<Unit> purgeFolders = folders.IsEmpty ? builder.Zero() : purgeCts.dbPurgeCtsAndDescendants_CAREFUL_deletesOtherPeopleTagging(recalculateSuggestedAndUpdateAks, why, folders);
            FSharpAsync<Unit> purgeOthers = others.IsEmpty ? builder.Zero() : purgeCts.dbPurgeCtsWithoutDescendants_CAREFUL_removesTaggingMadeByOthers(recalculateSuggestedAndUpdateAks, why, others);
            return builder.Bind(purgeFolders, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => purgeOthers));
        }
    }

    public static partial class purgeCts
    {
        /// <summary>
        /// Takes the items and the items under them out of the database, through the procedure
        /// that goes with deleteCtsNoChildren.
        /// </summary>
        internal sealed class ExecuteDeleteCtsProc : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks;
            public whyAreWeDeletingTheCtFromTheDb why;
            public FSharpList<ctInDbFormat> cts;

            internal ExecuteDeleteCtsProc(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, FSharpList<ctInDbFormat> cts)
            {
                this.recalculateSuggestedAndUpdateAks = recalculateSuggestedAndUpdateAks;
                this.why = why;
                this.cts = cts;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                userData ud = Misc.getUid();
                var parameters = ListModule.OfArray(new[]
                {
                    sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@uname", ud.udUserName)),
                    sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", ud.udPassword)),
                    sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", 0)),
                    sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@ct", new AddCtRowsToTable(cts)))
                });
                FSharpAsync<sqlServerInterop.storedProcResult> procResult = sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, "", "deleteCtsAndChildren", parameters);
                return AsyncPrimitives.MakeAsync(new BindTagsResultAsync(procResult, new HandleTagsResult(recalculateSuggestedAndUpdateAks, why, cts)));
            }
        }

        /// <summary>
        /// The answer of a purge: the tags the purged items had (first table) and the items
        /// purged (second table) go to the file panels and to the suggested area.
        /// </summary>
        internal sealed class HandleTagsResult : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Unit>>
        {
            public Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks;
            public whyAreWeDeletingTheCtFromTheDb why;
            public FSharpList<ctInDbFormat> cts;

            internal HandleTagsResult(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, FSharpList<ctInDbFormat> cts)
            {
                this.recalculateSuggestedAndUpdateAks = recalculateSuggestedAndUpdateAks;
                this.why = why;
                this.cts = cts;
            }

            public override FSharpAsync<Unit> Invoke(sqlServerInterop.storedProcResult res)
            {
                FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                Misc.failIfNoAuth((int)ListUtils.pickUnico(IsNoAuthParameter.Instance, res.outParams).Value);
                myLog.logPrint("purged cts: " + string.Join(", ", cts.Select(CtDebugString.Instance.Invoke)), null, false);
                FSharpAsync<FSharpList<phTabble>> tags = res.tables.Length > 0 ? sqlServerInterop.phTabbleOfDataTables(new[] { res.tables[0] }) : builder.Return(FSharpList<phTabble>.Empty);
                FSharpAsync<FSharpList<ctInDbFormat>> purged = res.tables.Length > 1 ? sqlServerInterop.ctsOfDataTables(null, new[] { res.tables[1] }) : builder.Return(FSharpList<ctInDbFormat>.Empty);
                return builder.Bind(tags, FSharpFunc<FSharpList<phTabble>, FSharpAsync<Unit>>.FromConverter(aks =>
                    builder.Bind(purged, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>.FromConverter(purgedCts =>
                        AsyncPrimitives.MakeAsync(new BindPurgeAsync(
                            critSec(new PurgeCompletion(recalculateSuggestedAndUpdateAks, why, cts, dbFunctionsWithTransactions.tagsOfTabbles(aks), purgedCts)),
                            CompleteUnitAsyncFactory.Instance))))));
            }
        }

        internal sealed class BindTagsResultAsync : AsyncBinding<Unit, sqlServerInterop.storedProcResult> { internal BindTagsResultAsync(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Unit>> binder) : base(computation, binder) { } }
    }

    // ---- the folders excluded from automatic tagging ----

    public static partial class foldersToExclude
    {
        /// <summary>
        /// The window of the folders excluded from automatic tagging; showWindow opens it.
        /// </summary>
        internal static Window win;

        /// <summary>
        /// Shows the window over owner; when a folder was added, the cached list is dropped and the
        /// file panels are closed and one is opened again.
        /// </summary>
        internal static FSharpAsync<Unit> showWindow(Window owner, FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps, FSharpFunc<userData, FSharpAsync<Unit>> createOrActivateFp, userData uid)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                FSharpRef<bool> dirty = new FSharpRef<bool>(false);
                wndFoldersToExclude w = new wndFoldersToExclude { Owner = owner };
                w.btn_add.Click += new RoutedEventHandler(new FolderBrowseClickHandler(uid, dirty).Invoke);
                win = w;
                return AsyncPrimitives.MakeAsync(new SequenceAsyncUnit(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(ShowWindowDialogAsync.Instance), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                    dirty.contents ? AsyncPrimitives.MakeAsync(new SequenceAsyncUnit(new UserDataAsyncStep(uid).Invoke(null), new CloseAndActivateState(closeAllFps, createOrActivateFp, uid))) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero())));
            }));
        }

        /// <summary>
        /// Forgets the cached list of the user's excluded folders, so the next read asks the database.
        /// </summary>
        internal static FSharpAsync<Unit> refreshListOfFoldersToExclude(userData uid, FSharpOption<Window> w)
        {
            dbFunctionsWithTransactions.removeItemFromCacheFoldersToWatch.Invoke(new Tuple<userData, bool>(uid, true));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal sealed class SetDirtyFlag : FSharpFunc<Unit, Unit>
        {
            public FSharpRef<bool> dirty;

            internal SetDirtyFlag(FSharpRef<bool> dirty)
            {
                this.dirty = dirty;
            }

            public override Unit Invoke(Unit unitVar)
            {
                dirty.contents = true;
                return null;
            }
        }

        /// <summary>
        /// After the excluded folders changed: the file panels are closed and one is opened again
        /// for the user.
        /// </summary>
        internal sealed partial class CloseAndActivateState
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(closeAllFps.Invoke(null), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => createOrActivateFp.Invoke(uid)));
            }
        }
    }

    // ---- deleting files from disk ----

    internal sealed partial class MouseCallbackHolder
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public MouseCallbackHolder(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
    }

    /// <summary>
    /// A file that could not be sent to the recycle bin: one no longer there goes to the files not
    /// found, one whose deletion the user cancelled to the files cancelled; any other error is raised.
    /// </summary>
    internal static FSharpAsync<Unit> handleFileNotRecycled(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, fileInDbFormat f, Exception x)
    {
        if (x is System.IO.FileNotFoundException || x is System.IO.DirectoryNotFoundException)
        {
            files_not_found.contents = FSharpList<fileInDbFormat>.Cons(f, files_not_found.contents);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        if (x is OperationCanceledException)
        {
            files_canceled.contents = FSharpList<fileInDbFormat>.Cons(f, files_canceled.contents);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
        return null;
    }

    /// <summary>
    /// Deletes items from disk and database: under a
    /// progress window that can cancel, the items leave the database and their files go to the
    /// recycle bin; at the end the user hears of the files not found or cancelled.
    /// </summary>
    public static FSharpAsync<Unit> uiDeleteCtsFromDiskAndDb(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, IEnumerable<ctInDbFormat> cts, FSharpOption<wnd_file_panel> fp)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedCtsState(recalcSuggested, cts, fp));
    }

    internal sealed partial class SuggestedCtsState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpList<ctInDbFormat> all = ListModule.OfSeq(cts);
            FSharpRef<FSharpList<fileInDbFormat>> filesNotFound = new FSharpRef<FSharpList<fileInDbFormat>>(FSharpList<fileInDbFormat>.Empty);
            FSharpRef<FSharpList<fileInDbFormat>> filesCanceled = new FSharpRef<FSharpList<fileInDbFormat>>(FSharpList<fileInDbFormat>.Empty);
            FSharpRef<FSharpList<object>> filesOnUnmountedDisks = new FSharpRef<FSharpList<object>>(FSharpList<object>.Empty);
            FSharpAsync<Tuple<bool, FSharpOption<Unit>>> operation = progressBar.executeLongBlockingOperation(null, FSharpOption<double>.Some(all.Length),
                new PurgeCtsWithProgress(recalcSuggested, all, filesNotFound, filesCanceled),
                new MissingFilesReporter(filesNotFound, filesOnUnmountedDisks, filesCanceled), null,
                FilePanel == null ? null : FSharpOption<Window>.Some(FilePanel.Value));
            return AsyncPrimitives.MakeAsync(new AsyncBindTupleStep(operation, EmptyAsyncStep.Instance));
        }
    }

    /// <summary>
    /// Whether the line at this index of the applied rules window is about oldFile.
    /// </summary>
    internal sealed partial class IsOldFileIndexFilter
    {
        public override bool Invoke(int i)
        {
            ucRuleListItem item = gWndAppliedRules.lbRules.Items[i] as ucRuleListItem;
            return item != null && item.AppliedRule != null && item.AppliedRule.Value.argFi.Equals(oldFile);
        }
    }

    // ---- registration and the reminder ----

    /// <summary>
    /// The licence data that a bought version carries; the free versions carry none.
    /// </summary>
    internal static licenseData licenseOfVersion(tabbles_version_you_have_bought v)
    {
        switch (v)
        {
            case tabbles_version_you_have_bought.Tv_corporate_v4 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_business_v4 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_student_v4 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_home_v4 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_basicNew_v4 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_corporate_v5 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_pro_v5 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_basic_v5 x: return x.Item;
            case tabbles_version_you_have_bought.Tv_student_v5 x: return x.Item;
            case tabbles_version_you_have_bought.Cv_corporate x: return x.Item;
            case tabbles_version_you_have_bought.Cv_business x: return x.Item;
            case tabbles_version_you_have_bought.Cv_basic x: return x.Item;
        }
        return fail2<licenseData>("no licence data in a free version j4k5l6");
    }

    /// <summary>
    /// A serial that parsed well is activated in the database for the user; the database's answer
    /// decides between success and the licence errors.
    /// </summary>
    internal static FSharpAsync<Unit> abwp(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag, wnd_register window, serial_parse_result res, Unit unitVar)
    {
        tabbles_version_you_have_bought version = ((serial_parse_result.Spr_good)res).Item;
        userData uid = Misc.getUid();
        FSharpAsync<int> activate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CorporateActivationToDelete(licenseOfVersion(version), uid));
        return AsyncPrimitives.MakeAsync(new ErrorCodeBindStep(activate, new LicenseErrorHandler(onRegSuccessfulCloseNag, window, version, uid)));
    }

    /// <summary>
    /// Opens the window where the user types a serial; a serial accepted calls onRegSuccessfulCloseNag.
    /// Its other button frees the user's activation key and closes the window.
    /// </summary>
    public static void ui_show_register_wnd_no_registry(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag)
    {
        wnd_register window = new wnd_register();
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AddClickHandler(window.btnRemoveActivation), new RemoveClickHandler(window.btnRemoveActivation), RoutedEventHandlerFactory.Instance)
            .AddHandler(new RoutedEventHandler(new RegisterClickHandler(window).Invoke));
        window.btn_register.Click += new RegisterClickHandler2(onRegSuccessfulCloseNag, window).Invoke;
        window.ShowDialog();
    }

    internal sealed partial class NagDisplayAsync<TParent>
    {
        /// <summary>
        /// Builds the reminder window (owner, text, buttons) and shows it; when it closes the
        /// reminder counts as no longer visible.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wndNagScr window = new wndNagScr();
            if (parent != null)
            {
                window.Owner = parent.Value;
            }
            TextBlock message = ((Panel)window.Content).Children.OfType<TextBlock>().FirstOrDefault(t => t != window.lblTitle);
            if (message != null && !string.IsNullOrEmpty(text))
            {
                message.Text = text;
            }
            if (showHideBtnBuyAndEnterSerial.IsHideBtnBuyAndEnterSerial)
            {
                window.btnBuy.Visibility = Visibility.Collapsed;
                window.btnEnterSerial.Visibility = Visibility.Collapsed;
            }
            FSharpRef<bool> canClose = new FSharpRef<bool>(false);
            window.btnBuy.Click += new BuyButtonHandler(window).Invoke;
            window.btnEnterSerial.Click += new RegisterCloseHandler(window, canClose).Invoke;
            window.btnClose.Click += new WindowCloser(window).Invoke;
            window.Closed += AsyncEventStarter.Invoke;
            return new NagTitleAsync(nagTitle, window).Invoke(null);
        }
    }

    internal static FSharpAsync<Unit> HandleAsyncException(Exception x)
    {
        return Misc.showCrashDialog(x, null, "nag window");
    }

    internal static FSharpAsync<Unit> showErrorAsync(Exception x)
    {
        return Misc.showCrashDialog(x, null, "nag");
    }

    // ---- other windows ----

    /// <summary>
    /// The letters of the drives that the organisation counts as network drives.
    /// </summary>
    internal sealed partial class NetworkDriveLettersLoader
    {
        public override FSharpAsync<FSharpList<string>> Invoke(Unit unitVar)
        {
            return dbFunctionsWithTransactions.procOfUser("getNetworkDrivesOrgLevel", "getNetworkDrivesOrgLevel", new sqlServerInterop.param[0], res =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(res.tables.Length == 0
                    ? FSharpList<string>.Empty
                    : ListModule.OfSeq(res.tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])))));
        }
    }

    /// <summary>
    /// Opens the users window with the quick-dialog functions it was built with, owned by the file panel.
    /// </summary>
    internal sealed partial class ManageUsersWindowState<a, b, c, d, e, f, g, h, i, j, k>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return new ShowManageUsersWindowAsync<a, b, c, e, f, g, h, i, j, k>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurpose,
                computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick,
                openTabbleContextMenu2, ui_create_tabble_on_the_fly, showManageUsersWindow, filePanel).Invoke(null);
        }
    }

    // ---- creating tags in a batch, or from folder names ----

    /// <summary>
    /// Creates the tag newTagName for the user, with the task's colour, on the workspace; true
    /// when it was created.
    /// </summary>
    internal static FSharpAsync<bool> createTagForTask(tabblesEntities dd, userData uid, string newTagName, int idColor)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<bool>>.FromConverter(_ =>
        {
            byte? r = null, g = null, b = null;
            int? error = null, noAuth = null;
            string errFshName = null;
            dd.createTabble(uid.udUserName, uid.udPassword, uid.udUserName, newTagName, null, null, null, null, null, idColor, 1, ref r, ref g, ref b, ref error, ref errFshName, ref noAuth).ToList();
            Misc.failIfNoAuth(noAuth);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(error == null);
        }));
    }

    /// <summary>
    /// createTagForTask with the colour of a batch task or of a folder-names task.
    /// </summary>
    internal class CreateTagForEntities : FSharpFunc<tabblesEntities, FSharpAsync<bool>>
    {
        public userData uid;
        public int idColor;
        public string newTagName;

        internal CreateTagForEntities(userData uid, taskCreateTagsWithFolderNamesAndThenTagFolders task, string newTagName) : this(uid, task.tctIdColor, newTagName)
        {
        }

        protected CreateTagForEntities(userData uid, int idColor, string newTagName)
        {
            this.uid = uid;
            this.idColor = idColor;
            this.newTagName = newTagName;
        }

        public override FSharpAsync<bool> Invoke(tabblesEntities dd)
        {
            return createTagForTask(dd, uid, newTagName, idColor);
        }
    }

    internal sealed class DeleteExistingTagQuery : CreateTagForEntities
    {
        internal DeleteExistingTagQuery(userData uid, taskCreateTagsInBatch task, string newTagName) : base(uid, task.tcbIdColor, newTagName)
        {
        }
    }

    /// <summary>
    /// After one parent link: a refused link is logged, and the bar moves through 0.2 to 1, one
    /// equal step per link.
    /// </summary>
    internal class AddParentResultHandler : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
    {
        public System.Windows.Controls.ProgressBar pb;
        public FSharpRef<int> iTag;
        public double countTagsF;
        public phTag tagPar;

        internal AddParentResultHandler(taskCreateTagsWithFolderNamesAndThenTagFolders task, FSharpRef<int> iTag, double countTagsF, phTabble tabbleAppenaCreato, phTag tagPar)
            : this(task.tctPb, iTag, countTagsF, tagPar)
        {
        }

        protected AddParentResultHandler(System.Windows.Controls.ProgressBar pb, FSharpRef<int> iTag, double countTagsF, phTag tagPar)
        {
            this.pb = pb;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.tagPar = tagPar;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addParentResult res)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (res.Tag != dbFunctionsWithTransactions.addParentResult.Tags.AddParentOk)
            {
                myLog.logPrint("add parent ignored: " + res + " " + tagPar.pgName, null, false);
            }
            iTag.contents = iTag.contents + 1;
            return builder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                if (countTagsF > 0.0)
                {
                    pb.Value = 0.2 + (1.0 - 0.2) / countTagsF * iTag.contents;
                }
                return builder.Zero();
            }));
        }
    }

    internal sealed class AddParentResultStep : AddParentResultHandler
    {
        internal AddParentResultStep(taskCreateTagsInBatch task, FSharpRef<int> iTag, double countTagsF, phTabble tabbleAppenaCreato, phTag tagPar)
            : base(task.tcbPb, iTag, countTagsF, tagPar)
        {
        }
    }

    internal sealed partial class AddParentTagStep
    {
        public userData uid;
        public taskCreateTagsInBatch task;
        public FSharpRef<int> iTag;
        public double countTagsF;
        public phTabble tabbleAppenaCreato;
        public phTag tagPar;

        internal AddParentTagStep(userData uid, taskCreateTagsInBatch task, FSharpRef<int> iTag, double countTagsF, phTabble tabbleAppenaCreato, phTag tagPar)
        {
            this.uid = uid;
            this.task = task;
            this.iTag = iTag;
            this.countTagsF = countTagsF;
            this.tabbleAppenaCreato = tabbleAppenaCreato;
            this.tagPar = tagPar;
        }
    }

    /// <summary>
    /// After a tag of the batch was created: the counter advances and the tag gets its parents.
    /// </summary>
    internal sealed partial class ProgressBoolStep
    {
        public override FSharpAsync<Unit> Invoke(bool tagCreated)
        {
            iTag.contents = iTag.contents + 1;
            return AsyncPrimitives.MakeAsync(new BindAsyncStep2(disp(), new UpdateProgressStep(uid, ud, task, iTag, countTagsF, newTagName)));
        }
    }

    // ---- after importing an export ----

    internal sealed partial class CacheRebuildClosure<c>
    {
        /// <summary>
        /// The tabbles and their relations are read again, then the file panels and side trees rebuilt.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(c imported)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("after import xml"),
                FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => rebuildAllFilePanelsAndSideTrees_updateCacheBefore.Invoke(null)));
        }
    }

    /// <summary>
    /// Sends a report that is not a crash (a job that went well) to the makers' database; a
    /// failure to send is ignored.
    /// </summary>
    public static FSharpAsync<Unit> sendNonCrashReportFromWithinTabbles(string text)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ReportUploadAsync(text));
    }

    /// <summary>
    /// After items got tags: the suggested area learns of the tags (unless recalc says not to)
    /// and the file panels are updated.
    /// </summary>
    public static FSharpAsync<Unit> afterCtsTagged(Misc.recalculateSuggestedAndUpdateAks recalc, FSharpList<phTag> existingTags)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedRecalcAsync(recalc, existingTags));
    }

    /// <summary>
    /// After items lost tags: the suggested area learns of the removed tags (unless recalc says
    /// not to) and the file panels are updated.
    /// </summary>
    public static FSharpAsync<Unit> afterUntagTaggables(Misc.recalculateSuggestedAndUpdateAks recalc, FSharpList<phTag> tabbleRimossi)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SuggestedTagsRemovalAsync(recalc, tabbleRimossi));
    }

    // ---- tagging or untagging a folder ----

    /// <summary>
    /// Applies the rules to one file; the file's popup is shown as the task says.
    /// </summary>
    internal static FSharpAsync<Unit> applyTaskRulesToFile<b>(FSharpFunc<FSharpOption<b>, FSharpFunc<fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, userData uid, taskRules tr, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, fileInDbFormat file)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ApplyRulesToFileStep<b>(applyRulesToSingleFileAndShowPopup, uid, tr, mustAbort, file));
    }

    /// <summary>
    /// How many items go to the database in one call when a folder is tagged or untagged.
    /// </summary>
    internal const int folderTaggingChunkSize = 100;

    /// <summary>
    /// The files found under the folder are tagged (or untagged) in chunks; at the end the user
    /// is told how many changed, and the task leaves the window.
    /// </summary>
    internal sealed partial class TagLoopState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<Unit> work;
            if (iterCtsResult.Tag == Misc.iterCtsResult.IcrUserAborted.Tag)
            {
                work = builder.Zero();
            }
            else
            {
                ctInDbFormat[] cts = allFilesToTag.Select(f => ctInDbFormat.NewCtFile(f)).ToArray();
                FSharpList<ctInDbFormat[]> chunks = ListModule.OfArray(ArrayModule.ChunkBySize(folderTaggingChunkSize, cts));
                double numChunksFloat = chunks.Length;
                FSharpAsync<Unit> tagOrUntag;
                if (TagFolder.taIsTagging)
                {
                    FSharpAsync<FSharpList<dbFunctionsWithTransactions.tagResult>> results = Misc.selsomAsync(Misc.execTasks(ListModule.MapIndexed(new ChunkTagFunction(TagFolder, chunks, numChunksFloat), chunks)));
                    tagOrUntag = builder.Bind(results, FSharpFunc<FSharpList<dbFunctionsWithTransactions.tagResult>, FSharpAsync<Unit>>.FromConverter(res =>
                    {
                        int howMany = res.OfType<dbFunctionsWithTransactions.tagResult.Tagged>().Sum(r => r.ctsWhichIncreasedTheirTags.Length);
                        return AsyncPrimitives.MakeAsync(new StringBindUnitAsync(builder.Delay(new TaskFolderNameAsync(TagFolder)), new TabbleCountContinuation(howMany)));
                    }));
                }
                else
                {
                    tagOrUntag = builder.Delay(new TagChunksAsync2(TagFolder, chunks, numChunksFloat));
                }
                work = AsyncPrimitives.MakeAsync(new TryWithUnitAsync3(tagOrUntag));
            }
            return AsyncPrimitives.MakeAsync(new SequenceAsync(work, new RemoveTaskAsync(nextTask, removeTaskFromWnd)));
        }
    }

    internal sealed partial class ChunkTaggingState
    {
        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>> Invoke(Unit unitVar)
        {
            FSharpAsync<dbFunctionsWithTransactions.tagResult> tagging = dbFunctionsWithTransactions.dbTagCtsWithoutDescendants("tag folder", dbFunctionsWithTransactions.skipTags.SkipTagsForWhichYouDontHavePermission, Misc.getUid(), ListModule.OfArray(chunk), TaskFolder.taLabels);
            return AsyncPrimitives.MakeAsync(new AsyncBindOptionTag(tagging, FSharpFunc<dbFunctionsWithTransactions.tagResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.tagResult>>>.FromConverter(r =>
                AsyncPrimitives.MakeAsync(new AsyncReturnOptionTag(FSharpOption<dbFunctionsWithTransactions.tagResult>.Some(r))))));
        }
    }

    /// <summary>
    /// Tells the user how many files of the folder got the tags.
    /// </summary>
    internal sealed partial class TabbleCountContinuation
    {
        public override FSharpAsync<Unit> Invoke(string folderName)
        {
            popup.showPopupNoLists(sd(Resource1.completed), folderName + ": " + sd(Resource1.tagged) + " " + howManyCtsIncreasedTheirTabbles, popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class ChunkTagFunction2
    {
        public taskTagFolder TagFolder;
        public FSharpList<ctInDbFormat[]> chunks;
        public double numChunksFloat;

        internal ChunkTagFunction2(taskTagFolder tagFolder, FSharpList<ctInDbFormat[]> chunks, double numChunksFloat)
        {
            this.TagFolder = tagFolder;
            this.chunks = chunks;
            this.numChunksFloat = numChunksFloat;
        }
    }

    /// <summary>
    /// One chunk of the untagging: the bar shows the chunk's place, a cancel stops the task, then
    /// the folder's labels leave the chunk's items.
    /// </summary>
    internal sealed class ReportChunkProgressAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>>>
    {
        public taskTagFolder TagFolder;
        public FSharpList<ctInDbFormat[]> chunks;
        public double numChunksFloat;
        public int i;
        public ctInDbFormat[] chunk;

        internal ReportChunkProgressAsync(taskTagFolder tagFolder, FSharpList<ctInDbFormat[]> chunks, double numChunksFloat, int i, ctInDbFormat[] chunk)
        {
            this.TagFolder = tagFolder;
            this.chunks = chunks;
            this.numChunksFloat = numChunksFloat;
            this.i = i;
            this.chunk = chunk;
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            double value = numChunksFloat == 0.0 ? 1.0 : i / numChunksFloat;
            return builder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>>>.FromConverter(_ =>
            {
                TagFolder.taPb.Value = value;
                return builder.Bind(currentTaskCancelRequested(null), FSharpFunc<bool, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>>>.FromConverter(mustAbort =>
                {
                    if (mustAbort)
                    {
                        throw new UserAbortedTaggingFileChunks();
                    }
                    return builder.Bind(dbFunctionsWithTransactions.dbUntagCtsWithoutDescendants(TagFolder.taLabels, ListModule.OfArray(chunk)),
                        FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>>>.FromConverter(r =>
                            builder.Return(FSharpOption<dbFunctionsWithTransactions.untagResultSingleFile>.Some(r))));
                }));
            }));
        }
    }

    internal sealed partial class ApplyResultsBinder
    {
        public override FSharpAsync<Unit> Invoke(FSharpList<dbFunctionsWithTransactions.untagResultSingleFile> resTaggingL)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TaggingResultsState(TagFolder, resTaggingL));
        }
    }

    /// <summary>
    /// Counts the items that lost tags and tells the user, under the folder's name.
    /// </summary>
    internal sealed partial class TaggingResultsState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            int howMany = resTaggingL.OfType<dbFunctionsWithTransactions.untagResultSingleFile.UrOk>().Sum(r => r.Item.Length);
            return AsyncPrimitives.MakeAsync(new BindStringAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new GetTagFolderNameAsync(TagFolder)), new DecreaseTabblesBinder(howMany)));
        }
    }

    internal sealed partial class DecreaseTabblesBinder
    {
        public override FSharpAsync<Unit> Invoke(string folderName)
        {
            popup.showPopupNoLists(sd(Resource1.completed), folderName + ": " + sd(Resource1.untag) + " " + howManyCtsDecreasedTheirTabbles, popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A cancelled tagging only says so; any other error is shown as a crash.
    /// </summary>
    internal static FSharpAsync<Unit> HandleTaggingException(Exception x)
    {
        if (x is UserAbortedTaggingFileChunks || x is UserAbortedGenericTask)
        {
            popup.showPopupNoLists(sd(Resource1.infoShort), sd(Resource1.canceled), popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        return Misc.showCrashDialog(x, null, "tag folder");
    }

    // ---- resyncing the files ----

    internal sealed partial class FileCountsLoader
    {
        public userData uid;
        public fileInDbFormat fi;
        public tabblesEntities dd;

        internal FileCountsLoader(userData uid, fileInDbFormat fi, tabblesEntities dd)
        {
            this.uid = uid;
            this.fi = fi;
            this.dd = dd;
        }
    }

    internal sealed class NullableIntPairSuccess : AsyncValue<Tuple<int?, int?>> { internal NullableIntPairSuccess(Tuple<int?, int?> value) : base(value) { } }

    /// <summary>
    /// Resyncs every file of the organisation (the list the database gives; empty for a user who
    /// is not a supervisor), one after the other, then takes the task off the window.
    /// </summary>
    internal sealed partial class ResyncOrgFilesRun
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<Unit> resync = builder.Bind(builder.Delay(dbFunctionsWithTransactions.GetFilesInOrgAsync.Instance),
                FSharpFunc<Tuple<int, FSharpList<fileAndTags>>, FSharpAsync<Unit>>.FromConverter(res =>
                {
                    FSharpList<fileInDbFormat> files = ListModule.Map(FSharpFunc<fileAndTags, fileInDbFormat>.FromConverter(f => f.fatFile), res.Item2);
                    return builder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                    {
                        ta.tarPb.Minimum = 0.0;
                        ta.tarPb.Maximum = files.Length;
                        ta.tarPb.IsIndeterminate = false;
                        return builder.For(files, new ResyncFileEntry(uid, ta, new FSharpRef<int>(0)));
                    }));
                }));
            return AsyncPrimitives.MakeAsync(new AsyncSequenceNext(resync, new RemoveTaskThenNext(nextTask, removeTaskFromWnd, ta)));
        }
    }
}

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
/// The members of MiscAfterDb that its files use and no file held (issue 9).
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
    public sealed class cad_dialog : IEquatable<cad_dialog>, System.Collections.IStructuralEquatable
    {
        public Color abyl { get; }
        public FSharpOption<string> abym { get; }

        public cad_dialog(Color abyl, FSharpOption<string> abym)
        {
            this.abyl = abyl;
            this.abym = abym;
        }

        public bool Equals(cad_dialog obj) => obj != null && abyl.Equals(obj.abyl) && Equals(abym, obj.abym);
        public override bool Equals(object obj) => Equals(obj as cad_dialog);
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as cad_dialog);
        public override int GetHashCode() => abyl.GetHashCode() ^ (abym == null ? 0 : abym.Value.GetHashCode());
        public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
    }

    private static wndAppliedRules wndAppliedRules;

    /// <summary>
    /// The window listing the tagging rules applied lately; made the first time it is needed.
    /// </summary>
    public static wndAppliedRules gWndAppliedRules => wndAppliedRules ?? (wndAppliedRules = new wndAppliedRules());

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

        internal sealed class BindTagsResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<sqlServerInterop.storedProcResult> computation;
            public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Unit>> binder;

            internal BindTagsResultAsync(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, binder);
            }
        }
    }

    // ---- the folders excluded from automatic tagging ----

    public static partial class foldersToExclude
    {
        /// <summary>
        /// The window listing the folders excluded from automatic tagging; nothing in these modules
        /// opens it.
        /// </summary>
        internal static Window win;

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
    internal static FSharpAsync<Unit> abwk(FSharpRef<FSharpList<fileInDbFormat>> files_not_found, FSharpRef<FSharpList<fileInDbFormat>> files_canceled, fileInDbFormat f, Exception x)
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
    /// After the items changed their tags: the open file panels show their new tags.
    /// </summary>
    internal sealed partial class SuggestedCtsState
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Misc.gCtsToUpdateInFpanelsBecauseTheyChangedTabbles.Enqueue(new Misc.operationUpdateTagsOfCts(ListModule.OfSeq(cts), DateTime.Now));
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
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
    /// </summary>
    public static void ui_show_register_wnd_no_registry(FSharpFunc<Unit, Unit> onRegSuccessfulCloseNag)
    {
        wnd_register window = new wnd_register();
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
    internal sealed partial class UserTabblesLoader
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
    internal sealed partial class QuickOpenDialogState<a, b, c, d, e, f, g, h, i, j, k>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return new ShowManageUsersWindowAsync<a, b, c, e, f, g, h, i, j, k>(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, uiChooseTabblesGeneralPurpose,
                computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick,
                openTabbleContextMenu2, ui_create_tabble_on_the_fly, showManageUsersWindow, filePanel).Invoke(null);
        }
    }
}

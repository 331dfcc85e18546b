/*
 * Static helpers for the tagger UI. They turn export, registry and Win32 errors into popups or log
 * entries, register and check the Windows autostart entry under the current user's Run key, and
 * wrap work in F# async computations built from small FSharpFunc closure classes. Several
 * properties read and write global state kept in AppGlobals. The nested closures form a pipeline
 * for the applied-rules list: CreateRuleItemFromImage builds a list item with an icon and fills
 * its label, then AddRuleItemAsync inserts it at the top under an exception handler and trims the
 * list to 30 entries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Runtime.ExceptionServices;
using Microsoft.Win32;
using System.ComponentModel;
using System.IO;
using Path = System.IO.Path;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Quotations;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using TaggerLibCSharp;
using Caching;

public static partial class mainSplit1
{
    /// <summary>
    /// These properties hold no state of their own; each get and set goes straight to the matching
    /// AppGlobals field, so every reader sees the same value.
    /// </summary>
    public static Size g_size_quick_link { get => AppGlobals.gSizeQuickLink; set => AppGlobals.gSizeQuickLink = value; }

    public static Size g_size_quick_add_bookmark { get => AppGlobals.gSizeQuickAddBookmark; set => AppGlobals.gSizeQuickAddBookmark = value; }

    public static bool g_text_with_tabbles_visible { get => AppGlobals.gTextWithTabblesVisible; set => AppGlobals.gTextWithTabblesVisible = value; }

    /// <summary>
    /// Maps an export failure to user feedback and returns an async bool produced by a callback
    /// chosen per case. Unauthorized access and missing directories show an error popup, while any
    /// other exception is only written to the log.
    /// </summary>
    internal static FSharpAsync<bool> HandleExportException(Exception ecc)
    {
        if (ecc is UnauthorizedAccessException)
        {
            UnauthorizedAccessException e = (UnauthorizedAccessException)ecc;
            // The localized prefix is joined to the exception's own message with a single space.
            string str2 = Tabbles_decl.sd(TaggerLibCSharp.Resource1.unauthorizedAccessSavingDb) + " " + e.Message;
            popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), str2, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, ErrorPopupCallback.Instance);
            return AsyncPrimitives.MakeAsync<bool>(UnauthorizedCallback.Instance);
        }
        else if (ecc is System.IO.DirectoryNotFoundException)
        {
            System.IO.DirectoryNotFoundException e = (System.IO.DirectoryNotFoundException)ecc;
            string str2 = e.Message;
            popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), str2, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, DirectoryMissingCallback.Instance);
            return AsyncPrimitives.MakeAsync<bool>(ExportFailureCallback.Instance);
        }
        else
        {
            // No popup here: the full exception text goes only to the log.
            myLog.logPrint("error exporting xml_______" + Tabbles_decl.stringOfException(ecc), null, false);
            return AsyncPrimitives.MakeAsync<bool>(ExportLogCallback.Instance);
        }
    }

    /// <summary>
    /// Delay means nothing runs until the returned async is started; ud is captured by
    /// SaveDbComputation at that point.
    /// </summary>
    public static FSharpAsync<bool> saveDbBlocking(FSharpOption<Tabbles_decl.userData> ud) =>
        DefaultAsyncBuilder.Delay<bool>(new SaveDbComputation(ud));

    /// <summary>
    /// Register Tabbles to start at Windows startup.
    /// </summary>
    public static void registerAutoStartAndShowPopup(bool showPopupOnSuccess)
    {
        // Any failure while opening or writing the Run key lands in the outer catch and shows the
        // cannotRegisterAutoStart popup instead of throwing.
        try
        {
            // Any existing entry is removed first, and a failure there is ignored so that
            // registration still goes ahead.
            try
            {
                unregisterAutoStart(AutoStartCallback.Instance);
            }
            catch (Exception)
            {
            }

            // The key is opened writable. If it cannot be opened, OpenSubKey yields null, SetValue
            // then throws, and the outer catch reports the error.
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            // The stored value is the root directory joined with "tagger.exe nosplash", so the
            // nosplash argument is part of the command line; a root of C:\App gives
            // "C:\App\tagger.exe nosplash".
            string pth = Path.Combine(Misc.g_tabbles_root_dir_common, "tagger.exe nosplash");
            rkApp.SetValue("Tabbles", pth);
            rkApp.Close();

            // The popup is optional, but the log line below is written whenever the value was set.
            if (showPopupOnSuccess)
                popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.willStartAuto), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            else
                ;

            myLog.logPrint("Tabbles registered for autostart with Windows", null, false);
        }
        catch (Exception e)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), Tabbles_decl.sd(TaggerLibCSharp.Resource1.cannotRegisterAutoStart), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
        }
    }

    /// <summary>
    /// See if autostart has been registered. false: no.
    /// </summary>
    /// <returns></returns>
    public static FSharpOption<bool> isRegisteredForAutoStart()
    {
        // Returns Some(true) only when the stored value equals the expected command exactly,
        // Some(false) when it is absent or differs, and null (F# None) when reading fails, for
        // example because the key cannot be opened.
        try
        {
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
            // This must build the same string that registerAutoStartAndShowPopup writes, or an
            // existing registration will read as false.
            string pth = Path.Combine(Misc.g_tabbles_root_dir_common, "tagger.exe nosplash");
            object rkVal = rkApp.GetValue("Tabbles");

            if (rkVal == null)
            {
                rkApp.Close();
                return FSharpOption<bool>.Some(false);
            }
            else
            {
                rkApp.Close();

                string str2 = rkVal.ToString();
                // string.Equals is ordinal and case-sensitive, so a path that differs only in
                // letter case counts as not registered.
                return FSharpOption<bool>.Some(string.Equals(str2, pth));
            }
        }
        catch (Exception e)
        {
            return null;
        }
    }

    /// <summary>
    /// Deferred: the callback runs only when the async is started.
    /// </summary>
    public static FSharpAsync<Unit> disablePopups() => DefaultAsyncBuilder.Delay<Unit>(DisablePopupsCallback.Instance);

    /// <summary>
    /// A failed configuration save is treated as non-critical: it is logged, and the empty Zero
    /// computation lets the caller carry on.
    /// </summary>
    internal static FSharpAsync<Unit> LogConfigSaveError(Exception e)
    {
        myLog.logPrint("Non critical error: saving configuration file: " + Tabbles_decl.stringOfException(e), null, false);
        return DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Logs the failure, then starts a silent crash report in the background with
    /// FSharpAsync.Start, without waiting for it. That report is wrapped so its own exceptions show
    /// a crash, except for cancellation.
    /// </summary>
    internal static FSharpAsync<bool> HandleMenuGroupingError(Exception e)
    {
        string str = Tabbles_decl.stringOfException(e);
        string str2 = "error checking registry to see if menus are grouped: " + str;
        myLog.logPrint(str2, null, false);
        FSharpAsync<Unit> computation = Misc.sendSilentCrashIfEnoughTimePassed0("error checking registry to see if menus are grouped: ", str, false);
        FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        return AsyncPrimitives.MakeAsync<bool>(MenuGroupingCallback.Instance);
    }

    /// <summary>
    /// Only builds a deferred computation; all arguments are captured by OpenOptionsMenuComputation
    /// and used when it runs.
    /// </summary>
    public static FSharpAsync<Unit> openOptionsMenuFp(MenuItem me, wnd_file_panel fp, FSharpFunc<Unit, FSharpAsync<Unit>> closeAllFps, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> createOrActivateFp, Tabbles_decl.userData uid) =>
        DefaultAsyncBuilder.Delay<Unit>(new OpenOptionsMenuComputation(me, fp, closeAllFps, createOrActivateFp, uid));

    public static FSharpAsync<Unit> closeAllFps() => DefaultAsyncBuilder.Delay<Unit>(CloseAllFpsCallback.Instance);

    /// <summary>
    /// Only fp is passed to the computation that is built.
    /// </summary>
    public static FSharpAsync<Unit> createNewFolderInCurrentLocationIfPossible<T>(wnd_file_panel fp, T uid) =>
        DefaultAsyncBuilder.Delay<Unit>(new FilePanelAsyncHolder(fp));

    public static FSharpAsync<Unit> selectOrDeselectTabble(Tabbles_decl.what_canvas_to_put_tabble_into wctpti, ISelectableTabble ist_cliccato, wnd_file_panel fp) =>
        DefaultAsyncBuilder.Delay<Unit>(new SelectTabbleInPanelAsync(wctpti, ist_cliccato, fp));

    public static Brush g_lgb_drag_enter { get => AppGlobals.gLgbDragEnter; set => AppGlobals.gLgbDragEnter = value; }

    /// <summary>
    /// A Win32Exception is shown as an error popup and swallowed. Any other exception is rethrown
    /// through ExceptionDispatchInfo, which keeps its original stack trace, so the null return is
    /// never reached.
    /// </summary>
    internal static FSharpAsync<Unit> HandleWin32Exception(Exception _arg1)
    {
        if (_arg1 is Win32Exception)
        {
            Win32Exception e = (Win32Exception)_arg1;
            popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), e.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoActionAsync.Instance);
            return DefaultAsyncBuilder.Zero();
        }
        else
        {
            ExceptionDispatchInfo.Capture(_arg1).Throw();
            return null;
        }
    }

    /// <summary>
    /// Wraps the single file in a one-element list so it can go through the same path as multi-file
    /// opens, with callbacks both for opening and for the shadow-files dialog.
    /// </summary>
    public static FSharpAsync<Unit> openFileWithExplorer(Tabbles_decl.fileInDbFormat fi) => wrapper_file_inesistenti(null, FSharpList<Tabbles_decl.fileInDbFormat>.Cons(fi, FSharpList<Tabbles_decl.fileInDbFormat>.Empty), OpenFilesAsync.Instance, ShowShadowFilesDialog.Instance);

    internal sealed partial class AppliedRuleFilter : FSharpFunc<int, bool>
    {
        public Tabbles_decl.appliedRuleGrouped AppliedRule;

        internal AppliedRuleFilter(Tabbles_decl.appliedRuleGrouped appliedRule)
        {
            this.AppliedRule = appliedRule;
        }
    }

    /// <summary>
    /// Inserts at index 0, so the newest rule item appears at the top of the applied-rules list.
    /// </summary>
    internal sealed class InsertRuleItemAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ucRuleListItem newItem;

        internal InsertRuleItemAction(ucRuleListItem newItem)
        {
            this.newItem = newItem;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            MiscAfterDb.gWndAppliedRules.lbRules.Items.Insert(0, newItem);
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Always returns Some, so every exception from the insert is handled by
    /// HandleRuleItemException with the item that failed.
    /// </summary>
    internal sealed class RuleItemErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public ucRuleListItem newItem;

        internal RuleItemErrorHandler(ucRuleListItem newItem)
        {
            this.newItem = newItem;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleRuleItemException(newItem, x));
        }
    }

    /// <summary>
    /// Runs computation under TryWith, routing any exception it raises to RuleItemErrorHandler.
    /// </summary>
    internal sealed class RuleItemTryWrapper : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public ucRuleListItem newItem;
        public FSharpAsync<Unit> computation;

        internal RuleItemTryWrapper(ucRuleListItem newItem, FSharpAsync<Unit> computation)
        {
            this.newItem = newItem;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new RuleItemErrorHandler(newItem));
        }
    }

    /// <summary>
    /// Caps the applied-rules list at 30 entries, keeping the first 30, which are the newest.
    /// </summary>
    internal sealed class TrimAppliedRulesAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly TrimAppliedRulesAction Instance = new TrimAppliedRulesAction();

        internal TrimAppliedRulesAction()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ItemCollection items = MiscAfterDb.gWndAppliedRules.lbRules.Items;
            if (items.Count > 30)
            {
                // Removes from the end so the indices still to be visited stay valid; with 33
                // items, indices 32, 31 and 30 are removed.
                for (int index = items.Count - 1; index >= 30; index--)
                    Misc.removeAtSafe(items, index);
            }
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the same stored computation, which lets a fixed next
    /// step be used as a Bind continuation.
    /// </summary>
    internal sealed class ConstantAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantAsyncFunc(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async returned by part2.
    /// </summary>
    internal sealed class BindAsyncComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAsyncComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed class AddRuleItemAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ucRuleListItem newItem;

        internal AddRuleItemAsync(ucRuleListItem newItem)
        {
            this.newItem = newItem;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            // An exception from the insert goes to HandleRuleItemException rather than ending the
            // chain, so trimming still follows once the handler's computation completes.
            FSharpAsync<Unit> insert = DefaultAsyncBuilder.Delay<Unit>(new InsertRuleItemAction(newItem));
            FSharpAsync<Unit> guardedInsert = AsyncPrimitives.MakeAsync<Unit>(new RuleItemTryWrapper(newItem, insert));
            FSharpAsync<Unit> trim = DefaultAsyncBuilder.Delay<Unit>(TrimAppliedRulesAction.Instance);
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncComputation(guardedInsert, new ConstantAsyncFunc(trim)));
        }
    }

    /// <summary>
    /// Sequences two steps: computation runs first, then binder supplies the next one.
    /// </summary>
    internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the list item for an applied rule from an icon that is passed in as the first element
    /// of a tuple.
    /// </summary>
    internal sealed class CreateRuleItemFromImage : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped AppliedRule;

        internal CreateRuleItemFromImage(Tabbles_decl.appliedRuleGrouped appliedRule)
        {
            this.AppliedRule = appliedRule;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> _arg3)
        {
            ImageSource icon = _arg3.Item1;
            ucRuleListItem newItem = new ucRuleListItem();
            newItem.AppliedRule = FSharpOption<Tabbles_decl.appliedRuleGrouped>.Some(AppliedRule);
            // The item represents an applied rule, so AppliedRule is set and Rule is cleared.
            newItem.Rule = null;

            // The icon is shown at 24 by 24 with an 8-unit margin on all sides.
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Margin = new Thickness(8.0);
            image.Width = 24.0;
            image.Height = 24.0;
            image.Source = icon;
            newItem.spImages.Children.Add(image);

            FSharpAsync<Unit> fillLabel = rulesDialog.fillTextBlockWithAppliedRule(newItem.lbl, AppliedRule);
            // The label is filled before the item is inserted and the list trimmed.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsync(fillLabel, new AddRuleItemAsync(newItem)));
        }
    }
}

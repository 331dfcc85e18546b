/*
 * Holds async workflows and helpers for background and UI work. It covers crash and error handling
 * for background work, the dialogs for files that are missing on disk, checking for and installing
 * a newer version, untagging folders, and the clickable inline text shown for file sorting and
 * formula keys. Most public methods do no work when called: they pass a closure object to the
 * default async builder's Delay, so the work starts only when the returned async is run. Two
 * properties read and write shared values in Caching.GlobalState rather than storing anything
 * here. Two comparison methods order increasedTabblesImmediately values by case tag and then by
 * payload.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;
public static partial class MiscAfterDb2 {
  /// <summary>
  /// Win32 import that takes the window handle as an int. SetLastError is set so that after a false
  /// result the error code can be read with Marshal.GetLastWin32Error.
  /// </summary>
  [DllImport("user32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
  public static extern bool SetForegroundWindow(int hWnd);
  /// <summary>
  /// A ThreadAbortException is treated as a user cancel: it is only logged, and an empty async is
  /// returned. Any other exception goes to the crash dialog, and that dialog's async is chained
  /// through AsyncBindStep to ZeroAsyncFactory.Shared so the result is a unit async.
  /// </summary>
  internal static FSharpAsync<Unit> HandleCategorizingCrash(Exception ex) {
    var threadAbortException3 = ex as ThreadAbortException;
    if (threadAbortException3 != null) {
      myLog.logPrint(@"Categorizing thread aborted by user. This is not an error.", null,false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    var e = ex;
    var monad2 = Misc.showCrashDialog(e, null,@"categorizing thread crashed - ");
    var fSharpFunc4 = ZeroAsyncFactory.Shared;
    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(monad2, fSharpFunc4));
  }
  /// <summary>
  /// The file list, the curried directory walker and the window are captured in
  /// MovedFileSearchState. The walker takes a directory list, two per-path async callbacks, a
  /// unit-to-bool check and a unit-to-async-bool check.
  /// </summary>
  public static FSharpAsync<Unit> buttonSpecifyLocationClicked(FSharpList<fileInDbFormat> files_not_found, FSharpFunc<FSharpList<DirectoryInfo>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<string, FSharpAsync<Unit>>, FSharpFunc<FSharpFunc<Unit, bool>, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpAsync<Unit>>>>>> iterFilesInDirRecursively, Window wnd) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MovedFileSearchState(files_not_found, iterFilesInDirRecursively, wnd));
  }
  /// <summary>
  /// Returns a curried function that takes a value of type a and then a ProgressBar. The ct list is
  /// captured in CtProgressHandler when this is called, not when the function is applied.
  /// </summary>
  internal static FSharpFunc<a, FSharpFunc<ProgressBar, FSharpAsync<Unit>>> MakeCtProgressHandler<a>(FSharpList<ctInDbFormat> cts) {
    return new CtProgressHandler<a>(cts);
  }
  public static FSharpAsync<Unit> showDialogWhichDisplaysAndSolvesShadowFiles(FSharpList<fileInDbFormat> files_not_found) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MissingFilesWindowAsync(files_not_found));
  }
  /// <summary>
  /// Has no backing field of its own; every get and set goes straight to the shared global state,
  /// so all callers see the same value.
  /// </summary>
  public static FSharpOption<DateTime> g_last_check_for_new_version { get { return Caching.GlobalState.lastCheckForNewVersion; } set {
    Caching.GlobalState.lastCheckForNewVersion = value;
} }
  /// <summary>
  /// Same curried shape as MakeCtProgressHandler, taking a value of type a and then a ProgressBar.
  /// The source URL and target path are fixed at creation.
  /// </summary>
  internal static FSharpFunc<a, FSharpFunc<ProgressBar, FSharpAsync<Unit>>> MakeDownloadProgressHandler<a>(String urlDownload, String localPath) {
    return new DownloadWithProgressFactory<a>(urlDownload, localPath);
  }
  public static FSharpAsync<Unit> downloadAndInstallTabbles(FSharpOption<Window> owner, String urlDownload) {
    // The delayed download body is handed to Misc0.tryFinallyDisp before being returned. The body
    // therefore runs only when the resulting async is started.
    return Misc0.tryFinallyDisp(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DownloadAndInstallClosure(owner, urlDownload)));
  }
  /// <summary>
  /// A Win32Exception is shown as an error popup with its message and an empty list of button
  /// label/action pairs, and the async completes normally. Every other exception is rethrown
  /// through ExceptionDispatchInfo, which keeps its original stack trace.
  /// </summary>
  internal static FSharpAsync<Unit> ShowWin32ErrorOrRethrow(Exception ex) {
    var win32Exception9 = ex as System.ComponentModel.Win32Exception;
    if (win32Exception9 != null) {
      var me5 = win32Exception9;
      popup.showPopup(sd(Resource1.error), me5.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    ExceptionDispatchInfo.Capture(ex).Throw();
    // Never reached because Throw always throws. The return only satisfies the compiler.
    return null;
  }
  public static void check_update_connect_internet_part2(TaggerLibCSharp.TabblesUpdateWebServ.Tabbles5OrConfidNewVersionData data, bool show_msg_if_not_present) {
    // Both version strings must have at least three dot-separated integer parts. Extra parts are
    // ignored, fewer than three makes indexing throw, and a non-numeric part makes int.Parse
    // throw.
    var parts3 = data.latestVersion.Split('.');
    var latestVersion_int_0 = int.Parse(parts3[0]);
    var latestVersion_int_1 = int.Parse(parts3[1]);
    var latestVersion_int_2 = int.Parse(parts3[2]);
    var buildDateOfLatestVersion22 = Misc.optionOfNullable(data.buildDateOfLatestVersion);
    var customTextChangeLog5 = data.customTextChangeLog;
    var urlToDownloadLatest6 = data.urlToDownloadLatest;
    var urlCompleteChangelog7 = data.urlCompleteChangelog;
    var sthFromResources8 = myLog.code_version();
    var parts10 = sthFromResources8.Split('.');
    var currentVersion_int_1_11 = int.Parse(parts10[0]);
    var currentVersion_int_2_12 = int.Parse(parts10[1]);
    var currentVersion_int_3_13 = int.Parse(parts10[2]);
    // True only when latest is greater than current, comparing major, then minor, then patch.
    // Example: latest 5.2.0 vs current 5.1.9 has equal majors but 2 > 1, so the notice is raised.
    // Latest 5.1.9 vs current 5.2.0 satisfies every clause, so nothing is raised.
    if (!(latestVersion_int_0 <= currentVersion_int_1_11 && (latestVersion_int_0 != currentVersion_int_1_11 || latestVersion_int_1 <= currentVersion_int_2_12) && (latestVersion_int_0 != currentVersion_int_1_11 || latestVersion_int_1 != currentVersion_int_2_12 || latestVersion_int_2 <= currentVersion_int_3_13))) {
      NotifyNewVersionAvailable(data, latestVersion_int_0, latestVersion_int_1, latestVersion_int_2, buildDateOfLatestVersion22, customTextChangeLog5, urlToDownloadLatest6, urlCompleteChangelog7, null);
      return;
    }
    // Logged whether or not the popup is shown. The popup below appears only when the caller asks
    // for it.
    myLog.logPrint(sd(Resource1.no_new),null,false);
    if (show_msg_if_not_present) {
      popup.showPopup(sd(Resource1.infoLong), sd(Resource1.no_new), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
    }
  }
  /// <summary>
  /// Values with the same tag compare by payload for cases 0, 4 and 5. Any other shared tag falls
  /// through and yields 0, so those values count as equal.
  /// </summary>
  internal static int CompareIncreasedTabbles(increasedTabblesImmediately self, increasedTabblesImmediately obj, Unit unitVar) {
    if ((self.Tag) == (obj.Tag)) {
      switch (self.Tag) {
        case (0): {
          var me = (increasedTabblesImmediately.ItiYes)self;
          var tupledArg = new Tuple<IComparer, FSharpList<ctInDbFormat>, FSharpList<ctInDbFormat>>(LanguagePrimitives.GenericComparer, me.item, ((increasedTabblesImmediately.ItiYes)obj).item);
          // The two ct lists are compared element by element with F#'s generic comparer.
          return (tupledArg.Item2).CompareTo(tupledArg.Item3, tupledArg.Item1);
        }
        case (4): {
          var me2 = (increasedTabblesImmediately.ItiNoBecauseNoPermission)self;
          var tupledArg2 = new Tuple<IComparer, Tuple<fileInDbFormat, string>, Tuple<fileInDbFormat, string>>(LanguagePrimitives.GenericComparer, me2.item, ((increasedTabblesImmediately.ItiNoBecauseNoPermission)obj).item);
          var t2value = tupledArg2.Item2;
          var t3value = tupledArg2.Item3;
          // For case 4 the file is compared first, and the string decides only when the files tie.
          // For example, the same file with "a" vs "b" gives a negative result from the ordinal
          // compare.
          var compare14 = (t2value.Item1).CompareTo(t3value.Item1, tupledArg2.Item1);
          if (compare14 != 0) {
            return compare14;
          }
          return String.CompareOrdinal(t2value.Item2, t3value.Item2);
        }
        case (5): {
          var me3 = (increasedTabblesImmediately.ItiNoBecausePathTooLongForDb)self;
          var tupledArg3 = new Tuple<IComparer, string, string>(LanguagePrimitives.GenericComparer, me3.item, ((increasedTabblesImmediately.ItiNoBecausePathTooLongForDb)obj).item);
          return String.CompareOrdinal(tupledArg3.Item2, tupledArg3.Item3);
        }
      }
    }
    // Tags differ here, or share a case with no payload compare. For example, tag 0 vs tag 4 gives
    // -4, so the lower tag sorts first.
    var compare15 = self.Tag - obj.Tag;
    return compare15;
  }
  /// <summary>
  /// Same ordering as CompareIncreasedTabbles, but nested values use the caller's comparer. objTemp
  /// must be obj already cast to this type. A null obj returns 1, placing this value after null.
  /// </summary>
  internal static int CompareIncreasedTabblesWithComparer(IComparer comp, increasedTabblesImmediately self, Object obj, increasedTabblesImmediately objTemp, Unit unitVar) {
    if (obj != null) {
      if ((self.Tag) == (objTemp.Tag)) {
        switch (self.Tag) {
          case (0): {
            var me = (increasedTabblesImmediately.ItiYes)self;
            var tupledArg = new Tuple<IComparer, FSharpList<ctInDbFormat>, FSharpList<ctInDbFormat>>(comp, me.item, ((increasedTabblesImmediately.ItiYes)objTemp).item);
            return (tupledArg.Item2).CompareTo(tupledArg.Item3, tupledArg.Item1);
          }
          case (4): {
            var me2 = (increasedTabblesImmediately.ItiNoBecauseNoPermission)self;
            var tupledArg2 = new Tuple<IComparer, Tuple<fileInDbFormat, string>, Tuple<fileInDbFormat, string>>(comp, me2.item, ((increasedTabblesImmediately.ItiNoBecauseNoPermission)objTemp).item);
            var t2value = tupledArg2.Item2;
            var t3value = tupledArg2.Item3;
            var compare16 = (t2value.Item1).CompareTo(t3value.Item1, tupledArg2.Item1);
            if (compare16 != 0) {
              return compare16;
            }
            return String.CompareOrdinal(t2value.Item2, t3value.Item2);
          }
          case (5): {
            var me3 = (increasedTabblesImmediately.ItiNoBecausePathTooLongForDb)self;
            var tupledArg3 = new Tuple<IComparer, string, string>(comp, me3.item, ((increasedTabblesImmediately.ItiNoBecausePathTooLongForDb)objTemp).item);
            return String.CompareOrdinal(tupledArg3.Item2, tupledArg3.Item3);
          }
        }
      }
      var compare17 = self.Tag - objTemp.Tag;
      return compare17;
    }
    return 1;
  }
  internal static FSharpAsync<dbFunctionsWithTransactions.untagFolderResult> UntagFolderAsync(fileInDbFormat folder, FSharpList<phTag> akStrL, UntagDialog.preference dc) {
    // The folder, tags and chosen preference are captured in DelayedUntagFolder, and the untag
    // runs only when the async is started.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<dbFunctionsWithTransactions.untagFolderResult>(new DelayedUntagFolder(folder, akStrL, dc));
  }
  public static FSharpAsync<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>> maybeShowDialogUntagRecursivelyForFolder(fileInDbFormat folder, FSharpOption<UntagDialog.preference> whatToDoForThisFolder, int howManyFoldersRemain, FSharpList<phTag> akStrL, Window owner) {
    // The remaining-folder count and the optional preference are captured along with the owner
    // window. The async returns an optional pair of the untag result and an optional preference.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Tuple<dbFunctionsWithTransactions.untagFolderResult, FSharpOption<UntagDialog.preference>>>>(new UntagRecursivelyDialogClosure(folder, whatToDoForThisFolder, howManyFoldersRemain, akStrL, owner));
  }
  public static file_sort_mode g_file_sort_mode { get { return Caching.GlobalState.fileSortMode; } set {
    Caching.GlobalState.fileSortMode = value;
} }
  internal static void AttachFileSortMenu<a>(a fp, FSharpFunc<ContextMenu, FSharpFunc<a, Unit>> fillFileSortMenu, Inline u) 
    where a : wnd_file_panel {
    // Wires the inline as a clickable control. A right-click runs the menu filler with the panel,
    // and enter and leave handlers are attached. The handler objects hold the panel and the inline
    // for as long as the handlers stay attached.
    u.Cursor = Cursors.Hand;
    u.MouseRightButtonUp += new MouseButtonEventHandler(new FileSortMenuClickHandler<a>(fp, fillFileSortMenu).Invoke);
    u.MouseEnter += new MouseEventHandler(new InlineMouseEnterHandler(u).Invoke);
    u.MouseLeave += new MouseEventHandler(new InlineMouseLeaveHandler<a>(fp, u).Invoke);
  }
  internal static FSharpAsync<FSharpList<Inline>> LoadInlinesForTabble(userData uid, phTabble ak) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<Inline>>(new TabbleInlinesClosure(uid, ak));
  }
  internal static FSharpAsync<FSharpList<Inline>> BuildFormulaKeyInlines(formula_key fk, userData uid, FSharpList<Inline> sort_string, Unit unitVar) {
    // The cast assumes the FkTabble case; any other formula_key case throws InvalidCastException
    // here.
    var fkTabble9 = (formula_key.FkTabble)fk;
    var x3 = fkTabble9.Item;
    // Any value that is not PhysicalWhereCase is taken to be PhysicalSetCase, and its inner tag
    // picks how the inline list is built.
    if (!(x3 is phTabble.PhysicalWhereCase)) {
      var pts = (phTabble.PhysicalSetCase)x3;
      switch (pts.Item.Tag) {
        case (3): {
          var run6 = new Run(sd(Resource1.String2_2));
          // Tag 3 puts a fixed resource text in front of sort_string and completes at once, with
          // no load.
          var monad7 = Operators.op_Append(FSharpList<Inline>.Cons(run6, FSharpList<Inline>.Empty), sort_string);
          var value8 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineSuccess(monad7));
          return value8;
        }
        case (1): {
          // Tag 1 loads the inlines asynchronously and passes the result to PrefixedInlinesAsync,
          // built from sort_string.
          var subOrNull4 = LoadInlinesForTabble(uid, x3);
          var convertTheToolIntoNormalFs9 = new PrefixedInlinesAsync(sort_string);
          var value10 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineBind(subOrNull4, convertTheToolIntoNormalFs9));
          return value10;
        }
        case (0): {
          var computeConvertSubExprToAdd5 = ((physicalTabbleSet.PtsTag)pts.Item).Item;
          var opt6 = uid.udWorkspaceTag;
          // A tag equal to the user's workspace tag gives an empty list, so nothing is shown for
          // it. Any other tag is loaded the same way as tag 1.
          if (computeConvertSubExprToAdd5.Equals(opt6, LanguagePrimitives.GenericEqualityComparer)) {
            var empty7 = FSharpList<Inline>.Empty;
            var value8 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineResult(empty7));
            return value8;
          }
          var subOrNull9 = LoadInlinesForTabble(uid, x3);
          var subOrNull10 = new PrefixedInlinesAsync(sort_string);
          var value11 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineRebind(subOrNull9, subOrNull10));
          return value11;
        }
        case (2):
        default: {
          // Tag 2 and any unlisted tag put a different resource text in front of sort_string.
          var run11 = new Run(sd(Resource1.String1));
          var monad4 = Operators.op_Append(FSharpList<Inline>.Cons(run11, FSharpList<Inline>.Empty), sort_string);
          var value5 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineSuccess(monad4));
          return value5;
        }
      }
    }
    // The where case is reported through fail2. An empty inline list is still returned after that
    // call.
    Tabbles_decl.fail2<Unit>(@"134vjifk3r4");
    var empty12 = FSharpList<Inline>.Empty;
    var value13 = AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new InlineListHolder(empty12));
    return value13;
  }
}

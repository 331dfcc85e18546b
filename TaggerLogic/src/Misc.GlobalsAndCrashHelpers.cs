/*
 * Turns physical tabble conditions and formula keys into display text, matches them against
 * quick-dialog filter text, and maps negative conditions to positive ones. A long run of
 * properties reads and writes fields of App.AppGlobals2, so all callers share that one state
 * object. The crash helpers return F# async workflows that stay inert until started.
 * AsyncStartImmediateCatch, AsyncStartCatch and AsyncStartCatchCancToken wrap the workflow in
 * catchAsyncExcAndShowCrashExceptCanceled before starting it. disposeAllFileSystemWatchers walks
 * DriveLogger.gFileSystemWatchers and hands each working watcher to its own async disposal.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class Misc
{
    /// <summary>
    /// Builds a localized label for one tabble. For a where case, name-contains gives a prefix plus
    /// the searched text, does-not-have-tag gives the bare tag name, is-not-an-url gives String21,
    /// and any other where case gives the "tagged" label. For a set case, a tag gives its name, a
    /// folder its name, an url String21, and anything else "tagged".
    /// </summary>
    internal static string DescribeTabble(phTabble tabble)
    {
      if (tabble is phTabble.PhysicalWhereCase)
      {
        var condition = ((phTabble.PhysicalWhereCase)tabble).Item;
        logicalFileType fileType;
        // fileType is assigned only in the two extension cases, and every other case returns, so
        // it is always set when execution reaches the check after the switch.
        switch (condition.Tag)
        {
          case physicalTabbleWhere.Tags.PtwTaggableNameContains:
            return sd(Resource1.file_name_contains) + " " + ((physicalTabbleWhere.PtwTaggableNameContains)condition).Item1;
          case physicalTabbleWhere.Tags.PtwExtensionIs:
            fileType = ((physicalTabbleWhere.PtwExtensionIs)condition).Item;
            break;
          case physicalTabbleWhere.Tags.PtwExtensionIsNot:
            fileType = ((physicalTabbleWhere.PtwExtensionIsNot)condition).Item;
            break;
          case physicalTabbleWhere.Tags.PtwDoesNotHaveTag:
            return ((physicalTabbleWhere.PtwDoesNotHaveTag)condition).Item1.pgName;
          case physicalTabbleWhere.Tags.PtwIsNotAnUrl:
            return sd(Resource1.String21);
          default:
            return sd(Resource1.tagged);
        }
        // Only an LftFile carries an extension to print; every other logical file type is
        // described as a folder.
        if (fileType is logicalFileType.LftFile)
        {
          return sd(Resource1.file_extension_is2) + " " + ((logicalFileType.LftFile)fileType).Item.lfeExt;
        }
        return sd(Resource1.is_a_folder);
      }
      else
      {
        // The cast assumes a tabble that is not a where case is a set case; any other case would
        // throw InvalidCastException here.
        var set = ((phTabble.PhysicalSetCase)tabble).Item;
        switch (set.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag: return ((physicalTabbleSet.PtsTag)set).Item.pgName;
          case physicalTabbleSet.Tags.PtsFolder: return ((physicalTabbleSet.PtsFolder)set).Item.lfName;
          case physicalTabbleSet.Tags.PtsIsUrl: return sd(Resource1.String21);
          default: return sd(Resource1.tagged);
        }
      }
    }

    /// <summary>
    /// A combo key is described as its tabbles joined by "  +  ", each one described through
    /// TabbleDescriptionHolder.Instance. For example, parts described as "work" and "docs" give
    /// "work  +  docs". A single-tabble key goes straight to DescribeTabble.
    /// </summary>
    internal static string DescribeFormulaKey(formula_key fk)
    {
      // describe is an F# function value, which is the form ListModule.Map needs.
      var describe = TabbleDescriptionHolder.Instance;
      if (fk.IsFkCombo)
      {
        var lstTabbles = ((formula_key.FkCombo)fk).Item;
        return ListUtils.aggregateStringList("  +  ", ListModule.Map(describe, lstTabbles));
      }
      else
      {
        var tabble = ((formula_key.FkTabble)fk).Item;
        return DescribeTabble(tabble);
      }
    }

    /// <summary>
    /// Extracts the raw value the user is likely to type, without the localized prefixes
    /// DescribeTabble adds, then tests it against pat. Cases with no raw value fall back to the
    /// full localized label.
    /// </summary>
    public static bool tabbleMatchesTextFilterLeafInQuickDialog(phTabble at, string pat, Misc.matching_criterion mc)
    {
      string described;
      if (at is phTabble.PhysicalWhereCase)
      {
        var condition = ((phTabble.PhysicalWhereCase)at).Item;
        string text;
        if (condition.IsPtwExtensionIsNot || condition.IsPtwExtensionIs)
        {
          logicalFileType fileType = condition.IsPtwExtensionIs
            ? ((physicalTabbleWhere.PtwExtensionIs)condition).Item
            : ((physicalTabbleWhere.PtwExtensionIsNot)condition).Item;
          if (fileType is logicalFileType.LftFile)
          {
            // Substring(1) drops the first character of the extension, so ".pdf" is matched as
            // "pdf". lfeExt must hold at least one character, or Substring throws.
            text = ((logicalFileType.LftFile)fileType).Item.lfeExt.Substring(1);
          }
          else
          {
            text = sd(Resource1.folder);
          }
        }
        else if (condition.IsPtwTaggableNameContains)
        {
          text = ((physicalTabbleWhere.PtwTaggableNameContains)condition).Item1;
        }
        else if (condition.IsPtwDoesNotHaveTag)
        {
          text = ((physicalTabbleWhere.PtwDoesNotHaveTag)condition).Item1.pgName;
        }
        else
        {
          // This path covers is-not-an-url, is-not-tagged and any other where case, and reaches
          // DescribeTabble through a one-tabble formula key.
          text = DescribeFormulaKey(formula_key.NewFkTabble(at));
        }
        described = text;
      }
      else
      {
        var set = ((phTabble.PhysicalSetCase)at).Item;
        string text2;
        if (set.IsPtsTag)
        {
          text2 = ((physicalTabbleSet.PtsTag)set).Item.pgName;
        }
        else if (set.IsPtsFolder)
        {
          text2 = ((physicalTabbleSet.PtsFolder)set).Item.lfName;
        }
        else
        {
          text2 = DescribeFormulaKey(formula_key.NewFkTabble(at));
        }
        described = text2;
      }
      // Only the described text is lowercased and trimmed. pat is passed unchanged, so the caller
      // must supply it in the form stringMatchesPattern expects.
      return stringMatchesPattern(described.ToLowerInvariant().Trim(), pat, mc);
    }

    /// <summary>
    /// Every set case, name-contains and extension-is count as positive. Every other where case
    /// counts as negative, including does-not-have-tag, extension-is-not, is-not-an-url and
    /// is-not-tagged.
    /// </summary>
    public static bool ak_is_neg(phTabble ak)
    {
      if (ak is phTabble.PhysicalWhereCase)
      {
        var condition = ((phTabble.PhysicalWhereCase)ak).Item;
        if (!(condition.IsPtwTaggableNameContains || condition.IsPtwExtensionIs))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Each negative case becomes its positive counterpart, keeping its payload. Does-not-have-tag
    /// t becomes a PtsTag t set, extension-is-not becomes extension-is, and is-not-an-url n and
    /// is-not-tagged n become the url and tagged set cases carrying the same n. Any other input,
    /// positive ones included, is returned as the same instance.
    /// </summary>
    public static phTabble makePositive<T>(phTabble ak, T uid)
    {
      if ((ak is phTabble.PhysicalWhereCase) && (((phTabble.PhysicalWhereCase)ak).Item.IsPtwDoesNotHaveTag))
      {
        var t = ((physicalTabbleWhere.PtwDoesNotHaveTag)((phTabble.PhysicalWhereCase)ak).Item).Item1;
        return phTabble.NewPts(physicalTabbleSet.NewPtsTag(t));
      }
      else if ((ak is phTabble.PhysicalWhereCase) && (((phTabble.PhysicalWhereCase)ak).Item.IsPtwExtensionIsNot))
      {
        logicalFileType t = ((physicalTabbleWhere.PtwExtensionIsNot)((phTabble.PhysicalWhereCase)ak).Item).Item;
        return phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIs(t));
      }
      else if (ak is phTabble.PhysicalWhereCase && ((phTabble.PhysicalWhereCase)ak).Item.IsPtwIsNotAnUrl)
      {
        int t = ((physicalTabbleWhere.PtwIsNotAnUrl)((phTabble.PhysicalWhereCase)ak).Item).Item;
        return phTabble.NewPts(physicalTabbleSet.NewPtsIsUrl(t));
      }
      else if (ak is phTabble.PhysicalWhereCase && ((phTabble.PhysicalWhereCase)ak).Item.IsPtwIsNotTagged)
      {
        int t = ((physicalTabbleWhere.PtwIsNotTagged)((phTabble.PhysicalWhereCase)ak).Item).Item;
        return phTabble.NewPts(physicalTabbleSet.NewPtsIsTagged(t));
      }
      else
      {
        return ak;
      }
    }

    /// <summary>
    /// Url and CtGen items are always kept. Any other item is cast to CtFile and kept unless its
    /// file name equals "Thumbs.db". String.Equals is ordinal and case-sensitive here, so
    /// "thumbs.db" or "C:\pics\THUMBS.DB" is kept.
    /// </summary>
    public static bool ctMustNotBeIgnored(ctInDbFormat ct)
    {
      var matched = ct;
      if (!matched.IsCtUrl)
      {
        if (!matched.IsCtGen)
        {
          var f = ((ctInDbFormat.CtFile)matched).Item;
          return !System.String.Equals(System.IO.Path.GetFileName(f.fiPath), "Thumbs.db");
        }
      }
      return true;
    }

    public static T? ToNullable<T>(T x) where T : struct
    {
      return new T?(x);
    }

    /// <summary>
    /// This property and the similar g-prefixed ones store nothing in Misc. Each read and write
    /// goes to the App.AppGlobals2 field, so a value set here is what every other reader of that
    /// field sees.
    /// </summary>
    public static FSharpOption<FSharpList<logicalTabbleWithInitData>> gQuickDialogTabblesForFlatView
    {
      get
      {
        return App.AppGlobals2.quickDialogTabblesForFlatView;
      }
      set
      {
        App.AppGlobals2.quickDialogTabblesForFlatView = value;
      }
    }

    /// <summary>
    /// A null input yields false here and in nullableIsFalse. A null is therefore neither "true"
    /// nor "false" to callers, and the two results are not simple opposites.
    /// </summary>
    public static bool nullableIsTrue(bool? n)
    {
      if (n == null)
      {
        return false;
      }
      return n.Value;
    }

    public static bool nullableIsFalse(bool? n)
    {
      if (n == null)
      {
        return false;
      }
      return !(n.Value);
    }

    public static FSharpList<T> doNothing<T>()
    {
      return FSharpList<T>.Empty;
    }

    public static void noAction()
    {
    }

    /// <summary>
    /// Returns a delayed workflow over NoActionClosure.Instance. Nothing runs until the workflow is
    /// started.
    /// </summary>
    public static FSharpAsync<Unit> noActionA()
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(NoActionClosure.Instance);
    }

    public static System.Threading.Thread gThreadWhichListensForFilesMovedWithExplorer
    {
      get
      {
        return App.AppGlobals2.threadWhichListensForFilesMovedWithExplorer;
      }
      set
      {
        App.AppGlobals2.threadWhichListensForFilesMovedWithExplorer = value;
      }
    }

    public static arrange_mode_quick_dialog gArrangeModeQuickOpen
    {
      get
      {
        return App.AppGlobals2.arrangeModeQuickOpen;
      }
      set
      {
        App.AppGlobals2.arrangeModeQuickOpen = value;
      }
    }

    public static arrange_mode_quick_dialog gArrangeModeQuickTag
    {
      get
      {
        return App.AppGlobals2.arrangeModeQuickTag;
      }
      set
      {
        App.AppGlobals2.arrangeModeQuickTag = value;
      }
    }

    /// <summary>
    /// There is no setter because the value is an F# ref cell. Callers change the stored size by
    /// assigning the cell's contents, not by replacing the reference.
    /// </summary>
    public static FSharpRef<System.Windows.Size> g_size_quick_open
    {
      get
      {
        return App.AppGlobals2.sizeQuickOpen;
      }
    }

    public static System.Windows.Media.SolidColorBrush gBlack
    {
      get
      {
        return App.AppGlobals2.black;
      }
    }

    public static System.Windows.Media.SolidColorBrush gBlue
    {
      get
      {
        return App.AppGlobals2.blue;
      }
    }

    public static System.Windows.Media.SolidColorBrush gBlue2
    {
      get
      {
        return App.AppGlobals2.blue2;
      }
    }

    internal static System.Windows.Media.BrushConverter ColorBrushConverter
    {
      get
      {
        return App.AppGlobals2.colorBrushConverter;
      }
    }

    public static System.Windows.Media.SolidColorBrush gBlueLight
    {
      get
      {
        return App.AppGlobals2.blueLight;
      }
    }

    internal static System.Windows.Media.BrushConverter ThemeBrushConverter
    {
      get
      {
        return App.AppGlobals2.themeBrushConverter;
      }
    }

    public static bool g_disable_db_saving_due_to_error
    {
      get
      {
        return App.AppGlobals2.disableDbSavingDueToError;
      }
      set
      {
        App.AppGlobals2.disableDbSavingDueToError = value;
      }
    }

    public static TaggerLibCSharp.wnd_add_or_combine_tabbles gWndQuickTag
    {
      get
      {
        return App.AppGlobals2.wndQuickTag;
      }
      set
      {
        App.AppGlobals2.wndQuickTag = value;
      }
    }

    public static System.Windows.Forms.NotifyIcon gTrayIcon
    {
      get
      {
        return App.AppGlobals2.trayIcon;
      }
      set
      {
        App.AppGlobals2.trayIcon = value;
      }
    }

    public static string betaFlag
    {
      get
      {
        return "";
      }
    }

    public static System.Windows.Threading.DispatcherPriority dpNormal
    {
      get
      {
        return System.Windows.Threading.DispatcherPriority.Normal;
      }
    }

    public static System.Windows.Threading.DispatcherPriority BackgroundPriority
    {
      get
      {
        return System.Windows.Threading.DispatcherPriority.Background;
      }
    }

    public static bool gThereAreTaggingChangesNotYetTransmitted
    {
      get
      {
        return App.AppGlobals2.thereAreTaggingChangesNotYetTransmitted;
      }
      set
      {
        App.AppGlobals2.thereAreTaggingChangesNotYetTransmitted = value;
      }
    }

    /// <summary>
    /// Builds the visible header of a crash log. gTabblesMode and gUid2 are F# options, and F#
    /// represents None as null, so the null checks cover the values not yet being known. Otherwise
    /// the mode prints as Cloud, Lan or Local, in that order of checks. Each part is followed by
    /// two newlines.
    /// </summary>
    public static string preamboloCrashLogVisibile()
    {
      string tipoDeRete = gTabblesMode == null ? "unknown" : gTabblesMode.Value.IsTmCloud ? "Cloud" : gTabblesMode.Value.IsTmLan ? "Lan" : "Local";
      string v = myLog.code_version();
      string userName = gUid2 == null ? "not yet available" : gUid2.Value.udUserName;
      return "Code version: " + v + " " + Environment.NewLine + Environment.NewLine + "Cloud or Lan: " + tipoDeRete + "; username: " + userName + Environment.NewLine + Environment.NewLine;
    }

    public static FSharpOption<System.DateTime> gLastTimeSentEmailNeverCrash
    {
      get
      {
        return App.AppGlobals2.lastTimeSentEmailNeverCrash;
      }
      set
      {
        App.AppGlobals2.lastTimeSentEmailNeverCrash = value;
      }
    }

    /// <summary>
    /// matchValue.Value is read without a check, so a None (null) option throws
    /// NullReferenceException. Each listed paid license case returns its own ldSerial. Tv_free and
    /// any unlisted case return null, so callers must handle a null serial.
    /// </summary>
    internal static string GetLicenseSerial(FSharpOption<userData> matchValue, Unit unitVar)
    {
      var user = matchValue.Value;
      switch ((user.udLicense).Tag)
      {
        case tabbles_version_you_have_bought.Tags.Tv_corporate_v4:
          return (((tabbles_version_you_have_bought.Tv_corporate_v4)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_basicNew_v4:
          return (((tabbles_version_you_have_bought.Tv_basicNew_v4)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_business_v4:
          return (((tabbles_version_you_have_bought.Tv_business_v4)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_home_v4:
          return (((tabbles_version_you_have_bought.Tv_home_v4)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_student_v4:
          return (((tabbles_version_you_have_bought.Tv_student_v4)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_basic_v5:
          return (((tabbles_version_you_have_bought.Tv_basic_v5)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_corporate_v5:
          return (((tabbles_version_you_have_bought.Tv_corporate_v5)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_pro_v5:
          return (((tabbles_version_you_have_bought.Tv_pro_v5)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_student_v5:
          return (((tabbles_version_you_have_bought.Tv_student_v5)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Cv_corporate:
          return (((tabbles_version_you_have_bought.Cv_corporate)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Cv_business:
          return (((tabbles_version_you_have_bought.Cv_business)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Cv_basic:
          return (((tabbles_version_you_have_bought.Cv_basic)user.udLicense).Item).ldSerial;
        case tabbles_version_you_have_bought.Tags.Tv_free:
          return null;
        default:
          return null;
      }
    }

    /// <summary>
    /// Only builds the workflow. The send logic lives in SendSilentCrashClosure with its three
    /// captured arguments, and the delayed body is passed through Misc0.tryFinallyDisp. Nothing
    /// happens until a caller starts the result.
    /// </summary>
    public static FSharpAsync<Unit> sendSilentCrashIfEnoughTimePassed0(string strCrashId, string stackTrace, bool? crashDialogWasShown)
    {
      return Misc0.tryFinallyDisp<Microsoft.FSharp.Core.Unit>(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.SendSilentCrashClosure(strCrashId, stackTrace, crashDialogWasShown)));
    }

    /// <summary>
    /// This method and the two after it capture their arguments in a closure object and return a
    /// cold delayed workflow. Building the workflow has no side effects, and each start runs the
    /// closure again.
    /// </summary>
    internal static FSharpAsync<Unit> CrashWindowAsync(TaggerLibCSharp.wnd_crash w, Unit unitVar0)
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.CrashWindowClosure(w));
    }

    internal static FSharpAsync<Unit> SendCrashReportAsync(FSharpOption<System.Windows.Window> mainWindow, string stringaCheIdentificaIlCrash, string stackTrace, string testoDaInviareVisibile, Unit unitVar0)
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.CrashReportWorkflow(mainWindow, stringaCheIdentificaIlCrash, stackTrace, testoDaInviareVisibile));
    }

    public static FSharpAsync<Unit> showCrashDialog(System.Exception ex, FSharpOption<System.Windows.Window> mainWindow, string stringaCheIdentificaIlCrash)
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.CrashReportStart(ex, mainWindow, stringaCheIdentificaIlCrash));
    }

    internal static FSharpFunc<T, Unit> AsUnitFunc<T>(FSharpAsync<Unit> f)
    {
      return new Misc.CancellationLogger<T>(f);
    }

    /// <summary>
    /// Delay makes the wrapper lazy: f is not touched until the returned workflow runs. All three
    /// AsyncStart helpers below route through this wrapper.
    /// </summary>
    public static FSharpAsync<Unit> catchAsyncExcAndShowCrashExceptCanceled(FSharpAsync<Unit> f)
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.CancelableCatchStep(f));
    }

    public static FSharpAsync<Unit> intercettaEccezioneAsyncEMostraCrashDialog(FSharpAsync<Unit> f)
    {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.DeferredCatchAsync(f));
    }

    /// <summary>
    /// StartImmediate runs the wrapped workflow on the calling thread until its first asynchronous
    /// wait. The null option means no explicit cancellation token is given, so the default token is
    /// used.
    /// </summary>
    public static void AsyncStartImmediateCatch(FSharpAsync<Unit> f)
    {
      Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(f), null);
    }

    /// <summary>
    /// Start queues the wrapped workflow on the thread pool and returns at once, unlike
    /// StartImmediate above.
    /// </summary>
    public static void AsyncStartCatch(FSharpAsync<Unit> f)
    {
      Microsoft.FSharp.Control.FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(f), null);
    }

    /// <summary>
    /// The token is passed as Some, so cancelling it cancels the started workflow.
    /// </summary>
    public static void AsyncStartCatchCancToken(FSharpAsync<Unit> f, System.Threading.CancellationToken cancToken)
    {
      Microsoft.FSharp.Control.FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(f), Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>.Some(cancToken));
    }

    /// <summary>
    /// An ObjectDisposedException is swallowed by returning the empty Zero workflow. Any other
    /// exception is rethrown through ExceptionDispatchInfo, which keeps its original stack trace.
    /// The final return is never reached.
    /// </summary>
    internal static FSharpAsync<Unit> IgnoreDisposedOrRethrow(System.Exception exception)
    {
      if (exception is System.ObjectDisposedException)
      {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception).Throw();
      return null;
    }

    /// <summary>
    /// The watcher is disposed inside a workflow started on the thread pool, so the caller does not
    /// wait for the disposal, and failures go through the crash-catching wrapper.
    /// </summary>
    public static void disposeFswatcherInThread(System.IO.FileSystemWatcher fw)
    {
      Microsoft.FSharp.Control.FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new Misc.DelayedWatchAsync(fw))), null);
    }

    /// <summary>
    /// Only watchers in the WatcherOk state are disposed; entries whose creation failed last time,
    /// or in any other state, are skipped. The enumerator is disposed in the finally block even if
    /// dispatching a disposal throws.
    /// </summary>
    public static void disposeAllFileSystemWatchers()
    {
      {
        var enumerator = DriveLogger.gFileSystemWatchers.GetEnumerator();
        try
        {
          while ((enumerator.MoveNext()))
          {
            var watcher = enumerator.Current;
            var watcherState = watcher.Value.state;
            if (!watcherState.IsFssShouldHaveFsWatcherButCreationFailedLastTime)
            {
              if (watcherState is DriveLogger.fswatcherState.WatcherOk)
              {
                var fw = ((DriveLogger.fswatcherState.WatcherOk)watcherState).item;
                Misc.disposeFswatcherInThread(fw);
              }
            }
          }
        }
        finally
        {
          ((System.IDisposable)enumerator).Dispose();
        }
      }
    }
}

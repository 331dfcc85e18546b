/*
 * Holds the dispatcher and thread-pool helpers and comparison code of a WPF program written
 * against F# core types. Global values live in App.SharedState and are read and written through
 * the static properties here. Those values are the dispatcher's SynchronizationContext, the
 * optional log writer and a per-thread flag dictionary. disp and bg return F# async computations
 * that move work onto the UI dispatcher or the thread pool, and critSecQuandoNonSonoAsync runs a
 * function synchronously on the dispatcher and logs a warning when it runs slowly.
 * gContextOfDispatcher must be set before disp runs. jn and jo order two values of the same
 * version union case by their serial string or optional date.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;

public static partial class Tabbles_decl
{
  /// <summary>
  /// Never returns normally: every call throws a plain Exception whose message embeds msg as the
  /// assumption ID. The generic T lets callers use it wherever a value of any type is expected.
  /// </summary>
  public static T fail2<T>(string msg)
  {
    string message = "Assumption violated.  Assumption ID = \"" + msg + "\"";
    throw new Exception(message);
  }
  /// <summary>
  /// Reads and writes the PendingCount slot of App.SharedState. None and Some values pass through
  /// unchanged, so all code using this property shares one stored value.
  /// </summary>
  public static FSharpOption<int> gMainThreadId
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.PendingCount;
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    set
    {
      App.SharedState.PendingCount = value;
    }
  }
  /// <summary>
  /// Get-only: the dictionary instance itself comes from App.SharedState, so callers add or change
  /// per-thread entries in place. ConcurrentDictionary lets several threads update it at the same
  /// time.
  /// </summary>
  public static ConcurrentDictionary<Thread, bool> gThreadCanCallDispatcherInvoke
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.ThreadFlags;
    }
  }
  /// <summary>
  /// Must be non-null before disp runs, because disp calls fail2 when it reads null here. disp
  /// passes this context to SwitchToContext to bring callers that are off the dispatcher back to
  /// it.
  /// </summary>
  public static SynchronizationContext gContextOfDispatcher
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.SyncContext;
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    set
    {
      App.SharedState.SyncContext = value;
    }
  }
  /// <summary>
  /// Backed by App.SharedState.StartTime; the getter and setter add no logic of their own.
  /// </summary>
  public static DateTime gTimeDispStarted
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.StartTime;
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    set
    {
      App.SharedState.StartTime = value;
    }
  }
  /// <summary>
  /// Backed by the CurrentSerial slot of App.SharedState rather than by a field of its own.
  /// </summary>
  public static string stackTraceDisp
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.CurrentSerial;
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    set
    {
      App.SharedState.CurrentSerial = value;
    }
  }
  /// <summary>
  /// Both null checks call fail2, which throws, so a missing Application or missing context fails
  /// before Dispatcher is touched.
  /// </summary>
  public static FSharpAsync<Unit> disp()
  {
    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<System.Windows.Application>(System.Windows.Application.Current, null))
    {
      fail2<Unit>("application.current is null");
    }
    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<SynchronizationContext>(gContextOfDispatcher, null))
    {
      fail2<Unit>("gContextOfDispatcher  = null ");
    }
    bool flag = System.Windows.Application.Current.Dispatcher.CheckAccess();


    // Off the dispatcher thread, the returned async switches to the stored context when it runs.
    // The switch happens at run time, not when disp is called.
    if (!flag)
    {
      return (FSharpAsync.SwitchToContext(gContextOfDispatcher));


    }
    // Already on the dispatcher thread, no switch is requested. Delay defers building the body
    // from UnitToAsyncFactory until the computation starts.
    return (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new UnitToAsyncFactory()));
  }
  /// <summary>
  /// Get-only reference cell whose contents are None when no log writer is installed.
  /// critSecQuandoNonSonoAsync reads contents on each call, so a writer set later takes effect.
  /// </summary>
  public static FSharpRef<FSharpOption<FSharpFunc<string, Unit>>> gLogPrint
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    get
    {
      return App.SharedState.LogWriter;
    }
  }
  /// <summary>
  /// Mirror of disp: from the dispatcher thread it hops to the thread pool. Otherwise it returns a
  /// delayed computation from UnitToAsyncFactoryAlt and does not use SwitchToThreadPool.
  /// </summary>
  public static FSharpAsync<Unit> bg()
  {
    if (System.Windows.Application.Current.Dispatcher.CheckAccess())
    {
      return FSharpAsync.SwitchToThreadPool();
    }

    return (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new UnitToAsyncFactoryAlt()));
  }
  /// <summary>
  /// Because of Delay, f is not touched when critSec is called; the DispatcherComputation body runs
  /// only once the returned async is started.
  /// </summary>
  public static FSharpAsync<T> critSec<T>(FSharpFunc<Unit, T> f)
  {
    return (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<T>((FSharpFunc<Unit, FSharpAsync<T>>)new DispatcherComputation<T>(f)));
  }
  /// <summary>
  /// Synchronous counterpart of critSec: the caller must already be on the dispatcher thread,
  /// otherwise fail2 throws before f runs.
  /// </summary>
  public static T critSecQuandoNonSonoAsync<T>(FSharpFunc<Unit, T> f)
  {
    bool flag = System.Windows.Application.Current.Dispatcher.CheckAccess();
    if (!flag)
    {
      fail2<Unit>("critSecQuandoNonSonoAsync : gui is not blocked");
    }
    // The start time is taken just before f, so the measured span covers only f's call. If f
    // throws, the exception propagates and nothing is logged.
    DateTime now = DateTime.Now;
    // F# represents unit as null, so null is the unit argument here.
    T outcome = f.Invoke(null);
    // The log writer is read after f returns, so a writer installed or removed during f decides
    // whether the warning is sent.
    FSharpOption<FSharpFunc<string, Unit>> logPrint = gLogPrint.contents;
    if (logPrint != null)
    {
      FSharpFunc<string, Unit> value = logPrint.Value;
      DateTime now2 = DateTime.Now;
      double totalSeconds = now2.Subtract(now).TotalSeconds;
      // Only calls longer than half a second are reported. For example, a start at 10.00 s and an
      // end at 10.75 s give 0.75, which exceeds 0.5 and logs "(0.75 seconds)"; exactly 0.5 logs
      // nothing.
      if (totalSeconds > 0.5)
      {
        // Both values go through toInvariantString, so the seconds always use a dot as decimal
        // separator. f is rendered through IFormattable if it supports it, otherwise through its
        // own ToString.
        value.Invoke(">>> WARNING: code in critical-section-not-async, with gui locked, took very long (" + toInvariantString(totalSeconds) + " seconds). Fun = " + toInvariantString(f));
      }
    }
    return outcome;
  }
  /// <summary>
  /// Null gives an empty string rather than an exception. IFormattable values are formatted with
  /// the invariant culture, so 1.5 prints as 1.5 even where the current culture writes 1,5. Other
  /// objects fall back to ToString().
  /// </summary>
  private static string toInvariantString(object value)
  {
    if (value == null)
    {
      return "";
    }
    IFormattable formattable = value as IFormattable;
    if (formattable != null)
    {
      return formattable.ToString(null, CultureInfo.InvariantCulture);
    }
    return value.ToString();
  }
  /// <summary>
  /// Each call returns a new EmptyContinuation&lt;T&gt; as a function value. The caller applies it
  /// to the work function to obtain the async to run.
  /// </summary>
  public static FSharpFunc<FSharpFunc<Unit, T>, FSharpAsync<T>> critSecDoNotReEnableGuiBecauseIAmInRunSynchronouslyAndWouldCauseDeadlock2<T>()
  {
    return (new EmptyContinuation<T>());
  }
  /// <summary>
  /// Maps a data-carrying formula to its key form by dropping the init data. A combo keeps its list
  /// shape, and a single tabble keeps only its tabble field.
  /// </summary>
  public static formula_key formulaOfFormulaWithData(formulaWithData fkd)
  {
    if (fkd is formulaWithData.FkdCombo)
    {
      formulaWithData.FkdCombo fkdCombo = (formulaWithData.FkdCombo)fkd;
      FSharpList<logicalTabbleWithInitData> item = fkdCombo.item;
      // The sequence built from item is materialized eagerly by ToList into an F# list of phTabble
      // before being wrapped as NewFkCombo.
      return (formula_key.NewFkCombo(SeqModule.ToList<phTabble>((IEnumerable<phTabble>)(new PhTabblesOfTabblesWithInitData(item, null, 0, null)))));
    }
    // Any value that is not FkdCombo is cast to FkdTabble, so a value of some other case would
    // raise InvalidCastException here.
    formulaWithData.FkdTabble fkdTabble = (formulaWithData.FkdTabble)fkd;
    logicalTabbleWithInitData item2 = fkdTabble.item;
    return (formula_key.NewFkTabble(item2.tabble));
  }
  internal static int jn(tabbles_version_you_have_bought_partial @this, tabbles_version_you_have_bought_partial obj, Unit unitVar)
  {
    switch (@this.Tag)
    {
      case 1:
        {
          tabbles_version_you_have_bought_partial.Tvp_corporate_v4 tvp_corporate_v4 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_corporate_v4 tvp_corporate_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v4)obj;
          // Ordinal comparison is case-sensitive. For serials "AB1" and "ab1" the result is
          // negative because 'A' (65) is below 'a' (97); a null string sorts before any non-null
          // one.
          return (string.CompareOrdinal(tvp_corporate_v4._serial, tvp_corporate_v4_2._serial));
        }
      case 2:
        {
          tabbles_version_you_have_bought_partial.Tvp_business_v4 tvp_business_v4 = (tabbles_version_you_have_bought_partial.Tvp_business_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_business_v4 tvp_business_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_business_v4)obj;
          return (string.CompareOrdinal(tvp_business_v4._serial, tvp_business_v4_2._serial));
        }
      case 3:
        {
          tabbles_version_you_have_bought_partial.Tvp_student_v4 tvp_student_v4 = (tabbles_version_you_have_bought_partial.Tvp_student_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_student_v4 tvp_student_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_student_v4)obj;
          // From here through case 9 the payload is the item field rather than _serial, still
          // compared ordinally.
          return (string.CompareOrdinal(tvp_student_v4.item, tvp_student_v4_2.item));
        }
      case 4:
        {
          tabbles_version_you_have_bought_partial.Tvp_home_v4 tvp_home_v4 = (tabbles_version_you_have_bought_partial.Tvp_home_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_home_v4 tvp_home_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_home_v4)obj;
          return (string.CompareOrdinal(tvp_home_v4.item, tvp_home_v4_2.item));
        }
      case 5:
        {
          tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 tvp_basicNew_v4 = (tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 tvp_basicNew_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)obj;
          return (string.CompareOrdinal(tvp_basicNew_v4.item, tvp_basicNew_v4_2.item));
        }
      case 6:
        {
          tabbles_version_you_have_bought_partial.Tvp_corporate_v5 tvp_corporate_v = (tabbles_version_you_have_bought_partial.Tvp_corporate_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_corporate_v5 tvp_corporate_v2 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v5)obj;
          return (string.CompareOrdinal(tvp_corporate_v.item, tvp_corporate_v2.item));
        }
      case 7:
        {
          tabbles_version_you_have_bought_partial.Tvp_pro_v5 tvp_pro_v = (tabbles_version_you_have_bought_partial.Tvp_pro_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_pro_v5 tvp_pro_v2 = (tabbles_version_you_have_bought_partial.Tvp_pro_v5)obj;
          return (string.CompareOrdinal(tvp_pro_v.item, tvp_pro_v2.item));
        }
      case 8:
        {
          tabbles_version_you_have_bought_partial.Tvp_basic_v5 tvp_basic_v = (tabbles_version_you_have_bought_partial.Tvp_basic_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_basic_v5 tvp_basic_v2 = (tabbles_version_you_have_bought_partial.Tvp_basic_v5)obj;
          return (string.CompareOrdinal(tvp_basic_v.item, tvp_basic_v2.item));
        }
      case 9:
        {
          tabbles_version_you_have_bought_partial.Tvp_student_v5 tvp_student_v = (tabbles_version_you_have_bought_partial.Tvp_student_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_student_v5 tvp_student_v2 = (tabbles_version_you_have_bought_partial.Tvp_student_v5)obj;
          return (string.CompareOrdinal(tvp_student_v.item, tvp_student_v2.item));
        }
      case 10:
        {
          // Cases 10 to 12 go back to comparing the _serial field, as cases 1 and 2 do.
          tabbles_version_you_have_bought_partial.Cvp_corporate cvp_corporate = (tabbles_version_you_have_bought_partial.Cvp_corporate)@this;
          tabbles_version_you_have_bought_partial.Cvp_corporate cvp_corporate2 = (tabbles_version_you_have_bought_partial.Cvp_corporate)obj;
          return (string.CompareOrdinal(cvp_corporate._serial, cvp_corporate2._serial));
        }
      case 11:
        {
          tabbles_version_you_have_bought_partial.Cvp_business cvp_business = (tabbles_version_you_have_bought_partial.Cvp_business)@this;
          tabbles_version_you_have_bought_partial.Cvp_business cvp_business2 = (tabbles_version_you_have_bought_partial.Cvp_business)obj;
          return (string.CompareOrdinal(cvp_business._serial, cvp_business2._serial));
        }
      case 12:
        {
          tabbles_version_you_have_bought_partial.Cvp_basic cvp_basic = (tabbles_version_you_have_bought_partial.Cvp_basic)@this;
          tabbles_version_you_have_bought_partial.Cvp_basic cvp_basic2 = (tabbles_version_you_have_bought_partial.Cvp_basic)obj;
          return (string.CompareOrdinal(cvp_basic._serial, cvp_basic2._serial));
        }
      case 13:
        {
          tabbles_version_you_have_bought_partial.Cvp_free cvp_free = (tabbles_version_you_have_bought_partial.Cvp_free)@this;
          tabbles_version_you_have_bought_partial.Cvp_free cvp_free2 = (tabbles_version_you_have_bought_partial.Cvp_free)obj;
          // Optional dates use F# generic comparison with LanguagePrimitives.GenericComparer. None
          // sorts before any Some, and two Some values compare by their DateTime.
          return (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, cvp_free.item, cvp_free2.item));
        }
      // The default branch takes every tag not listed above, including 0, and treats it as
      // Tvp_free.
      default:
        {
          tabbles_version_you_have_bought_partial.Tvp_free tvp_free = (tabbles_version_you_have_bought_partial.Tvp_free)@this;
          tabbles_version_you_have_bought_partial.Tvp_free tvp_free2 = (tabbles_version_you_have_bought_partial.Tvp_free)obj;
          return (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, tvp_free.item, tvp_free2.item));
        }
    }
  }
  /// <summary>
  /// Gives the same ordering as jn, but the supplied comparer is used only for the optional-date
  /// cases. Every serial case still uses CompareOrdinal and ignores comp.
  /// </summary>
  internal static int jo(IComparer comp, tabbles_version_you_have_bought_partial @this, tabbles_version_you_have_bought_partial objTemp, Unit unitVar)
  {
    switch (@this.Tag)
    {
      case 1:
        {
          tabbles_version_you_have_bought_partial.Tvp_corporate_v4 tvp_corporate_v4 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_corporate_v4 tvp_corporate_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v4)objTemp;
          return (string.CompareOrdinal(tvp_corporate_v4._serial, tvp_corporate_v4_2._serial));
        }
      case 2:
        {
          tabbles_version_you_have_bought_partial.Tvp_business_v4 tvp_business_v4 = (tabbles_version_you_have_bought_partial.Tvp_business_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_business_v4 tvp_business_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_business_v4)objTemp;
          return (string.CompareOrdinal(tvp_business_v4._serial, tvp_business_v4_2._serial));
        }
      case 3:
        {
          tabbles_version_you_have_bought_partial.Tvp_student_v4 tvp_student_v4 = (tabbles_version_you_have_bought_partial.Tvp_student_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_student_v4 tvp_student_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_student_v4)objTemp;
          return (string.CompareOrdinal(tvp_student_v4.item, tvp_student_v4_2.item));
        }
      case 4:
        {
          tabbles_version_you_have_bought_partial.Tvp_home_v4 tvp_home_v4 = (tabbles_version_you_have_bought_partial.Tvp_home_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_home_v4 tvp_home_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_home_v4)objTemp;
          return (string.CompareOrdinal(tvp_home_v4.item, tvp_home_v4_2.item));
        }
      case 5:
        {
          tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 tvp_basicNew_v4 = (tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)@this;
          tabbles_version_you_have_bought_partial.Tvp_basicNew_v4 tvp_basicNew_v4_2 = (tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)objTemp;
          return (string.CompareOrdinal(tvp_basicNew_v4.item, tvp_basicNew_v4_2.item));
        }
      case 6:
        {
          tabbles_version_you_have_bought_partial.Tvp_corporate_v5 tvp_corporate_v = (tabbles_version_you_have_bought_partial.Tvp_corporate_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_corporate_v5 tvp_corporate_v2 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v5)objTemp;
          return (string.CompareOrdinal(tvp_corporate_v.item, tvp_corporate_v2.item));
        }
      case 7:
        {
          tabbles_version_you_have_bought_partial.Tvp_pro_v5 tvp_pro_v = (tabbles_version_you_have_bought_partial.Tvp_pro_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_pro_v5 tvp_pro_v2 = (tabbles_version_you_have_bought_partial.Tvp_pro_v5)objTemp;
          return (string.CompareOrdinal(tvp_pro_v.item, tvp_pro_v2.item));
        }
      case 8:
        {
          tabbles_version_you_have_bought_partial.Tvp_basic_v5 tvp_basic_v = (tabbles_version_you_have_bought_partial.Tvp_basic_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_basic_v5 tvp_basic_v2 = (tabbles_version_you_have_bought_partial.Tvp_basic_v5)objTemp;
          return (string.CompareOrdinal(tvp_basic_v.item, tvp_basic_v2.item));
        }
      case 9:
        {
          tabbles_version_you_have_bought_partial.Tvp_student_v5 tvp_student_v = (tabbles_version_you_have_bought_partial.Tvp_student_v5)@this;
          tabbles_version_you_have_bought_partial.Tvp_student_v5 tvp_student_v2 = (tabbles_version_you_have_bought_partial.Tvp_student_v5)objTemp;
          return (string.CompareOrdinal(tvp_student_v.item, tvp_student_v2.item));
        }
      case 10:
        {
          tabbles_version_you_have_bought_partial.Cvp_corporate cvp_corporate = (tabbles_version_you_have_bought_partial.Cvp_corporate)@this;
          tabbles_version_you_have_bought_partial.Cvp_corporate cvp_corporate2 = (tabbles_version_you_have_bought_partial.Cvp_corporate)objTemp;
          return (string.CompareOrdinal(cvp_corporate._serial, cvp_corporate2._serial));
        }
      case 11:
        {
          tabbles_version_you_have_bought_partial.Cvp_business cvp_business = (tabbles_version_you_have_bought_partial.Cvp_business)@this;
          tabbles_version_you_have_bought_partial.Cvp_business cvp_business2 = (tabbles_version_you_have_bought_partial.Cvp_business)objTemp;
          return (string.CompareOrdinal(cvp_business._serial, cvp_business2._serial));
        }
      case 12:
        {
          tabbles_version_you_have_bought_partial.Cvp_basic cvp_basic = (tabbles_version_you_have_bought_partial.Cvp_basic)@this;
          tabbles_version_you_have_bought_partial.Cvp_basic cvp_basic2 = (tabbles_version_you_have_bought_partial.Cvp_basic)objTemp;
          return (string.CompareOrdinal(cvp_basic._serial, cvp_basic2._serial));
        }
      case 13:
        {
          tabbles_version_you_have_bought_partial.Cvp_free cvp_free = (tabbles_version_you_have_bought_partial.Cvp_free)@this;
          tabbles_version_you_have_bought_partial.Cvp_free cvp_free2 = (tabbles_version_you_have_bought_partial.Cvp_free)objTemp;
          // comp is passed here in place of GenericComparer for comparing the two optional dates.
          return (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, cvp_free.item, cvp_free2.item));
        }
      default:
        {
          // As in jn, the fallback branch casts both values to Tvp_free, so objTemp must share
          // @this's tag.
          tabbles_version_you_have_bought_partial.Tvp_free tvp_free = (tabbles_version_you_have_bought_partial.Tvp_free)@this;
          tabbles_version_you_have_bought_partial.Tvp_free tvp_free2 = (tabbles_version_you_have_bought_partial.Tvp_free)objTemp;
          return (LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, tvp_free.item, tvp_free2.item));
        }
    }
  }
}

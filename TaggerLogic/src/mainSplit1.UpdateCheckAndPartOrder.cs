/*
 * Builds the asynchronous update check as a chain of F# function objects. CheckForUpdateAsync
 * logs, runs SetLastVersionCheck.Instance inside Tabbles_decl.critSec, and then binds
 * DelayedUpdateCheck. DelayedUpdateCheck wraps CheckUpdateWithCleanup in a try-with whose handler,
 * UpdateErrorHandler, passes exceptions to HandleUpdateCheckException. CheckUpdateWithCleanup runs
 * FetchVersionInfoStep (Tabbles_decl.bg, then FetchNewVersionInfo) under Misc0.tryFinallyDisp and
 * hands the result to UpdateInfoReceivedHandler, which logs the download URL and calls
 * check_update_connect_internet_part2. The Part union orders and compares its two cases: the
 * Pe_dir singleton, and extension entries that carry a string.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp.TabblesUpdateWebServ;

public static partial class mainSplit1
{
  internal sealed partial class AsyncBindStep2 : FSharpFunc<AsyncActivation<Tabbles5OrConfidNewVersionData>, AsyncReturn>
  {
    /// <summary>
    /// Stores the async to run first and the continuation that receives its unit result; the
    /// continuation yields the version data that completes the whole step.
    /// </summary>
    [DebuggerNonUserCode]
    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tabbles5OrConfidNewVersionData>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation in the caller's activation and, once it finishes, invokes binder with its
    /// unit result, so the step's value is whatever binder's async produces.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Tabbles5OrConfidNewVersionData> ctxt)
    {
      return AsyncPrimitives.Bind<Tabbles5OrConfidNewVersionData, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// A stateless delayed body for the fetch, kept as a single shared Instance because it captures
  /// nothing.
  /// </summary>
  [Serializable]
  internal sealed class FetchVersionInfoStep : FSharpFunc<Unit, FSharpAsync<Tabbles5OrConfidNewVersionData>>
  {
    [DebuggerNonUserCode]
    internal FetchVersionInfoStep()
    {
    }

    public override FSharpAsync<Tabbles5OrConfidNewVersionData> Invoke(Unit unitVar)
    {
      // Tabbles_decl.bg runs first, so FetchNewVersionInfo starts only after that async completes.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Tabbles5OrConfidNewVersionData>> binder = mainSplit1.FetchNewVersionInfo.Instance;
      // MakeAsync turns the bind step into an FSharpAsync; nothing runs until the caller starts or
      // binds it.
      return AsyncPrimitives.MakeAsync<Tabbles5OrConfidNewVersionData>(new AsyncBindStep2(computation, binder));
    }

    internal static readonly FetchVersionInfoStep Instance;

    static FetchVersionInfoStep()
    {
      Instance = new FetchVersionInfoStep();
    }
  }

  /// <summary>
  /// Continuation that receives fetched version data; showProgressAndPopup is captured from
  /// CheckUpdateWithCleanup and passed through unchanged.
  /// </summary>
  [Serializable]
  internal sealed class UpdateInfoReceivedHandler : FSharpFunc<Tabbles5OrConfidNewVersionData, FSharpAsync<Unit>>
  {
    public bool showProgressAndPopup;

    [DebuggerNonUserCode]
    internal UpdateInfoReceivedHandler(bool showProgressAndPopup)
    {
      this.showProgressAndPopup = showProgressAndPopup;
    }

    public override FSharpAsync<Unit> Invoke(Tabbles5OrConfidNewVersionData dat)
    {
      myLog.logPrint("URL to download latest version of Tabbles 4, returned by web service: " + dat.urlToDownloadLatest, null, false);
      // The follow-up work runs synchronously inside Invoke, before the async below is returned.
      MiscAfterDb2.check_update_connect_internet_part2(dat, showProgressAndPopup);
      // Zero is an async that completes at once with unit, so the chain finishes right after part2
      // returns.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Unit-result counterpart of AsyncBindStep2: it binds the version-data fetch to its handler.
  /// </summary>
  [Serializable]
  internal sealed class BindVersionInfoStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tabbles5OrConfidNewVersionData> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tabbles5OrConfidNewVersionData, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindVersionInfoStep(FSharpAsync<Tabbles5OrConfidNewVersionData> computation, FSharpFunc<Tabbles5OrConfidNewVersionData, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Tabbles5OrConfidNewVersionData>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Combines the guarded fetch with the handler that acts on the fetched data, for one value of
  /// showProgressAndPopup.
  /// </summary>
  [Serializable]
  internal sealed class CheckUpdateWithCleanup : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public bool showProgressAndPopup;

    [DebuggerNonUserCode]
    internal CheckUpdateWithCleanup(bool showProgressAndPopup)
    {
      this.showProgressAndPopup = showProgressAndPopup;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Delay defers building the FetchVersionInfoStep body until the async runs, and the delayed
      // body is then wrapped by Misc0.tryFinallyDisp before it is bound.
      FSharpAsync<Tabbles5OrConfidNewVersionData> computation = Misc0.tryFinallyDisp<Tabbles5OrConfidNewVersionData>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tabbles5OrConfidNewVersionData>(FetchVersionInfoStep.Instance));
      FSharpFunc<Tabbles5OrConfidNewVersionData, FSharpAsync<Unit>> binder = new UpdateInfoReceivedHandler(showProgressAndPopup);
      // Builds the async lazily, so a failure in the fetch or the handler surfaces when the async
      // runs, inside the TryWith set up by TryWithUpdateCheck.
      return AsyncPrimitives.MakeAsync<Unit>(new BindVersionInfoStep(computation, binder));
    }
  }

  /// <summary>
  /// NoActionStepA through NoActionStepE share one shape: a shared singleton whose Invoke returns
  /// Misc.noActionA() and ignores its unit argument.
  /// </summary>
  [Serializable]
  internal sealed class NoActionStepA : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionStepA()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoActionStepA Instance;

    static NoActionStepA()
    {
      Instance = new NoActionStepA();
    }
  }

  [Serializable]
  internal sealed class NoActionStepB : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionStepB()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoActionStepB Instance;

    static NoActionStepB()
    {
      Instance = new NoActionStepB();
    }
  }

  [Serializable]
  internal sealed class NoActionStepC : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionStepC()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoActionStepC Instance;

    static NoActionStepC()
    {
      Instance = new NoActionStepC();
    }
  }

  [Serializable]
  internal sealed class NoActionStepD : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionStepD()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoActionStepD Instance;

    static NoActionStepD()
    {
      Instance = new NoActionStepD();
    }
  }

  [Serializable]
  internal sealed class NoActionStepE : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionStepE()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoActionStepE Instance;

    static NoActionStepE()
    {
      Instance = new NoActionStepE();
    }
  }

  [Serializable]
  internal sealed class UpdateErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    public bool initiatedManually;

    [DebuggerNonUserCode]
    internal UpdateErrorHandler(bool initiatedManually)
    {
      this.initiatedManually = initiatedManually;
    }

    /// <summary>
    /// Always returns Some, so every exception from the check is handled by HandleUpdateCheckException and none is
    /// rethrown. initiatedManually is passed on so HandleUpdateCheckException receives how the check was started.
    /// </summary>
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<Unit>>.Some(mainSplit1.HandleUpdateCheckException(initiatedManually, x));
    }
  }

  /// <summary>
  /// Attaches UpdateErrorHandler to computation, so exceptions thrown while computation runs reach
  /// HandleUpdateCheckException instead of the caller.
  /// </summary>
  [Serializable]
  internal sealed class TryWithUpdateCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public bool initiatedManually;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal TryWithUpdateCheck(bool initiatedManually, FSharpAsync<Unit> computation)
    {
      this.initiatedManually = initiatedManually;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // A new handler is created for each run; it captures only the initiatedManually flag.
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new UpdateErrorHandler(initiatedManually));
    }
  }

  /// <summary>
  /// Turns the option passed in into the progress and popup flag and sets up the guarded check.
  /// </summary>
  [Serializable]
  internal sealed class DelayedUpdateCheck<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public bool initiatedManually;

    public FSharpOption<T> MaybeValue;

    [DebuggerNonUserCode]
    internal DelayedUpdateCheck(bool initiatedManually, FSharpOption<T> maybeValue)
    {
      this.initiatedManually = initiatedManually;
      this.MaybeValue = maybeValue;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // An F# None is represented as null, so Some(anything) gives true and None gives false; for
      // example, MaybeValue = Some 5 shows progress and the popup.
      bool showProgressAndPopup = MaybeValue != null;
      // Wrapping in Delay means CheckUpdateWithCleanup.Invoke runs only when the TryWith starts
      // the computation, so exceptions it raises are caught too.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CheckUpdateWithCleanup(showProgressAndPopup));
      return AsyncPrimitives.MakeAsync<Unit>(new TryWithUpdateCheck(initiatedManually, computation));
    }
  }

  /// <summary>
  /// Sequences two unit asyncs: computation runs first, then binder is called with its unit result.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal SequenceUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Entry point of the chain; the same initiatedManually flag and option reach every later step
  /// unchanged.
  /// </summary>
  [Serializable]
  internal sealed class CheckForUpdateAsync<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public bool initiatedManually;

    public FSharpOption<T> MaybeValue;

    [DebuggerNonUserCode]
    internal CheckForUpdateAsync(bool initiatedManually, FSharpOption<T> maybeValue)
    {
      this.initiatedManually = initiatedManually;
      this.MaybeValue = maybeValue;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The log line is written when Invoke is called, which is when the chain is built, before
      // any async work runs.
      myLog.logPrint("checking for update...", null, false);
      // SetLastVersionCheck runs inside critSec and finishes before DelayedUpdateCheck is invoked.
      // It sits outside the TryWith, so its exceptions are not routed to
      // HandleUpdateCheckException.
      FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(SetLastVersionCheck.Instance);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DelayedUpdateCheck<T>(initiatedManually, MaybeValue);
      return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitStep(computation, binder));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract partial class Part : IEquatable<Part>, IStructuralEquatable, IComparable<Part>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The single shared Pe_dir instance; every Pe_dir value is this object, and IsPe_dir tests its
    /// type rather than its reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Part _unique_Pe_dir = new _Pe_dir();

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Part))]
    [DebuggerNonUserCode]
    internal Part()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static Part Pe_dir
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return _unique_Pe_dir;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsPe_dir
    {
      [DebuggerNonUserCode]
      get
      {
        return this is _Pe_dir;
      }
    }

    /// <summary>
    /// Each call allocates a new ExtensionEntry, so equal strings give equal but separate objects;
    /// use Equals or CompareTo, not reference checks.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Part NewPe_ext(string item)
    {
      return new ExtensionEntry(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsExtension
    {
      [DebuggerNonUserCode]
      get
      {
        return this is ExtensionEntry;
      }
    }

    /// <summary>
    /// Matches the case indexes in CompilationMapping: 0 for Pe_dir, 1 for an extension entry.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int num;
        if (this is ExtensionEntry)
        {
          num = 1;
        }
        else
        {
          num = 0;
        }
        return num;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Backs the DebuggerDisplay attribute and uses the %+0.8A format.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Part, string>>(new PrintfFormat<FSharpFunc<Part, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Formats the value with %+A, the F# structured printer.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Part, string>>(new PrintfFormat<FSharpFunc<Part, string>, Unit, string, string, Part>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by case first, then by text: Pe_dir (0) comes before any extension (1), and
    /// extensions compare their item strings ordinally, so "B" sorts before "a".
    /// </summary>
    public int CompareTo(Part obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int item = this is ExtensionEntry ? 1 : 0;

          int num = obj is ExtensionEntry ? 1 : 0;

          if (item == num)
          {
            if (this is ExtensionEntry)
            {
              ExtensionEntry entry = (ExtensionEntry)this;

              ExtensionEntry otherEntry = (ExtensionEntry)obj;

              return string.CompareOrdinal(entry.item, otherEntry.item);
            }
            return 0;
          }
          // For example, Pe_dir against an extension gives 0 - 1 = -1, and the reverse gives 1.
          return item - num;
        }
        // Any non-null Part sorts after a null one.
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      // A non-Part argument makes the cast throw InvalidCastException; a null argument reaches the
      // typed overload and yields 1.
      return CompareTo((Part)obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo; comp is not used.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Part other = (Part)obj;
      if (this != null)
      {
        if ((Part)obj != null)
        {
          int num = this is ExtensionEntry ? 1 : 0;

          int num2 = other is ExtensionEntry ? 1 : 0;

          if (num == num2)
          {
            if (this is ExtensionEntry)
            {
              ExtensionEntry entry = (ExtensionEntry)this;

              ExtensionEntry otherEntry = (ExtensionEntry)other;
              return string.CompareOrdinal(entry.item, otherEntry.item);
            }
            return 0;
          }
          return num - num2;
        }
        return 1;
      }
      if ((Part)obj != null)
      {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// comp is not used; the item hash comes from string.GetHashCode, which matches the ordinal
    /// string.Equals test in Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        if (this is ExtensionEntry)
        {
          ExtensionEntry entry = (ExtensionEntry)this;
          num = 1;
          int num2 = -1640531527;
          string text = entry.item;
          int num3;
          if (text == null)
          {
            num3 = 0;
          }
          else
          {
            num3 = text.GetHashCode();
          }
          // With num = 1 this is -1640531527 + hash + 64; a null item gives -1640531463, while a
          // Pe_dir value falls through and hashes to 0.
          num = num2 + (num3 + ((num << 6) + (num >> 2)));
          return num;
        }
        Part part = this;
        int num4;
        if (part is ExtensionEntry)
        {
          num4 = 1;
        }
        else
        {
          num4 = 0;
        }
        return num4;
      }
      return 0;
    }

    /// <summary>
    /// Uses the same hash as the comparer overload, so equal values from Equals hash alike.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// A null or non-Part obj gives false. Two Pe_dir values are always equal, and two extensions
    /// are equal only when their items match exactly, with case counted.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        Part other = obj as Part;
        if (other != null)
        {
          int item = this is ExtensionEntry ? 1 : 0;

          int num = other is ExtensionEntry ? 1 : 0;

          if (item == num)
          {
            if (this is ExtensionEntry)
            {
              ExtensionEntry entry = (ExtensionEntry)this;

              ExtensionEntry otherEntry = (ExtensionEntry)other;
              return string.Equals(entry.item, otherEntry.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      // Reached only when this is null: equal only to a null obj.
      return !(obj != null);
    }
  }
}

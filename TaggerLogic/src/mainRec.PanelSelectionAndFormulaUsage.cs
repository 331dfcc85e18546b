/*
 * Builds the asynchronous steps used on a file panel: one clears the panel's tabble selection and
 * refreshes how its tabbles look, and another records a use of a tabble as a formula for a user.
 * ResetPanelSelection and UsageUpdateStep each build a first async and pair it with a continuation
 * in a bind closure. They then wrap that closure with AsyncPrimitives.MakeAsync. Unit factories
 * supply continuations that finish at once with unit. Two predicates match active tabbles by key
 * or by the user's workspace tabble, and one closure forwards five arguments to combo search
 * creation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.Linq;
using System.Web;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Windows.Threading;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Newtonsoft.Json;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class AsyncBindStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// Runs computation under the caller's activation context and, once it succeeds with unit,
    /// calls binder with that unit and continues with the async the binder returns;
    /// ResetPanelSelection builds one with the panel refresh as computation.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // If computation fails or is cancelled, the context's exception or cancellation path is
      // taken and binder is never called.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Step that empties a file panel's tabble selection and then refreshes the selected look of all
  /// tabbles in that panel; the panel is captured when the step is built.
  /// </summary>
  [Serializable]
  internal sealed class ResetPanelSelection : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Panel whose selection list sas is overwritten on each Invoke and which is handed to the
    /// refresh call.
    /// </summary>
    public TaggerLibCSharp.wnd_file_panel fp;
    /// <summary>
    /// DebuggerNonUserCode lets the debugger's Just My Code stepping pass over this constructor.
    /// </summary>
    [DebuggerNonUserCode]
    internal ResetPanelSelection(TaggerLibCSharp.wnd_file_panel fp)
    {
      this.fp = fp;
    }

    /// <summary>
    /// The unit argument carries no data; the step's work comes only from the captured panel.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg200)
    {
      // The selection is cleared synchronously when Invoke runs, before the returned async is
      // started, so code reading fp.sas right after Invoke already sees an empty list.
      this.fp.sas = Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.TabbleSelection>.Empty;
      // Passes the same empty list just stored in fp.sas, together with false and the panel, so
      // the refresh works from the cleared selection.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> a = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.TabbleSelection>.Empty, false, this.fp);
      // EmptyAsyncStep.Instance is the continuation run after the refresh; it receives the
      // refresh's unit result.
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> b = EmptyAsyncStep.Instance;
      // MakeAsync turns the bind closure into an FSharpAsync, so the refresh and then its
      // continuation run in that order whenever the returned value is started.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindStep2(a, b));
    }
  }
  /// <summary>
  /// Bind closure holding its own computation and continuation; it has the same shape as the other
  /// bind classes further down.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindContinuation4 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// DebuggerBrowsable Never hides this field from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    /// <summary>
    /// Continuation that takes the unit produced by computation and returns the next async to run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindContinuation4(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind starts computation with ctxt; its success path calls binder and runs the resulting
    /// async with the same context, so cancellation and exception handling carry through the whole
    /// chain.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Predicate over active tabbles that is true for those whose current tab equals a given tabble
  /// key; it fits any list filter or search over activeTabbleAndData.
  /// </summary>
  [Serializable]
  internal sealed class TabbleKeyMatcher : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
  {
    /// <summary>
    /// Tabble key compared against; fixed at construction.
    /// </summary>
    public Tabbles_decl.phTabble ak;
    [DebuggerNonUserCode]
    internal TabbleKeyMatcher(Tabbles_decl.phTabble ak)
    {
      this.ak = ak;
    }

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
    {
      // GenericEqualityComparer gives F# structural equality, so two phTabble values with equal
      // contents match even when they are different objects.
      return at.atdAt.CurrentTab.Equals(this.ak, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Async body that completes at once: it reports success with unit on the given context and does
  /// no work.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSuccessUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// The class has no state, so this one shared instance serves every use.
    /// </summary>
    internal static readonly AsyncSuccessUnit Instance = new AsyncSuccessUnit();
    [DebuggerNonUserCode]
    internal AsyncSuccessUnit()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // F# represents the unit value as null, so null here is the unit result handed to the next
      // continuation.
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Continuation that ignores its unit input and returns an async finishing immediately with unit,
  /// which makes it fit as the last binder of a bind chain.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitReturner : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly AsyncUnitReturner Instance = new AsyncUnitReturner();
    [DebuggerNonUserCode]
    internal AsyncUnitReturner()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg202)
    {
      // Wraps the shared stateless AsyncSuccessUnit body in an FSharpAsync.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(AsyncSuccessUnit.Instance);
    }
  }

  /// <summary>
  /// Sequencing closure: once computation ends with unit, binder decides what runs next.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSequence : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindSequence(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // AsyncReturn is only a marker from the async machinery; the actual result travels through
      // ctxt's continuations, not through this return value.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Predicate that is true for active tabbles whose current tab is the user's workspace tabble.
  /// </summary>
  [Serializable]
  internal sealed class WorkspaceTabbleMatcher : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
  {
    /// <summary>
    /// User data whose udWorkspaceTabble is read inside Invoke rather than copied at construction.
    /// </summary>
    public Tabbles_decl.userData uid;
    [DebuggerNonUserCode]
    internal WorkspaceTabbleMatcher(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
    {
      Tabbles_decl.phTabble at_ak = at.atdAt.CurrentTab;
      Tabbles_decl.phTabble udWorkspaceTabble = this.uid.udWorkspaceTabble;
      // Uses the same F# structural equality as TabbleKeyMatcher, so both predicates agree on what
      // counts as the same tabble.
      return at_ak.Equals(udWorkspaceTabble, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Another stateless body that reports unit success immediately; AsyncCompletedUnitFactory below
  /// wraps it.
  /// </summary>
  [Serializable]
  internal sealed class AsyncCompletedUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    internal static readonly AsyncCompletedUnit Instance = new AsyncCompletedUnit();
    [DebuggerNonUserCode]
    internal AsyncCompletedUnit()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Unit-to-async continuation that ignores its argument and yields the immediate unit success of
  /// AsyncCompletedUnit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncCompletedUnitFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly AsyncCompletedUnitFactory Instance = new AsyncCompletedUnitFactory();
    [DebuggerNonUserCode]
    internal AsyncCompletedUnitFactory()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg203)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(AsyncCompletedUnit.Instance);
    }
  }

  /// <summary>
  /// Bind closure: the stored computation runs first, and binder is called only after it succeeds.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindChain : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindChain(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Five-argument closure that forwards straight to mainSplit2b.createComboSearchFp; deriving from
  /// the OptimizedClosures five-argument base lets callers pass all arguments in one call instead
  /// of applying them one at a time.
  /// </summary>
  [Serializable]
  internal sealed class ComboSearchFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly ComboSearchFactory Instance = new ComboSearchFactory();
    [DebuggerNonUserCode]
    internal ComboSearchFactory()
    {
    }

    /// <summary>
    /// Arguments go through unchanged and in the same order: resetTextFilter, akas, save_undo_info,
    /// fp, uid.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(bool resetTextFilter, Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
    {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }
  }

  /// <summary>
  /// Stateless body that completes with unit without doing anything; AsyncNoOpFactory wraps it.
  /// </summary>
  [Serializable]
  internal sealed class AsyncNoOpSuccess : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    internal static readonly AsyncNoOpSuccess Instance = new AsyncNoOpSuccess();
    [DebuggerNonUserCode]
    internal AsyncNoOpSuccess()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Continuation that discards its unit input and returns the immediate unit success of
  /// AsyncNoOpSuccess.
  /// </summary>
  [Serializable]
  internal sealed class AsyncNoOpFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly AsyncNoOpFactory Instance = new AsyncNoOpFactory();
    [DebuggerNonUserCode]
    internal AsyncNoOpFactory()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg204)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainRec.AsyncNoOpSuccess.Instance);
    }
  }

  /// <summary>
  /// Bind closure pairing a unit computation with the continuation that runs after it.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSecondary : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindSecondary(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // Exceptions from computation skip binder and reach the caller's context directly.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Stateless immediate unit success, used through AsyncDoneUnitFactory.
  /// </summary>
  [Serializable]
  internal sealed class AsyncDoneUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    internal static readonly AsyncDoneUnit Instance = new AsyncDoneUnit();
    [DebuggerNonUserCode]
    internal AsyncDoneUnit()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Continuation returning an async that ends at once with unit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncDoneUnitFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly AsyncDoneUnitFactory Instance = new AsyncDoneUnitFactory();
    [DebuggerNonUserCode]
    internal AsyncDoneUnitFactory()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg205)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(AsyncDoneUnit.Instance);
    }
  }

  /// <summary>
  /// Bind closure; computation and binder are stored as given and combined only when Invoke runs.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindTertiary : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindTertiary(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class TabbleActivationState : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Captured state for a tabble activation step: the panel, the tabble key, its selectable
    /// counterpart and the user data, all stored exactly as passed to the constructor.
    /// </summary>
    public TaggerLibCSharp.wnd_file_panel fp;
    public Tabbles_decl.phTabble ak;
    public TaggerLibCSharp.ISelectableTabble ist;
    public Tabbles_decl.userData uid;
    [DebuggerNonUserCode]
    internal TabbleActivationState(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.phTabble ak, TaggerLibCSharp.ISelectableTabble ist, Tabbles_decl.userData uid)
    {
      this.fp = fp;
      this.ak = ak;
      this.ist = ist;
      this.uid = uid;
    }
  }

  /// <summary>
  /// Stateless immediate unit success; AsyncFinishedUnitFactory wraps it and UsageUpdateStep ends
  /// its chain with that factory.
  /// </summary>
  [Serializable]
  internal sealed class AsyncFinishedUnit : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    internal static readonly AsyncFinishedUnit Instance = new AsyncFinishedUnit();
    [DebuggerNonUserCode]
    internal AsyncFinishedUnit()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }

  /// <summary>
  /// Continuation that ignores its unit input and returns the immediate success of
  /// AsyncFinishedUnit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncFinishedUnitFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    internal static readonly AsyncFinishedUnitFactory Instance = new AsyncFinishedUnitFactory();
    [DebuggerNonUserCode]
    internal AsyncFinishedUnitFactory()
    {
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg208)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(AsyncFinishedUnit.Instance);
    }
  }

  /// <summary>
  /// Bind closure built by UsageUpdateStep: the usage update is the computation and the finishing
  /// factory is the binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUsageUpdate : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindUsageUpdate(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Step that records one use of a tabble as a formula for a user and then finishes with unit.
  /// </summary>
  [Serializable]
  internal sealed class UsageUpdateStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Tabble whose usage is recorded; it becomes the formula key in Invoke.
    /// </summary>
    public Tabbles_decl.phTabble ak;
    /// <summary>
    /// User data whose udUid identifies whose usage is updated.
    /// </summary>
    public Tabbles_decl.userData uid;
    [DebuggerNonUserCode]
    internal UsageUpdateStep(Tabbles_decl.phTabble ak, Tabbles_decl.userData uid)
    {
      this.ak = ak;
      this.uid = uid;
    }

    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg207)
    {
      // formula_key.NewFkTabble wraps the single tabble key in the FkTabble case so it can be
      // passed where a formula key is expected.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> a = dbFunctionsWithTransactions.update_usage_of_formula<int>(Tabbles_decl.formula_key.NewFkTabble(this.ak), this.uid.udUid);
      // AsyncFinishedUnitFactory ends the chain with unit once the usage update completes.
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> b = AsyncFinishedUnitFactory.Instance;
      // If the usage update fails, the finishing continuation is skipped and the failure goes to
      // the caller's context.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncBindUsageUpdate(a, b));
    }
  }

  /// <summary>
  /// Bind closure with the same shape as the others: computation runs first, then binder receives
  /// its unit.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindFinal : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
    [DebuggerNonUserCode]
    internal AsyncBindFinal(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      // The binder's async is run with the same ctxt, so cancellation set on the outer workflow
      // also covers the continuation.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);
    }
  }
  [Serializable]
  internal sealed partial class TabbleInitStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Tabble key given to the constructor as ak; the field and the parameter have different names.
    /// </summary>
    public Tabbles_decl.phTabble Tabble;
    public Tabbles_decl.userData uid;
    /// <summary>
    /// Initialization data given to the constructor as dat and stored without changes.
    /// </summary>
    public Tabbles_decl.initTabbleElementData InitData;
    [DebuggerNonUserCode]
    internal TabbleInitStep(Tabbles_decl.phTabble ak, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
    {
      this.Tabble = ak;
      this.uid = uid;
      this.InitData = dat;
    }
  }
}

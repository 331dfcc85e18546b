/*
 * Builds the asynchronous work behind a button that lists users with their activation keys. A
 * click starts a delayed computation that gets a list of summarizeActivationKeysOfUsersResult
 * through sqlServerInterop.ccr_toDel, runs Tabbles_decl.disp(), and then hands the list and the
 * wndUsers window to LoadUsersContinuation. Most classes are F# function objects, and the Bind
 * steps chain each async to the next, so a failure in an earlier step skips the later ones and
 * reaches the wrapper made at the click. Other classes order entries by an optional expiry date,
 * write entries as text lines into a shared StringBuilder that a summary window shows modally, and
 * add or remove button click handlers.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class usersDialog
{
  internal sealed partial class SummaryFetchFunc : FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>>
  {
    /// <summary>
    /// Calls Misc.getUid each time the delayed body runs, so a restarted computation reads the user
    /// data again. It returns an async that runs the Tabbles_decl.bg() computation first and only
    /// then invokes SummaryFetchAsync with the stored Database and that uid. Nothing in the binder
    /// runs until the returned async is started.
    /// </summary>
    public override FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> Invoke(Unit unitVar)
    {
      Tabbles_decl.userData uid = Misc.getUid();
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>> binder = new usersDialog.SummaryFetchAsync(this.Database, uid);
      // SummaryAsyncBind pairs the bg computation with the fetch binder, and MakeAsync wraps the
      // pair as one FSharpAsync for the caller to bind.
      return AsyncPrimitives.MakeAsync<FSharpList<summarizeActivationKeysOfUsersResult>>(new usersDialog.SummaryAsyncBind(computation, binder));
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class UsersFetchFactory : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>>
  {
    /// <summary>
    /// The factory holds no state, so one shared instance serves every click.
    /// </summary>
    internal static readonly usersDialog.UsersFetchFactory Instance = new usersDialog.UsersFetchFactory();

    [DebuggerNonUserCode]
    internal UsersFetchFactory()
    {
    }

    /// <summary>
    /// Delay defers building the fetch until the async is started, so each run creates a fresh
    /// SummaryFetchFunc.Invoke call on the given tabblesEntities.
    /// </summary>
    public override FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> Invoke(tabblesEntities dd)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<summarizeActivationKeysOfUsersResult>>(new usersDialog.SummaryFetchFunc(dd));
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ActivationDateComparer : FSharpFunc<Tuple<FSharpOption<DateTime>, object>, int>
  {
    public Comparer comparer;
    public FSharpOption<DateTime> Expiry;
    public object Value;

    [DebuggerNonUserCode]
    internal ActivationDateComparer(Comparer comparer, FSharpOption<DateTime> dx, object x)
    {
      this.comparer = comparer;
      this.Expiry = dx;
      this.Value = x;
    }

    /// <summary>
    /// When both pairs have a date, the earlier date sorts first, because DateTime.Compare is
    /// negative when this date is earlier. If only this pair has a date it returns -1, and if only
    /// the other has one it returns 1, so dated entries come before undated ones. When neither has
    /// a date, the stored Comparer decides on the values. A None option is null here, which is why
    /// the null checks stand for "no date".
    /// </summary>
    public override int Invoke(Tuple<FSharpOption<DateTime>, object> tupledArg)
    {
      FSharpOption<DateTime> otherDate = tupledArg.Item1;
      object other = tupledArg.Item2;
      if (this.Expiry != null)
      {
        if (otherDate == null)
          return -1;
        return DateTime.Compare(this.Expiry.Value, otherDate.Value);
      }
      if (otherDate != null)
        return 1;
      return this.comparer.Compare(this.Value, other);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ExpiryKeyProjection : FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, int>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<FSharpOption<DateTime>, object>, int> Inner;

    [DebuggerNonUserCode]
    internal ExpiryKeyProjection(FSharpFunc<Tuple<FSharpOption<DateTime>, object>, int> clo1)
    {
      this.Inner = clo1;
    }

    public override int Invoke(
      Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult> tupledArg)
    {
      // Widens the summary result to object so the same date-then-value comparer can serve any
      // payload type.
      return this.Inner.Invoke(new Tuple<FSharpOption<DateTime>, object>(tupledArg.Item1, tupledArg.Item2));
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ExpiryKeyComparerFactory : FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, int>>
  {
    public Comparer comparer;

    [DebuggerNonUserCode]
    internal ExpiryKeyComparerFactory(Comparer comparer)
    {
      this.comparer = comparer;
    }

    /// <summary>
    /// Curried comparer: the first call fixes the left entry and returns a function of the right
    /// entry. The left date and result go to CreateDateOptionComparer with the shared comparer, and
    /// the result is adapted back to the summary-result tuple type.
    /// </summary>
    public override FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, int> Invoke(
      Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult> tupledArg)
    {
      return new usersDialog.ExpiryKeyProjection(usersDialog.CreateDateOptionComparer(this.comparer, tupledArg.Item1, tupledArg.Item2));
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class SummaryLineWriter : FSharpFunc<Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Shared by every call, so lines build up in the order the entries are visited.
    /// </summary>
    public StringBuilder Builder;

    [DebuggerNonUserCode]
    internal SummaryLineWriter(StringBuilder sb)
    {
      this.Builder = sb;
    }

    /// <summary>
    /// Writes one line per entry. For example, name "ann" and key "K1" with no date give "ann: K1".
    /// With a date, the line becomes "ann: K1 - expires: " followed by the date in the current
    /// culture's short form. AppendLine adds the line break, and Zero returns a finished async, so
    /// the method can serve as a per-item async step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(
      Tuple<FSharpOption<DateTime>, summarizeActivationKeysOfUsersResult> _arg18)
    {
      summarizeActivationKeysOfUsersResult keysOfUsersResult = _arg18.Item2;
      string str1;
      if (_arg18.Item1 == null)
      {
        str1 = "";
      }
      else
      {
        FSharpOption<DateTime> fsharpOption = _arg18.Item1;
        DateTime dateTime = fsharpOption.Value;
        str1 = " - expires: " + dateTime.ToShortDateString();
      }
      string str2 = str1;
      string str3 = keysOfUsersResult.name + ": " + keysOfUsersResult.activation_key + str2;
      this.Builder.AppendLine(str3);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly usersDialog.CompletedAsyncStep Instance = new usersDialog.CompletedAsyncStep();

    [DebuggerNonUserCode]
    internal CompletedAsyncStep()
    {
    }

    /// <summary>
    /// Finishes the step at once with the unit result, which is represented by null.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ShowUsersDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wndSummarizeUsersAndActivationKeys Window;
    public StringBuilder Summary;

    [DebuggerNonUserCode]
    internal ShowUsersDialogStep(TaggerLibCSharp.wndSummarizeUsersAndActivationKeys wnd, StringBuilder sb)
    {
      this.Window = wnd;
      this.Summary = sb;
    }

    /// <summary>
    /// The text must be set before ShowDialog, because ShowDialog blocks until the window closes.
    /// Its result is ignored, and the step then completes with CompletedAsyncStep.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      this.Window.txtUsersAndKeys.Text = this.Summary.ToString();
      bool? nullable = this.Window.ShowDialog();
      return AsyncPrimitives.MakeAsync<Unit>(usersDialog.CompletedAsyncStep.Instance);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputationStep(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores its unit argument and returns the same stored computation on every call instead of
    /// building a new one.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Runs computation1 and passes its unit result to part2 within the same activation. If
    /// computation1 fails or is cancelled, part2 never runs.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed partial class LoadUsersContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Window and summary list are captured so the continuation can use them after
    /// Tabbles_decl.disp() has run.
    /// </summary>
    public TaggerLibCSharp.wndUsers Window;
    public FSharpList<summarizeActivationKeysOfUsersResult> summ;

    [DebuggerNonUserCode]
    internal LoadUsersContinuation(TaggerLibCSharp.wndUsers w2, FSharpList<summarizeActivationKeysOfUsersResult> summ)
    {
      this.Window = w2;
      this.summ = summ;
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same chaining as BindStep: the binder runs only after the computation succeeds.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ShowUsersBinder : FSharpFunc<FSharpList<summarizeActivationKeysOfUsersResult>, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wndUsers Window;

    [DebuggerNonUserCode]
    internal ShowUsersBinder(TaggerLibCSharp.wndUsers w2)
    {
      this.Window = w2;
    }

    /// <summary>
    /// Receives the fetched summaries, runs the Tabbles_decl.disp() computation first, and only
    /// then continues with the window and the list.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(
      FSharpList<summarizeActivationKeysOfUsersResult> summ)
    {
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new usersDialog.LoadUsersContinuation(this.Window, summ);
      return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindUnitStep(computation, binder));
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class BindUsersStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<summarizeActivationKeysOfUsersResult>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUsersStep(
      FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> computation,
      FSharpFunc<FSharpList<summarizeActivationKeysOfUsersResult>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Binds the list-producing fetch to its binder. The overall result is unit, so callers see
    /// only completion or failure.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<summarizeActivationKeysOfUsersResult>>(ctxt, this.computation, this.binder);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class LoadUsersAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TaggerLibCSharp.wndUsers Window;

    [DebuggerNonUserCode]
    internal LoadUsersAsync(TaggerLibCSharp.wndUsers w2)
    {
      this.Window = w2;
    }

    /// <summary>
    /// The stateless factory is handed to ccr_toDel, which supplies the tabblesEntities that the
    /// factory needs. ShowUsersBinder then receives whatever list comes back.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>> computation = sqlServerInterop.ccr_toDel<FSharpList<summarizeActivationKeysOfUsersResult>>(usersDialog.UsersFetchFactory.Instance);
      FSharpFunc<FSharpList<summarizeActivationKeysOfUsersResult>, FSharpAsync<Unit>> binder = new usersDialog.ShowUsersBinder(this.Window);
      return AsyncPrimitives.MakeAsync<Unit>(new usersDialog.BindUsersStep(computation, binder));
    }
  }

  [CompilerGenerated]
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class ListUsersAndKeysClickHandler
  {
    public TaggerLibCSharp.wndUsers Window;

    public ListUsersAndKeysClickHandler(TaggerLibCSharp.wndUsers w2)
    {
      this.Window = w2;
    }

    /// <summary>
    /// The sender and event args are unused. Delay keeps the work from starting before
    /// StartImmediate, which begins running on the thread that raised the click. The null option
    /// passes no cancellation token, so the default token applies. Exceptions are routed through
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled rather than escaping the handler.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> fsharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new usersDialog.LoadUsersAsync(this.Window));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(fsharpAsync), null);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ButtonClickSubscribe : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickSubscribe(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Returns null because F# unit has that runtime value.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ButtonClickUnsubscribe : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickUnsubscribe(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Removal only takes effect for the same delegate instance that was added earlier.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  [CompilerGenerated]
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CallbackInvoker2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast calls the curried callback with both arguments in one step, which avoids building
    /// a partially applied function when the callback supports it.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal static readonly usersDialog.CallbackHandlerFactory Instance = new usersDialog.CallbackHandlerFactory();

    [DebuggerNonUserCode]
    internal CallbackHandlerFactory()
    {
    }

    /// <summary>
    /// A new CallbackInvoker2 and delegate are made on every call, so two calls with the same
    /// callback yield different delegates. To remove a handler, keep the delegate returned here and
    /// pass that same delegate to ButtonClickUnsubscribe.
    /// </summary>
    public override RoutedEventHandler Invoke(
      FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new usersDialog.CallbackInvoker2(callback).Invoke);
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class EnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IList inputSequence;

    [DebuggerNonUserCode]
    internal EnumeratorFactory2(IList inputSequence)
    {
      this.inputSequence = inputSequence;
    }

    /// <summary>
    /// Each call returns a new non-generic enumerator over the list, so separate walks do not share
    /// position.
    /// </summary>
    public override IEnumerator Invoke(Unit unitVar)
    {
      return this.inputSequence.GetEnumerator();
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class MoveNextFunc : FSharpFunc<IEnumerator, bool>
  {
    internal static readonly usersDialog.MoveNextFunc Instance = new usersDialog.MoveNextFunc();

    [DebuggerNonUserCode]
    internal MoveNextFunc()
    {
    }

    /// <summary>
    /// Must be called and return true before CurrentFunc is used on the same enumerator.
    /// </summary>
    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class CurrentFunc : FSharpFunc<IEnumerator, object>
  {
    internal static readonly usersDialog.CurrentFunc Instance = new usersDialog.CurrentFunc();

    [DebuggerNonUserCode]
    internal CurrentFunc()
    {
    }

    /// <summary>
    /// Returns the current item as object. It is only valid after a MoveNext that returned true.
    /// </summary>
    public override object Invoke(IEnumerator enumerator)
    {
      return enumerator.Current;
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed class ButtonClickAttach : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickAttach(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Adds the handler the same way ButtonClickSubscribe does, returning null as the unit value.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return null;
    }
  }

  [CompilerGenerated]
  [Serializable]
  internal sealed partial class ButtonClickHolder : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// The button whose Click event this function object acts on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickHolder(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }
  }
}

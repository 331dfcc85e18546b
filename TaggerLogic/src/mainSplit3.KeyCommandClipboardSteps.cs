/*
 * Builds the F# async steps that file-panel key commands run, with each step written as a small
 * function object. The cut command maps the panel's current selection (FilePanel.sas) into
 * akAndParent records, stores them in the shared Misc.clipboardTabbles and marks them as a move.
 * The copy command has the same structure but a different synchronous body. Each Bind* class is
 * the body passed to AsyncPrimitives.MakeAsync: it runs its first computation, then passes the
 * unit result to its binder. The CompleteUnitFunc* and MakeCompleteAsync* classes end a chain with
 * unit, and other steps mark the key event handled, focus the search box or forward to
 * continueAfterQuickOpen.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  /// <summary>
  /// Continuation that ignores its unit argument and returns Misc.noActionA(). It has no fields, so
  /// one shared Instance serves every caller.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFunc : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFunc()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFunc Instance = new mainSplit3.NoActionAsyncFunc();
  }

  [Serializable]
  internal sealed partial class FilePanelClosure : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    /// <summary>
    /// Panel captured when the closure is built. Its selection is read only when the workflow
    /// actually runs, not at construction.
    /// </summary>
    public wnd_file_panel FilePanel;

    internal FilePanelClosure(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }

    /// <summary>
    /// Nothing runs until the returned async is started. Then BindAsyncFirst runs the
    /// critSec-wrapped CopyTabblesToClipboard and continues with MakeCompleteAsync, so the workflow
    /// completes with unit after the clipboard update.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Cut of the selected tags: they go on the clipboard of the tags, to be moved.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindAsyncFirst(Tabbles_decl.critSec<Unit>(new mainSplit3.CopyTabblesToClipboard(this.FilePanel)), mainSplit3.MakeCompleteAsync.Instance));
    }
  }

  /// <summary>
  /// Activation body for MakeAsync. When invoked, it binds computation to binder on the caller's
  /// activation context, so cancellation and continuations flow through both steps.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncFirst : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // This is invoked each time the enclosing async is started, so every run executes
      // computation again before calling binder.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Activation that calls the success continuation straight away with unit, with no side effects.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitFunc : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    internal CompleteUnitFunc()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // In compiled F#, the unit value is represented by null, so this cast produces the ordinary
      // unit result.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.CompleteUnitFunc Instance = new mainSplit3.CompleteUnitFunc();
  }

  /// <summary>
  /// Binder that discards its argument and returns an async finishing immediately. It closes the
  /// cut workflow so its overall result is unit.
  /// </summary>
  [Serializable]
  internal sealed class MakeCompleteAsync : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal MakeCompleteAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg45)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.CompleteUnitFunc.Instance);
    }

    internal static readonly mainSplit3.MakeCompleteAsync Instance = new mainSplit3.MakeCompleteAsync();
  }

  /// <summary>
  /// Same binding step as BindAsyncFirst: run computation, then feed its unit result to binder on
  /// the same context.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncSecond2 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncSecond2(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Behaves exactly like NoActionAsyncFunc: it returns Misc.noActionA() and ignores its argument.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFuncB : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFuncB()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFuncB Instance = new mainSplit3.NoActionAsyncFuncB();
  }

  /// <summary>
  /// Another stateless wrapper around Misc.noActionA(), shared through its static Instance.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFuncC : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFuncC()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFuncC Instance = new mainSplit3.NoActionAsyncFuncC();
  }

  /// <summary>
  /// Step that sets Handled on the WPF key event. WPF reads this flag during routing, so it matters
  /// only while that key event is still being dispatched.
  /// </summary>
  [Serializable]
  internal sealed class MarkKeyHandled : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public System.Windows.Input.KeyEventArgs KeyArgs;

    internal MarkKeyHandled(System.Windows.Input.KeyEventArgs kea)
    {
      this.KeyArgs = kea;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      this.KeyArgs.Handled = true;
      // Zero yields an async that completes with unit and does nothing, so further steps can still
      // be bound after this one.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Binder that ignores the unit it receives and returns the stored computation. This sequences a
  /// prebuilt async after another one, and the same object is run again on each bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation6 : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    internal ReturnComputation6(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 and then the async produced by part2, the same Bind pattern as the other
  /// Bind* classes.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncPart : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> part2;

    internal BindAsyncPart(FSharpAsync<Unit> computation1, FSharpFunc<Unit,FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Projection from a TabbleSelection to an akAndParent. It takes sa_ak, plus istParent and
  /// ist_dat from sa_ist, so a selection whose sa_ist is null throws here.
  /// </summary>
  [Serializable]
  internal sealed class ToAkAndParent : FSharpFunc<TabbleSelection,Tabbles_decl.akAndParent>
  {
    internal ToAkAndParent()
    {
    }

    public override Tabbles_decl.akAndParent Invoke(TabbleSelection selection)
    {
      return new Tabbles_decl.akAndParent(selection.sa_ak, selection.sa_ist.istParent, selection.sa_ist.ist_dat);
    }

    internal static readonly mainSplit3.ToAkAndParent Instance = new mainSplit3.ToAkAndParent();
  }

  /// <summary>
  /// Synchronous body of the cut command. FilePanelClosure runs it through Tabbles_decl.critSec
  /// before completing the workflow.
  /// </summary>
  [Serializable]
  internal sealed class CopyTabblesToClipboard : FSharpFunc<Unit,Unit>
  {
    public wnd_file_panel FilePanel;

    internal CopyTabblesToClipboard(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Map keeps the order of FilePanel.sas; for example, two selections give a two-element list
      // in the same order. An empty selection gives an empty list, which still replaces the
      // previous clipboard contents.
      FSharpList<Tabbles_decl.akAndParent> akAndParentList = ListModule.Map<TabbleSelection, Tabbles_decl.akAndParent>((FSharpFunc<TabbleSelection, Tabbles_decl.akAndParent>) mainSplit3.ToAkAndParent.Instance, this.FilePanel.sas);
      // Overwrites any earlier clipboard entries, whatever mode they were stored with.
      Misc.clipboardTabbles.l = akAndParentList;
      // Marks the just-stored list as a move, which distinguishes cut from copy for whatever later
      // reads clipboardTabbles.
      Misc.clipboardTabbles.cm = Misc.clipboardTabbles.copyOrMove.ComMove;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Stateless continuation returning Misc.noActionA(), identical in behaviour to the other
  /// NoActionAsyncFunc variants.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFuncD : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFuncD()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFuncD Instance = new mainSplit3.NoActionAsyncFuncD();
  }

  [Serializable]
  internal sealed partial class FilePanelContext : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    /// <summary>
    /// Panel captured for the copy command. Its selection is read when ClipboardCopyAction runs.
    /// </summary>
    public wnd_file_panel FilePanel;

    internal FilePanelContext(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }

    /// <summary>
    /// Same shape as the cut workflow, but it uses ClipboardCopyAction, BindAsyncThird and
    /// MakeCompleteAsyncB. Nothing runs until the async is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Copy of the selected tags: they go on the clipboard of the tags, to be copied.
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindAsyncThird(Tabbles_decl.critSec<Unit>(new mainSplit3.ClipboardCopyAction(this.FilePanel)), mainSplit3.MakeCompleteAsyncB.Instance));
    }
  }

  /// <summary>
  /// Binding body for the copy workflow: it runs the critSec-wrapped action, then the completing
  /// binder.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncThird : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncThird(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Completes the activation at once with unit; it is the final step of the copy workflow.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitFuncB : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    internal CompleteUnitFuncB()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.CompleteUnitFuncB Instance = new mainSplit3.CompleteUnitFuncB();
  }

  /// <summary>
  /// Binder for the copy workflow. It ignores its argument and returns an async that finishes
  /// immediately via CompleteUnitFuncB.
  /// </summary>
  [Serializable]
  internal sealed class MakeCompleteAsyncB : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal MakeCompleteAsyncB()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg47)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.CompleteUnitFuncB.Instance);
    }

    internal static readonly mainSplit3.MakeCompleteAsyncB Instance = new mainSplit3.MakeCompleteAsyncB();
  }

  /// <summary>
  /// Generic run-then-bind step with the same behaviour as the other Bind* classes.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncFourth : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncFourth(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Stateless wrapper returning Misc.noActionA(), with one shared Instance.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFuncE : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFuncE()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFuncE Instance = new mainSplit3.NoActionAsyncFuncE();
  }

  /// <summary>
  /// Stateless wrapper returning Misc.noActionA(), with one shared Instance.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsyncFuncF : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal NoActionAsyncFuncF()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.NoActionAsyncFuncF Instance = new mainSplit3.NoActionAsyncFuncF();
  }

  /// <summary>
  /// Four-argument function built on OptimizedClosures, so all four arguments can be passed in one
  /// call instead of one at a time. It forwards them unchanged to mainRec.continueAfterQuickOpen,
  /// with wnd_file_panel as the type argument.
  /// </summary>
  [Serializable]
  internal sealed class ContinueAfterQuickOpenFunc : OptimizedClosures.FSharpFunc<FSharpRef<Misc.quick_dialog_result>,wnd_quick_combine,FSharpOption<wnd_file_panel>,Tabbles_decl.userData,FSharpAsync<Unit>>
  {
    internal ContinueAfterQuickOpenFunc()
    {
    }

    public override FSharpAsync<Unit> Invoke(FSharpRef<Misc.quick_dialog_result> result, wnd_quick_combine wnd, FSharpOption<wnd_file_panel> mfp, Tabbles_decl.userData uid)
    {
      // result is a mutable ref cell holding the quick dialog outcome, and mfp is the optional
      // file panel, which may be None.
      return mainRec.continueAfterQuickOpen<wnd_file_panel>(result, wnd, mfp, uid);
    }

    internal static readonly mainSplit3.ContinueAfterQuickOpenFunc Instance = new mainSplit3.ContinueAfterQuickOpenFunc();
  }

  /// <summary>
  /// Activation that immediately reports success with unit.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitFuncC : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    internal CompleteUnitFuncC()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.CompleteUnitFuncC Instance = new mainSplit3.CompleteUnitFuncC();
  }

  /// <summary>
  /// Binder that ignores its argument and returns an async completed at once via CompleteUnitFuncC.
  /// </summary>
  [Serializable]
  internal sealed class MakeCompleteAsyncC : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    internal MakeCompleteAsyncC()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg48)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.CompleteUnitFuncC.Instance);
    }

    internal static readonly mainSplit3.MakeCompleteAsyncC Instance = new mainSplit3.MakeCompleteAsyncC();
  }

  /// <summary>
  /// Runs computation, then the async returned by binder, on the same activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncFifth : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncFifth(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Step that gives keyboard focus to the panel's txt_search box through Tabbles_decl.setFocus,
  /// then completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class FocusSearchBox : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;

    internal FocusSearchBox(wnd_file_panel fp)
    {
      this.FilePanel = fp;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg49)
    {
      Tabbles_decl.setFocus(this.FilePanel.txt_search);
      // Returning Zero rather than ending the chain lets later steps be bound after the focus
      // change.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Run-then-bind body with the same semantics as BindAsyncFirst.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncSixth : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    internal BindAsyncSixth(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Final activation that succeeds at once with unit and leaves all state unchanged.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitFuncD : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    internal CompleteUnitFuncD()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.CompleteUnitFuncD Instance = new mainSplit3.CompleteUnitFuncD();
  }
}

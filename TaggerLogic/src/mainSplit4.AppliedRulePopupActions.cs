/*
 * Builds the deferred actions that a popup about an applied rule can run: tag the rule's file,
 * locate it in a new window, reveal it in Windows Explorer, open it, restore and show the
 * applied-rules window, disable popups, and report a clipboard failure. Each action is an
 * FSharpFunc<Unit, FSharpAsync<Unit>>. Most actions wrap a library computation in a bind node that
 * runs it and then continues with a singleton factory whose async completes with unit. The only
 * outside state touched here is the window MiscAfterDb.gWndAppliedRules. Work placed directly in
 * an Invoke body happens when Invoke is called, while work inside the returned async waits until
 * that async is started.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Windows;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit4
{
  /// <summary>
  /// Async body that completes its activation with unit at once; it holds no state, so the single
  /// instance below can be reused.
  /// </summary>
  [Serializable]
  internal sealed class SuccessUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SuccessUnitAsync()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Casting null to Unit is how the F# unit value is represented at runtime, so this is a
      // plain successful completion.
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit4.SuccessUnitAsync SuccessUnitInstance = new mainSplit4.SuccessUnitAsync();
  }

  /// <summary>
  /// Continuation for the tagging bind: it ignores its argument and returns a new async over the
  /// shared success body, so the bind ends with unit.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitAsyncFactory3()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg4)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit4.SuccessUnitAsync.SuccessUnitInstance);
    }

    internal static readonly mainSplit4.UnitAsyncFactory3 UnitAsyncFactoryInstance = new mainSplit4.UnitAsyncFactory3();
  }

  /// <summary>
  /// Bind node used by TagFileAction: when run with ctxt, it starts computation; on success it
  /// calls binder with the result and continues with the async that binder returns. A failure or
  /// cancellation of computation goes to ctxt, and binder is not called.
  /// </summary>
  [Serializable]
  internal sealed class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAsync(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Tags or untags the file of one grouped applied rule on behalf of the captured user data.
  /// </summary>
  [Serializable]
  internal sealed class TagFileAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public appliedRuleGrouped arg;
    public userData uid;

    [DebuggerNonUserCode]
    internal TagFileAction(appliedRuleGrouped arg, userData uid)
    {
      this.arg = arg;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The list holds exactly one element, the rule's file wrapped as a ctFile entry, so the
      // quick tag call acts on that file alone.
      FSharpList<ctInDbFormat> args = FSharpList<ctInDbFormat>.Cons(ctInDbFormat.NewCtFile(this.arg.argFi), FSharpList<ctInDbFormat>.Empty);
      FSharpAsync<Unit> computation = mainRec.uiQuickTagOrUntagCts(args, Misc.whoCalledQuickCategorize.WcqPopupMessage, false, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.UnitAsyncFactory3.UnitAsyncFactoryInstance;
      // The tagging computation is only built here; the returned async runs it when started and
      // then finishes through the shared unit factory.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit4.BindAsync(computation, binder));
    }
  }

  /// <summary>
  /// Same single-step success body as SuccessUnitAsync; it has its own instance for the locate
  /// action's continuation.
  /// </summary>
  [Serializable]
  internal sealed class SuccessUnitAsyncTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SuccessUnitAsyncTwo()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit4.SuccessUnitAsyncTwo SuccessUnitTwoInstance = new mainSplit4.SuccessUnitAsyncTwo();
  }

  /// <summary>
  /// Continuation for LocateFileThenAsync: it discards its argument and yields an async that
  /// completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class EmptyUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal EmptyUnitAsyncFactory()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg5)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit4.SuccessUnitAsyncTwo.SuccessUnitTwoInstance);
    }

    internal static readonly mainSplit4.EmptyUnitAsyncFactory EmptyUnitFactoryInstance = new mainSplit4.EmptyUnitAsyncFactory();
  }

  /// <summary>
  /// Bind node for the locate action, with the same run-then-continue behaviour as BindAsync.
  /// </summary>
  [Serializable]
  internal sealed class LocateFileThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal LocateFileThenAsync(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class LocateAppliedRuleInTabbles : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public appliedRuleGrouped arg;
    public userData uid;

    [DebuggerNonUserCode]
    internal LocateAppliedRuleInTabbles(appliedRuleGrouped arg, userData uid)
    {
      this.arg = arg;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The locate computation gets the rule's file and the user data; nothing runs until the
      // async built below is started.
      FSharpAsync<Unit> computation = mainRec.locateFileInTabblesNewWin(this.arg.argFi, this.uid);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.EmptyUnitAsyncFactory.EmptyUnitFactoryInstance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit4.LocateFileThenAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed class LocateInExplorerAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Full path of the file to reveal, used as-is inside the shell command.
    /// </summary>
    public string fiFullPath;

    [DebuggerNonUserCode]
    internal LocateInExplorerAction(string fiFullPath)
    {
      this.fiFullPath = fiFullPath;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // For a path C:\a b\x.txt the command becomes explorer /select,"C:\a b\x.txt". The quotes
      // keep a path with spaces as one argument to /select.
      string Command = "explorer /select,\"" + this.fiFullPath + "\"";
      // Wait is false, so Shell returns at once; the returned process id is not used, and the -1
      // timeout only matters when waiting.
      int num = Interaction.Shell(Command, AppWinStyle.NormalFocus, false, -1);
      // Explorer is launched while Invoke runs, before the returned async starts. Zero only
      // supplies an async that completes with unit.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Shows the global applied-rules window and brings it to the front; the single stateless
  /// instance is delayed by ShowHistoryAction.
  /// </summary>
  [Serializable]
  internal sealed class ShowAppliedRulesWindow2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ShowAppliedRulesWindow2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((Window) MiscAfterDb.gWndAppliedRules).Show();
      // Show makes the window visible and Activate tries to bring it to the foreground; the bool
      // result of Activate is ignored.
      bool flag = ((Window) MiscAfterDb.gWndAppliedRules).Activate();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly mainSplit4.ShowAppliedRulesWindow2 ShowWindowInstance = new mainSplit4.ShowAppliedRulesWindow2();
  }

  /// <summary>
  /// Continuation that returns the same stored async on every call, so whatever it is bound after
  /// is followed by computation2.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Bind node that runs computation1 to completion and then the async produced by part2, which
  /// keeps the restore step ahead of showing.
  /// </summary>
  [Serializable]
  internal sealed class SequentialAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequentialAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Restores the applied-rules window if it is minimized and then shows and activates it, in that
  /// order.
  /// </summary>
  [Serializable]
  internal sealed class ShowHistoryAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ShowHistoryAction()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> zero;
      // The restore from Minimized happens right away while Invoke runs. Both branches produce
      // Zero, so the first async step does nothing in either case.
      if (((Window) MiscAfterDb.gWndAppliedRules).WindowState == WindowState.Minimized)
      {
        ((Window) MiscAfterDb.gWndAppliedRules).WindowState = WindowState.Normal;
        zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        zero = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> computation1 = zero;
      // Delay keeps Show and Activate from running until the sequence reaches its second step,
      // which is after the state change above.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) mainSplit4.ShowAppliedRulesWindow2.ShowWindowInstance);
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainSplit4.ReturnComputation(computation2);
      // The async that is returned runs the no-op first step, then the delayed show through
      // ReturnComputation.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit4.SequentialAsync(computation1, part2));
    }

    internal static readonly mainSplit4.ShowHistoryAction RestoreWindowInstance = new mainSplit4.ShowHistoryAction();
  }

  /// <summary>
  /// Immediate unit success body, shared through its instance by the open-file continuation.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal CompletedUnitAsync()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit4.CompletedUnitAsync CompletedUnitInstance = new mainSplit4.CompletedUnitAsync();
  }

  /// <summary>
  /// Continuation for OpenInExplorerThenAsync: it ignores its argument and returns an async that
  /// completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal CompletedUnitAsyncFactory()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit4.CompletedUnitAsync.CompletedUnitInstance);
    }

    internal static readonly mainSplit4.CompletedUnitAsyncFactory CompletedUnitFactoryInstance = new mainSplit4.CompletedUnitAsyncFactory();
  }

  /// <summary>
  /// Bind node for the open-file action, with the same run-then-continue behaviour as BindAsync.
  /// </summary>
  [Serializable]
  internal sealed class OpenInExplorerThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal OpenInExplorerThenAsync(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Opens the file of a grouped applied rule; unlike the tag and locate actions, no user data is
  /// captured.
  /// </summary>
  [Serializable]
  internal sealed class OpenAppliedFileAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public appliedRuleGrouped arg;

    [DebuggerNonUserCode]
    internal OpenAppliedFileAction(appliedRuleGrouped arg)
    {
      this.arg = arg;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Only the rule's file is passed to openFileWithExplorer. The computation starts when the
      // async returned below is started.
      FSharpAsync<Unit> computation = mainSplit1.openFileWithExplorer(this.arg.argFi);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.CompletedUnitAsyncFactory.CompletedUnitFactoryInstance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit4.OpenInExplorerThenAsync(computation, binder));
    }
  }

  /// <summary>
  /// Immediate unit success body for the disable-popups continuation.
  /// </summary>
  [Serializable]
  internal sealed class NoOpUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal NoOpUnitAsync()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit4.NoOpUnitAsync NoOpUnitInstance = new mainSplit4.NoOpUnitAsync();
  }

  /// <summary>
  /// Continuation for DisablePopupsThenAsync that discards its argument and completes with unit.
  /// </summary>
  [Serializable]
  internal sealed class NoOpUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoOpUnitAsyncFactory()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg7)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit4.NoOpUnitAsync.NoOpUnitInstance);
    }

    internal static readonly mainSplit4.NoOpUnitAsyncFactory NoOpUnitFactoryInstance = new mainSplit4.NoOpUnitAsyncFactory();
  }

  /// <summary>
  /// Bind node for the disable-popups action: it runs computation first and then binder's async.
  /// </summary>
  [Serializable]
  internal sealed class DisablePopupsThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal DisablePopupsThenAsync(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Stateless action shared through its instance; each call builds a new async around a fresh
  /// disablePopups computation.
  /// </summary>
  [Serializable]
  internal sealed class DisablePopupsAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal DisablePopupsAction()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> computation = mainSplit1.disablePopups();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit4.NoOpUnitAsyncFactory.NoOpUnitFactoryInstance;
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit4.DisablePopupsThenAsync(computation, binder));
    }

    internal static readonly mainSplit4.DisablePopupsAction DisablePopupsInstance = new mainSplit4.DisablePopupsAction();
  }

  /// <summary>
  /// Adapter that ignores its unit argument and returns Misc.noActionA; it is passed as the final
  /// argument of the clipboard error popup.
  /// </summary>
  [Serializable]
  internal sealed class NoActionAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal NoActionAsync2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit4.NoActionAsync2 NoActionInstance = new mainSplit4.NoActionAsync2();
  }

  /// <summary>
  /// Takes the result of a clipboard attempt and reports an error only when that result is false.
  /// </summary>
  [Serializable]
  internal sealed class ClipboardFailurePopup2 : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ClipboardFailurePopup2()
    {
    }

    /// <summary>
    /// When success is false, the popup is shown right away while Invoke runs, not when the
    /// returned async starts. Both paths return Zero, so the caller always gets an async that
    /// completes with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool success)
    {
      if (!success)
      {
        // The error popup gets an empty button list, normal kind, the error colour, no image (null
        // option) and no tags, with NoActionInstance as the last argument.
        popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.yourWindowsClipboardIsNotWorkingAtThisTime), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError, (FSharpOption<System.Windows.Media.ImageSource>) null, FSharpList<phTag>.Empty, mainSplit4.NoActionAsync2.NoActionInstance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly mainSplit4.ClipboardFailurePopup2 ClipboardFailureInstance = new mainSplit4.ClipboardFailurePopup2();
  }
}

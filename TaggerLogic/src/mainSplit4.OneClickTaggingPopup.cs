/*
 * Builds small F# async steps around the applied-rules window and pop-ups: restoring, showing and
 * activating that window, copying a path to the clipboard and reporting failure, disabling
 * pop-ups, and showing the one-click tagging pop-up. Each class is a compiled closure, an
 * FSharpFunc whose Invoke either does the work directly or returns an async. The Bind classes hold
 * a first computation and a continuation and hand both to AsyncPrimitives.Bind when started, so
 * the continuation runs only after the first step completes. Closures that capture nothing are
 * shared through static readonly instances, while the others keep their captured values in public
 * fields.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Media;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit4
{
  /// <summary>
  /// Shows and activates the applied-rules window immediately when invoked, then returns an async
  /// that does nothing.
  /// </summary>
  internal sealed class ShowWindowAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal ShowWindowAction()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      MiscAfterDb.gWndAppliedRules.Show();
      // Show runs first so the window is visible before Activate tries to bring it forward; the
      // bool that Activate returns is not used.
      bool a = MiscAfterDb.gWndAppliedRules.Activate();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly ShowWindowAction ShowWindowInstance = new ShowWindowAction();
  }

  /// <summary>
  /// Turns an async that is already built into a continuation that ignores its unit input, so it
  /// can serve as the second half of a Bind.
  /// </summary>
  internal sealed class ComputationWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ComputationWrapper(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// When started in an activation context, runs computation1 and, once it completes, passes its
  /// unit result to part2 and runs the async that part2 returns.
  /// </summary>
  internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  internal sealed class RestoreWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal RestoreWindowAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> a;
      // The minimized check and the restore to Normal run synchronously while Invoke builds the
      // workflow, before the returned async is started, and both branches yield the same Zero.
      if (MiscAfterDb.gWndAppliedRules.WindowState == WindowState.Minimized)
      {
        MiscAfterDb.gWndAppliedRules.WindowState = WindowState.Normal;
        a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation1 = a;
      // Delay holds ShowWindowAction back until the bound async reaches this step. For a minimized
      // window, the state becomes Normal during Invoke, and Show and Activate follow only when the
      // async runs.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(ShowWindowAction.ShowWindowInstance);
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ComputationWrapper(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(computation1, part2));
    }

    internal static readonly RestoreWindowAsync RestoreWindowInstance = new RestoreWindowAsync();
  }

  internal sealed class NoOpAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal NoOpAction()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoOpAction NoOpActionInstance = new NoOpAction();
  }

  /// <summary>
  /// Continuation for the clipboard result: a true result does nothing, and only false shows an
  /// error pop-up.
  /// </summary>
  internal sealed class ClipboardFailurePopup : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    internal ClipboardFailurePopup()
    {
    }

    public override FSharpAsync<Unit> Invoke(bool success)
    {
      if (!success)
      {
        // The pop-up has no actions and no tags, and its callback does nothing; null is the absent
        // icon, because F# represents the option None as null.
        popup.showPopup3(sd(Resource1.error), sd(Resource1.yourWindowsClipboardIsNotWorkingAtThisTime), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<phTag>.Empty, NoOpAction.NoOpActionInstance);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly ClipboardFailurePopup ClipboardFailurePopupInstance = new ClipboardFailurePopup();
  }

  internal sealed class BindClipboardResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    internal BindClipboardResult(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Captures one path; Invoke returns an async that tries to set the clipboard text with retries
  /// and then passes the bool outcome to ClipboardFailurePopup.
  /// </summary>
  internal sealed class CopyPathToClipboard : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public string fiFullPath;

    internal CopyPathToClipboard(string fiFullPath)
    {
      this.fiFullPath = fiFullPath;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<bool> a = Misc.setClipboardTextWithRetryText(fiFullPath);
      FSharpFunc<bool, FSharpAsync<Unit>> b = ClipboardFailurePopup.ClipboardFailurePopupInstance;
      return AsyncPrimitives.MakeAsync<Unit>(new BindClipboardResult(a, b));
    }
  }

  internal sealed class CompleteAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal CompleteAsync()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Completes at once with the unit value, which compiled F# carries as null.
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly CompleteAsync CompleteInstance = new CompleteAsync();
  }

  internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal EmptyAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg15)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompleteAsync.CompleteInstance);
    }

    internal static readonly EmptyAsync EmptyAsyncInstance = new EmptyAsync();
  }

  internal sealed class BindDisablePopups : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindDisablePopups(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Invoke returns an async that first runs mainSplit1.disablePopups and then an EmptyAsync
  /// continuation, so it finishes with unit only after disabling completes.
  /// </summary>
  internal sealed class DisablePopupsAndContinue : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal DisablePopupsAndContinue()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> a = mainSplit1.disablePopups();
      FSharpFunc<Unit, FSharpAsync<Unit>> b = EmptyAsync.EmptyAsyncInstance;
      return AsyncPrimitives.MakeAsync<Unit>(new BindDisablePopups(a, b));
    }

    internal static readonly DisablePopupsAndContinue DisablePopupsInstance = new DisablePopupsAndContinue();
  }

  internal sealed class NoOpUnitAction : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal NoOpUnitAction()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a)
    {
      return Misc.noActionA();
    }

    internal static readonly NoOpUnitAction NoOpUnitInstance = new NoOpUnitAction();
  }

  /// <summary>
  /// Continuation that receives a list of tags; BindTagsResult gives it the list produced by an
  /// earlier async, and it shows the one-click tagging pop-up for the captured rule group.
  /// </summary>
  internal sealed class OneClickTaggingPopup : FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>
  {
    public appliedRuleGrouped arg;
    public ImageSource Icon;
    public string nome;
    public string tabblesStr;
    public FSharpList<Tuple<string, FSharpAsync<Unit>>> actions;

    internal OneClickTaggingPopup(appliedRuleGrouped arg, ImageSource ic, string nome, string tabblesStr, FSharpList<Tuple<string, FSharpAsync<Unit>>> actions)
    {
      this.arg = arg;
      this.Icon = ic;
      this.nome = nome;
      this.tabblesStr = tabblesStr;
      this.actions = actions;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<phTag> tabbles)
    {
      // The message template gets "(F)" replaced by nome and then "(T)" by tabblesStr. For
      // example, a template "(F) got (T)" with nome "a.txt" and tabblesStr "Work" gives "a.txt got
      // Work". The received tags and the captured actions and icon go to the pop-up unchanged.
      popup.showPopup3(sd(Resource1.oneClickTagging), sd(Resource1.fileTaggedAuto_3).Replace("(F)", nome).Replace("(T)", tabblesStr), actions, popupKind.NewPkOneClickTaggingSingle(arg), Misc.popupColor.PopupColorOneClickTagging, FSharpOption<ImageSource>.Some(Icon), tabbles, NoOpUnitAction.NoOpUnitInstance);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs an async that yields a tag list, then passes that list to the binder, such as
  /// OneClickTaggingPopup, and runs the async the binder returns.
  /// </summary>
  internal sealed class BindTagsResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<FSharpList<phTag>> computation;
    public FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder;

    internal BindTagsResult(FSharpAsync<FSharpList<phTag>> computation, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<phTag>>(ctxt, computation, binder);
    }
  }

  internal sealed partial class AppliedRuleContext : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Values captured by this unit-to-async closure; the constructor stores each one as given.
    /// </summary>
    public appliedRuleGrouped arg;
    public userData uid;
    public ImageSource Icon;
    public string nome;

    internal AppliedRuleContext(appliedRuleGrouped arg, userData uid, ImageSource ic, string nome)
    {
      this.arg = arg;
      this.uid = uid;
      this.Icon = ic;
      this.nome = nome;
    }
  }
}

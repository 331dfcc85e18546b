/*
 * Removes a rule's rows from the applied-rules list box, then rebuilds the rule's entry with a
 * large icon. The rebuild uses an async chain of single-step function objects.
 * CollectRemovalIndices picks the row indexes and awaits Tabbles_decl.disp(). RemoveRulesStep
 * deletes those rows and then checks whether the rule's path is a directory. IconRefreshStep loads
 * the icon and hands it to CreateRuleItemFromImage. Each *Binding class joins one async
 * computation to the step that receives its result, while the remaining classes supply completed
 * asyncs, Click subscription helpers, a routed-event adapter, a close handler and a
 * file-or-directory filter.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit1
{
  /// <summary>
  /// Runs the icon-loading computation and passes its (image, flag) result to the binder, which
  /// continues in the same async context.
  /// </summary>
  [Serializable]
  internal sealed class IconLoadBinding : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<ImageSource,bool>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<ImageSource,bool>,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal IconLoadBinding(FSharpAsync<Tuple<ImageSource,bool>> computation, FSharpFunc<Tuple<ImageSource,bool>,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Tuple<ImageSource, bool>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Async step that receives the result of the directory-exists check and starts the icon load for
  /// the rule's file.
  /// </summary>
  [Serializable]
  internal sealed class IconRefreshStep : FSharpFunc<bool,FSharpAsync<Unit>>
  {
    public Tabbles_decl.appliedRuleGrouped AppliedRule;

    [DebuggerNonUserCode]
    internal IconRefreshStep(Tabbles_decl.appliedRuleGrouped ar)
    {
      this.AppliedRule = ar;
    }

    /// <summary>
    /// The bool from DriveLogger.directoryExists goes into the new fileInDbFormat, together with
    /// the path, machine name and organization copied from argFi. The icon lookup can then see
    /// whether the path is a directory.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool diresi)
    {
      Tabbles_decl.fileInDbFormat fi = new Tabbles_decl.fileInDbFormat(AppliedRule.argFi.fiPath, AppliedRule.argFi.fiMachineName, AppliedRule.argFi.fiOrganization, diresi);
      FSharpAsync<Tuple<ImageSource, bool>> computation = MiscBeforeDb.iconOfFileAux(fi, MiscBeforeDb.iconSize.Large, false, true);
      FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder = new CreateRuleItemFromImage(AppliedRule);
      return AsyncPrimitives.MakeAsync(new IconLoadBinding(computation, binder));
    }
  }

  /// <summary>
  /// Awaits the directory-exists check and feeds its bool to IconRefreshStep.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryCheckBinding : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal DirectoryCheckBinding(FSharpAsync<bool> computation, FSharpFunc<bool,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Second step of the chain: deletes the collected rows and then starts the directory check.
  /// </summary>
  [Serializable]
  internal sealed class RemoveRulesStep : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public Tabbles_decl.appliedRuleGrouped AppliedRule;

    /// <summary>
    /// Row indexes to delete, expected in descending order so that each removal leaves the lower
    /// indexes still pointing at the same rows.
    /// </summary>
    public FSharpList<int> indiciDaRimuov;

    [DebuggerNonUserCode]
    internal RemoveRulesStep(Tabbles_decl.appliedRuleGrouped ar, FSharpList<int> indiciDaRimuov)
    {
      this.AppliedRule = ar;
      this.indiciDaRimuov = indiciDaRimuov;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // The loop visits every element of the F# list: an empty list has a null TailOrNull, so the
      // body never runs for it. For [5; 2] it removes row 5, then row 2. The bool returned by
      // removeAtSafe is not checked.
      FSharpList<int> indexesToRemove = indiciDaRimuov;
      FSharpList<int> tail = indexesToRemove.TailOrNull;
      while (tail != null)
      {
        int head = indexesToRemove.HeadOrDefault;
        bool flag = Misc.removeAtSafe(MiscAfterDb.gWndAppliedRules.lbRules.Items, head);
        indexesToRemove = tail;
        tail = indexesToRemove.TailOrNull;
      }
      // The directory check runs only after all removals, so the icon lookup for the rebuilt entry
      // starts after the list box has been trimmed.
      FSharpAsync<bool> computation = DriveLogger.directoryExists(AppliedRule.argFi.fiPath);
      FSharpFunc<bool, FSharpAsync<Unit>> binder = new IconRefreshStep(AppliedRule);
      return AsyncPrimitives.MakeAsync(new DirectoryCheckBinding(computation, binder));
    }
  }

  /// <summary>
  /// Awaits a unit computation, then runs the unit-taking binder; here it joins disp() to
  /// RemoveRulesStep.
  /// </summary>
  [Serializable]
  internal sealed class UnitSequenceBinding : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal UnitSequenceBinding(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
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
  /// First step of the chain: decides which list-box rows belong to the given applied rule.
  /// </summary>
  [Serializable]
  internal sealed class CollectRemovalIndices : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public Tabbles_decl.appliedRuleGrouped AppliedRule;

    [DebuggerNonUserCode]
    internal CollectRemovalIndices(Tabbles_decl.appliedRuleGrouped ar)
    {
      this.AppliedRule = ar;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      // Builds [0 .. Count-1] over lbRules.Items and keeps the indexes AppliedRuleFilter accepts.
      // It then reverses the list so the highest index comes first. With 4 rows where rows 1 and 3
      // match, the result is [3; 1]. Deleting in that order keeps row 1 valid after row 3 goes.
      // With 0 rows the range 0..-1 is empty and nothing is removed.
      FSharpList<int> fSharpList = ListModule.Reverse(ListModule.Filter(new AppliedRuleFilter(AppliedRule), SeqModule.ToList(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, MiscAfterDb.gWndAppliedRules.lbRules.Items.Count - 1)))));
      // The indexes are taken before awaiting disp(), and the removal happens in the binder after
      // it completes.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RemoveRulesStep(AppliedRule, fSharpList);
      return AsyncPrimitives.MakeAsync(new UnitSequenceBinding(computation, binder));
    }
  }

  /// <summary>
  /// Stateless activation that finishes at once with the unit value; null is how F# represents
  /// unit.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return ctxt.OnSuccess(null);
    }

    /// <summary>
    /// Shared because the object holds no state, so one instance serves every use.
    /// </summary>
    internal static readonly UnitSuccessActivation SharedInstance = new UnitSuccessActivation();
  }

  /// <summary>
  /// Binder that ignores its unit input and returns an async that completes immediately.
  /// </summary>
  [Serializable]
  internal sealed class ReturnCompletedAsync : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnCompletedAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      return AsyncPrimitives.MakeAsync(UnitSuccessActivation.SharedInstance);
    }

    internal static readonly ReturnCompletedAsync SharedInstance = new ReturnCompletedAsync();
  }

  /// <summary>
  /// Awaits a unit computation and then runs the unit binder; used when re-adding the rule is
  /// followed by an immediate completion.
  /// </summary>
  [Serializable]
  internal sealed class UnitBinding : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal UnitBinding(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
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
  /// Same immediate unit completion as UnitSuccessActivation, kept as a separate shared instance.
  /// </summary>
  [Serializable]
  internal sealed class UnitCompletion : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitCompletion()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return ctxt.OnSuccess(null);
    }

    internal static readonly UnitCompletion SharedInstance = new UnitCompletion();
  }

  /// <summary>
  /// Binder that returns an already-completed async built from UnitCompletion.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncFactory : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal CompletedAsyncFactory()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg7)
    {
      return AsyncPrimitives.MakeAsync(UnitCompletion.SharedInstance);
    }

    internal static readonly CompletedAsyncFactory SharedInstance = new CompletedAsyncFactory();
  }

  /// <summary>
  /// Awaits a unit computation and then the binder; used on the path where added tags are present.
  /// </summary>
  [Serializable]
  internal sealed class UnitSequenceBinder : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal UnitSequenceBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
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
  /// Decides whether the applied rule is put back at the top of the list, based on the
  /// show-added-tags mode.
  /// </summary>
  [Serializable]
  internal sealed class AddedTagsRefresh : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public Tabbles_decl.appliedRuleGrouped AppliedRule;

    public Misc.onlyShowAddedTags ShowAddedMode;

    [DebuggerNonUserCode]
    internal AddedTagsRefresh(Tabbles_decl.appliedRuleGrouped ar, Misc.onlyShowAddedTags osa)
    {
      this.AppliedRule = ar;
      this.ShowAddedMode = osa;
    }

    /// <summary>
    /// When the mode's union case is anything other than tag 0, the rule is re-added on top every
    /// time. Under case 0 it is re-added only if argAddedSytador has at least one element. Both
    /// re-add paths end in an immediately completed async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg8)
    {
      FSharpAsync<Unit> computation;
      FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      if (this.ShowAddedMode.Tag != 0)
      {
        computation = mainSplit1.ReAddAppliedRuleOnTop(AppliedRule, null);
        binder = ReturnCompletedAsync.SharedInstance;
        return AsyncPrimitives.MakeAsync(new UnitBinding(computation, binder));
      }
      // A null TailOrNull means argAddedSytador is empty, so there is nothing to show and the
      // refresh is skipped.
      if (AppliedRule.argAddedSytador.TailOrNull == null)
      {
        // Zero() is the empty async of the default builder; it completes with unit without
        // re-adding the rule.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      computation = mainSplit1.ReAddAppliedRuleOnTop(this.AppliedRule, null);
      binder = CompletedAsyncFactory.SharedInstance;
      return AsyncPrimitives.MakeAsync(new UnitSequenceBinder(computation, binder));
    }
  }

  /// <summary>
  /// Subscribes the given handler to the button's Click event. It pairs with ButtonClickRemover so
  /// the same delegate can be attached and later detached.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickAdder : FSharpFunc<RoutedEventHandler,Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickAdder(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ButtonBase buttonBase = this.eventTarget;
      buttonBase.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Detaches a handler from the button's Click event. Removal only takes effect for the same
  /// delegate instance that was added.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickRemover : FSharpFunc<RoutedEventHandler,Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickRemover(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ButtonBase buttonBase = this.eventTarget;
      buttonBase.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Wraps a curried F# function of (sender, args) so that it can serve as the target of a
  /// RoutedEventHandler delegate.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class RoutedEventAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object,FSharpFunc<RoutedEventArgs,Unit>> callback;

    public RoutedEventAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call rather than applying sender first and then
      // args to the returned function.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Turns a curried F# callback into a RoutedEventHandler by binding the delegate to a new
  /// RoutedEventAdapter. Each call produces a distinct delegate.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object,FSharpFunc<RoutedEventArgs,Unit>>,RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal RoutedEventHandlerFactory2()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object,FSharpFunc<RoutedEventArgs,Unit>> callback)
    {
      return new RoutedEventHandler(new RoutedEventAdapter(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory2 SharedInstance = new RoutedEventHandlerFactory2();
  }

  /// <summary>
  /// Click handler for the language window, sharing a mutable bool cell with whatever created it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  internal sealed class CancelOnCloseHandler
  {
    public wnd_set_language Window;

    public FSharpRef<bool> userCanceled;

    public CancelOnCloseHandler(wnd_set_language w, FSharpRef<bool> userCanceled)
    {
      this.Window = w;
      this.userCanceled = userCanceled;
    }

    /// <summary>
    /// Clears userCanceled before Close, so code that runs while the window closes, or reads the
    /// cell afterwards, sees false.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      userCanceled.contents = false;
      this.Window.Close();
    }
  }

  /// <summary>
  /// Async that completes at once with a stored option; FileIfNotDirectory uses it to return Some
  /// for the file.
  /// </summary>
  [Serializable]
  internal sealed class SomeFileResult : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.fileInDbFormat> value;

    [DebuggerNonUserCode]
    internal SomeFileResult(FSharpOption<Tabbles_decl.fileInDbFormat> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
    {
      return ctxt.OnSuccess(this.value);
    }
  }

  /// <summary>
  /// Async that completes at once with the stored option, which FileIfNotDirectory sets to None.
  /// </summary>
  [Serializable]
  internal sealed class NoFileResult : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.fileInDbFormat> value;

    [DebuggerNonUserCode]
    internal NoFileResult(FSharpOption<Tabbles_decl.fileInDbFormat> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
    {
      return ctxt.OnSuccess(this.value);
    }
  }

  /// <summary>
  /// Takes the bool from a directory check and yields the file only when its path is not a
  /// directory.
  /// </summary>
  [Serializable]
  internal sealed class FileIfNotDirectory : FSharpFunc<bool,FSharpAsync<FSharpOption<Tabbles_decl.fileInDbFormat>>>
  {
    public Tabbles_decl.fileInDbFormat File;

    [DebuggerNonUserCode]
    internal FileIfNotDirectory(Tabbles_decl.fileInDbFormat fi)
    {
      this.File = fi;
    }

    public override FSharpAsync<FSharpOption<Tabbles_decl.fileInDbFormat>> Invoke(bool diresi)
    {
      // False means not a directory, which gives Some(File); true gives None.
      if (!diresi)
      {
        FSharpOption<Tabbles_decl.fileInDbFormat> value = new FSharpOption<Tabbles_decl.fileInDbFormat>(File);
        return AsyncPrimitives.MakeAsync(new SomeFileResult(value));
      }
      // Null is the F# representation of None, so the result is an empty option.
      FSharpOption<Tabbles_decl.fileInDbFormat> Nothing = null;
      return AsyncPrimitives.MakeAsync(new NoFileResult(Nothing));
    }
  }
}

/*
 * Provides the small function objects that the rule editor window uses for three jobs. Click
 * handlers are wrapped into WPF RoutedEventHandler delegates, then attached to or detached from a
 * Button's Click event. The other two jobs are built as F# async computations: one decides whether
 * a folder path may be used, and one pairs a tag with its color from the database. RuleAddBinder
 * chains a rule-add computation to RuleAddedHandler, which clears the rules cache once the add has
 * produced its result. Async objects built here do no work until the F# async they form is started
 * and run.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class editRule
{

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class WindowCloser
  {
    public WindowCloser(wndEditRule wed)
    {
      this.wed = wed;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      this.wed.Close();
    }

    public wndEditRule wed;
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class RoutedEventCallbackWrapper2
  {
    public RoutedEventCallbackWrapper2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call instead of building the partial application
      // for the sender first.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class RoutedEventDispatcher
  {
    public RoutedEventDispatcher(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
  }

  internal sealed partial class ClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerNonUserCode]
    internal ClickDetacher(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Removal only matches a delegate equal to the one added, so the caller must pass the same
    /// RoutedEventHandler instance it subscribed; a fresh wrapper around the same callback has a
    /// different target and is not removed.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      // Null is how F# represents the unit result.
      return null;
    }
  }

  [Serializable]
  internal sealed class ToRoutedEventHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal ToRoutedEventHandler()
    {
    }

    /// <summary>
    /// Each call allocates a new wrapper, so two calls with the same callback give delegates that
    /// do not compare equal; keep the returned delegate if it will be detached later.
    /// </summary>
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new editRule.RoutedEventCallbackWrapper2(callback).Invoke);
    }

    /// <summary>
    /// Stateless, so one shared instance serves every conversion.
    /// </summary>
    internal static readonly editRule.ToRoutedEventHandler Instance = new editRule.ToRoutedEventHandler();
  }

  [Serializable]
  internal sealed class AddClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerNonUserCode]
    internal AddClickHandler(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Subscribes the delegate; adding the same delegate twice makes it run twice per click.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
  }

  [Serializable]
  internal sealed class DetachClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerNonUserCode]
    internal DetachClickHandler(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Pairs with AddClickHandler; it needs the exact delegate instance that was attached.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;
  }

  [Serializable]
  internal sealed class ToRoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal ToRoutedEventHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new editRule.RoutedEventDispatcher(callback).Invoke);
    }

    internal static readonly editRule.ToRoutedEventHandlerFactory Instance = new editRule.ToRoutedEventHandlerFactory();
  }

  [Serializable]
  internal sealed class AsyncFalseOnMissingPath : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncFalseOnMissingPath()
    {
    }

    /// <summary>
    /// Completes the waiting continuation at once with false, without any asynchronous wait; this
    /// branch is taken when no current path is set.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly editRule.AsyncFalseOnMissingPath Instance = new editRule.AsyncFalseOnMissingPath();
  }

  [Serializable]
  internal sealed class AsyncFalseOnDriveRoot : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncFalseOnDriveRoot()
    {
    }

    /// <summary>
    /// Completes at once with false when the path check in FolderPathValidator matches.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly editRule.AsyncFalseOnDriveRoot Instance = new editRule.AsyncFalseOnDriveRoot();
  }

  [Serializable]
  internal sealed class AsyncTrue : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncTrue()
    {
    }

    /// <summary>
    /// Completes at once with true; it is the only branch of FolderPathValidator that accepts the
    /// path.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, true);
    }

    internal static readonly editRule.AsyncTrue Instance = new editRule.AsyncTrue();
  }

  [Serializable]
  internal sealed class AsyncFalse : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncFalse()
    {
    }

    /// <summary>
    /// Completes at once with false when no folder was specified at all.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }

    internal static readonly editRule.AsyncFalse Instance = new editRule.AsyncFalse();
  }

  [Serializable]
  internal sealed class FolderPathValidator : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    [DebuggerNonUserCode]
    internal FolderPathValidator(bool specificataUnaCartella)
    {
      this.specificataUnaCartella = specificataUnaCartella;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      if (this.specificataUnaCartella)
      {
        // Reads the shared mutable cell at the moment Invoke runs, so the result depends on what
        // other code last stored in editRule.currentPath.
        FSharpOption<fileInDbFormat> currentPath = editRule.currentPath.contents;
        if (currentPath == null)
        {
          // The missing path is reported through fail2 with a fixed code, and the method still
          // returns false afterwards.
          Tabbles_decl.fail2<Unit>("vfifoekszm,.e2");
          return AsyncPrimitives.MakeAsync<bool>(editRule.AsyncFalseOnMissingPath.Instance);
        }
        FSharpOption<fileInDbFormat> fsharpOption = currentPath;
        fileInDbFormat fileInDbFormat = fsharpOption.Value;
        // A path that passes this check is rejected; every other path, including short ones, goes
        // on to be accepted.
        if (Misc.pathHasLengthMoreThan3AndColonAsSecond(fileInDbFormat.fiPath))
          return AsyncPrimitives.MakeAsync<bool>(editRule.AsyncFalseOnDriveRoot.Instance);
        return AsyncPrimitives.MakeAsync<bool>(editRule.AsyncTrue.Instance);
      }
      return AsyncPrimitives.MakeAsync<bool>(editRule.AsyncFalse.Instance);
    }

    public bool specificataUnaCartella;
  }

  [Serializable]
  internal sealed class ColoredTagResult : FSharpFunc<AsyncActivation<logicalTagWithColor>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ColoredTagResult(logicalTagWithColor value)
    {
      this.value = value;
    }

    /// <summary>
    /// Hands the already-built tag-and-color value straight to the continuation.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<logicalTagWithColor> ctxt)
    {
      return AsyncActivation<logicalTagWithColor>.Success(ctxt, this.value);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public logicalTagWithColor value;
  }

  [Serializable]
  internal sealed class TagColorBinder : FSharpFunc<Color, FSharpAsync<logicalTagWithColor>>
  {
    [DebuggerNonUserCode]
    internal TagColorBinder(phTag ta)
    {
      this.ta = ta;
    }

    /// <summary>
    /// Runs once the color lookup has finished. It pairs the color with the tag captured in ta.
    /// </summary>
    public override FSharpAsync<logicalTagWithColor> Invoke(Color col)
    {
      logicalTagWithColor tagWithColor = new logicalTagWithColor(this.ta, col);
      return AsyncPrimitives.MakeAsync<logicalTagWithColor>(new editRule.ColoredTagResult(tagWithColor));
    }

    public phTag ta;
  }

  [Serializable]
  internal sealed class ColorBindContinuation : FSharpFunc<AsyncActivation<logicalTagWithColor>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ColorBindContinuation(FSharpAsync<Color> computation, FSharpFunc<Color, FSharpAsync<logicalTagWithColor>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Bind starts the color computation, and when it finishes it passes the Color to the binder.
    /// If the lookup fails, that failure goes to the caller's context.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<logicalTagWithColor> ctxt)
    {
      return AsyncPrimitives.Bind<logicalTagWithColor, Color>(ctxt, this.computation, this.binder);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Color> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Color, FSharpAsync<logicalTagWithColor>> binder;
  }

  [Serializable]
  internal sealed class ColorFetcher : FSharpFunc<Unit, FSharpAsync<logicalTagWithColor>>
  {
    [DebuggerNonUserCode]
    internal ColorFetcher(phTag ta)
    {
      this.ta = ta;
    }

    /// <summary>
    /// Builds, but does not start, the pipeline getColorOfLogicalTag(ta) → TagColorBinder →
    /// logicalTagWithColor. The database call only happens when the returned async is run.
    /// </summary>
    public override FSharpAsync<logicalTagWithColor> Invoke(Unit unitVar)
    {
      FSharpAsync<Color> computation = dbFunctionsWithTransactions.getColorOfLogicalTag(this.ta);
      FSharpFunc<Color, FSharpAsync<logicalTagWithColor>> binder = new editRule.TagColorBinder(this.ta);
      return AsyncPrimitives.MakeAsync<logicalTagWithColor>(new editRule.ColorBindContinuation(computation, binder));
    }

    public phTag ta;
  }

  [Serializable]
  internal sealed class RuleAddedHandler : FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal RuleAddedHandler()
    {
    }

    /// <summary>
    /// The add result is ignored; whatever the outcome of the add, the rules cache is cleared and
    /// the async completes with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.addRuleResult _arg8)
    {
      // Because this runs inside the binder, the cache is cleared only after the add computation
      // has finished. If the add faults, Bind does not call this handler and the cache is left as
      // it was.
      dbFunctionsWithTransactions.clearRulesCache.Invoke(null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static readonly editRule.RuleAddedHandler Instance = new editRule.RuleAddedHandler();
  }

  [Serializable]
  internal sealed class RuleAddBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal RuleAddBinder(FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation, FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Chains the add-rule computation to its binder (RuleAddedHandler in this flow), so running
    /// this async performs the add and then the cache clear, in that order.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.addRuleResult>(ctxt, this.computation, this.binder);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<dbFunctionsWithTransactions.addRuleResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<dbFunctionsWithTransactions.addRuleResult, FSharpAsync<Unit>> binder;
  }

  [Serializable]
  internal sealed partial class RuleSearchState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal RuleSearchState(wndEditRule wed, userData uid, FSharpOption<string> ruleNameSpecificato, FSharpList<string> patternSpecificati, FSharpList<string> patternSpecificatiNeg, FSharpOption<rulePath> pathSpecificato, FSharpOption<string> regExpSpecificata, FSharpList<phTag> tabbleSpecificati, FSharpOption<string> patternEndSpecificato, FSharpOption<logicalRule> del)
    {
      this.wed = wed;
      this.uid = uid;
      this.ruleNameSpecificato = ruleNameSpecificato;
      this.patternSpecificati = patternSpecificati;
      this.patternSpecificatiNeg = patternSpecificatiNeg;
      this.pathSpecificato = pathSpecificato;
      this.regExpSpecificata = regExpSpecificata;
      this.tabbleSpecificati = tabbleSpecificati;
      this.patternEndSpecificato = patternEndSpecificato;
      this.del = del;
    }

    public TaggerLibCSharp.wndEditRule wed;
    public userData uid;
    public FSharpOption<string> ruleNameSpecificato;
    public FSharpList<string> patternSpecificati;
    public FSharpList<string> patternSpecificatiNeg;
    /// <summary>
    /// Option fields are None when the matching editor field was left unset. List fields may be
    /// empty instead.
    /// </summary>
    public FSharpOption<rulePath> pathSpecificato;
    public FSharpOption<string> regExpSpecificata;
    public FSharpList<phTag> tabbleSpecificati;
    public FSharpOption<string> patternEndSpecificato;
    /// <summary>
    /// An optional existing logicalRule, kept beside the new values.
    /// </summary>
    public FSharpOption<logicalRule> del;
  }
}

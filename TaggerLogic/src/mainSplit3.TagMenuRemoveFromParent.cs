/*
 * Implements the click handlers behind two tag menu entries as hand-built F# async chains: one
 * runs an UntagTabbleAction, the other removes aka.Tabble from the parent par in the database.
 * Each click handler wraps its work in Delay and starts it with StartImmediate, under a catcher
 * that shows a crash report for any exception except cancellation. The removal path binds the
 * database result to RemoveFromParentContinuation. That continuation shows a popup for each
 * refusal or, on success, refreshes the desktop for the one changed tabble and shows the optional
 * message. For every result it then awaits Tabbles_decl.disp() and runs cleanupCode. Small
 * FSharpFunc classes attach and detach RoutedEventHandler delegates on a MenuItem and turn curried
 * F# callbacks into RoutedEventHandler delegates.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class TabbleMenuClickStarter
  {
    /// <summary>
    /// Signature matches RoutedEventHandler so the method can be wired to a Click event. Because of
    /// Delay, UntagTabbleAction is not invoked until StartImmediate begins the computation.
    /// StartImmediate runs it on the clicking thread up to its first asynchronous wait.
    /// </summary>
    internal void Invoke(object x, RoutedEventArgs ea)
    {
      FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UntagTabbleAction(uid, akas, MenuKind, FilePanel, cleanupCode));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), FSharpOption<CancellationToken>.None);
    }
  }

  /// <summary>
  /// Adds the given delegate to mi.Click. Standard .NET event rules apply, so DetachClickHandler2
  /// removes it only when handed the same delegate instance or an equal one.
  /// </summary>
  [Serializable]
  internal sealed class AttachClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem mi;

    internal AttachClickHandler(MenuItem mi)
    {
      this.mi = mi;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      mi.Click += eventDelegate;
      // F# represents the Unit value as null, so returning null means "done, no result".
      return null;
    }
  }

  [Serializable]
  internal sealed class DetachClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem mi;

    internal DetachClickHandler2(MenuItem mi)
    {
      this.mi = mi;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      mi.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Turns a curried F# function (sender first, then args) into a RoutedEventHandler target.
  /// InvokeFast applies both arguments in one call instead of building the intermediate closure.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerWrapper
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public RoutedEventHandlerWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  /// <summary>
  /// Stateless factory shared through Instance. Each Invoke makes a new wrapper, so two delegates
  /// built from the same callback have different targets and are not equal, and one cannot detach
  /// the other.
  /// </summary>
  [Serializable]
  internal sealed class RoutedEventHandlerFactory9 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal RoutedEventHandlerFactory9()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new RoutedEventHandlerWrapper(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory9 Instance = new RoutedEventHandlerFactory9();
  }

  [Serializable]
  internal sealed class ShowInfoPopupAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<string> str;

    internal ShowInfoPopupAsync(FSharpOption<string> str)
    {
      this.str = str;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      // F# represents None as null, so this branch runs only for Some. On None no popup is shown
      // and the step completes at once.
      if (str != null)
      {
        // The empty list gives the popup no extra actions, only the info title and the message.
        popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), str.Value, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs computation, then passes its Unit result to binder in the same activation context. It is
  /// used to show the success message only after the desktop refresh has completed.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBindStep6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Runs cleanupCode synchronously and returns an already finished async.
  /// </summary>
  [Serializable]
  internal sealed class CleanupAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> cleanupCode;

    internal CleanupAsyncStep(FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.cleanupCode = cleanupCode;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      cleanupCode.Invoke(null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape as AsyncBindStep6. Here it orders the disp() computation before
  /// CleanupAsyncStep.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBindStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// cleanupCode runs only after the async from Tabbles_decl.disp() finishes. If that async throws,
  /// the bind never reaches CleanupAsyncStep and cleanupCode is skipped.
  /// </summary>
  [Serializable]
  internal sealed class CleanupAfterDisposeAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, Unit> cleanupCode;

    internal CleanupAfterDisposeAsync(FSharpFunc<Unit, Unit> cleanupCode)
    {
      this.cleanupCode = cleanupCode;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      // disp() is called when this delayed step starts, not when RemoveFromParentContinuation
      // builds the chain.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStepAlt(dispatch, new CleanupAsyncStep(cleanupCode)));
    }
  }

  /// <summary>
  /// Ignores its Unit argument and returns the stored computation, so an already built async can
  /// act as the second half of a bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ReturnComputationAsync(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequential composition: computation1 runs to completion first, then the async produced by
  /// part2 runs.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal AsyncSequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Turns the database removal result into UI feedback and a refresh, then always appends the
  /// cleanup chain.
  /// </summary>
  [Serializable]
  internal sealed class RemoveFromParentContinuation : FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public Misc.AkaEntry aka;

    internal RemoveFromParentContinuation(Tabbles_decl.userData uid, FSharpFunc<Unit, Unit> cleanupCode, Misc.AkaEntry aka)
    {
      this.uid = uid;
      this.cleanupCode = cleanupCode;
      this.aka = aka;
    }

    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultRemoveTabblesFromParent removeResult)
    {
      FSharpAsync<Unit> outcome;
      // Three refusal tags show an info popup and finish with Zero; they skip the desktop refresh.
      switch (removeResult.Tag)
      {
        case dbFunctionsWithTransactions.resultRemoveTabblesFromParent.Tags.RrtNotDoneWorkspaceIsTheOnlyParent:
          popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.cannotRemoveFromParentBecauseWorkspaceIsTheOnlyParent2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
          outcome = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // Two different missing-item tags share one message and one outcome.
        case dbFunctionsWithTransactions.resultRemoveTabblesFromParent.Tags.RrtTabbleNotFound:
        case dbFunctionsWithTransactions.resultRemoveTabblesFromParent.Tags.RrtParentNotFound:
          popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.someTabbleDoesNotExistAnymore2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
          outcome = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case dbFunctionsWithTransactions.resultRemoveTabblesFromParent.Tags.RrtSharedTags:
          popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.cannotMoveSharedTags), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
          outcome = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // Every tag not matched above is cast to RrtDone. Its item is the optional message shown
        // after the refresh.
        default:
          var done = (dbFunctionsWithTransactions.resultRemoveTabblesFromParent.RrtDone)removeResult;
          FSharpOption<string> message = done.item;
          // One-element list holding aka.Tabble, None and DoNotBringIntoView, so the refresh is
          // told about exactly one tabble.
          var modified = FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>.Cons(
            new Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>(aka.Tabble, FSharpOption<Tabbles_decl.phTabble>.None, Misc.bringIntoView.DoNotBringIntoView),
            FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>.Empty);
          // The refresh is only built here and runs when outcome is awaited. AsyncBindStep6 then
          // shows the message popup after it finishes.
          FSharpAsync<Unit> update = mainRec.onAksModifiedInDbUpdateDesktopAndFps(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni, modified, uid);
          outcome = AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep6(update, new ShowInfoPopupAsync(message)));
          break;
      }
      // Built for every tag, so cleanup follows both refusals and success. Delay keeps disp() from
      // being called before outcome has completed.
      FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CleanupAfterDisposeAsync(cleanupCode));
      // If outcome throws, the bind stops there, ReturnComputationAsync is never reached and the
      // cleanup does not run. The exception then goes to the catcher set up by the click handler.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep(outcome, new ReturnComputationAsync(cleanup)));
    }
  }

  /// <summary>
  /// Feeds the removal result from computation into binder. Here binder is always a
  /// RemoveFromParentContinuation.
  /// </summary>
  [Serializable]
  internal sealed class RemoveFromParentBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation;
    public FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder;

    internal RemoveFromParentBind(FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> computation, FSharpFunc<dbFunctionsWithTransactions.resultRemoveTabblesFromParent, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultRemoveTabblesFromParent>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Starts the database removal of aka.Tabble from par for the user in uid, then hands the result to
  /// RemoveFromParentContinuation.
  /// </summary>
  [Serializable]
  internal sealed class RemoveFromParentAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public Tabbles_decl.phTag par;
    public Misc.AkaEntry aka;

    internal RemoveFromParentAsync(Tabbles_decl.userData uid, FSharpFunc<Unit, Unit> cleanupCode, Tabbles_decl.phTag par, Misc.AkaEntry aka)
    {
      this.uid = uid;
      this.cleanupCode = cleanupCode;
      this.par = par;
      this.aka = aka;
    }

    public override FSharpAsync<Unit> Invoke(Unit _)
    {
      // Runs when the delayed step starts. It passes the tabble, the parent tag and the user's
      // udUid; only the resulting async is built here, and the bind below awaits it.
      FSharpAsync<dbFunctionsWithTransactions.resultRemoveTabblesFromParent> removal = dbFunctionsWithTransactions.uiRemoveTabbleFromParent(aka.Tabble, par, uid.udUid);
      return AsyncPrimitives.MakeAsync<Unit>(new RemoveFromParentBind(removal, new RemoveFromParentContinuation(uid, cleanupCode, aka)));
    }
  }

  /// <summary>
  /// Holds the state captured for one menu item; its Invoke is the Click handler.
  /// </summary>
  [Serializable]
  internal sealed class RemoveFromParentClickStarter
  {
    public Tabbles_decl.userData uid;
    public FSharpFunc<Unit, Unit> cleanupCode;
    public Tabbles_decl.phTag par;
    public Misc.AkaEntry aka;

    public RemoveFromParentClickStarter(Tabbles_decl.userData uid, FSharpFunc<Unit, Unit> cleanupCode, Tabbles_decl.phTag par, Misc.AkaEntry aka)
    {
      this.uid = uid;
      this.cleanupCode = cleanupCode;
      this.par = par;
      this.aka = aka;
    }

    internal void Invoke(object s, RoutedEventArgs ea)
    {
      // Delay defers building the removal until StartImmediate starts it. The catcher turns any
      // non-cancellation exception into a crash display, so the click handler itself does not
      // throw.
      FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RemoveFromParentAsync(uid, cleanupCode, par, aka));
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), FSharpOption<CancellationToken>.None);
    }
  }

  /// <summary>
  /// Same behavior as AttachClickHandler: adds the delegate to mi.Click.
  /// </summary>
  [Serializable]
  internal sealed class AttachMenuItemClick : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem mi;

    internal AttachMenuItemClick(MenuItem mi)
    {
      this.mi = mi;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      mi.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes the delegate from mi.Click. Only a delegate equal to the one added has any effect.
  /// </summary>
  [Serializable]
  internal sealed class DetachMenuItemClick : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem mi;

    internal DetachMenuItemClick(MenuItem mi)
    {
      this.mi = mi;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      mi.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same curried-callback adaptation as RoutedEventHandlerWrapper. InvokeFast passes sender and
  /// args in a single call.
  /// </summary>
  [Serializable]
  internal sealed class CallbackWrapper
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  [Serializable]
  internal sealed partial class RoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal RoutedHandlerFactory2()
    {
    }
  }
}

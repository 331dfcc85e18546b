/*
 * Holds small function objects for F# async workflows and WPF event wiring. The purge chain runs
 * from PurgeCtsWithProgress.Invoke, which delays a PurgeCtsAsync. When that async starts, it
 * checks the token, builds the database purge, and binds ParallelContentDelete after it through
 * AsyncBindStep2. The two list ref cells and the progress bar are passed along that chain.
 * Predicate closures test active tabbles, popups and a license serial against a captured value.
 * Adapter and factory pairs turn curried F# callbacks into EventHandler or RoutedEventHandler
 * delegates, and add/remove pairs attach them to an animation's Completed event or a button's
 * Click event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class MiscAfterDb {

  internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Starts the captured computation in the caller's activation and feeds its unit result to the
    /// binder, so the binder runs only after the computation succeeds.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class PurgeCtsAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_not_found;
    public FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_canceled;
    public CancellationToken cancToken;
    public ProgressBar ProgressIndicator;

    internal PurgeCtsAsync(
         Misc.recalculateSuggestedAndUpdateAks recalcSuggested,
         FSharpList<Tabbles_decl.ctInDbFormat> cts,
         FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_not_found,
         FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_canceled,
         CancellationToken cancToken
         , ProgressBar pb
         ) {
      this.recalcSuggested = recalcSuggested;
      this.cts = cts;
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
      this.cancToken = cancToken;
      this.ProgressIndicator = pb;
    }

    /// <summary>
    /// Runs each time the delayed async is started, not when it is built. A token already cancelled
    /// at that point throws OperationCanceledException before the purge is even created.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Integer division with a floor of 1: 100 cts gives 3, and 10 cts gives 10/30 = 0, which is
      // raised to 1, so a zero value is never handed on.
      int updateEvery = Math.Max(1, cts.Length / 30);
      cancToken.ThrowIfCancellationRequested();
      // The reason argument says the cts are being deleted from the database because they were
      // deleted from disk.
      FSharpAsync<Unit> purge = MiscAfterDb.dbPurgeCtsWithOrWithoutDescendantsIntelligent_CAREFUL_removesTaggingMadeByOthers(recalcSuggested, MiscAfterDb.whyAreWeDeletingTheCtFromTheDb.WeAreDeletingTheCtFromDbBecauseDeletedFromDisk, true, cts);
      // The same ref cells, not copies of their lists, go to the next step, so whoever created
      // them can read what that step stores in them.
      FSharpFunc<Unit, FSharpAsync<Unit>> rest = new MiscAfterDb.ParallelContentDelete(cts, files_not_found, files_canceled, cancToken, ProgressIndicator, updateEvery);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(purge, rest));
    }
  }

  /// <summary>
  /// A two-argument closure, so callers can pass the token and progress bar in one call without a
  /// partial application.
  /// </summary>
  internal sealed class PurgeCtsWithProgress : OptimizedClosures.FSharpFunc<CancellationToken, ProgressBar, FSharpAsync<Unit>> {
    public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_not_found;
    public FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_canceled;

    internal PurgeCtsWithProgress(
         Misc.recalculateSuggestedAndUpdateAks recalcSuggested,
         FSharpList<Tabbles_decl.ctInDbFormat> cts,
         FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_not_found,
         FSharpRef<FSharpList<Tabbles_decl.fileInDbFormat>> files_canceled
         ) {
      this.recalcSuggested = recalcSuggested;
      this.cts = cts;
      this.files_not_found = files_not_found;
      this.files_canceled = files_canceled;
    }

    public override FSharpAsync<Unit> Invoke(CancellationToken cancToken, ProgressBar pb) {
      // Delay only wraps the body, so nothing is purged and no cancellation check happens until
      // the returned async is run.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PurgeCtsAsync(recalcSuggested, cts, files_not_found, files_canceled, cancToken, pb));
    }
  }

  internal sealed class EmptyAsyncStep : FSharpFunc<Tuple<bool, FSharpOption<Unit>>, FSharpAsync<Unit>> {
    internal EmptyAsyncStep() {
    }

    /// <summary>
    /// Discards the bool/option result tuple and completes with unit. It is useful as the binder
    /// after a computation whose outcome does not matter.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tuple<bool, FSharpOption<Unit>> result) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every use.
    /// </summary>
    internal static readonly EmptyAsyncStep Instance = new EmptyAsyncStep();
  }

  internal sealed class AsyncBindTupleStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Tuple<bool, FSharpOption<Unit>>> computation;
    public FSharpFunc<Tuple<bool, FSharpOption<Unit>>, FSharpAsync<Unit>> binder;

    internal AsyncBindTupleStep(FSharpAsync<Tuple<bool, FSharpOption<Unit>>> computation, FSharpFunc<Tuple<bool, FSharpOption<Unit>>, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same bind shape as AsyncBindStep2, but the first computation yields a bool/option tuple,
    /// which the binder receives.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Tuple<bool, FSharpOption<Unit>>>(ctxt, computation, binder);
    }
  }

  internal sealed partial class SuggestedCtsState : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;
    public IEnumerable<Tabbles_decl.ctInDbFormat> cts;
    public FSharpOption<wnd_file_panel> FilePanel;

    internal SuggestedCtsState(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, IEnumerable<Tabbles_decl.ctInDbFormat> cts, FSharpOption<wnd_file_panel> fp) {
      this.recalcSuggested = recalcSuggested;
      this.cts = cts;
      this.FilePanel = fp;
    }
  }

  internal sealed class MatchesTabbleFilter : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public Tabbles_decl.phTabble Tabble;

    internal MatchesTabbleFilter(Tabbles_decl.phTabble ak) {
      this.Tabble = ak;
    }

    /// <summary>
    /// Uses F# generic structural equality, so a tab matches when its value equals the captured
    /// tabble, even if it is a different instance.
    /// </summary>
    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      return at.atdAt.CurrentTab.Equals((object)Tabble, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  internal sealed class IsAncestorFilter : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool> {
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    public Tabbles_decl.phTabble Tabble;

    internal IsAncestorFilter(Tabbles_decl.suggestedTabblesComputationResult sugg, Tabbles_decl.phTabble ak) {
      this.sugg = sugg;
      this.Tabble = ak;
    }

    public override bool Invoke(Tabbles_decl.activeTabbleAndData at) {
      // Builds the single-element nested list containing only the captured tabble. It is rebuilt
      // on every call, once per tested item.
      var ancestors = FSharpList<FSharpList<Tabbles_decl.phTabble>>.Cons(
        FSharpList<Tabbles_decl.phTabble>.Cons(Tabble, FSharpList<Tabbles_decl.phTabble>.Empty),
        FSharpList<FSharpList<Tabbles_decl.phTabble>>.Empty);
      // Answers from the children map in the suggested-tabbles result passed to the helper,
      // together with the item's current tab.
      return Misc.tabbleIsAncestorOfTabbleNoDbAccess(ancestors, at.atdAt.CurrentTab, sugg.stcrChildrenOf2);
    }
  }

  internal sealed class AddCompletedHandler : FSharpFunc<EventHandler, Unit> {
    public ColorAnimation Animation;

    internal AddCompletedHandler(ColorAnimation an) {
      this.Animation = an;
    }

    /// <summary>
    /// Add and remove form a pair. Removing works only when the exact delegate object that was
    /// added is passed back.
    /// </summary>
    public override Unit Invoke(EventHandler eventDelegate) {
      Animation.Completed += eventDelegate;
      // Null is the runtime value of F# unit.
      return null;
    }
  }

  internal sealed class RemoveCompletedHandler : FSharpFunc<EventHandler, Unit> {
    public ColorAnimation Animation;

    internal RemoveCompletedHandler(ColorAnimation an) {
      this.Animation = an;
    }

    public override Unit Invoke(EventHandler eventDelegate) {
      Animation.Completed -= eventDelegate;
      return null;
    }
  }

  internal sealed class EventHandlerAdapter {
    public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

    public EventHandlerAdapter(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object sender, EventArgs args) {
      // InvokeFast applies the curried callback to both arguments in one step instead of building
      // an intermediate function.
      FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> {
    internal EventHandlerFactory() {
    }

    public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
      // Each call wraps the callback in a new adapter. Two delegates made from the same callback
      // therefore have different targets and are not equal, so unsubscribing needs the original
      // delegate object.
      return new EventHandler(new EventHandlerAdapter(callback).Invoke);
    }

    internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();
  }

  internal sealed class StopBrushAnimation {
    public SolidColorBrush Brush;

    public StopBrushAnimation(SolidColorBrush scb) {
      this.Brush = scb;
    }

    internal void Invoke(object s, EventArgs ea) {
      // Passing null removes the running animation on the Color property, so the brush shows its
      // non-animated color again.
      Brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
    }
  }

  internal sealed partial class IsOldFileIndexFilter : FSharpFunc<int, bool> {
    public Tabbles_decl.fileInDbFormat oldFile;

    internal IsOldFileIndexFilter(Tabbles_decl.fileInDbFormat oldFile) {
      this.oldFile = oldFile;
    }
  }

  internal sealed class IsSingleOneClickForFile : FSharpFunc<wnd_popup, bool> {
    public Tabbles_decl.fileInDbFormat oldFile;

    internal IsSingleOneClickForFile(Tabbles_decl.fileInDbFormat oldFile) {
      this.oldFile = oldFile;
    }

    /// <summary>
    /// Only single one-click-tagging popups can match. Any other popup kind yields false without
    /// touching its data.
    /// </summary>
    public override bool Invoke(wnd_popup po) {
      var single = po.kind as Tabbles_decl.popupKind.PkOneClickTaggingSingle;
      if (single == null) {
        return false;
      }
      Tabbles_decl.appliedRuleGrouped rule = single.Item;
      // Compares the rule's file argument with the captured file by structural equality.
      return rule.argFi.Equals((object)oldFile, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  internal sealed class MatchesLicenseSerial : FSharpFunc<string, bool> {
    public Tabbles_decl.licenseData License;

    internal MatchesLicenseSerial(Tabbles_decl.licenseData s) {
      this.License = s;
    }

    public override bool Invoke(string h) {
      // Ordinal, case-sensitive comparison. Two null strings compare equal, and a null compared
      // with a non-null string does not.
      return string.Equals(h, License.ldSerial);
    }
  }

  internal sealed class AddClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
    public Button eventTarget;

    internal AddClickHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Mirrors the animation add/remove pair for the button's Click event, with the same
    /// requirement that removal receives the added delegate.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      eventTarget.Click += eventDelegate;
      return null;
    }
  }

  internal sealed class RemoveClickHandler : FSharpFunc<RoutedEventHandler, Unit> {
    public Button eventTarget;

    internal RemoveClickHandler(Button eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate) {
      eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  internal sealed class RoutedEventAdapter {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public RoutedEventAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args) {
      // Same adapter pattern as EventHandlerAdapter, for routed events.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
    internal RoutedEventHandlerFactory() {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
      // A new adapter is created per callback, so equal callbacks do not produce equal delegates.
      return new RoutedEventHandler(new RoutedEventAdapter(callback).Invoke);
    }

    internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
  }

  internal sealed class CloseWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public wnd_register Window;

    internal CloseWindowAsync(wnd_register w) {
      this.Window = w;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Closing happens on whatever thread runs this async step. A WPF window must be closed on
      // its own dispatcher thread, so this step has to run there.
      Window.Close();
      // After the close, the step completes at once with unit.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;

    internal ReturnComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit input and returns the stored computation unchanged. It lets an
    /// already-built async act as the second half of a bind.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  internal sealed class SequenceAsyncSteps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceAsyncSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      // Runs computation1 to completion and only then calls part2, so the two steps never overlap.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  internal sealed partial class ActivationMessageHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> {
    public wnd_register Window;

    internal ActivationMessageHandler(wnd_register w) {
      this.Window = w;
    }
  }

}

/*
 * Fills the quick-tag window's "already in" panel with one clickable label for each tag in
 * commonL. It then continues with RebuildListStep for the same window. QuickTagCommonState.Invoke
 * turns the tags into tabble sets and reads the subordinate-users flag under critSec.
 * QuickTagOrUntagAsync loads display data for those tabbles with that flag, and
 * TabbleListProcessor walks the result one entry at a time. For each entry, TabbleItemProcessor
 * awaits bg() and then disp() before TabbleControlBuilder creates the label and adds it to
 * wpAlreadyInTabbles. Clicking a label runs QuickAddTabbleAsync2, which passes that label's tag to
 * uiQuickAddTabbleToSelectedList; the function objects hand cts2, uid and wnd down this chain by
 * copying them into fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class mainRec
{
  /// <summary>
  /// Adapts a curried F# function (sender, then event args) to the two-argument shape
  /// MouseButtonEventHandler needs, so it can be turned into a WPF delegate.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class MouseButtonCallbackAdapter
  {
    /// <summary>
    /// The wrapped handler; it is applied to both arguments on every mouse-button event.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

    public MouseButtonCallbackAdapter(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) => this.callback = callback;

    /// <summary>
    /// InvokeFast applies both arguments in one call instead of building the intermediate partial
    /// application; the Unit result is discarded.
    /// </summary>
    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1) => FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
  }

  /// <summary>
  /// Turns a curried F# callback into a MouseButtonEventHandler by wrapping it in
  /// MouseButtonCallbackAdapter; it is the delegate-conversion argument passed to CreateEvent when
  /// a label's click event is wired up.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseButtonHandlerFactory3()
    {
    }

    public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) => new MouseButtonEventHandler(new mainRec.MouseButtonCallbackAdapter(callback).Invoke);

    /// <summary>
    /// The factory holds no state, so a single shared instance serves every event subscription.
    /// </summary>
    internal static readonly mainRec.MouseButtonHandlerFactory3 SharedFactory = new mainRec.MouseButtonHandlerFactory3();
  }

  /// <summary>
  /// Async body that finishes immediately with unit, without waiting on anything.
  /// </summary>
  [Serializable]
  internal sealed class AsyncCompletedUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncCompletedUnit3()
    {
    }

    /// <summary>
    /// null is how the F# Unit value is represented, so this reports success with unit on the given
    /// activation context.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly mainRec.AsyncCompletedUnit3 SharedSuccess = new mainRec.AsyncCompletedUnit3();
  }

  /// <summary>
  /// Ignores its unit argument and yields an async that completes at once; used as a binder when
  /// nothing should run after the awaited computation.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitFactory2()
    {
    }

    /// <summary>
    /// Each call builds a new async, but all of them share the same stateless completion body.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg112) => AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.AsyncCompletedUnit3.SharedSuccess);

    internal static readonly mainRec.AsyncUnitFactory2 SharedUnitAsync = new mainRec.AsyncUnitFactory2();
  }

  /// <summary>
  /// Async body that runs computation on the given activation and then feeds its unit result to
  /// binder, continuing with whatever async the binder returns.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindUnit3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    [DebuggerNonUserCode]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// The action run when a label is clicked; its fields are copied from the TabbleClickHandler3 of
  /// that label.
  /// </summary>
  [Serializable]
  internal sealed class QuickAddTabbleAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    public Tabbles_decl.logicalTabbleWithInitData lti;
    public TaggerLibCSharp.tabble_text_for_file_item but;
    public string akStr;

    [DebuggerNonUserCode]
    internal QuickAddTabbleAsync2(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, Tabbles_decl.logicalTabbleWithInitData lti, TaggerLibCSharp.tabble_text_for_file_item but, string akStr)
    {
      this.uid = uid;
      this.wnd = wnd;
      this.lti = lti;
      this.but = but;
      this.akStr = akStr;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Passes the clicked label, its logical tabble, the text shown on it and its init data,
      // together with wnd.ts, the global quick-tag window and its arrange mode, and the two flags
      // set to false.
      FSharpAsync<Unit> computation = mainRec.uiQuickAddTabbleToSelectedList(this.but, this.lti.ltiLt, this.akStr, false, false, this.wnd.ts, Misc.gWndQuickTag, Misc.gArrangeModeQuickTag, this.uid, this.lti.ltiDat);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainRec.AsyncUnitFactory2.SharedUnitAsync;
      // Binding to AsyncUnitFactory2 means the add operation is awaited and then the click action
      // ends with no further step.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindUnit3(computation, binder));
    }
  }

  /// <summary>
  /// Click state for one label: it holds that label (but) and its text (akStr), so each label adds
  /// its own tag rather than the last one built.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class TabbleClickHandler3
  {
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    public Tabbles_decl.logicalTabbleWithInitData lti;
    public TaggerLibCSharp.tabble_text_for_file_item but;
    public string akStr;

    public TabbleClickHandler3(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, Tabbles_decl.logicalTabbleWithInitData lti, TaggerLibCSharp.tabble_text_for_file_item but, string akStr)
    {
      this.uid = uid;
      this.wnd = wnd;
      this.lti = lti;
      this.but = but;
      this.akStr = akStr;
    }

    /// <summary>
    /// Delay postpones building the add operation until StartImmediate runs it, which starts it on
    /// the calling event thread; it is first wrapped by
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled, and null stands for no cancellation token.
    /// </summary>
    internal void Invoke(object s, MouseButtonEventArgs ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.QuickAddTabbleAsync2(this.uid, this.wnd, this.lti, this.but, this.akStr))), null);
  }

  /// <summary>
  /// Builds one "already in" label for one tabble and adds it to the window; it runs after disp(),
  /// so the WPF elements are created after that step.
  /// </summary>
  [Serializable]
  internal sealed class TabbleControlBuilder : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    public Tabbles_decl.logicalTabbleWithInitData lti;

    [DebuggerNonUserCode]
    internal TabbleControlBuilder(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, Tabbles_decl.logicalTabbleWithInitData lti)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
      this.lti = lti;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg111)
    {
      // The tag's own color is used twice: lightened for the label text and unchanged for the
      // ball's fill.
      Tabbles_decl.color uiuTextColor = this.lti.ltiDat.uiuTextColor;
      // color_set_brightness with 100.0 sets the brightness of the tag's color to that value,
      // giving the lighter text color.
      Color color1 = colors.color_set_brightness(100.0, Tabbles_decl.windowsColorOfColor(uiuTextColor));
      TaggerLibCSharp.tabble_text_for_file_item tabbleTextForFileItem;
      // Only the first entry of cts2 is used as the label's file-panel target, even when several
      // items are selected; headSafe2 receives the list and the literal key.
      Tabbles_decl.ctInDbFormat head = ListUtils.headSafe2<Tabbles_decl.ctInDbFormat>("frigjrhuhu23", this.cts2);
      // The label gets false for its flag, the file-panel target above, the light text color,
      // LpNotAvailable for moving parents, and the tag's init data.
      tabbleTextForFileItem = new TaggerLibCSharp.tabble_text_for_file_item(this.lti.ltiLt, false, Tabbles_decl.what_canvas_to_put_tabble_into.NewWctpti_file_panel(head), color1, Tabbles_decl.labParentsForMoving.LpNotAvailable, this.lti.ltiDat);
      // The hand cursor marks the label as clickable; the click action is wired up two statements
      // below.
      tabbleTextForFileItem.Cursor = Cursors.Hand;
      // The ball is filled with the tag's color, its number label is collapsed, and it is placed
      // in the label's grid.
      TaggerLibCSharp.ucTabbleBall ucTabbleBall = new TaggerLibCSharp.ucTabbleBall();
      ((Shape) ucTabbleBall.circle).Fill = (Brush) new SolidColorBrush(Tabbles_decl.windowsColorOfColor(uiuTextColor));
      ((UIElement) ucTabbleBall.lblNumber).Visibility = Visibility.Collapsed;
      // The index returned by Add is not used.
      int num1 = tabbleTextForFileItem.gr.Children.Add((UIElement) ucTabbleBall);
      tabbleTextForFileItem.lbl.Foreground = (Brush) new SolidColorBrush(color1);
      string stringOfAkForTabble = Misc.stringOfAkForTabble(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName, this.lti.ltiLt);
      // The next statement subscribes to the label's mouse-down event through
      // AddMouseDownFunc/RemoveMouseDownFunc and hands the same text to the click handler, so what
      // is shown is what gets added.
      tabbleTextForFileItem.lbl.Text = stringOfAkForTabble;
      ((IDelegateEvent<MouseButtonEventHandler>) Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.AddMouseDownFunc(tabbleTextForFileItem), (FSharpFunc<MouseButtonEventHandler, Unit>) new mainRec.RemoveMouseDownFunc(tabbleTextForFileItem), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>) mainRec.MouseButtonHandlerFactory3.SharedFactory)).AddHandler(new MouseButtonEventHandler(new mainRec.TabbleClickHandler3(this.uid, this.wnd, this.lti, tabbleTextForFileItem, stringOfAkForTabble).Invoke));
      // Appending keeps the labels in the order of the list being iterated; the returned index is
      // not used.
      int num2 = this.wnd.wpAlreadyInTabbles.Children.Add((UIElement) tabbleTextForFileItem);
      // Zero returns an async that completes with unit, ending this label's step.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs disp() and then continues with TabbleControlBuilder once that completes.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindDispose : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindDispose(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    [DebuggerNonUserCode]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Second stage for one tabble: awaits disp() and then builds its label through
  /// TabbleControlBuilder.
  /// </summary>
  [Serializable]
  internal sealed class DispAndBuildTabbles : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    public Tabbles_decl.logicalTabbleWithInitData lti;

    [DebuggerNonUserCode]
    internal DispAndBuildTabbles(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, Tabbles_decl.logicalTabbleWithInitData lti)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
      this.lti = lti;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg110)
    {
      // disp() is the step that must complete before any WPF element is touched in
      // TabbleControlBuilder.
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.TabbleControlBuilder(this.cts2, this.uid, this.wnd, this.lti);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindDispose(computation, binder));
    }
  }

  /// <summary>
  /// Chains bg() to DispAndBuildTabbles, so each entry passes through both steps in that order.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindBackground : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindBackground(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    [DebuggerNonUserCode]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Per-entry body of the loop over the loaded tabble data; cts2, uid and wnd are copied into each
  /// entry's chain.
  /// </summary>
  [Serializable]
  internal sealed class TabbleItemProcessor : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;

    [DebuggerNonUserCode]
    internal TabbleItemProcessor(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
    }

    public override FSharpAsync<Unit> Invoke(Tabbles_decl.logicalTabbleWithInitData lti)
    {
      // Each tag first awaits Tabbles_decl.bg() and then Tabbles_decl.disp() before
      // its label is built. WPF elements belong to the thread that created them, so the build step
      // must come after the Dispatch step and must not be moved ahead of it.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      // lti is captured here, so each chain builds the label for its own entry.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.DispAndBuildTabbles(this.cts2, this.uid, this.wnd, lti);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindBackground(computation, binder));
    }
  }

  /// <summary>
  /// Receives the loaded tabble data and runs TabbleItemProcessor for each entry.
  /// </summary>
  [Serializable]
  internal sealed class TabbleListProcessor : FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;

    [DebuggerNonUserCode]
    internal TabbleListProcessor(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.logicalTabbleWithInitData> pairs)
    {
      IEnumerable<Tabbles_decl.logicalTabbleWithInitData> fsharpList = (IEnumerable<Tabbles_decl.logicalTabbleWithInitData>) pairs;
      FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpAsync<Unit>> body = (FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpAsync<Unit>>) new mainRec.TabbleItemProcessor(this.cts2, this.uid, this.wnd);
      // The async For runs the bodies one after another, each awaited before the next starts; an
      // empty list builds no labels and completes at once.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tabbles_decl.logicalTabbleWithInitData>(fsharpList, body);
    }
  }

  /// <summary>
  /// Awaits the data load and passes the resulting list to TabbleListProcessor.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindTabbleList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindTabbleList(FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation, FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// The type arguments show the chain's overall result is unit, while the value handed to the
    /// binder is the loaded list.
    /// </summary>
    [DebuggerNonUserCode]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpList<Tabbles_decl.logicalTabbleWithInitData>>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Loads display data for the tabble sets in aks, using the subordinate-users flag it is given,
  /// then builds one label for each result.
  /// </summary>
  [Serializable]
  internal sealed class QuickTagOrUntagAsync : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    public FSharpList<Tabbles_decl.phTabble> aks;

    [DebuggerNonUserCode]
    internal QuickTagOrUntagAsync(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, FSharpList<Tabbles_decl.phTabble> aks)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
      this.aks = aks;
    }

    public override FSharpAsync<Unit> Invoke(bool includeTagsOfSubord)
    {
      // The literal string is passed as this call's identifying name; aks is the tabble list built
      // from commonL.
      FSharpAsync<FSharpList<Tabbles_decl.logicalTabbleWithInitData>> computation = dbFunctionsWithTransactions.uiInitOrUpdateTabbleElementGetData(includeTagsOfSubord, "uiQuickTagOrUntagCts", this.aks);
      FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>> binder = (FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpAsync<Unit>>) new mainRec.TabbleListProcessor(this.cts2, this.uid, this.wnd);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.AsyncBindTabbleList(computation, binder));
    }
  }

  /// <summary>
  /// Awaits the boolean flag read and then passes it to QuickTagOrUntagAsync.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindBoolFlag : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindBoolFlag(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    [DebuggerNonUserCode]
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed partial class QuickTagCommonState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts2;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.wnd_add_or_combine_tabbles wnd;
    /// <summary>
    /// Tags to show as already applied; each becomes one tabble set and, after loading, one label.
    /// </summary>
    public FSharpList<Tabbles_decl.phTag> commonL;

    [DebuggerNonUserCode]
    internal QuickTagCommonState(FSharpList<Tabbles_decl.ctInDbFormat> cts2, Tabbles_decl.userData uid, TaggerLibCSharp.wnd_add_or_combine_tabbles wnd, FSharpList<Tabbles_decl.phTag> commonL)
    {
      this.cts2 = cts2;
      this.uid = uid;
      this.wnd = wnd;
      this.commonL = commonL;
    }

    /// <summary>
    /// Shows the tags the items already have, then rebuilds the list of suggested tags and shows
    /// the dialog.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Wraps each tag in a tag tabble set, keeping the order; for example, three tags give three
      // phTabble values, and an empty list gives none.
      FSharpList<Tabbles_decl.phTabble> aks = ListModule.Map(FSharpFunc<Tabbles_decl.phTag, Tabbles_decl.phTabble>.FromConverter(t => Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(t))), this.commonL);
      // The global flag is read inside critSec when this async runs, not when Invoke is called.
      FSharpAsync<bool> includeTagsOfSubord = Tabbles_decl.critSec<bool>(FSharpFunc<Unit, bool>.FromConverter(_ => Misc.gShowTagsOfSubordinateUsers));
      // Reads the flag first, then loads and shows the labels; the bind keeps that order.
      FSharpAsync<Unit> alreadyIn = AsyncPrimitives.MakeAsync<Unit>(new mainRec.AsyncBindBoolFlag(includeTagsOfSubord, new mainRec.QuickTagOrUntagAsync(this.cts2, this.uid, this.wnd, aks)));
      // RebuildListStep starts only after the last label has been added, and it receives the same
      // window.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(alreadyIn, new mainRec.RebuildListStep(this.wnd));
    }
  }
}

/*
 * Turns mouse presses on file items into single-click or double-click handling, and adds file
 * items to WPF panels, using F# async closures built by hand. DoubleClickEventHandler is the event
 * entry point. It starts DoubleClickHandlerAsync on the calling thread, which compares the time
 * and the element against the last press stored in two mainSplit2 globals. That comparison chooses
 * between doubleClickedIfi and HandleFileItemClick2, and the new press time is recorded
 * afterwards. The bind and sequence classes each run one async and then hand control to a
 * continuation, which chains the steps. AddItemToPanelAsync first awaits Tabbles_decl.disp() and
 * only then appends the item's element, while InsertChildToPanel places it at a given index
 * instead.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2b
{
    internal sealed partial class UnitAsyncFactoryFifth : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Ignores its unit argument and returns a new async built over the shared
        /// CompleteUnitAsyncFifth activation, so a caller can use it as the tail of a bind chain.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            return AsyncPrimitives.MakeAsync(mainSplit2b.CompleteUnitAsyncFifth.Instance);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly UnitAsyncFactoryFifth Instance = new UnitAsyncFactoryFifth();
    }

    /// <summary>
    /// Async body that runs computation and, once it succeeds, passes its unit result to binder and
    /// continues with the async binder returns. If computation fails or is cancelled, binder is
    /// never called.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation step that stores the press time of the click just handled, so the next press
    /// can measure its distance from it.
    /// </summary>
    [Serializable]
    internal sealed class MouseTickSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Environment.TickCount value taken when the press being recorded arrived.
        /// </summary>
        public int tick_ms;

        [DebuggerNonUserCode]
        internal MouseTickSetter(int tick_ms)
        {
            this.tick_ms = tick_ms;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Written only after click handling has finished, but with the tick taken at the start
            // of this press. The next press is therefore measured from this press, not from when
            // its handling ended.
            mainSplit2.g_time_left_mouse_button = tick_ms;
            // Zero is an async that completes at once with unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Turns an async that is already built into a continuation. The unit result of the previous
    /// step is ignored and the stored computation runs next, which gives plain sequencing.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncReturnStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion, then calls part2 and runs what it returns.
    /// DoubleClickHandlerAsync uses it to run click handling before the tick update.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Closure for one mouse press on one file item. It holds the panel, user data, item and event
    /// args needed to decide between a single and a double click.
    /// </summary>
    [Serializable]
    internal sealed class DoubleClickHandlerAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;

        public userData uid;

        public i_file_item FileItem;

        public MouseButtonEventArgs ClickArgs;

        [DebuggerNonUserCode]
        internal DoubleClickHandlerAsync(wnd_file_panel fp, userData uid, i_file_item ifi, MouseButtonEventArgs ea)
        {
            this.FilePanel = fp;
            this.uid = uid;
            this.FileItem = ifi;
            this.ClickArgs = ea;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Marking the routed event handled stops it from reaching handlers further up the
            // element tree for this press.
            ClickArgs.Handled = true;
            int tickNow = Environment.TickCount;
            // Unchecked int subtraction gives the right gap even when Environment.TickCount wraps
            // between presses. Example: a last press at 10000 and this one at 10250 gives 250.
            int elapsed = tickNow - mainSplit2.g_time_left_mouse_button;
            bool sameElement;
            // None means no item has been pressed yet, which counts as a different element.
            FSharpOption<UIElement> lastClicked = mainSplit2.gLastUIElementDoubleClicked;
            if (lastClicked != null)
            {
                // F# generic equality on the stored element and this item's element, telling
                // whether this press hit the same element as the previous one.
                sameElement = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<UIElement>(lastClicked.Value, this.FileItem.ifi_fwel);
            }
            else
            {
                sameElement = false;
            }
            // Updated before branching and on every press, so a third quick press compares against
            // this press's element, not an older one.
            mainSplit2.gLastUIElementDoubleClicked = FSharpOption<UIElement>.Some(this.FileItem.ifi_fwel);
            FSharpAsync<Unit> clickHandling;
            // A double click needs both the same element and a gap under 320 ms. A gap of 250 ms
            // on the same item opens it, while 400 ms, or 250 ms on another item, is handled as a
            // single click.
            if (sameElement && elapsed < 320)
            {
                // Double-click path: doubleClickedIfi gets the click args and
                // ShadowFilesDialogFunc, and its result is then bound to UnitAsyncFactory3.
                FSharpAsync<Unit> doubleClick = mainSplit2b.doubleClickedIfi(this.FileItem, this.FilePanel, FSharpOption<MouseButtonEventArgs>.Some(this.ClickArgs), mainSplit2b.ShadowFilesDialogFunc.Instance, this.uid);
                clickHandling = AsyncPrimitives.MakeAsync(new mainSplit2b.AsyncBindUnit2(doubleClick, mainSplit2b.UnitAsyncFactory3.Instance));
            }
            else
            {
                // Single-click path. The first press of a double click normally lands here, before
                // the second press arrives.
                clickHandling = mainSplit2b.HandleFileItemClick2(this.FilePanel, this.FileItem, this.ClickArgs, null);
            }
            // Delay keeps the tick write from running until the sequence reaches it.
            FSharpAsync<Unit> setTick = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit2b.MouseTickSetter(tickNow));
            // Sequence: finish click handling, then record tickNow. If click handling fails, the
            // bind skips the tick update.
            return AsyncPrimitives.MakeAsync(new mainSplit2b.AsyncSequenceStep(clickHandling, new mainSplit2b.AsyncReturnStep(setTick)));
        }
    }

    /// <summary>
    /// Event handler object for mouse presses on one file item. Its Invoke has the sender and
    /// MouseButtonEventArgs shape of a mouse button handler.
    /// </summary>
    [Serializable]
    internal sealed class DoubleClickEventHandler
    {
        public wnd_file_panel FilePanel;

        public userData uid;

        public i_file_item FileItem;

        public DoubleClickEventHandler(wnd_file_panel fp, userData uid, i_file_item ifi)
        {
            this.FilePanel = fp;
            this.uid = uid;
            this.FileItem = ifi;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // A fresh closure per event captures this press's args.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit2b.DoubleClickHandlerAsync(this.FilePanel, this.uid, this.FileItem, ea));
            // StartImmediate runs the async on the event's thread up to its first asynchronous
            // wait, so Handled is set before this handler returns. Exceptions other than
            // cancellation are passed to catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Four-argument function value that forwards to createTextTabbles. The OptimizedClosures base
    /// lets F# callers pass all four arguments in one call instead of through a curried chain.
    /// </summary>
    [Serializable]
    internal sealed class TextTabbleFactory : OptimizedClosures.FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, wnd_file_panel, ctInDbFormat, userData, FSharpList<ISelectableTabble>>
    {
        internal static readonly TextTabbleFactory Instance = new TextTabbleFactory();

        [DebuggerNonUserCode]
        internal TextTabbleFactory()
        {
        }

        public override FSharpList<ISelectableTabble> Invoke(FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> aksDaMet, wnd_file_panel fp, ctInDbFormat ct0, userData uid)
        {
            return mainSplit2b.createTextTabbles(aksDaMet, fp, ct0, uid);
        }
    }

    /// <summary>
    /// Async body that completes the activation at once with unit, since null is how F# represents
    /// unit.
    /// </summary>
    [Serializable]
    internal sealed class SucceededActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SucceededActivation Instance = new SucceededActivation();

        [DebuggerNonUserCode]
        internal SucceededActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Builds a fresh async over SucceededActivation on each call, giving a continuation that does
    /// nothing and succeeds.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsyncThunk Instance = new EmptyAsyncThunk();

        [DebuggerNonUserCode]
        internal EmptyAsyncThunk()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg18)
        {
            return AsyncPrimitives.MakeAsync(mainSplit2b.SucceededActivation.Instance);
        }
    }

    /// <summary>
    /// Bind step: runs computation first, then continues with the async binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation that appends the item's element to the end of the panel's children.
    /// </summary>
    [Serializable]
    internal sealed class AddChildToPanel : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public Panel Panel;

        [DebuggerNonUserCode]
        internal AddChildToPanel(i_file_item ifi, Panel pan)
        {
            this.FileItem = ifi;
            this.Panel = pan;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg19)
        {
            // WPF lets an element have only one parent panel, so adding ifi_fwel while it is still
            // a child elsewhere throws.
            int index = this.Panel.Children.Add(this.FileItem.ifi_fwel);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then binder. AddItemToPanelAsync uses it to wait on disp before touching
    /// the panel.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindAddItem : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindAddItem(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Adds a file item to a panel in two steps: await Tabbles_decl.disp(), then append the
    /// element. The child collection is changed only after disp's async has completed.
    /// </summary>
    [Serializable]
    internal sealed class AddItemToPanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public Panel Panel;

        [DebuggerNonUserCode]
        internal AddItemToPanelAsync(i_file_item ifi, Panel pan)
        {
            this.FileItem = ifi;
            this.Panel = pan;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2b.AddChildToPanel(this.FileItem, this.Panel);
            return AsyncPrimitives.MakeAsync(new mainSplit2b.AsyncBindAddItem(computation, binder));
        }
    }

    /// <summary>
    /// Same shape as AsyncReturnStep: ignores the unit argument and returns the stored async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal AsyncReturnUnit(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion, then the async produced by part2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSequenceUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncSequenceUnit(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Completes the activation at once with unit, like SucceededActivation.
    /// </summary>
    [Serializable]
    internal sealed class SucceededEmptyActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SucceededEmptyActivation Instance = new SucceededEmptyActivation();

        [DebuggerNonUserCode]
        internal SucceededEmptyActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Returns a new async that succeeds immediately, one per call.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncProvider : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsyncProvider Instance = new EmptyAsyncProvider();

        [DebuggerNonUserCode]
        internal EmptyAsyncProvider()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg20)
        {
            return AsyncPrimitives.MakeAsync(mainSplit2b.SucceededEmptyActivation.Instance);
        }
    }

    /// <summary>
    /// Bind step: runs computation first, then binder's async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDelay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindDelay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation that inserts the item's element at index pos rather than at the end.
    /// </summary>
    [Serializable]
    internal sealed class InsertChildToPanel : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public Panel Panel;

        public int pos;

        [DebuggerNonUserCode]
        internal InsertChildToPanel(i_file_item ifi, Panel pan, int pos)
        {
            this.FileItem = ifi;
            this.Panel = pan;
            this.pos = pos;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg21)
        {
            // Insert accepts pos from 0 to Count, where pos equal to Count appends, and any other
            // value throws ArgumentOutOfRangeException.
            this.Panel.Children.Insert(this.pos, this.FileItem.ifi_fwel);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step: runs computation, then continues with binder's async.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindLast : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindLast(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
}

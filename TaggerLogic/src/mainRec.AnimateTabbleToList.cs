/*
 * Builds two quick-dialog flows as F# async closures: creating a new tabble from the quick
 * selector, and flying a tabble's visual from a clicked tree item toward the list or the category
 * tree. QuickDialogStart opens the create-tabble dialog and hands its outcome to
 * CreatedTabbleHandler, which defers to QuickDialogCreateFlow. That flow acts only on a named
 * tabble: in flat mode it first recomputes the ordering, then it runs QuickDialogRebuildAsync.
 * AnimateTabbleToTarget puts a TabbleControl's element in an overlay item, animates it, and clears
 * the overlay when the vertical animation completes. The small bind, succeed and event-bridge
 * classes link these steps, each holding what its next step needs in fields set by its
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using TabbleElementFactory = Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.phTabble, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.labParentsForMoving, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<TaggerLibCSharp.wnd_file_panel>, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>;

public static partial class mainRec
{
    /// <summary>
    /// Async step that runs computation1 and, once it finishes, passes its unit result to part2 and
    /// continues with the async part2 returns. Both parts run under the caller's activation
    /// context, so cancellation and exceptions from either part reach the same continuations.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindAsyncSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Body that runs when the create-tabble dialog returns a result. It ignores a cancellation,
    /// builds a tag-based tabble from the chosen name, and switches the keyboard-input mode to
    /// adding tabbles to files. In flat arrangement it recomputes the ordered tabbles before
    /// rebuilding the selector.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogCreateFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public uc_quick_tabble_selector quickSelector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;
        public mainSplit1.resCreateTabble mtname;

        internal QuickDialogCreateFlow(uc_quick_tabble_selector quickSelector, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid, mainSplit1.resCreateTabble mtname)
        {
            this.quickSelector = quickSelector;
            this.dialog_win = dialog_win;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
            this.mtname = mtname;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only RctCreatedNormalTabbleWithName carries a name and colour; every other case
            // takes the branch below.
            var created = mtname as mainSplit1.resCreateTabble.RctCreatedNormalTabbleWithName;
            if (created == null)
            {
                // Canceled: nothing to do; any other outcome is unexpected here.
                if (mtname.Tag != 0)
                    Tabbles_decl.fail2<Unit>("2d_bg9irijeknnjkviulk");
                // For Tag 0 (cancel), the flow completes with unit and nothing in the dialog
                // changes.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            Tabbles_decl.phTag tabbleName = created.Item.Item1;
            Tabbles_decl.color tabbleColor = created.Item.Item2;
            // The new tabble is a physical tabble set built from the single tag named in the
            // dialog. It goes to the rebuild step together with that name and colour.
            Tabbles_decl.phTabble newTabble = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(tabbleName));

            // This shared setting is written synchronously when the flow starts, so it is already
            // in place before the ordering or rebuild steps run.
            Misc.QuickDialogSettings.gCcs = FSharpOption<Misc.che_cosa_sto_digitando_da_tastiera>.Some(Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_tabbles_to_add_to_files);

            FSharpAsync<Unit> computeOrdered;
            // Only the flat arrangement needs an ordering pass, driven by its payload and the user
            // data; any other mode goes straight to the rebuild with an empty async.
            var flat = arrangeMode as Tabbles_decl.arrange_mode_quick_dialog.AmqFlat;
            if (flat != null)
            {
                FSharpAsync<Unit> ordering = mainSplit2.computeOrderedTabblesForQuickFlat(flat.Item, uid);
                computeOrdered = AsyncPrimitives.MakeAsync<Unit>(new BoundComputation(ordering, SucceedActivationStarter.Instance));
            }
            else
            {
                computeOrdered = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay means QuickDialogRebuildAsync is built only when this step actually runs,
            // which is after the ordering step has finished.
            FSharpAsync<Unit> rebuild = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogRebuildAsync(quickSelector, dialog_win, arrangeMode, uid, tabbleName, tabbleColor, newTabble));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new AsyncComputationWrapper(rebuild);
            // Runs the ordering (or nothing), then the rebuild. An exception in the ordering step
            // means the rebuild never runs.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncSequence(computeOrdered, rest));
        }
    }

    /// <summary>
    /// Continuation handed to the create dialog. It receives the dialog's resCreateTabble and
    /// returns a delayed QuickDialogCreateFlow, so none of that flow runs until the returned async
    /// is started.
    /// </summary>
    [Serializable]
    internal sealed class CreatedTabbleHandler : FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>>
    {
        public uc_quick_tabble_selector quickSelector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;

        internal CreatedTabbleHandler(uc_quick_tabble_selector quickSelector, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid)
        {
            this.quickSelector = quickSelector;
            this.dialog_win = dialog_win;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(mainSplit1.resCreateTabble mtname)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new QuickDialogCreateFlow(quickSelector, dialog_win, arrangeMode, uid, mtname));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit (null) on the given activation. It holds no
    /// state, so the single shared instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class SucceedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsyncStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsyncStep SucceedInstance = new SucceedAsyncStep();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that succeeds immediately; it ends a
    /// sequence whose result is not needed.
    /// </summary>
    [Serializable]
    internal sealed class DelayedZeroAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal DelayedZeroAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SucceedAsyncStep.SucceedInstance);
        }

        internal static readonly DelayedZeroAsync ZeroInstance = new DelayedZeroAsync();
    }

    /// <summary>
    /// Same bind shape as BindAsyncSequence. QuickDialogStart uses it to run the dialog computation
    /// and then the zero continuation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry body of the create flow. It builds the result handler from the captured selector,
    /// window, arrangement and user data, then starts the create-new-tabble dialog with that
    /// handler.
    /// </summary>
    [Serializable]
    internal sealed class QuickDialogStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool hideFileNamePattern;
        public FSharpOption<string> prefillName;
        public uc_quick_tabble_selector quickSelector;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;

        internal QuickDialogStart(bool hideFileNamePattern, FSharpOption<string> prefillName, uc_quick_tabble_selector quickSelector, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid)
        {
            this.hideFileNamePattern = hideFileNamePattern;
            this.prefillName = prefillName;
            this.quickSelector = quickSelector;
            this.dialog_win = dialog_win;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> onCreated = new CreatedTabbleHandler(quickSelector, dialog_win, arrangeMode, uid);
            // The third argument is always true here. hideFileNamePattern and prefillName pass
            // straight through from the constructor, and onCreated receives the dialog's outcome.
            FSharpAsync<Unit> createDialog = mainRec.uiCreateNewTabbleWithDialog(hideFileNamePattern, prefillName, true, dialog_win, uid, onCreated);
            // The trailing zero step adds a final unit completion after the dialog computation; an
            // exception from that computation skips it.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStep(createDialog, DelayedZeroAsync.ZeroInstance));
        }
    }

    /// <summary>
    /// Reads the factory out of a mutable reference cell through MiscBeforeDb.callRef. The cell
    /// holds an option, so what happens while it is still None is decided by callRef.
    /// </summary>
    [Serializable]
    internal sealed class TabbleFactoryWrapper : FSharpFunc<FSharpRef<FSharpOption<TabbleElementFactory>>, TabbleElementFactory>
    {
        internal TabbleFactoryWrapper()
        {
        }

        public override TabbleElementFactory Invoke(FSharpRef<FSharpOption<TabbleElementFactory>> mf)
        {
            return MiscBeforeDb.callRef<TabbleElementFactory>(mf);
        }

        internal static readonly TabbleFactoryWrapper FactoryInstance = new TabbleFactoryWrapper();
    }

    /// <summary>
    /// Add half of an F# event over the animation's Completed event; CreateEvent pairs it with
    /// RemoveCompletedHandler.
    /// </summary>
    [Serializable]
    internal sealed class AddCompletedHandler : FSharpFunc<EventHandler, Unit>
    {
        public DoubleAnimation anim;

        internal AddCompletedHandler(DoubleAnimation anim)
        {
            this.anim = anim;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            anim.Completed += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half of the same event; it detaches exactly the delegate instance it is given.
    /// </summary>
    [Serializable]
    internal sealed class RemoveCompletedHandler : FSharpFunc<EventHandler, Unit>
    {
        public DoubleAnimation anim;

        internal RemoveCompletedHandler(DoubleAnimation anim)
        {
            this.anim = anim;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            anim.Completed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender first, then args) to the EventHandler signature;
    /// InvokeFast applies both arguments in one call.
    /// </summary>
    [Serializable]
    internal sealed class CompletedEventBridge
    {
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public CompletedEventBridge(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Delegate factory passed to CreateEvent. It wraps each F# callback in a new bridge so the
    /// callback can be attached as an EventHandler.
    /// </summary>
    [Serializable]
    internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal EventHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new CompletedEventBridge(callback).Invoke);
        }

        internal static readonly EventHandlerFactory HandlerFactoryInstance = new EventHandlerFactory();
    }

    /// <summary>
    /// Completion handler for the flying tabble. It removes every child of the overlay canvas,
    /// including the animated copy, and then returns keyboard focus to the tabble text box.
    /// </summary>
    [Serializable]
    internal sealed class ClearOverlayOnClose
    {
        public uc_quick_tabble_selector quickSelector;

        public ClearOverlayOnClose(uc_quick_tabble_selector quickSelector)
        {
            this.quickSelector = quickSelector;
        }

        internal void Invoke(object s, EventArgs ea)
        {
            // This clears the whole overlay, not only this tabble's copy, so any other element
            // placed on canvas_overlay is removed as well.
            quickSelector.canvas_overlay.Children.Clear();

            // Focus on textbox
            Tabbles_decl.setFocus(quickSelector.txt_tabble);
        }
    }

    /// <summary>
    /// Flies a copy of a tabble from the clicked tree item toward the list (flat mode) or the
    /// category tree (other modes) over 0.35 seconds while fading it out.
    /// </summary>
    [Serializable]
    internal sealed class AnimateTabbleToTarget : FSharpFunc<TabbleControl, FSharpAsync<Unit>>
    {
        public ucTabbleTree clicked_item;
        public uc_quick_tabble_selector quickSelector;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public ucTabbleTree tfake;

        internal AnimateTabbleToTarget(ucTabbleTree clicked_item, uc_quick_tabble_selector quickSelector, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, ucTabbleTree tfake)
        {
            this.clicked_item = clicked_item;
            this.quickSelector = quickSelector;
            this.arrangeMode = arrangeMode;
            this.tfake = tfake;
        }

        public override FSharpAsync<Unit> Invoke(TabbleControl ta)
        {
            // The control's element is hosted inside tfake. Adding tfake to the overlay lets it
            // move on Canvas coordinates above the dialog's other content.
            tfake.border_icon.Child = ta.uiel;
            quickSelector.canvas_overlay.Children.Add(tfake);

            Point target;
            // The target is the left edge, halfway down the list or tree, in overlay coordinates.
            // For example, a tree 400 high gives local point (0, 200) before translation.
            if (arrangeMode is Tabbles_decl.arrange_mode_quick_dialog.AmqFlat)
            {
                Point p1 = new Point(0d, quickSelector.lv_recent_tabbles.ActualHeight * 0.5);
                target = quickSelector.lv_recent_tabbles.TranslatePoint(p1, quickSelector.canvas_overlay);
            }
            else
            {
                Point p1 = new Point(0d, quickSelector.tv_cats.ActualHeight * 0.5);
                target = quickSelector.tv_cats.TranslatePoint(p1, quickSelector.canvas_overlay);
            }

            // The start is Misc.p00 on the clicked item, translated into the overlay so both ends
            // of the flight share one coordinate space.
            Point start = clicked_item.TranslatePoint(Misc.p00, quickSelector.canvas_overlay);

            // One duration for all three animations makes position and fade end together.
            Duration d1 = new Duration(TimeSpan.FromSeconds(0.35));

            // X
            DoubleAnimation animx = new DoubleAnimation();
            animx.From = new double?(start.X);
            animx.To = new double?(target.X);
            animx.Duration = d1;
            // DecelerationRatio 1 starts the motion at full speed and slows it to a stop at the
            // target.
            animx.DecelerationRatio = 1d;
            tfake.BeginAnimation(Canvas.LeftProperty, animx);

            // Y
            DoubleAnimation animy = new DoubleAnimation();
            animy.From = new double?(start.Y);
            animy.To = new double?(target.Y);
            animy.Duration = d1;
            animy.DecelerationRatio = 1d;
            // Only the Y animation gets the completion handler. Because all three share d1, its
            // end marks the end of the flight, and the handler is attached before BeginAnimation
            // starts it.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
                new AddCompletedHandler(animy),
                new RemoveCompletedHandler(animy),
                EventHandlerFactory.HandlerFactoryInstance)
                .AddHandler(new EventHandler(new ClearOverlayOnClose(quickSelector).Invoke));
            tfake.BeginAnimation(Canvas.TopProperty, animy);

            // Fade
            DoubleAnimation animation_fillin = new DoubleAnimation();
            // No From is set, so the fade starts from tfake's current opacity and ends fully
            // transparent.
            animation_fillin.To = new double?(0d);
            animation_fillin.Duration = d1;
            tfake.BeginAnimation(UIElement.OpacityProperty, animation_fillin);

            // This returns at once: the async completes as soon as the animations have started,
            // not when they finish. The Completed handler cleans up the overlay later.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind step that awaits an async producing a TabbleControl and passes the result to a binder
    /// of the same shape as AnimateTabbleToTarget. It then continues with the unit async that
    /// binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleControl : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<TabbleControl> computation;
        public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;

        internal BindTabbleControl(FSharpAsync<TabbleControl> computation, FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, TabbleControl>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ClickedItemFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State captured for the clicked-item flow: the clicked tree item (start point), the
        /// selector that owns the overlay and targets, the arrangement that picks list or tree, and
        /// the user data.
        /// </summary>
        public ucTabbleTree clicked_item;
        public uc_quick_tabble_selector quickSelector;
        public Tabbles_decl.arrange_mode_quick_dialog arrangeMode;
        public Tabbles_decl.userData uid;

        internal ClickedItemFlow(ucTabbleTree clicked_item, uc_quick_tabble_selector quickSelector, Tabbles_decl.arrange_mode_quick_dialog arrangeMode, Tabbles_decl.userData uid)
        {
            this.clicked_item = clicked_item;
            this.quickSelector = quickSelector;
            this.arrangeMode = arrangeMode;
            this.uid = uid;
        }
    }
}

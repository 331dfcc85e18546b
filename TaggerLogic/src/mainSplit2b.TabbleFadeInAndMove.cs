/*
 * Animates a temporary copy of a tabble flying across a file panel's animation canvas to where the
 * real tabble sits, then swaps the copy for the real one. MoveFileWindowBody builds an async that
 * first creates the copy and then, through BindTabbleComputation, hands it to
 * StartTabbleAnimation. StartTabbleAnimation adds the copy to canvas_anim, hides the target and
 * starts left, top and, without a given start point, opacity animations. When the vertical
 * animation completes, TabbleFadeInCompletion removes the copy and shows the target tabble and its
 * atb_block. The other classes are F# closure objects: adapters between curried callbacks and
 * EventHandler, a tabble-matching predicate, and small unit async steps and binds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using TaggerLibCSharp;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainSplit2b
{
    /// <summary>
    /// Curried F# function that unsubscribes the given delegate from the Completed event of the
    /// animation captured at construction. It returns null, which is how F# unit is represented in
    /// C#.
    /// </summary>
    internal sealed class CompletedHandlerRemover : FSharpFunc<EventHandler, Unit>
    {
        public DoubleAnimation anim;

        internal CompletedHandlerRemover(DoubleAnimation anim)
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
    /// Holds a curried F# callback so that its Invoke method can be the target of an EventHandler
    /// delegate.
    /// </summary>
    internal sealed class CallbackEventAdapter
    {
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public CallbackEventAdapter(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, EventArgs e)
        {
            // Applies the callback to sender and then to e in one call, treating it as a
            // two-argument F# function.
            FSharpFunc<object, EventArgs>.InvokeFast(callback, sender, e);
        }
    }

    /// <summary>
    /// Stateless function that turns a curried callback of sender and event args into an
    /// EventHandler. It keeps no fields, so the single shared Instance serves every caller.
    /// </summary>
    internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();

        internal EventHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            // Each call allocates a new adapter, so two delegates made from the same callback have
            // different targets and are not equal. Removing one of them from an event with -=
            // leaves the other subscribed.
            return new EventHandler(new CallbackEventAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// State captured for the Completed handler of the vertical move animation: the panel whose
    /// canvas holds the moving copy, the real tabble and atb_block to reveal, and the copy itself
    /// (tfake).
    /// </summary>
    internal sealed class TabbleFadeInCompletion
    {
        public wnd_file_panel FilePanel;
        public TabbleControl TargetTabble;
        public atb_block AtbBlock;
        public TabbleControl tfake;

        public TabbleFadeInCompletion(wnd_file_panel filePanel, TabbleControl targetTabble, atb_block atbBlock, TabbleControl tfake)
        {
            this.FilePanel = filePanel;
            this.TargetTabble = targetTabble;
            this.AtbBlock = atbBlock;
            this.tfake = tfake;
        }

        /// <summary>
        /// Runs once the move has finished. The copy is taken off canvas_anim first, then the real
        /// tabble and its atb_block are made visible in its place. The s and ea arguments are not
        /// used.
        /// </summary>
        internal void Invoke(object s, EventArgs ea)
        {
            FilePanel.canvas_anim.Children.Remove(tfake.uiel);
            TargetTabble.uiel.Visibility = Visibility.Visible;
            AtbBlock.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Binder step that receives the freshly created copy (tfake) and starts its flight. The async
    /// it returns completes at once and does not wait for the animations.
    /// </summary>
    internal sealed class StartTabbleAnimation : FSharpFunc<TabbleControl, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;
        public Duration durata_animaz;
        /// <summary>
        /// Optional start point, used as the origin without any translation, so it must already be
        /// in canvas_anim coordinates. When None, the flight starts from the panel body.
        /// </summary>
        public FSharpOption<Point> posCheAveva_coordFp;
        public TabbleControl TargetTabble;
        public atb_block AtbBlock;

        internal StartTabbleAnimation(wnd_file_panel filePanel, Duration durata_animaz, FSharpOption<Point> posCheAveva_coordFp, TabbleControl targetTabble, atb_block atbBlock)
        {
            this.FilePanel = filePanel;
            this.durata_animaz = durata_animaz;
            this.posCheAveva_coordFp = posCheAveva_coordFp;
            this.TargetTabble = targetTabble;
            this.AtbBlock = atbBlock;
        }

        public override FSharpAsync<Unit> Invoke(TabbleControl tfake)
        {
            // The copy is placed on canvas_anim so that the Canvas.Left and Canvas.Top animations
            // below position it within that canvas.
            FilePanel.canvas_anim.Children.Add(tfake.uiel);
            // End point: Misc.StoredPoint, taken in the target tabble's own coordinates and
            // converted into canvas_anim coordinates.
            var destination = TargetTabble.uiel.TranslatePoint(Misc.StoredPoint, FilePanel.canvas_anim);
            Point origin;
            // F# None is null in C#, so this check chooses between the given start point and a
            // default one. The default is the horizontal middle, a quarter of the way down
            // dp_main_body, converted to canvas coordinates. For example, a 400x200 body gives
            // (200, 50) in body coordinates before translation.
            if (posCheAveva_coordFp != null) origin = posCheAveva_coordFp.Value; else
              origin = FilePanel.dp_main_body.TranslatePoint(new Point(FilePanel.dp_main_body.ActualWidth * 0.5, FilePanel.dp_main_body.ActualHeight * 0.25), FilePanel.canvas_anim);
            TargetTabble.uiel.Visibility = Visibility.Hidden; //nasconde preventivamente per timelag

            var anim = new DoubleAnimation();
            anim.From = origin.X; anim.To = destination.X; anim.Duration = durata_animaz;
            // DecelerationRatio 1 makes the whole move decelerate. The copy is fastest at the
            // start and slows to a stop at the destination.
            anim.DecelerationRatio = 1;
            tfake.uiel.BeginAnimation(Canvas.LeftProperty, anim);

            var ay = new DoubleAnimation();
            ay.From = origin.Y; ay.To = destination.Y; ay.Duration = durata_animaz;
            ay.DecelerationRatio = 1;
            // The completion handler goes only on the vertical animation. It starts with the
            // horizontal one and has the same duration, so its end marks the end of the whole
            // move.
            var eventDelegate = new EventHandler(new TabbleFadeInCompletion(FilePanel, TargetTabble, AtbBlock, tfake).Invoke);
            // Subscribed before BeginAnimation starts this timeline, so the handler is already in
            // place when the animation clock is created.
            ay.Completed += eventDelegate;
            tfake.uiel.BeginAnimation(Canvas.TopProperty, ay);

            // With a given start point no opacity animation is started, so the copy keeps whatever
            // opacity it already has. Only without one does it fade from 0 to 1 over the same
            // duration.
            if (posCheAveva_coordFp != null) return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); //effetto vola-via, non fa quello successivo invece

            var anim2 = new DoubleAnimation();
            anim2.From = 0; anim2.To = 1; anim2.Duration = durata_animaz;
            tfake.uiel.BeginAnimation(UIElement.OpacityProperty, anim2); //per apparire "gradatamente"
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body equivalent to let! tfake = computation followed by binder tfake. It runs the
    /// creation async and passes the resulting TabbleControl to the binder.
    /// </summary>
    internal sealed class BindTabbleComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<TabbleControl> computation;
        public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;

        internal BindTabbleComputation(FSharpAsync<TabbleControl> computation, FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Curried F# async builder for the whole move. Invoked with unit, it returns an async that
    /// does nothing until it is started.
    /// </summary>
    internal sealed class MoveFileWindowBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel FilePanel;
        public Tabbles_decl.userData uid;
        public Duration durata_animaz;
        public FSharpOption<Point> posCheAveva_coordFp;
        public TabbleControl TargetTabble;
        public atb_block AtbBlock;

        internal MoveFileWindowBody(wnd_file_panel filePanel, Tabbles_decl.userData uid, Duration durata_animaz, FSharpOption<Point> posCheAveva_coordFp, TabbleControl targetTabble, atb_block atbBlock)
        {
            this.FilePanel = filePanel;
            this.uid = uid;
            this.durata_animaz = durata_animaz;
            this.posCheAveva_coordFp = posCheAveva_coordFp;
            this.TargetTabble = targetTabble;
            this.AtbBlock = atbBlock;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // Applies the creation function one argument at a time, in this fixed order: the
            // target's ak, Wctpti_atb, this file panel, uid and the target's init data. The result
            // is an async that creates a new TabbleControl when run, so nothing is created at this
            // point.
            var pj_e2_tabbleControl = CreateTabbleRefFunc.Instance
                .Invoke(gUiCreateTabbleElementOfAk)
                .Invoke(TargetTabble.ak)
                .Invoke(Tabbles_decl.labParentsForMoving.LpNotAvailable)
                .Invoke(Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_atb)
                .Invoke(false)
                .Invoke(FSharpOption<wnd_file_panel>.Some(FilePanel))
                .Invoke(uid)
                .Invoke(TargetTabble.tcInitTabbleElementData);

            // The created control becomes the tfake that StartTabbleAnimation moves. The target
            // stays hidden until TabbleFadeInCompletion reveals it.
            FSharpFunc<TabbleControl, FSharpAsync<Unit>> poi = new StartTabbleAnimation(FilePanel, durata_animaz, posCheAveva_coordFp, TargetTabble, AtbBlock);
            return AsyncPrimitives.MakeAsync<Unit>(new BindTabbleComputation(pj_e2_tabbleControl, poi));
        }
    }

    /// <summary>
    /// Predicate over active tabbles. It returns true when an entry's current tab equals the
    /// captured tabble's ak after both pass through Misc.makePositive with the same uid. The
    /// comparison uses F# structural equality, not reference equality.
    /// </summary>
    internal sealed class SameTabbleMatcher2 : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public Tabbles_decl.userData uid;
        public TabbleControl Tabble;

        internal SameTabbleMatcher2(Tabbles_decl.userData uid, TabbleControl tabble)
        {
            this.uid = uid;
            this.Tabble = tabble;
        }

        public override bool Invoke(Tabbles_decl.activeTabbleAndData x)
        {
            var a = Misc.makePositive(x.atdAt.CurrentTab, uid);
            var b = Misc.makePositive(Tabble.ak, uid);
            return a.Equals(b, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Async body that completes immediately with unit (null), like F# async { return () }. It is
    /// stateless, so one shared instance is used.
    /// </summary>
    internal sealed class SuccessUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessUnitAsyncStep SuccessAsyncInstance = new SuccessUnitAsyncStep();

        internal SuccessUnitAsyncStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Unit-to-async function whose async succeeds at once. It can serve as the binder that ends a
    /// Bind chain.
    /// </summary>
    internal sealed class UnitAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncStep UnitAsyncInstance = new UnitAsyncStep();

        internal UnitAsyncStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitAsyncStep.SuccessAsyncInstance);
        }
    }

    /// <summary>
    /// Runs computation, then passes its unit result to binder within the same async context. This
    /// is the equivalent of do! computation followed by the binder's async.
    /// </summary>
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes immediately with unit in the same way as SuccessUnitAsyncStep, through its own
    /// shared instance.
    /// </summary>
    internal sealed class SuccessUnitAsyncStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessUnitAsyncStepTwo SuccessAsyncInstance = new SuccessUnitAsyncStepTwo();

        internal SuccessUnitAsyncStepTwo()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Unit-to-async function returning the immediate success of SuccessUnitAsyncStepTwo.
    /// </summary>
    internal sealed class UnitAsyncStepTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncStepTwo UnitAsyncInstance = new UnitAsyncStepTwo();

        internal UnitAsyncStepTwo()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitAsyncStepTwo.SuccessAsyncInstance);
        }
    }

    /// <summary>
    /// Sequences computation and then binder, like BindUnitAsync, using the same Bind call.
    /// </summary>
    internal sealed class BindUnitAsyncTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsyncTwo(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Another immediate unit success step with its own shared instance.
    /// </summary>
    internal sealed class SuccessUnitAsyncStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessUnitAsyncStepThree SuccessAsyncInstance = new SuccessUnitAsyncStepThree();

        internal SuccessUnitAsyncStepThree()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Unit-to-async function returning the immediate success of SuccessUnitAsyncStepThree.
    /// </summary>
    internal sealed class UnitAsyncStepThree : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncStepThree UnitAsyncInstance = new UnitAsyncStepThree();

        internal UnitAsyncStepThree()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitAsyncStepThree.SuccessAsyncInstance);
        }
    }

    /// <summary>
    /// Sequences computation and then binder through AsyncPrimitives.Bind, like the other unit
    /// binds.
    /// </summary>
    internal sealed class BindUnitAsyncThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsyncThree(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}

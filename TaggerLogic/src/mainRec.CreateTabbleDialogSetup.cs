/*
 * Sets up the create-tabble window as a chain of F# async steps. Each step is a closure object
 * whose Invoke changes the window and then binds to the next step. The order is
 * ToggleFileNamePatternVisibility, then FetchLastColorStep, then ApplyLastColorToComboBoxes, then
 * WireTabbleClickHandlers, then HideSpecialTabblesStep, and finally CreateTabbleDialogStep.
 * FetchLastColorStep runs CreateTabbleThenFetchColor, whose optional color result goes to
 * ApplyLastColorToComboBoxes. The window, user data, continuation and quick-dialog flag are copied
 * into each next closure's constructor. The Bind wrapper classes run one computation and then feed
 * its result to the next, so each step's UI changes happen only after the step before it has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class mainRec
{
    /// <summary>
    /// Fifth step. When the tabble is being created from the quick dialog it collapses the
    /// ti_extension and ti_special items, then hands over to CreateTabbleDialogStep.
    /// </summary>
    [Serializable]
    internal sealed class HideSpecialTabblesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// This is the last step that reads this flag, because CreateTabbleDialogStep is built
        /// without it.
        /// </summary>
        public bool creating_tabble_in_quick_dialog;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// The continuation is not called here; it is only passed on to CreateTabbleDialogStep.
        /// </summary>
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal HideSpecialTabblesStep(bool creating_tabble_in_quick_dialog, Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble window)
        {
            this.creating_tabble_in_quick_dialog = creating_tabble_in_quick_dialog;
            this.uid = uid;
            this.cont = cont;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg137)
        {
            FSharpAsync<Unit> a;
            // Both branches end in an empty computation, so the flag only decides whether the two
            // items are collapsed before the next step starts.
            if (this.creating_tabble_in_quick_dialog)
            {
                this.Window.ti_extension.Visibility = Visibility.Collapsed;
                this.Window.ti_special.Visibility = Visibility.Collapsed;
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation1 = a;
            // Delay means CreateTabbleDialogStep is not built or run until the bind reaches it, so
            // the visibility change above is already applied by then.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateTabbleDialogStep(this.uid, this.cont, this.Window));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnLastComputation(computation2);
            // MakeAsync wraps BindStep, so the returned async runs computation1 when started and
            // then passes its unit result to part2.
            return AsyncPrimitives.MakeAsync<Unit>(new BindStep(computation1, part2));
        }
    }

    /// <summary>
    /// Runs one unit-returning async and continues with a binder on the same activation context. It
    /// chains both the quick-dialog step and the Tabbles_decl.disp call into what follows.
    /// </summary>
    [Serializable]
    internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Passing ctxt to AsyncPrimitives.Bind keeps the cancellation and exception
            // continuations unchanged for the binder's computation.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Fourth step. It subscribes left-button handlers on three colour labels and the auto-tagging
    /// rules label, plus a click handler on btn_create_extension. It then awaits Tabbles_decl.disp
    /// before HideSpecialTabblesStep runs.
    /// </summary>
    [Serializable]
    internal sealed class WireTabbleClickHandlers : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool creating_tabble_in_quick_dialog;
        public Tabbles_decl.userData uid;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal WireTabbleClickHandlers(bool creating_tabble_in_quick_dialog, Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble window)
        {
            this.creating_tabble_in_quick_dialog = creating_tabble_in_quick_dialog;
            this.uid = uid;
            this.cont = cont;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each CreateEvent call builds an event wrapper from an add delegate, a remove
            // delegate and a handler factory, and AddHandler then subscribes. Every run of Invoke
            // adds one more handler per control, and nothing in this code removes them.
            TextBlock label = Window.lblManageAutoTaggingRules;
            ((IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddLeftClickHandler2(label), new RemoveLeftClickHandler2(label), MouseButtonHandlerFactory4.Instance)).AddHandler(new MouseButtonEventHandler(new RulesDialogOpener(uid).Invoke));
            // The three colour labels get handlers that take both uid and Window, while the rules
            // label above is given only uid.
            label = Window.lbl_manage_colors_ext;
            ((IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AttachMouseLeftHandler(label), new DetachMouseLeftHandler(label), MouseButtonRelayFactory.Instance)).AddHandler(new MouseButtonEventHandler(new ColorWindowClickHandler(uid, Window).Invoke));
            label = Window.lbl_manage_colors_normal;
            ((IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new MouseLeftDownAttacher(label), new MouseLeftDownDetacher(label), MouseButtonHandlerFactory5.Instance)).AddHandler(new MouseButtonEventHandler(new ManageColorClickHandler(uid, Window).Invoke));
            label = Window.lbl_manage_colors_folder;
            ((IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new MouseLeftDownAttacherAlt(label), new MouseLeftDownDetacherAlt(label), MouseButtonHandlerFactoryAlt.Instance)).AddHandler(new MouseButtonEventHandler(new CreateTabbleClickHandler(uid, Window).Invoke));
            // The extension button's handler is built from the window alone, with no user data.
            Button button = Window.btn_create_extension;
            ((IDelegateEvent<RoutedEventHandler>)RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new ButtonClickSubscriber5(button), new ButtonClickUnsubscriber5(button), RoutedEventHandlerFactory12.Instance)).AddHandler(new RoutedEventHandler(new OkButtonHandler(Window).Invoke));
            // The handlers are attached before disp is awaited, so they are already live when the
            // next step runs.
            FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new HideSpecialTabblesStep(this.creating_tabble_in_quick_dialog, this.uid, this.cont, this.Window);
            return AsyncPrimitives.MakeAsync<Unit>(new BindStep(computation1, part2));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns a computation built in advance, which lets a Delay-ed
    /// computation serve as the binder of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnLastComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnLastComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the same instance on every call, so the delayed step it holds is built once
            // per parent Invoke.
            return this.computation2;
        }
    }

    /// <summary>
    /// Plays the same role as BindStep. ApplyLastColorToComboBoxes uses it to finish the combo-box
    /// loop before WireTabbleClickHandlers starts.
    /// </summary>
    [Serializable]
    internal sealed class SequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Third step. It receives the optional last-used color and, when one is present, selects it in
    /// three category combo boxes before moving on to WireTabbleClickHandlers.
    /// </summary>
    [Serializable]
    internal sealed class ApplyLastColorToComboBoxes : FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>>
    {
        public bool creating_tabble_in_quick_dialog;
        public Tabbles_decl.userData uid;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal ApplyLastColorToComboBoxes(bool creating_tabble_in_quick_dialog, Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble window)
        {
            this.creating_tabble_in_quick_dialog = creating_tabble_in_quick_dialog;
            this.uid = uid;
            this.cont = cont;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<int> lastColorUsed)
        {
            FSharpAsync<Unit> h;
            // A null FSharpOption is F#'s None. With no color, the combo boxes keep their current
            // selection and the chain goes straight on.
            if (lastColorUsed != null)
            {
                FSharpOption<int> fsharpOption = lastColorUsed;
                int color = fsharpOption.Value;
                // The list order sets the loop order: normal, extension, special. For example,
                // with Some 3, SelectCategoryInComboAsync(3) runs for cmb_normal_category, then
                // cmb_color_extension, then cmb_special_category.
                FSharpList<ComboBox> fsharpList = FSharpList<ComboBox>.Cons(this.Window.cmb_normal_category, FSharpList<ComboBox>.Cons(this.Window.cmb_color_extension, FSharpList<ComboBox>.Cons(this.Window.cmb_special_category, FSharpList<ComboBox>.Empty)));

                // For runs the async body once per combo box and waits for each to finish before
                // starting the next.
                h = ExtraTopLevelOperators.DefaultAsyncBuilder.For<ComboBox>((IEnumerable<ComboBox>)fsharpList, new SelectCategoryInComboAsync(color));
            }
            else
                h = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation1 = h;
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WireTabbleClickHandlers(this.creating_tabble_in_quick_dialog, this.uid, this.cont, this.Window));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnLastComputation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceStep(computation1, part2));
        }
    }

    /// <summary>
    /// A Bind typed for an optional int result, connecting CreateTabbleThenFetchColor to
    /// ApplyLastColorToComboBoxes.
    /// </summary>
    [Serializable]
    internal sealed class BindLastColorStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<int>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindLastColorStep(FSharpAsync<FSharpOption<int>> computation, FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder)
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
    /// Second step. It runs CreateTabbleThenFetchColor for uid and Window and passes the optional
    /// color it yields to ApplyLastColorToComboBoxes.
    /// </summary>
    [Serializable]
    internal sealed class FetchLastColorStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool creating_tabble_in_quick_dialog;
        public Tabbles_decl.userData uid;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal FetchLastColorStep(bool creating_tabble_in_quick_dialog, Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble window)
        {
            this.creating_tabble_in_quick_dialog = creating_tabble_in_quick_dialog;
            this.uid = uid;
            this.cont = cont;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only uid and Window go to the fetch. The flag and continuation bypass it and travel
            // on the binder instead.
            FSharpAsync<FSharpOption<int>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<int>>(new CreateTabbleThenFetchColor(this.uid, this.Window));
            FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder = new ApplyLastColorToComboBoxes(this.creating_tabble_in_quick_dialog, this.uid, this.cont, this.Window);
            return AsyncPrimitives.MakeAsync<Unit>(new BindLastColorStep(computation, binder));
        }
    }

    /// <summary>
    /// Same behaviour as ReturnLastComputation; ToggleFileNamePatternVisibility uses it to start
    /// FetchLastColorStep.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// The Bind wrapper for the first step, running its visibility computation before the delayed
    /// FetchLastColorStep.
    /// </summary>
    [Serializable]
    internal sealed class ChainStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal ChainStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// First step of the chain. It may collapse the file name pattern controls, then starts
    /// FetchLastColorStep.
    /// </summary>
    [Serializable]
    internal sealed class ToggleFileNamePatternVisibility : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Read only in this step and not forwarded; later steps receive only the quick-dialog
        /// flag, uid, cont and Window.
        /// </summary>
        public bool hideFileNamePattern;
        public bool creating_tabble_in_quick_dialog;
        public Tabbles_decl.userData uid;
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble Window;

        [DebuggerNonUserCode]
        internal ToggleFileNamePatternVisibility(bool hideFileNamePattern, bool creating_tabble_in_quick_dialog, Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble window)
        {
            this.hideFileNamePattern = hideFileNamePattern;
            this.creating_tabble_in_quick_dialog = creating_tabble_in_quick_dialog;
            this.uid = uid;
            this.cont = cont;
            this.Window = window;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> a;
            // Both branches yield an empty computation, so the flag only controls whether the four
            // pattern-related controls are collapsed. lblManageAutoTaggingRules is among them, yet
            // WireTabbleClickHandlers still subscribes a handler to it either way.
            if (this.hideFileNamePattern)
            {
                this.Window.txtFileNamePattern.Visibility = Visibility.Collapsed;
                this.Window.lblManageAutoTaggingRules.Visibility = Visibility.Collapsed;
                this.Window.lblFileNamePattern.Visibility = Visibility.Collapsed;
                this.Window.lblFileNamePatternHelp.Visibility = Visibility.Collapsed;
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation1 = a;
            // Delay keeps FetchLastColorStep, and so the tabble creation and color fetch, from
            // running until the collapse above has been applied.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FetchLastColorStep(this.creating_tabble_in_quick_dialog, this.uid, this.cont, this.Window));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnSecondComputation(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new ChainStep(computation1, part2));
        }
    }
}

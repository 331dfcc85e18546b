using Db;
using ICSharpCode.SharpZipLib.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class ClickedItemFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            ucTabbleTree tfake = new ucTabbleTree(clicked_item.m_ak_str, clicked_item.m_ak, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Tabbles_decl.labParentsForMoving.LpNotAvailable, clicked_item.mInitTabbleElementData);
            TabbleFactoryWrapper ff = TabbleFactoryWrapper.FactoryInstance;
            // This is a reference cell holding an optional curried factory; reading it is left to
            // ff.
            FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> ff2 = mainSplit2b.gUiCreateTabbleElementOfAk;
            Tabbles_decl.phTabble phTabble = clicked_item.m_ak;
            Tabbles_decl.labParentsForMoving labParentsForMoving = Tabbles_decl.labParentsForMoving.LpNotAvailable;
            Tabbles_decl.what_canvas_to_put_tabble_into what_canvas_to_put_tabble_into = Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog;
            bool bool0 = false;
            FSharpAsync<TabbleControl> p;
            Tabbles_decl.initTabbleElementData initTabbleElementData = clicked_item.mInitTabbleElementData;
            // A null FSharpOption is F# None, so no file panel is supplied to the factory.
            FSharpOption<wnd_file_panel> none = null;
            // The inner InvokeFast applies ff to the reference cell, key, parents, canvas and
            // false, which yields a function of three remaining arguments. The outer InvokeFast
            // supplies None, uid and the init data, giving the FSharpAsync<TabbleControl>.
            p = FSharpFunc<FSharpOption<wnd_file_panel>, Tabbles_decl.userData>.InvokeFast(FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, Tabbles_decl.phTabble>.InvokeFast(ff, ff2, phTabble, labParentsForMoving, what_canvas_to_put_tabble_into, bool0), none, uid, initTabbleElementData);
            FSharpFunc<TabbleControl, FSharpAsync<Unit>> continuation = new AnimateTabbleToTarget(clicked_item, quickSelector, arrangeMode, tfake);
            // The returned async wraps p together with the continuation, so the animation step
            // only gets a control once p has produced one.
            return AsyncPrimitives.MakeAsync(new BindTabbleControl(p, continuation));
        }
    }

    /// <summary>
    /// Stateless singleton that turns the factory reference cell into the curried factory function
    /// by passing it to MiscBeforeDb.callRef.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ElementFactoryRefInvoker : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>
    {
        internal static readonly ElementFactoryRefInvoker Instance = new ElementFactoryRefInvoker();



        public override FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> mf)
        {
            return MiscBeforeDb.callRef<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>(mf);
        }

        [DebuggerNonUserCode]

        internal ElementFactoryRefInvoker()
        {
        }
    }

    /// <summary>
    /// Subscription half of an F# event over DoubleAnimation.Completed: it adds the given delegate
    /// to the captured animation.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AnimationCompletedAdder : FSharpFunc<EventHandler, Unit>
    {
        public DoubleAnimation anim;



        public override Unit Invoke(EventHandler eventDelegate)
        {
            anim.Completed += eventDelegate;
            // Null is how F# unit is returned.
            return null;
        }

        [DebuggerNonUserCode]
        internal AnimationCompletedAdder(DoubleAnimation anim)
        {
            this.anim = anim;
        }
    }

    /// <summary>
    /// Unsubscription half paired with AnimationCompletedAdder, removing the delegate from the same
    /// captured animation.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AnimationCompletedRemover : FSharpFunc<EventHandler, Unit>
    {
        public DoubleAnimation anim;



        public override Unit Invoke(EventHandler eventDelegate)
        {
            anim.Completed -= eventDelegate;
            return null;
        }

        [DebuggerNonUserCode]
        internal AnimationCompletedRemover(DoubleAnimation anim)
        {
            this.anim = anim;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback taking sender then args into a method with the EventHandler
    /// signature.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class EventArgsCallbackHandler
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;



        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            // Both arguments are applied in one call, so the callback never returns a partial
            // function to the caller.
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }

        internal EventArgsCallbackHandler(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
    }

    /// <summary>
    /// Shared, stateless delegate factory given to CreateEvent so that F# callbacks can be turned
    /// into EventHandler delegates.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackToEventHandlerConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal static readonly CallbackToEventHandlerConverter Instance = new CallbackToEventHandlerConverter();

        [DebuggerNonUserCode]
        internal CallbackToEventHandlerConverter()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new EventArgsCallbackHandler(callback).Invoke);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class OverlayCleanupHandler
    {
        public uc_quick_tabble_selector ts;

        public ucTabbleTree new_item;

        public ucTabbleTree tfake;

        internal OverlayCleanupHandler(uc_quick_tabble_selector ts, ucTabbleTree new_item, ucTabbleTree tfake)
        {
            this.ts = ts;
            this.new_item = new_item;
            this.tfake = tfake;
        }

        internal void Invoke(object s, EventArgs ea)
        {
            ts.canvas_overlay.Children.Remove(tfake);
            new_item.Visibility = Visibility.Visible;
            // Focus goes back to the selector's text box, which is then emptied for the next
            // entry.
            Tabbles_decl.setFocus(ts.txt_tabble);
            ts.txt_tabble.Text = "";
        }
    }

    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TabbleMoveAnimator : FSharpFunc<TabbleControl, FSharpAsync<Unit>>
    {
        public UIElement clicked_item;

        public uc_quick_tabble_selector ts;

        public ucTabbleTree new_item;

        public ucTabbleTree tfake;

        [DebuggerNonUserCode]
        internal TabbleMoveAnimator(UIElement clicked_item, uc_quick_tabble_selector ts, ucTabbleTree new_item, ucTabbleTree tfake)
        {
            this.clicked_item = clicked_item;
            this.ts = ts;
            this.new_item = new_item;
            this.tfake = tfake;
        }

        public override FSharpAsync<Unit> Invoke(TabbleControl ta)
        {
            tfake.border_icon.Child = ta.uiel;
            int index = ts.canvas_overlay.Children.Add(tfake);
            // Both positions are translated into overlay coordinates, so they can be used directly
            // as Canvas.Left and Canvas.Top values.
            Point p2 = new_item.TranslatePoint(Misc.p00, ts.canvas_overlay);
            Point clickedItemPosition = clicked_item.TranslatePoint(Misc.p00, ts.canvas_overlay);
            new_item.Visibility = Visibility.Hidden;
            Duration dur = new Duration(TimeSpan.FromSeconds(0.2));
            DoubleAnimation da = new DoubleAnimation();
            da.From = clickedItemPosition.X;
            da.To = p2.X;
            da.Duration = dur;
            // With DecelerationRatio 1.0 the whole 0.2 second run slows down steadily. For
            // example, a click at (40, 300) and a new item at (120, 80) move Left from 40 to 120
            // and Top from 300 to 80.
            da.DecelerationRatio = 1.0;
            tfake.BeginAnimation(Canvas.LeftProperty, da);
            DoubleAnimation anim2 = new DoubleAnimation();
            anim2.From = clickedItemPosition.Y;
            anim2.To = p2.Y;
            anim2.Duration = dur;
            anim2.DecelerationRatio = 1.0;
            // Only the vertical animation gets a completion handler. Both animations share one
            // duration, so cleanup is tied to the end of the Top animation.
            IEvent<EventHandler, EventArgs> h2 = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new AnimationCompletedAdder(anim2), new AnimationCompletedRemover(anim2), CallbackToEventHandlerConverter.Instance);
            // The handler is attached before BeginAnimation, so it is already in place when the
            // animation starts running.
            h2.AddHandler(new EventHandler(new OverlayCleanupHandler(ts, new_item, tfake).Invoke));
            tfake.BeginAnimation(Canvas.TopProperty, anim2);
            // The returned async completes at once and does not wait for the animation. Cleanup
            // runs later, from the Completed handler.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Delayed bind step: when the async is started, it runs computation and passes its
    /// TabbleControl to binder within the same activation context.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AsyncBindContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<TabbleControl> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindContinuation3(FSharpAsync<TabbleControl> computation, FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind carries the caller's continuation, cancellation and exception
            // handling through to whatever binder returns.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }


    /// <summary>
    /// Same flow as ClickedItemFlow, but with key, key string and uid passed in explicitly. The
    /// init data comes from new_item, and the animation step is TabbleMoveAnimator.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NewItemCreationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public UIElement clicked_item;

        public Tabbles_decl.phTabble akClicked;

        public string akStrClicked;

        public uc_quick_tabble_selector ts;

        public ucTabbleTree new_item;

        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal NewItemCreationAsync(UIElement clicked_item,
            Tabbles_decl.phTabble akClicked, string akStrClicked,
            uc_quick_tabble_selector ts, ucTabbleTree new_item,
            Tabbles_decl.userData uid)
        {
            this.clicked_item = clicked_item;
            this.akClicked = akClicked;
            this.akStrClicked = akStrClicked;
            this.ts = ts;
            this.new_item = new_item;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Layout is brought up to date first, so the position of new_item that
            // TabbleMoveAnimator reads later matches what is on screen.
            new_item.UpdateLayout();
            ucTabbleTree tfake = new ucTabbleTree(akStrClicked, akClicked,
                Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog,
                Tabbles_decl.labParentsForMoving.LpNotAvailable, new_item.mInitTabbleElementData);
            // Here the factory cell is read through ElementFactoryRefInvoker instead of the
            // wrapper used in ClickedItemFlow. The arguments that follow are the same.
            ElementFactoryRefInvoker ff = ElementFactoryRefInvoker.Instance;
            FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> ff2 = mainSplit2b.gUiCreateTabbleElementOfAk;
            Tabbles_decl.phTabble phTabble = akClicked;
            Tabbles_decl.labParentsForMoving labParentsForMoving = Tabbles_decl.labParentsForMoving.LpNotAvailable;
            Tabbles_decl.what_canvas_to_put_tabble_into what_canvas_to_put_tabble_into = Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog;
            bool bool0 = false;
            FSharpAsync<TabbleControl> p;
            Tabbles_decl.initTabbleElementData initTabbleElementData = new_item.mInitTabbleElementData;
            FSharpOption<wnd_file_panel> none = null;
            // The two nested InvokeFast calls apply the factory's seven arguments in two groups,
            // with uid taken from this closure's field.
            p = FSharpFunc<FSharpOption<wnd_file_panel>, Tabbles_decl.userData>.InvokeFast(FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, Tabbles_decl.phTabble>.InvokeFast(ff, ff2, phTabble, labParentsForMoving, what_canvas_to_put_tabble_into, bool0), none, uid, initTabbleElementData);
            FSharpFunc<TabbleControl, FSharpAsync<Unit>> continuation = new TabbleMoveAnimator(clicked_item, ts, new_item, tfake);
            // Nothing is created or animated until the returned async is started.
            return AsyncPrimitives.MakeAsync(new AsyncBindContinuation3(p, continuation));
        }
    }

    /// <summary>
    /// Despite its name, this subscribes the given handler to the captured TreeViewItem's Expanded
    /// event.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemEnterHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem tvi;



        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            tvi.Expanded += eventDelegate;
            return null;
        }

        [DebuggerNonUserCode]
        internal ItemEnterHandler(TreeViewItem tvi)
        {
            this.tvi = tvi;
        }
    }

    /// <summary>
    /// Counterpart of ItemEnterHandler that unsubscribes the handler from the same item's Expanded
    /// event.
    /// </summary>
    [Serializable]
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ItemLeaveHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TreeViewItem tvi;



        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            tvi.Expanded -= eventDelegate;
            return null;
        }

        [DebuggerNonUserCode]
        internal ItemLeaveHandler(TreeViewItem tvi)
        {
            this.tvi = tvi;
        }
    }
}

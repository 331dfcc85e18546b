/*
 * Lets the user pick parent tags for the auto-create-tags window through the general-purpose
 * tabble chooser, and writes the choice back. A click on the window's button reaches
 * ChooseTabblesClickHandler, which starts a delayed TabbleChooserAsync on the calling thread. That
 * closure builds the chooser async and binds it, through AsyncBindComputation2, to
 * ParentTagsUpdater. The updater sets the button caption and fills the padriScelti ref cell, which
 * the handler shares with whoever created it. The other types are add/remove pairs for Click and
 * MouseLeftButtonDown, adapters that turn curried callbacks into WPF delegates, a window-close
 * handler and small unit-async building blocks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    internal sealed partial class QuickDialogOpenerFactory : OptimizedClosures.FSharpFunc<bool, FSharpOption<string>, TaggerLibCSharp.uc_quick_tabble_selector, Window, Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Takes the first five arguments at once and returns a closure that still waits for the
        /// user data. The dialog opens only when that last argument is supplied.
        /// </summary>
        public override FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> Invoke(bool hideFileNamePattern, FSharpOption<string> prefillName, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm)
        {
            // Every argument is captured unchanged, so the returned closure can be applied later,
            // possibly more than once, with different user data.
            return new QuickTabbleDialogInvoker(this, hideFileNamePattern, prefillName, ts, dialog_win, arm);
        }

        /// <summary>
        /// Shared stateless instance handed to the chooser in TabbleChooserAsync. Reuse is fine
        /// because Invoke keeps nothing on the factory itself.
        /// </summary>
        internal static readonly QuickDialogOpenerFactory Instance = new QuickDialogOpenerFactory();
    }

    /// <summary>
    /// Second stage of QuickDialogOpenerFactory: holds the five captured arguments until the user
    /// data arrives.
    /// </summary>
    [Serializable]
    internal sealed class QuickTabbleDialogInvoker : FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Back-reference to the factory that produced this closure. Invoke does not read it.
        /// </summary>
        public QuickDialogOpenerFactory DialogFactory;
        public bool hideFileNamePattern;
        public FSharpOption<string> prefillName;
        public TaggerLibCSharp.uc_quick_tabble_selector ts;
        public Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;

        internal QuickTabbleDialogInvoker(QuickDialogOpenerFactory dialogFactory, bool hideFileNamePattern, FSharpOption<string> prefillName, TaggerLibCSharp.uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm)
        {
            DialogFactory = dialogFactory;
            this.hideFileNamePattern = hideFileNamePattern;
            this.prefillName = prefillName;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }

        public override FSharpAsync<Unit> Invoke(Tabbles_decl.userData uid)
        {
            // Forwards the five stored arguments plus the user data, in the same order, to
            // ui_create_tabble_on_the_fly and returns its async without starting it.
            return mainRec.ui_create_tabble_on_the_fly(hideFileNamePattern, prefillName, ts, dialog_win, arm, uid);
        }
    }

    /// <summary>
    /// Maps one tabble to its display string, using the name kind fixed at construction.
    /// ParentTagsUpdater uses it to build the button caption.
    /// </summary>
    [Serializable]
    internal sealed class TabbleNameMapper : FSharpFunc<Tabbles_decl.phTabble, string>
    {
        public Misc.whatNameForFolderTabble wn;

        internal TabbleNameMapper(Misc.whatNameForFolderTabble wn)
        {
            this.wn = wn;
        }

        /// <summary>
        /// Delegates entirely to Misc.stringOfAkForTabble, so the text depends on the stored name
        /// kind as well as on the tabble.
        /// </summary>
        public override string Invoke(Tabbles_decl.phTabble tabble)
        {
            return Misc.stringOfAkForTabble(wn, tabble);
        }
    }

    /// <summary>
    /// Pulls the tag out of a chosen tabble. The chooser is opened in rule-picking mode, and only
    /// tag tabbles are accepted here.
    /// </summary>
    [Serializable]
    internal sealed class PhTagSelector : FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.phTag>
    {
        internal PhTagSelector()
        {
        }

        public override Tabbles_decl.phTag Invoke(Tabbles_decl.phTabble tabble)
        {
            // Matches two nested cases: the tabble must be a physical set, and that set must be a
            // PtsTag. Any other shape falls through to the failure call.
            if (tabble is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag ptsTag)
            {
                return ptsTag.Item;
            }
            // Does not return a placeholder tag. The failure raised by fail2 propagates into the
            // async that mapped the list.
            return Tabbles_decl.fail2<Tabbles_decl.phTag>("special tabble should not have been chosen in rule dialog");
        }

        /// <summary>
        /// Shared stateless instance. It has no fields, so one copy serves every mapping.
        /// </summary>
        internal static readonly PhTagSelector Instance = new PhTagSelector();
    }

    /// <summary>
    /// Continuation run with the chooser's result. It updates both the visible caption and the
    /// shared list of chosen parent tags.
    /// </summary>
    [Serializable]
    internal sealed class ParentTagsUpdater : FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;
        /// <summary>
        /// Ref cell shared with ChooseTabblesClickHandler and its creator. Writing contents here is
        /// how the chosen parents reach code outside this closure.
        /// </summary>
        public FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti;

        internal ParentTagsUpdater(TaggerLibCSharp.wndAutoCreateTagsFromList winCreate, FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti)
        {
            this.winCreate = winCreate;
            this.padriScelti = padriScelti;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<Tabbles_decl.phTabble>> scelti)
        {
            // A null option is None, meaning the chooser ended without a selection. The caption
            // and the previous parent list are then left untouched.
            if (scelti == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<Tabbles_decl.phTabble> chosen = scelti.Value;
            // Readable names are used for the caption, not whatever name kind other callers of
            // stringOfAkForTabble may ask for.
            Misc.whatNameForFolderTabble nameKind = Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName;
            FSharpList<string> names = ListModule.Map<Tabbles_decl.phTabble, string>(new TabbleNameMapper(nameKind), chosen);
            // Joins with a comma and a space. For chosen tabbles named "Work" and "Home", the
            // button shows "Work, Home".
            string joined = ListUtils.aggregateStringList(", ", names);
            ((ContentControl)winCreate.btnParentTag).Content = joined;
            // The caption is set first, so if a chosen tabble is not a tag, PhTagSelector's
            // failure happens after the button text has changed. In that case padriScelti keeps
            // its old value.
            padriScelti.contents = ListModule.Map<Tabbles_decl.phTabble, Tabbles_decl.phTag>(PhTagSelector.Instance, chosen);
            // Both branches finish with an async that completes at once. All the work above runs
            // synchronously when the continuation is applied.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async step that runs the chooser computation and then feeds its optional list of tabbles to
    /// the binder. It sequences the dialog before ParentTagsUpdater.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> computation;
        public FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>> binder;

        internal AsyncBindComputation2(FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> computation, FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpList<Tabbles_decl.phTabble>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the click's async workflow. Because it sits behind Delay, the chooser is built
    /// afresh each time the workflow starts.
    /// </summary>
    [Serializable]
    internal sealed class TabbleChooserAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;
        public FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti;

        internal TabbleChooserAsync(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate, FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti)
        {
            this.uid = uid;
            this.winCreate = winCreate;
            this.padriScelti = padriScelti;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Builds, but does not yet run, the chooser in GpwPickTabblesForRule mode. It passes
            // the shared factory singletons, the quick-open size and winCreate, whose role is set
            // inside uiChooseTabblesGeneralPurpose.
            FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> chooser = MiscAfterDb2.uiChooseTabblesGeneralPurpose<
                FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
                    FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
                    FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult,
                    FSharpFunc<Tabbles_decl.userData,
                    FSharpFunc<DispatcherPriority,
                    FSharpFunc<TreeView,
                    FSharpFunc<WrapPanel,
                    FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector,
                    FSharpFunc<bool,
                    FSharpFunc<string,
                    FSharpFunc<Misc.matching_criterion,
                    FSharpFunc<Window,
                    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                    FSharpFunc<Style,
                    FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>>>>>,
                FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>,
                    FSharpFunc<DispatcherPriority,
                    FSharpFunc<ListView,
                    FSharpFunc<bool,
                    FSharpFunc<WrapPanel,
                    FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector,
                    FSharpFunc<Tabbles_decl.compact_sort,
                    FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>,
                    FSharpFunc<bool,
                    FSharpFunc<string,
                    FSharpFunc<Misc.matching_criterion,
                    FSharpFunc<Window,
                    FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                    FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>>,
                Tabbles_decl.userData,
                TaggerLibCSharp.wnd_file_panel>(
                    TreeClosureFactory.Instance,
                    ListClosureFactory.Instance,
                    Misc.uiChooseTabblesGeneralPurposeWindowType.GpwPickTabblesForRule,
                    ComputeOrderedTabblesFunc.Instance,
                    Misc.g_size_quick_open,
                    winCreate,
                    InitComboArrangeQuickFunc.Instance,
                    QuickDialogBuilder.Instance,
                    KeyDownHandlerFactory.Instance,
                    TabbleContextMenuFactory.Instance,
                    QuickDialogOpenerFactory.Instance,
                    uid);
            // A new updater per click, capturing the same window and ref cell, so every selection
            // writes to the same shared list.
            FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>> onChosen = new ParentTagsUpdater(winCreate, padriScelti);
            // Wraps the bind as an async so nothing runs until the caller starts it. Chooser and
            // updater run in order.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindComputation2(chooser, onChosen));
        }
    }

    /// <summary>
    /// Click handler for the parent-tag button. It holds the user data, window and ref cell needed
    /// to rebuild the workflow on each click.
    /// </summary>
    [Serializable]
    internal sealed class ChooseTabblesClickHandler
    {
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;
        public FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti;

        public ChooseTabblesClickHandler(Tabbles_decl.userData uid, TaggerLibCSharp.wndAutoCreateTagsFromList winCreate, FSharpRef<FSharpList<Tabbles_decl.phTag>> padriScelti)
        {
            this.uid = uid;
            this.winCreate = winCreate;
            this.padriScelti = padriScelti;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers building the chooser until the workflow starts, so each click gets
            // fresh UI objects instead of reusing ones made earlier.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TabbleChooserAsync(uid, winCreate, padriScelti));
            // StartImmediate runs the first part on the thread raising Click, which is needed
            // because the chooser touches WPF controls. Exceptions other than cancellation are
            // reported by the wrapper. The null option means the default cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Add half of an add/remove pair for a Button's Click event. It pairs with
    /// ButtonClickUnsubscriber3 on the same button.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscriber3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickSubscriber3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((ButtonBase)eventTarget).Click += eventDelegate;
            // Null is how Unit is represented, so returning it just signals completion.
            return null;
        }
    }

    /// <summary>
    /// Remove half of the Click pair. Removal works only with the same delegate instance that was
    /// added.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickUnsubscriber3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickUnsubscriber3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((ButtonBase)eventTarget).Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried two-argument callback to the (sender, args) shape of RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventForwarder2
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies sender and args in one call rather than applying them one at a
            // time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns a curried callback into a RoutedEventHandler. Each call wraps it in a new forwarder,
    /// so two calls with the same callback give delegates that do not compare equal.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory10 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory10()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventForwarder2(callback).Invoke);
        }

        /// <summary>
        /// Shared stateless instance; the state lives in each forwarder it creates.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory10 Instance = new RoutedEventHandlerFactory10();
    }

    /// <summary>
    /// Click handler that closes the auto-create-tags window it captured.
    /// </summary>
    [Serializable]
    internal sealed class WindowCloseHandler
    {
        public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;

        public WindowCloseHandler(TaggerLibCSharp.wndAutoCreateTagsFromList winCreate)
        {
            this.winCreate = winCreate;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            ((Window)winCreate).Close();
        }
    }

    /// <summary>
    /// Add half of a MouseLeftButtonDown pair for a TextBlock. It pairs with
    /// MouseLeftDownUnsubscriber.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal MouseLeftDownSubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)eventTarget).MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half of the MouseLeftButtonDown pair. It needs the same delegate instance that was
    /// subscribed.
    /// </summary>
    [Serializable]
    internal sealed class MouseLeftDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal MouseLeftDownUnsubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            ((UIElement)eventTarget).MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as RoutedEventForwarder2, but for mouse-button events.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonEventForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Creates a MouseButtonEventHandler around a new forwarder on each call.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonEventHandlerFactory3()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonEventForwarder(callback).Invoke);
        }

        internal static readonly MouseButtonEventHandlerFactory3 Instance = new MouseButtonEventHandlerFactory3();
    }

    /// <summary>
    /// Async body that finishes at once with unit, with no work and no thread switch.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturner : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessReturner()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Reports success to the activation context directly. Null is the unit value.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly AsyncSuccessReturner Instance = new AsyncSuccessReturner();
    }

    /// <summary>
    /// Returns an async that completes immediately, usable as a no-op continuation.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory8 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncFactory8()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Builds a new async around the shared AsyncSuccessReturner each time it is called.
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccessReturner.Instance);
        }

        internal static readonly UnitAsyncFactory8 Instance = new UnitAsyncFactory8();
    }

    /// <summary>
    /// Runs one unit async and then the binder, used to put two unit-returning steps in order.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The binder runs only after the computation succeeds. An exception or cancellation in
            // the first step skips it.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ColorComboRebuildThenRun : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Window captured for use by the rest of this closure's body.
        /// </summary>
        public TaggerLibCSharp.wndAutoCreateTagsFromList winCreate;
    }
}

/*
 * Connects the rule editor window's buttons to two pickers. The folder browser stores the chosen
 * folder in editRule.currentPath and shows its path on btnFolder. The tabble chooser turns the
 * selected tabbles into a comma-joined caption and a list of tags in editRule.currentLabels.
 * Curried F# callbacks of the shape object -> RoutedEventArgs -> unit become WPF
 * RoutedEventHandler delegates through the factory and builder classes. Small FSharpFunc objects
 * add those delegates to, or remove them from, a button's Click event. Both refs are module-level
 * state shared with the rest of editRule, and each pick replaces the previous value.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class editRule
{
    internal sealed partial class ClickHandlerDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// Captures the button whose Click event this detacher removes handlers from.
        /// </summary>
        internal ClickHandlerDetacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Uses C# event removal, so removing a delegate that was never attached leaves Click
        /// unchanged. It returns null because F# represents unit as null at runtime.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Gives a curried F# callback the (sender, args) method shape, so it can be the target of a
    /// RoutedEventHandler delegate.
    /// </summary>
    internal sealed class RoutedEventCallback
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast passes both arguments in one call, taking the two-argument fast path when
            // the closure provides one instead of building an intermediate partial application.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Each Invoke wraps the callback in a new target object. Two calls with the same callback
    /// therefore yield unequal delegates, so a handler can only be removed from Click with the
    /// exact delegate instance this returned.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }

        /// <summary>
        /// A single shared instance is enough because the factory holds no state.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }

    /// <summary>
    /// A Click handler that only sets popupTabbles.IsOpen to true; nothing in it closes the popup.
    /// </summary>
    internal sealed class OpenPopupHandler
    {
        public TaggerLibCSharp.wndEditRule ruleWindow;

        public OpenPopupHandler(TaggerLibCSharp.wndEditRule ruleWindow)
        {
            this.ruleWindow = ruleWindow;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            ruleWindow.popupTabbles.IsOpen = true;
        }
    }

    /// <summary>
    /// Pairs with ClickHandlerRemover on the same button. Because it uses +=, invoking it twice
    /// with one delegate attaches that delegate twice, and it then runs twice per click.
    /// </summary>
    internal sealed class ClickHandlerAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickHandlerAttacher(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class ClickHandlerRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickHandlerRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removes one attached copy of the delegate per call, mirroring ClickHandlerAttacher.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as RoutedEventCallback: it forwards the sender and args to the stored curried
    /// callback.
    /// </summary>
    internal sealed class RoutedEventInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Builds a fresh RoutedEventInvoker per callback, with the same delegate-equality rule as
    /// RoutedEventHandlerFactory.
    /// </summary>
    internal sealed class RoutedEventHandlerFactoryTwo : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactoryTwo()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventInvoker(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactoryTwo Instance = new RoutedEventHandlerFactoryTwo();
    }

    /// <summary>
    /// The body of a delayed async. It does all its work synchronously inside Invoke and returns an
    /// already-finished async.
    /// </summary>
    internal sealed class FolderBrowseAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndEditRule ruleWindow;
        public Tabbles_decl.userData userInfo;

        internal FolderBrowseAsync(TaggerLibCSharp.wndEditRule ruleWindow, Tabbles_decl.userData userInfo)
        {
            this.ruleWindow = ruleWindow;
            this.userInfo = userInfo;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            // ShowDialog is modal and blocks until the user closes the WinForms dialog.
            System.Windows.Forms.DialogResult result = fbd.ShowDialog();
            // Cancel, or any result other than OK, leaves both currentPath and the button caption
            // as they were.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Builds the database-format record from the selected path, this machine's name
                // and the user's organization.
                Tabbles_decl.fileInDbFormat fff = new Tabbles_decl.fileInDbFormat(fbd.SelectedPath, Environment.MachineName, userInfo.udOrganization, true);
                // The pick is stored as Some. This code never resets currentPath to None, so a
                // later cancel keeps the earlier folder.
                editRule.currentPath.contents = FSharpOption<Tabbles_decl.fileInDbFormat>.Some(fff);
                ruleWindow.btnFolder.Content = fbd.SelectedPath;
                // Zero is an async that completes at once with unit. Both branches return it
                // because the work has already been done.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The Click handler for the folder button. It holds the window and user data that
    /// FolderBrowseAsync needs.
    /// </summary>
    internal sealed class FolderBrowseStarter
    {
        public TaggerLibCSharp.wndEditRule ruleWindow;
        public Tabbles_decl.userData userInfo;

        public FolderBrowseStarter(TaggerLibCSharp.wndEditRule ruleWindow, Tabbles_decl.userData userInfo)
        {
            this.ruleWindow = ruleWindow;
            this.userInfo = userInfo;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay postpones FolderBrowseAsync.Invoke until the async runs, so a new dialog is
            // created on every click.
            FSharpAsync<Unit> browse = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FolderBrowseAsync(ruleWindow, userInfo));
            // StartImmediate starts the async on the calling thread, the UI thread for a Click, so
            // the dialog and the btnFolder update run on the thread that owns the window. No
            // cancellation token is supplied.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(browse), FSharpOption<CancellationToken>.None);
        }
    }

    internal sealed class ClickHandlerSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickHandlerSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Another subscribe helper with the same += behaviour as ClickHandlerAttacher.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class ClickHandlerUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickHandlerUnsubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Another unsubscribe helper. It must receive the same delegate instance that was
        /// subscribed.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwards the sender and args to the curried callback, like the other adapters.
    /// </summary>
    internal sealed class RoutedEventCallbackWrapper
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Produces a new delegate for every callback through RoutedEventCallbackWrapper, so
    /// unsubscribing needs the returned instance.
    /// </summary>
    internal sealed class RoutedEventHandlerBuilder : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerBuilder()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackWrapper(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerBuilder Instance = new RoutedEventHandlerBuilder();
    }

    /// <summary>
    /// Maps a tabble to display text with Misc.stringOfAkForTabble, using the name mode fixed at
    /// construction.
    /// </summary>
    internal sealed class TabbleNameSelector : FSharpFunc<Tabbles_decl.phTabble, string>
    {
        public Misc.whatNameForFolderTabble nameMode;

        internal TabbleNameSelector(Misc.whatNameForFolderTabble nameMode)
        {
            this.nameMode = nameMode;
        }

        public override string Invoke(Tabbles_decl.phTabble f1)
        {
            return Misc.stringOfAkForTabble(nameMode, f1);
        }
    }

    internal sealed class TabbleTagSelector : FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.phTag>
    {
        internal TabbleTagSelector()
        {
        }

        /// <summary>
        /// Only a PhysicalSetCase whose set is PtsTag yields its tag. Every other shape goes to
        /// fail2 with the rule-dialog message.
        /// </summary>
        public override Tabbles_decl.phTag Invoke(Tabbles_decl.phTabble tabble)
        {
            Tabbles_decl.phTabble.PhysicalSetCase btnT = tabble as Tabbles_decl.phTabble.PhysicalSetCase;
            if (btnT != null)
            {
                Tabbles_decl.physicalTabbleSet.PtsTag ptsTag = btnT.Item as Tabbles_decl.physicalTabbleSet.PtsTag;
                if (ptsTag != null)
                {
                    return ptsTag.Item;
                }
            }
            return Tabbles_decl.fail2<Tabbles_decl.phTag>("special tabble should not have been chosen in rule dialog");
        }

        internal static readonly TabbleTagSelector Instance = new TabbleTagSelector();
    }

    /// <summary>
    /// Receives the chooser's result. None arrives as null and means nothing was chosen, so the
    /// caption and labels are left untouched.
    /// </summary>
    internal sealed class SelectedTabblesHandler : FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndEditRule ruleWindow;

        internal SelectedTabblesHandler(TaggerLibCSharp.wndEditRule ruleWindow)
        {
            this.ruleWindow = ruleWindow;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<Tabbles_decl.phTabble>> scelti)
        {
            if (scelti == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpList<Tabbles_decl.phTabble> s = scelti.Value;
            // ListModule.Map keeps the list's order, so the caption names and the stored tags
            // follow the same order as the selection. For example, picks A then B give names [A;
            // B] and tags [tagA; tagB].
            FSharpList<string> nomi = ListModule.Map<Tabbles_decl.phTabble, string>(
                new TabbleNameSelector(Misc.whatNameForFolderTabble.WhatNameForFolderTabble_readableName), s);
            // Joins the names with ", " through ListUtils.aggregateStringList to form the button
            // caption.
            string ao = ListUtils.aggregateStringList(", ", nomi);
            // The caption is set before the tags are computed. If a tabble fails in
            // TabbleTagSelector after this point, the caption has already changed while
            // currentLabels still holds the previous list.
            ruleWindow.btnTargetTabble.Content = ao;
            // Replaces currentLabels outright rather than appending to it. A selection of Some of
            // an empty list therefore clears the labels.
            editRule.currentLabels.contents = ListModule.Map<Tabbles_decl.phTabble, Tabbles_decl.phTag>(TabbleTagSelector.Instance, s);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Sequences two asyncs the way let! does: it runs computation, then feeds its option-of-list
    /// result to binder and continues with the async that binder returns.
    /// </summary>
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> computation;
        public FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>> binder;

        internal AsyncBindContinuation(
            FSharpAsync<FSharpOption<FSharpList<Tabbles_decl.phTabble>>> computation,
            FSharpFunc<FSharpOption<FSharpList<Tabbles_decl.phTabble>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind threads the activation context through both steps, so
            // cancellation and exceptions from either step reach the continuations of ctxt.
            return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpList<Tabbles_decl.phTabble>>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class AsyncTabbleChooser<TQuickFillTree, TRecentTabbles, TMenuTarget> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The chooser closure holds every collaborator the quick tabble selector needs. The type
        /// parameters are opaque values passed on unchanged: TQuickFillTree and TRecentTabbles go
        /// to onTextChangedInQuickDialog_RebuildList, and TMenuTarget goes, as an option, to
        /// openTabbleContextMenu2.
        /// </summary>
        public TQuickFillTree quickFillTreeBg;
        public TRecentTabbles riempi_lista_tabble_recenti_per_dialog_bg;
        /// <summary>
        /// Takes a compact_sort and user data and returns an async.
        /// </summary>
        public FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;
        /// <summary>
        /// An F# ref cell. Writes through it are seen by every holder of the same cell, so the
        /// quick dialog's size is shared state and not a copy.
        /// </summary>
        public FSharpRef<Size> size_quick_open;
        public TaggerLibCSharp.wndEditRule ruleWindow;
        public FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick;
        public FSharpFunc<TQuickFillTree, FSharpFunc<TRecentTabbles, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;
        /// <summary>
        /// A curried key handler that takes the key event, the selector, two flags, the window, an
        /// async, the arrange mode, a unit callback and user data.
        /// </summary>
        public FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;
        public FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TMenuTarget>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;
        /// <summary>
        /// Curried creator that takes a flag, an optional string, the selector, the window, the
        /// arrange mode and user data, and returns an async.
        /// </summary>
        public FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly;
        /// <summary>
        /// The user data handed to each captured callback whose last parameter is
        /// Tabbles_decl.userData.
        /// </summary>
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Stores every argument unchanged, with no null checks, so a null callback only fails once
        /// the chooser invokes it.
        /// </summary>
        internal AsyncTabbleChooser(
            TQuickFillTree quickFillTreeBg,
            TRecentTabbles riempi_lista_tabble_recenti_per_dialog_bg,
            FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat,
            FSharpRef<Size> size_quick_open,
            TaggerLibCSharp.wndEditRule ruleWindow,
            FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick,
            FSharpFunc<TQuickFillTree, FSharpFunc<TRecentTabbles, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList,
            FSharpFunc<KeyEventArgs, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick,
            FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TMenuTarget>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2,
            FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly,
            Tabbles_decl.userData uid)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.ruleWindow = ruleWindow;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.uid = uid;
        }
    }
}

/*
 * Wires the rule-editing window to two kinds of input. A button click opens a tabble chooser
 * asynchronously and passes the chosen tabbles on to a handler bound to the rule window. Three
 * text boxes (name pattern, negative pattern, end pattern) keep shared reference cells up to date
 * on every keystroke. For each box there is a set of small F# function objects: an attacher and a
 * detacher that add or remove a TextChanged delegate, a factory that turns a curried F# callback
 * into that delegate, and an updater whose Invoke rewrites the matching cell from the box's
 * current text.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class editRule {

    internal partial class AsyncTabbleChooser<TQuickFillTree, TRecentTabbles, TMenuTarget> : FSharpFunc<Unit, FSharpAsync<Unit>> {

        /// <summary>
        /// Builds the chooser workflow but does not run it; nothing happens until the returned
        /// async is started. The chooser call yields an async producing an optional list of picked
        /// tabbles. AsyncBindContinuation then feeds that option into SelectedTabblesHandler, so
        /// the handler runs only after the chooser's async has produced its result.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // GpwPickTabblesForRule selects the chooser's purpose. size_quick_open is passed as
            // the ref cell itself, not its current value, so whatever the chooser stores there
            // stays visible to every other holder of the same cell, including later openings.
            FSharpAsync<FSharpOption<FSharpList<phTabble>>> d = MiscAfterDb2.uiChooseTabblesGeneralPurpose<TQuickFillTree, TRecentTabbles, userData, TMenuTarget>(
                                                    quickFillTreeBg,
                                                    riempi_lista_tabble_recenti_per_dialog_bg,
                                                    Misc.uiChooseTabblesGeneralPurposeWindowType.GpwPickTabblesForRule,

                                                    //compute
                                                    computeOrderedTabblesForQuickFlat,
                                                    size_quick_open,
                                                    ruleWindow,

                                                    //init_combo_arrange
                                                    initComboArrangeQuick,
                                                    onTextChangedInQuickDialog_RebuildList,
                                                    onTextBoxKeyDownQuick,
                                                    openTabbleContextMenu2,
                                                    ui_create_tabble_on_the_fly,
                                                    uid
                                            );
            // The continuation is bound to ruleWindow, so the picked tabbles go back to the window
            // that started the chooser. It receives the option exactly as the chooser produced it.
            FSharpFunc<FSharpOption<FSharpList<phTabble>>, FSharpAsync<Unit>> e = new SelectedTabblesHandler(ruleWindow);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(d, e));
        }
    }

    /// <summary>
    /// Closure that stores everything needed to build an AsyncTabbleChooser. Its Invoke has the
    /// (sender, RoutedEventArgs) shape, so it can serve as a Click handler. The type parameters a,
    /// b and c only pass through to the chooser. The same a and b must match both the two
    /// background helpers and the first two arguments of onTextChangedInQuickDialog_RebuildList, or
    /// the fields cannot be built.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class QuickDialogClickHandler<a, b, c> {
        public a quickFillTreeBg;
        public b riempi_lista_tabble_recenti_per_dialog_bg;
        public FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat;
        /// <summary>
        /// A shared ref cell holding the quick dialog's size. Every handler and chooser built from
        /// it reads and writes the same Size.
        /// </summary>
        public FSharpRef<Size> size_quick_open;
        public wndEditRule wed;
        /// <summary>
        /// The curried F# functions below are stored and forwarded untouched; this class never
        /// calls any of them itself.
        /// </summary>
        public FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick;
        public FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList;
        public FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick;
        public FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<c>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2;
        public FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly;
        public userData uid;

        /// <summary>
        /// Only copies its arguments into fields, with no null checks. A null function here
        /// surfaces only when the chooser later tries to call it.
        /// </summary>
        public QuickDialogClickHandler(a quickFillTreeBg,
                                       b riempi_lista_tabble_recenti_per_dialog_bg,
                                       FSharpFunc<compact_sort, FSharpFunc<userData, FSharpAsync<Unit>>> computeOrderedTabblesForQuickFlat,
                                       FSharpRef<Size> size_quick_open,
                                       wndEditRule wed,
                                       FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, FSharpFunc<Window, Unit>>> initComboArrangeQuick,
                                       FSharpFunc<a, FSharpFunc<b, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Misc.QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>> onTextChangedInQuickDialog_RebuildList,
                                       FSharpFunc<KeyEventArgs, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<Window, FSharpFunc<FSharpAsync<Unit>, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> onTextBoxKeyDownQuick,
                                       FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<FSharpOption<Button>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<c>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> openTabbleContextMenu2,
                                       FSharpFunc<bool, FSharpFunc<FSharpOption<string>, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> ui_create_tabble_on_the_fly,
                                       userData uid)
        {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.wed = wed;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.uid = uid;
        }

        /// <summary>
        /// A new AsyncTabbleChooser is built on each click, so clicks share no workflow state apart
        /// from what the captured references (such as size_quick_open) point to. The field wed
        /// fills the chooser's ruleWindow position. Delay defers the chooser's Invoke, and so the
        /// dialog itself, until the workflow is started.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea) {
            FSharpAsync<Unit> d = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                                        new AsyncTabbleChooser<a, b, c>(
                                                quickFillTreeBg,
                                                riempi_lista_tabble_recenti_per_dialog_bg,
                                                computeOrderedTabblesForQuickFlat,
                                                size_quick_open,
                                                wed,
                                                initComboArrangeQuick,
                                                onTextChangedInQuickDialog_RebuildList,
                                                onTextBoxKeyDownQuick,
                                                openTabbleContextMenu2,
                                                ui_create_tabble_on_the_fly,
                                                uid));
            // StartImmediate runs the wrapped workflow on the calling thread (the UI thread for a
            // click) up to its first asynchronous wait. The null argument is F#'s None for the
            // cancellation token, so the default token is used. The sender and event args are
            // ignored.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(d), null);
        }
    }

    /// <summary>
    /// Add half of the name-pattern box's TextChanged event, paired with TextChangedDetacher as its
    /// remove half. It returns null because F# Unit is represented as null.
    /// </summary>
    [Serializable]
    internal class TextChangedAttacher : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedAttacher(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Subscribes the given delegate to the stored box. Subscribing the same delegate twice
        /// makes it fire twice per change.
        /// </summary>
        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal class TextChangedDetacher : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedDetacher(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removing only works with the very delegate object that was attached. Each delegate built
        /// by the factory wraps its own invoker instance, so an equal-looking new one will not
        /// match.
        /// </summary>
        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried two-argument F# function to the (sender, args) shape that
    /// TextChangedEventHandler requires.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class TextChangedCallbackInvoker {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedCallbackInvoker(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1) {
            // InvokeFast passes both arguments in one step when the callback supports two-argument
            // calls, and otherwise applies them one at a time.
            FSharpFunc<object,TextChangedEventArgs>.InvokeFast<Unit>( callback, delegateArg0, delegateArg1 );
        }
    }

    /// <summary>
    /// Stateless, so one shared Instance is enough. Each Invoke creates a new invoker and delegate,
    /// so calling it twice with the same callback yields two delegates that do not compare equal.
    /// </summary>
    [Serializable]
    internal class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
        [DebuggerNonUserCode]
        internal TextChangedHandlerFactory()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
            return new TextChangedEventHandler( new TextChangedCallbackInvoker(callback).Invoke );
        }

        internal static readonly TextChangedHandlerFactory Instance = new TextChangedHandlerFactory();
    }

    /// <summary>
    /// Stateless trimming function used as the mapper when splitting the name pattern. Trim strips
    /// leading and trailing whitespace only, never inner spaces.
    /// </summary>
    [Serializable]
    internal class TrimStringFunc : FSharpFunc<string, string> {
        [DebuggerNonUserCode]
        internal TrimStringFunc()
        {
        }

        public override string Invoke(string s) {
            return s.Trim();
        }

        internal static readonly TrimStringFunc Instance = new TrimStringFunc();
    }

    /// <summary>
    /// TextChanged handler for the name-pattern box. It replaces the contents of the shared
    /// currentPatterns cell with a new list on every change.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class FileNamePatternUpdater {
        public wndEditRule wed;

        public FileNamePatternUpdater(TaggerLibCSharp.wndEditRule wed)
        {
            this.wed = wed;
        }

        /// <summary>
        /// Splits on commas and trims each piece. Empty pieces are kept. For example, "*.jpg, *.png
        /// ," gives ["*.jpg"; "*.png"; ""]. Empty text gives a one-element list holding "" rather
        /// than an empty list.
        /// </summary>
        internal void Invoke(object s, TextChangedEventArgs ea) {
            string[] a = wed.txtFileNamePattern.Text.Split(new char[1] { ',' });
            currentPatterns.contents = ListModule.Map<string, string>(
                                            TrimStringFunc.Instance,
                                            ArrayModule.ToList<string>(a)
                                       );
        }
    }
    /// <summary>
    /// Same add-handler role as TextChangedAttacher, here for the set used with the
    /// negative-pattern box.
    /// </summary>
    [Serializable]
    internal class TextChangedAttacher2 : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedAttacher2(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half matching TextChangedAttacher2; it needs the very delegate object that was
    /// attached.
    /// </summary>
    [Serializable]
    internal class TextChangedDetacher2 : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedDetacher2(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as TextChangedCallbackInvoker, created by TextChangedHandlerFactory2.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class TextChangedCallbackInvoker2 {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedCallbackInvoker2(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1) {
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(
                                                                        callback,
                                                                        delegateArg0,
                                                                        delegateArg1
                                                                     );
        }
    }

    /// <summary>
    /// Stateless shared factory. Each call wraps the callback in a new TextChangedCallbackInvoker2
    /// and delegate.
    /// </summary>
    [Serializable]
    internal class TextChangedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
        [DebuggerNonUserCode]
        internal TextChangedHandlerFactory2()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
            return new TextChangedEventHandler(new TextChangedCallbackInvoker2(callback).Invoke);
        }

        internal static readonly TextChangedHandlerFactory2 Instance = new TextChangedHandlerFactory2();
    }

    /// <summary>
    /// Trimming mapper for the negative pattern list; it behaves exactly like TrimStringFunc.
    /// </summary>
    [Serializable]
    internal class TrimStringFunc2 : FSharpFunc<string, string> {
        [DebuggerNonUserCode]
        internal TrimStringFunc2()
        {
        }

        public override string Invoke(string s) {
            return s.Trim();
        }

        internal static readonly TrimStringFunc2 Instance = new TrimStringFunc2();
    }

    /// <summary>
    /// TextChanged handler for the negative-pattern box. Its only state is the window reference.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class NegativePatternUpdater {
        public TaggerLibCSharp.wndEditRule wed;

        public NegativePatternUpdater(TaggerLibCSharp.wndEditRule wed) {
            this.wed = wed;
        }

        /// <summary>
        /// Same split-and-trim as the name pattern, but it writes currentPatternsNeg. For example,
        /// " tmp ,old" gives ["tmp"; "old"], and blank text gives [""].
        /// </summary>
        internal void Invoke(object s, TextChangedEventArgs ea) {
            string[] a = wed.txtFileNamePatternNeg.Text.Split(new char[1] { ',' });
            currentPatternsNeg.contents = ListModule.Map<string, string>(
                                               TrimStringFunc2.Instance,
                                               ArrayModule.ToList<string>(a)
                                       );
        }
    }
    /// <summary>
    /// Add half for the third handler set, which goes with the end-pattern box.
    /// </summary>
    [Serializable]
    internal class TextChangedAttacher3 : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedAttacher3(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half matching TextChangedAttacher3. It only removes the exact delegate that was
    /// attached.
    /// </summary>
    [Serializable]
    internal class TextChangedDetacher3 : FSharpFunc<TextChangedEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.TextBox eventTarget;
        [DebuggerNonUserCode]
        internal TextChangedDetacher3(System.Windows.Controls.TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate) {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same curried-callback adapter, created by TextChangedHandlerFactory3.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class TextChangedCallbackInvoker3 {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedCallbackInvoker3(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1) {
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(
                                                                        callback,
                                                                        delegateArg0,
                                                                        delegateArg1
                                                                     );
        }
    }

    /// <summary>
    /// Stateless shared factory for the third set; it produces a new invoker and delegate per call.
    /// </summary>
    [Serializable]
    internal class TextChangedHandlerFactory3 : FSharpFunc<FSharpFunc<object,FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler> {
        [DebuggerNonUserCode]
        internal TextChangedHandlerFactory3()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback) {
            return new TextChangedEventHandler(new TextChangedCallbackInvoker3(callback).Invoke);
        }

        internal static readonly TextChangedHandlerFactory3 Instance = new TextChangedHandlerFactory3();
    }

    /// <summary>
    /// TextChanged handler for the end-pattern box. Unlike the other two updaters it keeps a single
    /// optional value, not a list.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal class EndPatternUpdater {
        public wndEditRule wed;

        public EndPatternUpdater(TaggerLibCSharp.wndEditRule wed) {
            this.wed = wed;
        }

        /// <summary>
        /// Only the whole text is trimmed; commas are not treated as separators here. Blank or
        /// whitespace-only text stores null, which is F#'s None. Any other text is stored as Some,
        /// for example "  .bak " becomes Some ".bak".
        /// </summary>
        internal void Invoke(object s, TextChangedEventArgs ea) {
            string text = wed.txtFileNamePatternEnd.Text.Trim();
            currentPatternEnd.contents
                = (text == "")
                    ? null
                    : FSharpOption<string>.Some(text);
        }
    }

    /// <summary>
    /// Add half of a button's Click event, built the same way as the TextChanged attachers. It
    /// returns null as F# Unit.
    /// </summary>
    [Serializable]
    internal class ClickAttacher : FSharpFunc<RoutedEventHandler, Unit> {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;

        [DebuggerNonUserCode]
        internal ClickAttacher(System.Windows.Controls.Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Each call adds one more subscription, so attaching the same handler twice makes it run
        /// twice per click.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal partial class ClickDetacher : FSharpFunc<RoutedEventHandler, Unit> {
        /// <summary>
        /// Target button of the remove half that goes with ClickAttacher.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.Button eventTarget;
    }
}

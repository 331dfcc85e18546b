/*
 * Implements the quick dialog's key handling as F# async closures compiled into plain classes.
 * Stateless singletons produce an async that finishes at once with unit. Binder classes run a
 * first async and pass its unit result to a continuation, and delayed steps mark a key event as
 * handled. QuickSelectorKeyHandler checks for Alt+N or Ctrl+N: on a match it marks the key handled
 * and returns an async built from ui_create_tabble_on_the_fly with the trimmed text of the
 * selector's box, and on any other key it forwards its stored values to HandleQuickDialogKeyDown.
 * QuickFillState and TreeDrawInvocation split a fifteen-argument curried function so the first
 * five arguments are captured before the other ten arrive. Constructors only store fields, and
 * side effects happen when Invoke is called.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Input;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec {
    /// <summary>
    /// Continuation that ignores its unit argument and returns a new async wrapping
    /// SucceedWithUnit, so starting that async completes at once with unit. It has no fields, so
    /// the single shared Instance serves every caller.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyCategoryNavigation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyCategoryNavigation() {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg161) {
            // MakeAsync only wraps the activation function, so each call allocates a new async
            // around the same singleton activation, and nothing runs until it is started.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::mainRec.SucceedWithUnit.Instance);
        }

        internal static readonly global::mainRec.EmptyCategoryNavigation Instance = new global::mainRec.EmptyCategoryNavigation();
    }

    /// <summary>
    /// Activation that runs closeDialogAndExecuteMainAction and then passes its unit result to
    /// binder, continuing with the caller's ctxt. The field holds whatever first async the
    /// constructor receives; QuickSelectorKeyHandler passes the async returned by
    /// ui_create_tabble_on_the_fly.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CloseDialogBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CloseDialogBinder(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
            this.closeDialogAndExecuteMainAction = closeDialogAndExecuteMainAction;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            // Bind starts the first async under ctxt and calls binder only if it succeeds. An
            // exception or cancellation goes straight to ctxt, so binder and the async it would
            // return never run in that case.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.closeDialogAndExecuteMainAction, this.binder);
        }
    }

    /// <summary>
    /// Activation body with no state that reports success to the context right away. The async
    /// wrappers built by EmptyCategoryNavigation and EmptyAsyncStarter share it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedWithUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceedWithUnit() {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            // F# represents the unit value as null, so this reports a unit result rather than a
            // missing one.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly global::mainRec.SucceedWithUnit Instance = new global::mainRec.SucceedWithUnit();
    }

    /// <summary>
    /// Same shape as EmptyCategoryNavigation. QuickSelectorKeyHandler uses it as the continuation
    /// after tabble creation, so the combined async ends with unit as soon as creation finishes and
    /// does no further work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyAsyncStarter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyAsyncStarter() {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg162) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::mainRec.SucceedWithUnit.Instance);
        }

        internal static readonly global::mainRec.EmptyAsyncStarter Instance = new global::mainRec.EmptyAsyncStarter();
    }

    /// <summary>
    /// Two-step sequence of unit asyncs: run computation, then the async that binder returns for
    /// its result, all under the caller's ctxt. Its Invoke is the same as CloseDialogBinder's and
    /// differs only in field names.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ComputationBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ComputationBinder(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Another stateless activation that completes immediately with unit. EmptyRecentFallback wraps
    /// it into an async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedEmpty : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceedEmpty() {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly global::mainRec.SucceedEmpty Instance = new global::mainRec.SucceedEmpty();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async finishing at once. Used as the
    /// binder of a bind, it ends the sequence right after the first async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EmptyRecentFallback : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EmptyRecentFallback() {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg163) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::mainRec.SucceedEmpty.Instance);
        }

        internal static readonly global::mainRec.EmptyRecentFallback Instance = new global::mainRec.EmptyRecentFallback();
    }

    /// <summary>
    /// Runs closeDialogAndExecuteMainAction and then binder with its result under ctxt, in the same
    /// way as CloseDialogBinder. The first async's failure or cancellation skips binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CloseDialogOnRecentFallback : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CloseDialogOnRecentFallback(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
            this.closeDialogAndExecuteMainAction = closeDialogAndExecuteMainAction;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.closeDialogAndExecuteMainAction, this.binder);
        }
    }

    /// <summary>
    /// Delayed step that sets Handled on the stored key event when Invoke is called, not when the
    /// object is built, and then returns an empty async. With Handled set, handlers further along
    /// the route skip the event unless they registered for handled events.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeyEventDelayed : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        public global::System.Windows.Input.KeyEventArgs KeyArgs;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KeyEventDelayed(global::System.Windows.Input.KeyEventArgs ea) {
            this.KeyArgs = ea;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
            // Only an upcast: KeyEventArgs derives from RoutedEventArgs, which owns the Handled
            // flag.
            global::System.Windows.RoutedEventArgs routedEventArgs = (global::System.Windows.RoutedEventArgs)this.KeyArgs;
            routedEventArgs.Handled = true;
            // Zero is the async that completes with unit, so this step adds no asynchronous work
            // beyond the flag change above.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the one stored computation2. A bind
    /// can use it to run a second async that is already built after the first one, and every call
    /// returns the same async object.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContinueWithComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ContinueWithComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async that part2 returns, under ctxt. With a
    /// ContinueWithComputation as part2, this runs two prepared asyncs strictly one after the
    /// other.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeyEventAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal KeyEventAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Same as KeyEventDelayed: it marks the stored key event handled at the moment Invoke runs and
    /// yields an empty async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EscKeyDelayed : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        public global::System.Windows.Input.KeyEventArgs KeyArgs;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EscKeyDelayed(global::System.Windows.Input.KeyEventArgs ea) {
            this.KeyArgs = ea;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
            global::System.Windows.RoutedEventArgs routedEventArgs = (global::System.Windows.RoutedEventArgs)this.KeyArgs;
            routedEventArgs.Handled = true;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that ignores its argument and returns the stored computation2, so a bind can
    /// follow its first async with this second one.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContinueWithSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ContinueWithSecond(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
            return this.computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and, only if it succeeds, the async from part2, continuing with the
    /// caller's ctxt. The structure is the same as KeyEventAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EscKeyAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal EscKeyAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Delayed key handler for the quick selector. It captures everything one key press needs. When
    /// invoked, it either builds a tabble-creation async for Alt+N or Ctrl+N or returns the async
    /// from HandleQuickDialogKeyDown for any other key.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QuickSelectorKeyHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        /// <summary>
        /// Key event being handled. The create branch sets its Handled flag, and the other branch
        /// passes it on.
        /// </summary>
        public global::System.Windows.Input.KeyEventArgs KeyArgs;
        /// <summary>
        /// Selector control whose txt_tabble text supplies the name for creation. Both branches
        /// pass it on.
        /// </summary>
        public global::TaggerLibCSharp.uc_quick_tabble_selector Selector;
        /// <summary>
        /// Passed only to HandleQuickDialogKeyDown; the create branch does not read it.
        /// </summary>
        public bool allow_folder_tabbles;
        /// <summary>
        /// Like allow_folder_tabbles, passed only to HandleQuickDialogKeyDown.
        /// </summary>
        public bool allow_extension_tabbles;
        /// <summary>
        /// Passed as the owner window to both ui_create_tabble_on_the_fly and
        /// HandleQuickDialogKeyDown.
        /// </summary>
        public global::System.Windows.Window OwnerWindow;
        /// <summary>
        /// Passed only in the non-create branch. The create branch builds its own async around
        /// ui_create_tabble_on_the_fly and does not include this one.
        /// </summary>
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction;
        public global::Tabbles_decl.arrange_mode_quick_dialog ArrangeMode;
        /// <summary>
        /// Passed to HandleQuickDialogKeyDown unchanged; Invoke never calls it.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> on_esc_pressed;
        /// <summary>
        /// User data given to whichever of the two calls the key selects.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal QuickSelectorKeyHandler(global::System.Windows.Input.KeyEventArgs ea, global::TaggerLibCSharp.uc_quick_tabble_selector ts, bool allow_folder_tabbles, bool allow_extension_tabbles, global::System.Windows.Window wnd, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> closeDialogAndExecuteMainAction, global::Tabbles_decl.arrange_mode_quick_dialog arm, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> on_esc_pressed, global::Tabbles_decl.userData uid) {
            this.KeyArgs = ea;
            this.Selector = ts;
            this.allow_folder_tabbles = allow_folder_tabbles;
            this.allow_extension_tabbles = allow_extension_tabbles;
            this.OwnerWindow = wnd;
            this.closeDialogAndExecuteMainAction = closeDialogAndExecuteMainAction;
            this.ArrangeMode = arm;
            this.on_esc_pressed = on_esc_pressed;
            this.uid = uid;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
            // Two gestures on the same key, N, one with Alt and one with Control. A match on
            // either one counts as a create request.
            global::System.Windows.Input.KeyGesture keyGesture = new global::System.Windows.Input.KeyGesture(global::System.Windows.Input.Key.N, global::System.Windows.Input.ModifierKeys.Alt);
            global::System.Windows.Input.KeyGesture keyGesture2 = new global::System.Windows.Input.KeyGesture(global::System.Windows.Input.Key.N, global::System.Windows.Input.ModifierKeys.Control);
            // The || short-circuits, so the Control+N gesture is checked only when Alt+N does not
            // match. Matches gets a null target element and the key event as its input.
            bool createRequested = ((global::System.Windows.Input.InputGesture)keyGesture).Matches(null, (global::System.Windows.Input.InputEventArgs)this.KeyArgs) || ((global::System.Windows.Input.InputGesture)keyGesture2).Matches(null, (global::System.Windows.Input.InputEventArgs)this.KeyArgs);
            // Any other key, including N with neither modifier, takes this branch. The async from
            // HandleQuickDialogKeyDown is returned as it is, and the final null argument is passed
            // through.
            if (!createRequested) {
                return global::mainRec.HandleQuickDialogKeyDown(this.KeyArgs, this.Selector, this.allow_folder_tabbles, this.allow_extension_tabbles, this.OwnerWindow, this.closeDialogAndExecuteMainAction, this.ArrangeMode, this.on_esc_pressed, this.uid, null);
            }
            // Marked handled at once, before the returned async starts, so the key press is
            // consumed even if that async is never started or fails later.
            global::System.Windows.RoutedEventArgs routedEventArgs = (global::System.Windows.RoutedEventArgs)this.KeyArgs;
            routedEventArgs.Handled = true;
            // A null FSharpOption is None, so unless the check below finds text, no name is
            // passed.
            global::Microsoft.FSharp.Core.FSharpOption<string> typedName = null;
            // Example: "  Invoices " trims to "Invoices" and becomes Some("Invoices"). A box
            // holding only spaces trims to nothing and the option stays None.
            string text = this.Selector.txt_tabble.Text.Trim();
            if (!string.Equals(text, "")) {
                typedName = global::Microsoft.FSharp.Core.FSharpOption<string>.Some(text);
            }
            global::Microsoft.FSharp.Core.FSharpOption<string> tabbleNameToCreate = typedName;
            // The name option goes in with mainSplit2.gHideFileNamePatternToCreateRule, the
            // selector, the owner window, the arrange mode and uid, and the result is the first
            // step of the async returned below.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::mainRec.ui_create_tabble_on_the_fly(global::mainSplit2.gHideFileNamePatternToCreateRule, tabbleNameToCreate, this.Selector, this.OwnerWindow, this.ArrangeMode, this.uid);
            // Shared singleton continuation, so the async built below finishes with unit right
            // after the creation async and does no more work.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2 = global::mainRec.EmptyAsyncStarter.Instance;
            // A failure or cancellation in the creation async goes straight to the starter's
            // context, and the continuation is skipped.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::mainRec.CloseDialogBinder(computation1, part2));
        }
    }

    /// <summary>
    /// Stateless activation that reports success with unit to ctxt at once.
    /// SucceedActivationStarter wraps it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceedActivation() {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly global::mainRec.SucceedActivation Instance = new global::mainRec.SucceedActivation();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns a new async finishing immediately. As a
    /// binder it ends a sequence after its first async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedActivationStarter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SucceedActivationStarter() {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg164) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::mainRec.SucceedActivation.Instance);
        }

        internal static readonly global::mainRec.SucceedActivationStarter Instance = new global::mainRec.SucceedActivationStarter();
    }

    /// <summary>
    /// Runs computation, then the async that binder returns for its unit result, all under ctxt. It
    /// has the same structure as ComputationBinder and CloseDialogBinder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BoundComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BoundComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// First stage of a curried function of fifteen arguments. Invoke takes five of them
    /// (terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid and a dispatcher
    /// priority) and returns a TreeDrawInvocation. That object then takes five more (tree view,
    /// wrap panel, selector, a bool and a string) and returns a curried function of the last five,
    /// ending in an async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QuickFillState : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>, global::Misc.che_cosa_sto_digitando_da_tastiera, global::Tabbles_decl.suggestedTabblesComputationResult, global::Tabbles_decl.userData, global::System.Windows.Threading.DispatcherPriority, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Controls.TreeView, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Controls.WrapPanel, global::Microsoft.FSharp.Core.FSharpFunc<global::TaggerLibCSharp.uc_quick_tabble_selector, global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.matching_criterion, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.arrange_mode_quick_dialog, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Style, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.QuickOpenDisableDropDownMenu, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>>>>>>> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal QuickFillState() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Controls.TreeView, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Controls.WrapPanel, global::Microsoft.FSharp.Core.FSharpFunc<global::TaggerLibCSharp.uc_quick_tabble_selector, global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.matching_criterion, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.arrange_mode_quick_dialog, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Style, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.QuickOpenDisableDropDownMenu, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>>>>>> Invoke(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::Misc.che_cosa_sto_digitando_da_tastiera ccsddt, global::Tabbles_decl.suggestedTabblesComputationResult treeData, global::Tabbles_decl.userData uid, global::System.Windows.Threading.DispatcherPriority dp) {
            // Only captures its arguments and the factory in a new object. Nothing reads them
            // until the later stages are applied.
            return new global::mainRec.TreeDrawInvocation(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp);
        }

        /// <summary>
        /// One shared instance is enough because QuickFillState has no fields, and every call gets
        /// its own TreeDrawInvocation.
        /// </summary>
        internal static readonly global::mainRec.QuickFillState Instance = new global::mainRec.QuickFillState();
    }

    [global::System.Serializable]
    internal sealed partial class TreeDrawInvocation : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Windows.Controls.TreeView, global::System.Windows.Controls.WrapPanel, global::TaggerLibCSharp.uc_quick_tabble_selector, bool, string, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.matching_criterion, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.arrange_mode_quick_dialog, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Style, global::Microsoft.FSharp.Core.FSharpFunc<global::Misc.QuickOpenDisableDropDownMenu, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>> {
        /// <summary>
        /// Typed as the QuickFillState that QuickFillState.Invoke passes as the first constructor
        /// argument, which is itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::mainRec.QuickFillState Factory;
        /// <summary>
        /// Same type and name as the first argument of QuickFillState.Invoke: a function from unit
        /// to an async.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
        /// <summary>
        /// Same type as the ccsddt argument that QuickFillState.Invoke passes on.
        /// </summary>
        public global::Misc.che_cosa_sto_digitando_da_tastiera TypedInput;
        /// <summary>
        /// Same type and name as the treeData argument of QuickFillState.Invoke.
        /// </summary>
        public global::Tabbles_decl.suggestedTabblesComputationResult treeData;
        /// <summary>
        /// Same type and name as the uid argument of QuickFillState.Invoke.
        /// </summary>
        public global::Tabbles_decl.userData uid;
        /// <summary>
        /// Same type as the dp argument, the last of the five values that QuickFillState.Invoke
        /// passes on.
        /// </summary>
        public global::System.Windows.Threading.DispatcherPriority DispatchPriority;
    }
}

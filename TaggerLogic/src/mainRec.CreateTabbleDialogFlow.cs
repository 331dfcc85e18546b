/*
 * Builds the asynchronous flows behind a tabble-creation dialog out of F# async closures written
 * as FSharpFunc subclasses. A mouse click starts a delayed flow that shows the manage-color window
 * and then binds a save step. The dialog step shows the create window modally and picks one of
 * three paths: aborted, creation from the normal tab, or submission through SubmitNewTabbleDialog.
 * Steps are sequenced by AsyncPrimitives.Bind wrappers that run one computation and hand its unit
 * result to a binder, and the small immediate-success singletons end a branch with unit. Other
 * classes adapt curried F# callbacks to WPF Click events and keep the dialog open until the
 * extension text is non-blank.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class AsyncBindFlow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the first computation and the binder that receives its unit result; nothing runs
        /// until Invoke is called with an activation context.
        /// </summary>
        internal AsyncBindFlow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation and, once it succeeds, calls binder with its unit result and
            // continues with the async binder returns; an exception or cancellation in computation
            // goes to ctxt's handlers and binder is skipped.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder step that shows the manage-color window for the create window and then runs the save
    /// step, so saving starts only after the window's async completes.
    /// </summary>
    internal sealed class ManageColorWindowFlow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public win_create_tabble CreateWindow;

        internal ManageColorWindowFlow(Tabbles_decl.userData uid, win_create_tabble createWindow)
        {
            this.uid = uid;
            this.CreateWindow = createWindow;
        }

        /// <summary>
        /// The unit argument is ignored; a new window async and a new save step are built on each
        /// call, so every click works with the uid and window held by its own instance.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> showWindow = mainSplit2.show_manage_color_window(CreateWindow, uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> saveTabble = new SaveTabbleThenComplete(uid, CreateWindow);
            // MakeAsync only wraps the bind closure; the bind does not run until the returned
            // async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFlow(showWindow, saveTabble));
        }
    }

    /// <summary>
    /// Mouse-button handler holding the user data and create window that each click hands to a
    /// fresh ManageColorWindowFlow.
    /// </summary>
    internal sealed class CreateTabbleClickHandler
    {
        public Tabbles_decl.userData uid;
        public win_create_tabble CreateWindow;

        public CreateTabbleClickHandler(Tabbles_decl.userData uid, win_create_tabble createWindow)
        {
            this.uid = uid;
            this.CreateWindow = createWindow;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay defers calling ManageColorWindowFlow until the async starts, so the window
            // async is built as part of running the flow rather than while wiring it up.
            FSharpAsync<Unit> flow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ManageColorWindowFlow(uid, CreateWindow));
            // StartImmediate runs the flow on the calling UI thread up to its first asynchronous
            // wait; the null token means no explicit token, so the default cancellation token is
            // used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(flow), null);
        }
    }

    /// <summary>
    /// Subscribe half of an F# event adapter: adds the given delegate to the button's Click event;
    /// ButtonClickUnsubscriber5 on the same button is its counterpart.
    /// </summary>
    internal sealed class ButtonClickSubscriber5 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickSubscriber5(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // Null is the runtime representation of Unit.
            return null;
        }
    }

    internal sealed class ButtonClickUnsubscriber5 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickUnsubscriber5(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Removing a delegate that was never added leaves Click unchanged, as with any C#
            // event.
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so it can be exposed as a RoutedEventHandler.
    /// </summary>
    internal sealed class RoutedEventForwarder3
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder3(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both arguments in one call when callback is an optimized
            // two-argument closure, and otherwise applies sender and then args in turn.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class RoutedEventHandlerFactory12 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory12()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new forwarder, so two handlers made from the same
        /// callback are distinct delegates and removal needs the exact instance that was added.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventForwarder3(callback).Invoke);
        }

        /// <summary>
        /// Shared instance; the factory has no fields, so one object serves every caller.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory12 Instance = new RoutedEventHandlerFactory12();
    }

    /// <summary>
    /// OK-button handler for the create window: the dialog closes with a true result only when the
    /// extension text is non-blank.
    /// </summary>
    internal sealed class OkButtonHandler
    {
        public win_create_tabble Window;

        public OkButtonHandler(win_create_tabble window)
        {
            this.Window = window;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Trimming first means text made only of whitespace, such as "   ", counts as empty
            // and triggers the warning.
            if (string.Equals(Window.txt_extension.Text.Trim(), ""))
            {
                // Shows the localized warning through Tabbles_decl.sd and returns without setting
                // DialogResult, so the modal dialog stays open for correction.
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.please2), Tabbles_decl.sd(Resource1.inco), null, MessageBoxButton.OK, false);
                return;
            }
            // A true DialogResult is what makes ShowDialog in CreateTabbleDialogStep return true
            // and take a creation path instead of the aborted one.
            Window.DialogResult = true;
            Window.Close();
        }
    }

    /// <summary>
    /// Async body that reports success with unit to its continuation straight away, used as the
    /// last step after a bind.
    /// </summary>
    internal sealed class CompletedAsyncResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Success passes null, the runtime Unit value, to ctxt's success continuation.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncResult Instance = new CompletedAsyncResult();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an already-finished async; binding to it
    /// turns a flow into "run it, then return unit".
    /// </summary>
    internal sealed class UnitToCompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitToCompletedAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncResult.Instance);
        }

        internal static readonly UnitToCompletedAsync Instance = new UnitToCompletedAsync();
    }

    /// <summary>
    /// Same bind shape as AsyncBindFlow, used to follow the aborted continuation with the
    /// immediate-success step.
    /// </summary>
    internal sealed class AsyncBindAfterDialog : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindAfterDialog(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Second copy of the immediate-success body, paired with UnitToCompletedAsyncTwo for the
    /// normal-tab branch.
    /// </summary>
    internal sealed class CompletedAsyncResultTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncResultTwo()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncResultTwo Instance = new CompletedAsyncResultTwo();
    }

    /// <summary>
    /// Second copy of the immediate-success binder, used after the normal-tab creation async.
    /// </summary>
    internal sealed class UnitToCompletedAsyncTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitToCompletedAsyncTwo()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncResultTwo.Instance);
        }

        internal static readonly UnitToCompletedAsyncTwo Instance = new UnitToCompletedAsyncTwo();
    }

    /// <summary>
    /// Bind wrapper that runs the normal-tab creation async and then the immediate-success binder.
    /// </summary>
    internal sealed class AsyncBindAfterCreate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindAfterCreate(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Third copy of the immediate-success body, behaving like CompletedAsyncResult.
    /// </summary>
    internal sealed class CompletedAsyncResultThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncResultThree()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncResultThree Instance = new CompletedAsyncResultThree();
    }

    /// <summary>
    /// Third copy of the immediate-success binder, behaving like UnitToCompletedAsync.
    /// </summary>
    internal sealed class UnitToCompletedAsyncThree : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitToCompletedAsyncThree()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncResultThree.Instance);
        }

        internal static readonly UnitToCompletedAsyncThree Instance = new UnitToCompletedAsyncThree();
    }

    /// <summary>
    /// Bind wrapper with the same behaviour as AsyncBindAfterDialog.
    /// </summary>
    internal sealed class AsyncBindAfterDelay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindAfterDelay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Fourth copy of the immediate-success body, behaving like CompletedAsyncResult.
    /// </summary>
    internal sealed class CompletedAsyncResultFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal CompletedAsyncResultFour()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedAsyncResultFour Instance = new CompletedAsyncResultFour();
    }

    /// <summary>
    /// Fourth copy of the immediate-success binder, behaving like UnitToCompletedAsync.
    /// </summary>
    internal sealed class UnitToCompletedAsyncFour : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitToCompletedAsyncFour()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedAsyncResultFour.Instance);
        }

        internal static readonly UnitToCompletedAsyncFour Instance = new UnitToCompletedAsyncFour();
    }

    /// <summary>
    /// Bind wrapper with the same behaviour as AsyncBindFlow.
    /// </summary>
    internal sealed class AsyncBindAfterFlow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindAfterFlow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder step that shows the create-tabble dialog modally and routes its outcome either to
    /// cont or to a creation helper.
    /// </summary>
    internal sealed class CreateTabbleDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Continuation that receives the dialog's outcome; the aborted branch calls it directly
        /// with RctAborted, while the other branches pass it on to the helper they call.
        /// </summary>
        public FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont;
        public win_create_tabble CreateWindow;

        internal CreateTabbleDialogStep(Tabbles_decl.userData uid, FSharpFunc<mainSplit1.resCreateTabble, FSharpAsync<Unit>> cont, win_create_tabble createWindow)
        {
            this.uid = uid;
            this.cont = cont;
            this.CreateWindow = createWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ShowDialog blocks this thread until the window closes; OkButtonHandler sets a true
            // result, and closing any other way gives false or null.
            bool? dialogResult = CreateWindow.ShowDialog();
            // Both false and null count as not confirmed, so every close other than through OK
            // leads to RctAborted.
            if (!Misc.nullableIsTrue(dialogResult))
            {
                FSharpAsync<Unit> aborted = cont.Invoke(mainSplit1.resCreateTabble.RctAborted);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindAfterDialog(aborted, UnitToCompletedAsync.Instance));
            }

            if (CreateWindow.ti_normal.IsSelected)
            {
                int category;
                // With no category picked, the user's generic color id is used; an empty combo
                // gives uid.udIdColorGeneric.
                if (CreateWindow.cmb_normal_category.SelectedItem == null)
                {
                    category = uid.udIdColorGeneric;
                }
                else
                {
                    category = ((cat_combo_item_color)CreateWindow.cmb_normal_category.SelectedItem).cat;
                }
                // The name is trimmed, but the file-name pattern is passed exactly as typed,
                // including any surrounding spaces.
                string name = CreateWindow.txt_normal_name.Text.Trim();
                string fileNamePattern = CreateWindow.txtFileNamePattern.Text;
                // The window's current Topmost flag is read here and passed along with the other
                // values; cont is handed on rather than called here.
                FSharpAsync<Unit> create = uiCreateNewTabbleWithDialogPart2ChecksLabel2(name, CreateWindow, CreateWindow.Topmost, category, fileNamePattern, uid, cont);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindAfterCreate(create, UnitToCompletedAsyncTwo.Instance));
            }

            // Any other selected tab goes to SubmitNewTabbleDialog with null as its last argument,
            // and its async is returned as is, without an extra completion bind.
            return SubmitNewTabbleDialog(uid, cont, CreateWindow, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns a prebuilt async, letting a fixed second
    /// computation follow a first one through Bind.
    /// </summary>
    internal sealed class ReturnPendingComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnPendingComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Returns the same stored async object on every call instead of building a new one.
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2; paired with ReturnPendingComputation, this sequences two
    /// prebuilt computations.
    /// </summary>
    internal sealed class AsyncBindTwoParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindTwoParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // part2 runs only if computation1 succeeds; a failure or cancellation in computation1
            // goes to ctxt instead.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }
}

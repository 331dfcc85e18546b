/*
 * Connects a Retrieve button on an Active Directory credentials dialog to an F# async workflow,
 * and supplies the small function objects that the F# event and async primitives need. A click
 * handler built from ActiveDirectoryImportStarter creates a delayed workflow and starts it on the
 * calling thread. When that workflow runs, it shows the credentials dialog modally; a Retrieve
 * click fills three shared option references and closes the dialog. The workflow goes on to
 * continueImportActiveDir, followed by a unit-returning step, only if all three references were
 * filled; otherwise it ends empty. The remaining classes hold the state for fetching a list of
 * activation-key summaries.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Defines users dialogs .
/// </summary>
public static partial class usersDialog
{
    /// <summary>
    /// Adds a handler to the captured button's Click event when invoked, so it can serve as the
    /// "add" function of an F# event built by RuntimeHelpers.CreateEvent.
    /// </summary>
    internal sealed class ButtonClickAdder3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickAdder3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            // F# represents unit as null, so returning null is the unit result the FSharpFunc
            // signature requires.
            return null;
        }
    }

    /// <summary>
    /// The matching "remove" function: it detaches the given delegate from the same button's Click,
    /// so an event built from the pair stays symmetric.
    /// </summary>
    internal sealed class ButtonClickRemover3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickRemover3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback (sender, then args) so that it can be exposed as an ordinary
    /// two-argument .NET method.
    /// </summary>
    internal sealed class RoutedEventCallback
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallback(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both curried arguments in one call instead of building the
            // intermediate partial function.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Converts a curried F# callback into a RoutedEventHandler; this is the third argument
    /// CreateEvent needs, alongside an adder and a remover.
    /// </summary>
    internal sealed class ImportFromActiveDirClickFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly ImportFromActiveDirClickFactory Instance = new ImportFromActiveDirClickFactory();

        internal ImportFromActiveDirClickFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // A fresh wrapper object is made for each callback, so every returned delegate targets
            // its own closure.
            return new RoutedEventHandler(new RoutedEventCallback(callback).Invoke);
        }
    }

    /// <summary>
    /// Click adder for the credentials dialog's Retrieve button; ActiveDirectoryImportAsync passes
    /// it to CreateEvent.
    /// </summary>
    internal sealed class RetrieveButtonClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RetrieveButtonClickAdder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Click remover paired with RetrieveButtonClickAdder for the same event.
    /// </summary>
    internal sealed class RetrieveButtonClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RetrieveButtonClickRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to the (sender, args) delegate shape for the Retrieve button
    /// event.
    /// </summary>
    internal sealed class RoutedEventCallbackWrapper
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Handler factory used with the Retrieve adder and remover; each call wraps the callback in a
    /// new RoutedEventCallbackWrapper.
    /// </summary>
    internal sealed class RoutedEventHandlerCreator : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly RoutedEventHandlerCreator Instance = new RoutedEventHandlerCreator();

        internal RoutedEventHandlerCreator()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Click handler for Retrieve that moves what the user typed into references shared with
    /// ActiveDirectoryImportAsync, which reads them after the modal dialog returns.
    /// </summary>
    internal sealed class CredentialsOkHandler
    {
        public wndActiveDirectoryInputCredentials CredentialsWindow;
        public FSharpRef<FSharpOption<string>> domain;
        public FSharpRef<FSharpOption<string>> username;
        public FSharpRef<FSharpOption<string>> pwd;

        public CredentialsOkHandler(wndActiveDirectoryInputCredentials CredentialsWindow, FSharpRef<FSharpOption<string>> domain, FSharpRef<FSharpOption<string>> username, FSharpRef<FSharpOption<string>> pwd)
        {
            this.CredentialsWindow = CredentialsWindow;
            this.domain = domain;
            this.username = username;
            this.pwd = pwd;
        }

        /// <summary>
        /// Each reference goes from None (null) to Some only here, so a filled reference means the
        /// user pressed Retrieve rather than closing the dialog another way.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Values are trimmed before storing, so " CORP " becomes "CORP"; an empty box still
            // yields Some with an empty string.
            domain.contents = FSharpOption<string>.Some(CredentialsWindow.txtDomain.Text.Trim());
            username.contents = FSharpOption<string>.Some(CredentialsWindow.txtUserName.Text.Trim());
            // The password is also trimmed, so leading or trailing spaces in it are dropped.
            pwd.contents = FSharpOption<string>.Some(CredentialsWindow.txtPwd.Password.Trim());
            // Closing the dialog ends the blocking ShowDialog call in
            // ActiveDirectoryImportAsync.Invoke, which then reads the references.
            CredentialsWindow.Close();
        }
    }

    /// <summary>
    /// Async body that completes at once with unit (null); it is shared through the static
    /// Instance.
    /// </summary>
    internal sealed class UnitAsyncSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitAsyncSuccess Instance = new UnitAsyncSuccess();

        internal UnitAsyncSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async finishing immediately with unit;
    /// ActiveDirectoryImportAsync uses it as the step after the import.
    /// </summary>
    internal sealed class UnitToAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitToAsyncFactory UnitToAsyncFactoryInstance = new UnitToAsyncFactory();

        internal UnitToAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // MakeAsync turns the activation function into an FSharpAsync without running it; it
            // runs when the workflow reaches this step.
            return AsyncPrimitives.MakeAsync<Unit>(UnitAsyncSuccess.Instance);
        }
    }

    /// <summary>
    /// Activation function that runs one unit computation and then the async returned by the
    /// binder, passing the continuation context through.
    /// </summary>
    internal sealed class AsyncUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncUnitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation with ctxt, and when it succeeds it calls binder with its
            // unit result and continues with that async.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed import workflow. It captures the users window and seven callbacks of
    /// generic type, which it forwards unchanged to continueImportActiveDir.
    /// </summary>
    internal sealed class ActiveDirectoryImportAsync<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateTabble> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitComboArrange initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public wndUsers OwnerWindow;

        internal ActiveDirectoryImportAsync(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitComboArrange initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, wndUsers OwnerWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.OwnerWindow = OwnerWindow;
        }

        /// <summary>
        /// Runs when the delayed workflow is started, on the thread that started it, so the dialog
        /// below is created and shown there.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var credentialsWindow = new wndActiveDirectoryInputCredentials();
            // The users window is set as owner before the dialog is shown modally.
            Misc.setOwnerSafe(credentialsWindow, OwnerWindow);

            // Each reference starts as None (null in F# interop) and stays so unless the Retrieve
            // handler runs.
            var domain = new FSharpRef<FSharpOption<string>>(null);
            var username = new FSharpRef<FSharpOption<string>>(null);
            var pwd = new FSharpRef<FSharpOption<string>>(null);

            Button retrieveButton = credentialsWindow.btnRetrieve;
            // Builds an F# event over the Retrieve button's Click from the adder, the remover and
            // the handler factory; AddHandler on it passes the delegate to the adder.
            var retrieveClick = (IDelegateEvent<RoutedEventHandler>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new RetrieveButtonClickAdder(retrieveButton),
                new RetrieveButtonClickRemover(retrieveButton),
                RoutedEventHandlerCreator.Instance);
            // The handler shares the three references with this method, which is how the dialog's
            // input gets back here.
            retrieveClick.AddHandler(new RoutedEventHandler(new CredentialsOkHandler(credentialsWindow, domain, username, pwd).Invoke));

            // Blocks until the dialog closes, either through the Retrieve handler's Close or by
            // any other means of dismissal.
            credentialsWindow.ShowDialog();

            FSharpOption<string> enteredDomain = domain.contents;
            FSharpOption<string> enteredUserName = username.contents;
            FSharpOption<string> enteredPwd = pwd.contents;

            // All three must be Some; since the handler sets all of them together, in practice
            // this tests whether Retrieve was pressed.
            if (enteredDomain != null && enteredUserName != null && enteredPwd != null)
            {
                // The import workflow is built here, but nothing in it runs until the returned
                // async is executed.
                FSharpAsync<Unit> importComputation = continueImportActiveDir<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateTabble>(
                    enteredDomain.Value, enteredUserName.Value, enteredPwd.Value, OwnerWindow,
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick,
                    onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2,
                    ui_create_tabble_on_the_fly);
                // Runs the import and then UnitToAsyncFactory's immediate unit result, so the
                // workflow completes with unit after the import finishes.
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitBind(importComputation, UnitToAsyncFactory.UnitToAsyncFactoryInstance));
            }

            // Without credentials the workflow does nothing and completes at once.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Holds what the Active Directory import click needs; its Invoke is meant to be attached as a
    /// RoutedEventHandler.
    /// </summary>
    internal sealed class ActiveDirectoryImportStarter<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateTabble>
    {
        public TComputeOrdered computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitComboArrange initComboArrangeQuick;
        public TOnTextChanged onTextChangedInQuickDialog_RebuildList;
        public TOnKeyDown onTextBoxKeyDownQuick;
        public TOpenContextMenu openTabbleContextMenu2;
        public TCreateTabble ui_create_tabble_on_the_fly;
        public wndUsers OwnerWindow;

        public ActiveDirectoryImportStarter(TComputeOrdered computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitComboArrange initComboArrangeQuick, TOnTextChanged onTextChangedInQuickDialog_RebuildList, TOnKeyDown onTextBoxKeyDownQuick, TOpenContextMenu openTabbleContextMenu2, TCreateTabble ui_create_tabble_on_the_fly, wndUsers OwnerWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.OwnerWindow = OwnerWindow;
        }

        /// <summary>
        /// For each click, builds a new workflow, so a second click shows the credentials dialog
        /// again and starts its own import.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay postpones creating the dialog until the workflow is started, not when it is
            // built.
            FSharpAsync<Unit> importWorkflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ActiveDirectoryImportAsync<TComputeOrdered, TSizeQuickOpen, TInitComboArrange, TOnTextChanged, TOnKeyDown, TOpenContextMenu, TCreateTabble>(
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick,
                    onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2,
                    ui_create_tabble_on_the_fly, OwnerWindow));
            // StartImmediate runs the workflow on the clicking thread up to its first asynchronous
            // wait, so the dialog opens synchronously; the null token selects the default
            // cancellation token, and the workflow first passes through
            // Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(importWorkflow), null);
        }
    }

    /// <summary>
    /// Click adder for an import button, of the same shape as the other adders.
    /// </summary>
    internal sealed class ImportButtonClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ImportButtonClickAdder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remover matching ImportButtonClickAdder.
    /// </summary>
    internal sealed class ImportButtonClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ImportButtonClickRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Exposes a curried F# callback as a two-argument method for an import button's Click
    /// delegate.
    /// </summary>
    internal sealed class ImportCallbackWrapper
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ImportCallbackWrapper(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Factory that wraps a curried callback into a RoutedEventHandler through
    /// ImportCallbackWrapper.
    /// </summary>
    internal sealed class ImportHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly ImportHandlerFactory Instance = new ImportHandlerFactory();

        internal ImportHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ImportCallbackWrapper(callback).Invoke);
        }
    }

    /// <summary>
    /// Async body that completes immediately with the captured summary list; the list is fixed when
    /// the object is constructed.
    /// </summary>
    internal sealed class SummaryListSuccess : FSharpFunc<AsyncActivation<FSharpList<summarizeActivationKeysOfUsersResult>>, AsyncReturn>
    {
        public FSharpList<summarizeActivationKeysOfUsersResult> summ;

        internal SummaryListSuccess(FSharpList<summarizeActivationKeysOfUsersResult> summ)
        {
            this.summ = summ;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<summarizeActivationKeysOfUsersResult>> ctxt)
        {
            // Success hands summ straight to the success continuation in ctxt.
            return AsyncActivation<FSharpList<summarizeActivationKeysOfUsersResult>>.Success(ctxt, summ);
        }
    }

    internal sealed partial class SummaryFetchAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>>
    {
        /// <summary>
        /// Database context and user captured for the summary fetch.
        /// </summary>
        public tabblesEntities Database;
        public userData CurrentUser;

        internal SummaryFetchAsync(tabblesEntities Database, userData CurrentUser)
        {
            this.Database = Database;
            this.CurrentUser = CurrentUser;
        }
    }

    /// <summary>
    /// Activation function that runs a unit computation first and then the binder's async, which
    /// produces the list of activation-key summaries.
    /// </summary>
    internal sealed class SummaryAsyncBind : FSharpFunc<AsyncActivation<FSharpList<summarizeActivationKeysOfUsersResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>> binder;

        internal SummaryAsyncBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<summarizeActivationKeysOfUsersResult>> ctxt)
        {
            // Bind's result type is the summary list and its input type is unit, matching the
            // binder declared above.
            return AsyncPrimitives.Bind<FSharpList<summarizeActivationKeysOfUsersResult>, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class SummaryFetchFunc : FSharpFunc<Unit, FSharpAsync<FSharpList<summarizeActivationKeysOfUsersResult>>>
    {
        /// <summary>
        /// Database context captured for this summary fetch, which does not capture a user.
        /// </summary>
        public tabblesEntities Database;

        internal SummaryFetchFunc(tabblesEntities Database)
        {
            this.Database = Database;
        }
    }
}

/*
 * Adapts WPF routed events on menu items and buttons to F# functions, and supplies the click
 * actions for the file panel's path, disk and advanced menu entries. Each control event has an
 * attacher and detacher pair that add or remove a RoutedEventHandler on one captured control, and
 * a handler factory that turns a curried F# callback into a RoutedEventHandler. The three are
 * handed together to RuntimeHelpers.CreateEvent. Click runners start file actions as asynchronous
 * work, and one opener shows a modal dialog with a file's machine, organization and path. The
 * remaining closures build the disk-info menu entry and chain two asynchronous steps so the second
 * runs after the first.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit3
{
    internal sealed partial class RemoveAdvancedSubmenuOpened : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// Removal matches by delegate equality (same target and method), so only a handler equal
        /// to one added earlier is detached; any other delegate leaves the subscription list
        /// unchanged.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mAdvanced.SubmenuOpened -= eventDelegate;
            // F# represents unit as null, so returning null is the unit result of this function.
            return null;
        }
    }

    /// <summary>
    /// Wraps a curried F# callback so it can be bound as the method of a RoutedEventHandler
    /// delegate.
    /// </summary>
    internal sealed class SubmenuCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public SubmenuCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast applies both arguments in one call rather than applying sender first and
            // then calling the returned function with args.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns an F# callback into a RoutedEventHandler. CreateEvent needs it only when an observer
    /// subscribes; AddHandler and RemoveHandler pass delegates straight to the attacher and
    /// detacher.
    /// </summary>
    internal sealed class SubmenuHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// The factory keeps no state, so one shared instance serves every event built from it.
        /// </summary>
        internal static readonly SubmenuHandlerFactory Instance = new SubmenuHandlerFactory();

        internal SubmenuHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new SubmenuCallbackInvoker(callback).Invoke);
        }
    }

    internal static class HandledMarker
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            // Marking the routed event handled stops later handlers on the route from receiving it
            // unless they registered for handled events too.
            ea.Handled = true;
        }
    }

    /// <summary>
    /// Add half of the Click event pair for the copy-path menu item; its detacher must be given the
    /// same delegate to undo the subscription.
    /// </summary>
    internal sealed class CopyPathClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mCopyPathToClip;

        internal CopyPathClickAttacher(MenuItem mCopyPathToClip)
        {
            this.mCopyPathToClip = mCopyPathToClip;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mCopyPathToClip.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half of the copy-path Click pair, bound to the same menu item as its attacher.
    /// </summary>
    internal sealed class CopyPathClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mCopyPathToClip;

        internal CopyPathClickDetacher(MenuItem mCopyPathToClip)
        {
            this.mCopyPathToClip = mCopyPathToClip;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mCopyPathToClip.Click -= eventDelegate;
            return null;
        }
    }

    internal sealed class CopyPathCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CopyPathCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class CopyPathHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly CopyPathHandlerFactory Instance = new CopyPathHandlerFactory();

        internal CopyPathHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CopyPathCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Captures the user data so each click can pass it, with the sender and event args, to
    /// mainRec.file_action_clicked.
    /// </summary>
    internal sealed class FileActionClickRunner
    {
        public Tabbles_decl.userData uid;

        public FileActionClickRunner(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // file_action_clicked only builds the asynchronous action; nothing runs until it is
            // started on the next line.
            FSharpAsync<Unit> action = mainRec.file_action_clicked(uid, s, ea);
            // StartImmediate runs the wrapped action on the calling UI thread up to its first
            // asynchronous wait, with no cancellation token supplied; the wrapper reports failures
            // other than cancellation instead of letting them escape the click handler.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(action), FSharpOption<CancellationToken>.None);
        }
    }

    /// <summary>
    /// Same add logic as CopyPathClickAttacher, kept as a separate instance bound to its own
    /// captured menu item.
    /// </summary>
    internal sealed class CopyPathClickAttacherSecond : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mCopyPathToClip;

        internal CopyPathClickAttacherSecond(MenuItem mCopyPathToClip)
        {
            this.mCopyPathToClip = mCopyPathToClip;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mCopyPathToClip.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class CopyPathClickDetacherSecond : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mCopyPathToClip;

        internal CopyPathClickDetacherSecond(MenuItem mCopyPathToClip)
        {
            this.mCopyPathToClip = mCopyPathToClip;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mCopyPathToClip.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Wraps an F# callback for the show-disk event in the same way as the other invokers.
    /// </summary>
    internal sealed class ShowDiskCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ShowDiskCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class ShowDiskHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly ShowDiskHandlerFactory Instance = new ShowDiskHandlerFactory();

        internal ShowDiskHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ShowDiskCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Same click behaviour as FileActionClickRunner, with its own captured user data.
    /// </summary>
    internal sealed class FileActionClickRunnerSecond
    {
        public Tabbles_decl.userData uid;

        public FileActionClickRunnerSecond(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> action = mainRec.file_action_clicked(uid, s, ea);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(action), FSharpOption<CancellationToken>.None);
        }
    }

    /// <summary>
    /// Add half of the Click event pair for the disk-info menu item.
    /// </summary>
    internal sealed class ShowDiskInfoClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mShowDiskInfo;

        internal ShowDiskInfoClickAttacher(MenuItem mShowDiskInfo)
        {
            this.mShowDiskInfo = mShowDiskInfo;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mShowDiskInfo.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Remove half of the disk-info Click pair; it detaches only a delegate equal to one previously
    /// attached.
    /// </summary>
    internal sealed class ShowDiskInfoClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public MenuItem mShowDiskInfo;

        internal ShowDiskInfoClickDetacher(MenuItem mShowDiskInfo)
        {
            this.mShowDiskInfo = mShowDiskInfo;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mShowDiskInfo.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Wraps an F# callback for a menu-open event as a RoutedEventHandler target.
    /// </summary>
    internal sealed class MenuOpenCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public MenuOpenCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class MenuOpenHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly MenuOpenHandlerFactory Instance = new MenuOpenHandlerFactory();

        internal MenuOpenHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new MenuOpenCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Add half of a Click event pair for any button; FileInfoDialogOpener uses it for the dialog's
    /// OK button.
    /// </summary>
    internal sealed class ButtonClickAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickAttacher(Button eventTarget)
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
    /// Remove half of the button Click pair, holding the same button as the attacher.
    /// </summary>
    internal sealed class ButtonClickDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickDetacher(Button eventTarget)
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
    /// Wraps an F# callback for a button click as a RoutedEventHandler target.
    /// </summary>
    internal sealed class ButtonClickCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public ButtonClickCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Stateless factory for button click handlers, shared through Instance.
    /// </summary>
    internal sealed class ButtonClickHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly ButtonClickHandlerFactory Instance = new ButtonClickHandlerFactory();

        internal ButtonClickHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new ButtonClickCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Holds the dialog so its OK handler can close it.
    /// </summary>
    internal sealed class CloseWindowHandler
    {
        public wndShowDiskId wndInfo;

        public CloseWindowHandler(wndShowDiskId wndInfo)
        {
            this.wndInfo = wndInfo;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Closing a window opened with ShowDialog ends the modal loop, so the pending
            // ShowDialog call returns.
            wndInfo.Close();
        }
    }

    /// <summary>
    /// Captures the owning panel and the file record so each click opens a fresh dialog for that
    /// file.
    /// </summary>
    internal sealed class FileInfoDialogOpener
    {
        public wnd_file_panel fp;
        public Tabbles_decl.fileInDbFormat fi;

        public FileInfoDialogOpener(wnd_file_panel fp, Tabbles_decl.fileInDbFormat fi)
        {
            this.fp = fp;
            this.fi = fi;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // A new window is built on every click because a closed WPF window cannot be shown
            // again.
            wndShowDiskId window = new wndShowDiskId();
            // The owner is set before ShowDialog, because the dialog is shown only at the end of
            // this method.
            Misc.setOwnerSafe(window, fp);
            window.txtMachineName.Text = fi.fiMachineName;
            window.txtOrganization.Text = fi.fiOrganization.ToString();
            window.txtPath.Text = fi.fiPath;
            Button okButton = window.btnOk;
            // AddHandler passes the delegate straight to ButtonClickAttacher, so OK is wired to
            // close the window; the factory would only be used by an observer subscription.
            Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new ButtonClickAttacher(okButton),
                new ButtonClickDetacher(okButton),
                ButtonClickHandlerFactory.Instance)
                .AddHandler(new RoutedEventHandler(new CloseWindowHandler(window).Invoke));
            // Blocks this handler until the dialog closes, either through OK or the window's own
            // close.
            window.ShowDialog();
        }
    }

    /// <summary>
    /// Runs the step that gives the disk-info item its localized header and places it under the
    /// Advanced submenu.
    /// </summary>
    internal sealed class DelayedPathMenu : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public MenuItem mAdvanced;
        public MenuItem mShowDiskInfo;

        internal DelayedPathMenu(MenuItem mAdvanced, MenuItem mShowDiskInfo)
        {
            this.mAdvanced = mAdvanced;
            this.mShowDiskInfo = mShowDiskInfo;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The header text comes from Resource1 through Tabbles_decl.sd.
            mShowDiskInfo.Header = Tabbles_decl.sd(Resource1.seeWhichDiskContainsThisFile);
            // This touches WPF controls, so the async it belongs to must be started on the UI
            // thread.
            mAdvanced.Items.Add(mShowDiskInfo);
            // Zero is an already-completed async with unit result, so the side effects above
            // happen when Invoke runs, not when the result is awaited.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that ignores the unit result of an earlier step and hands back the stored
    /// computation as the next one to run.
    /// </summary>
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Sequences two async steps: when started with an activation context, it runs computation1 and
    /// then continues with whatever part2 returns.
    /// </summary>
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal AsyncBindContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation1 in the caller's context and passes its unit result to part2.
            // Paired with ReturnComputation3 as part2, this makes computation2 run only after
            // computation1 completes.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class MenuBuildClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Selection is an immutable F# list of the chosen items; with the panel and the two menu
        /// items it forms the state captured for building the menu.
        /// </summary>
        public FSharpList<Tabbles_decl.ctInDbFormat> Selection;
        public wnd_file_panel FilePanel;
        public MenuItem mAdvanced;
        public MenuItem mCopyPathToClip;

        internal MenuBuildClosure(FSharpList<Tabbles_decl.ctInDbFormat> selection, wnd_file_panel filePanel, MenuItem mAdvanced, MenuItem mCopyPathToClip)
        {
            this.Selection = selection;
            this.FilePanel = filePanel;
            this.mAdvanced = mAdvanced;
            this.mCopyPathToClip = mCopyPathToClip;
        }
    }
}

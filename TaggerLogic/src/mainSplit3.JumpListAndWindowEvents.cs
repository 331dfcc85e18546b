/*
 * Builds, as F# function objects and plain delegate targets, the pieces a file panel window and
 * the application use: a search started by a panel click, the taskbar jump list, a visibility rule
 * for one-click popups, and adapters that attach or detach WPF event handlers. Async work is made
 * by wrapping a computation and a continuation in an activation passed to
 * AsyncPrimitives.MakeAsync, and is started with FSharpAsync.StartImmediate inside
 * Misc.catchAsyncExcAndShowCrashExceptCanceled. Jump-list setup is bound after
 * Tabbles_decl.disp(), so it runs only once that computation has finished. Event adapters come as
 * adder/remover pairs over one target, plus a factory that turns a curried F# callback into a .NET
 * delegate.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shell;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class mainSplit3
{
    /// <summary>
    /// Activation that finishes its async at once with the unit result; the single shared Instance
    /// is reused because it holds no state.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SucceedUnitActivation Instance = new SucceedUnitActivation();

        internal SucceedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit is represented by null, so null is the success value here.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns an async that completes immediately,
    /// used to end a bound chain with unit.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();

        internal ReturnUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit arg)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SucceedUnitActivation.Instance);
        }
    }

    /// <summary>
    /// Runs computation under the given activation context, then hands its unit result to binder,
    /// whose async decides how the whole chain completes.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Holds the panel and user data captured at click time so the search can be built later, when
    /// the delayed async actually runs.
    /// </summary>
    [Serializable]
    internal sealed class SearchPanelLauncher : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        internal SearchPanelLauncher(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.phTabble wst = uid.udWorkspaceTabble;
            // The origin uses Htwagf_none from the ground floor, so no ground-floor hint is
            // carried into the search.
            Tabbles_decl.TabOrigin htwa = Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none);
            // Init data for the workspace tabble: the literal first argument is passed as it
            // stands, the name option is "--ws", the colour and user name come from the user data,
            // and the trailing int option is None.
            var ak = new Tabbles_decl.initTabbleElementData(
                "--unused-fi9kf4if4r",
                FSharpOption<string>.Some("--ws"),
                false, true, uid.udColorGeneric,
                false, FSharpOption<string>.Some(uid.udUserName), false, (FSharpOption<int>)null
            );
            // Searches the workspace tabble in this panel with the save flag set to true, no item
            // to highlight (null means None) and the file filter reset.
            FSharpAsync<Unit> search = mainRec.activateSearchFp(wst, htwa, true, fp, null, Misc.reset_file_filter.Rf_reset_filter, uid, ak);
            // Binding the search to ReturnUnitAsync gives an async that completes with unit only
            // after the search has completed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation2(search, ReturnUnitAsync.Instance));
        }
    }

    /// <summary>
    /// Target for a MouseButtonEventHandler on the panel; each click starts a fresh search.
    /// </summary>
    [Serializable]
    internal sealed class PanelClickHandler
    {
        public wnd_file_panel fp;
        public Tabbles_decl.userData uid;

        public PanelClickHandler(wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            this.fp = fp;
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay puts the call to SearchPanelLauncher inside the async, so an exception thrown
            // while building the search surfaces through the async and reaches the wrapper on the
            // next line.
            FSharpAsync<Unit> search = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SearchPanelLauncher(fp, uid));
            // StartImmediate runs synchronously on the clicking thread until the first
            // asynchronous wait; the null token selects the default cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(search), (FSharpOption<CancellationToken>)null);
        }
    }

    /// <summary>
    /// Replaces the application's taskbar jump list with four tasks that relaunch tagger.exe with a
    /// command-line argument.
    /// </summary>
    [Serializable]
    internal sealed class JumpListSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly JumpListSetup Instance = new JumpListSetup();

        internal JumpListSetup()
        {
        }

        /// <summary>
        /// Every task points at the same executable and differs only in title and argument;
        /// IconResourceIndex is -1 and no IconResourcePath is set.
        /// </summary>
        private static JumpTask makeTask(string title, string taggerAppPath, string arguments)
        {
            JumpTask jumpTask = new JumpTask();
            jumpTask.Title = title;
            jumpTask.IconResourceIndex = -1;
            jumpTask.ApplicationPath = taggerAppPath;
            jumpTask.Arguments = arguments;
            return jumpTask;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            JumpList jumpList = new JumpList();
            // Registering the new list on Application.Current drops any list set earlier; its
            // items reach the shell only when Apply runs below.
            JumpList.SetJumpList(Application.Current, jumpList);
            // The folder of the executing assembly is used, with "C:\\Unavailable" handed to the
            // helper as its default, and tagger.exe is looked for there.
            string directoryName = Tabbles_decl.GetDirectoryNameOrDefault(Assembly.GetExecutingAssembly().Location, "C:\\Unavailable");
            string taggerAppPath = Path.Combine(directoryName, "tagger.exe");
            // Titles come from resources through Tabbles_decl.sd; the order of these Add calls is
            // the order the tasks appear in the list.
            jumpList.JumpItems.Add(makeTask(Tabbles_decl.sd(TaggerLibCSharp.Resource1.newWindow), taggerAppPath, "open_new_window"));
            jumpList.JumpItems.Add(makeTask(Tabbles_decl.sd(TaggerLibCSharp.Resource1.quick_open_tabbles_shortc2), taggerAppPath, "quick_open"));
            jumpList.JumpItems.Add(makeTask(Tabbles_decl.sd(TaggerLibCSharp.Resource1.recentlyTaggedFiles), taggerAppPath, "recently_tagged"));
            jumpList.JumpItems.Add(makeTask(Tabbles_decl.sd(TaggerLibCSharp.Resource1.exit_tabbles), taggerAppPath, "exit"));
            // Apply must come after all items are added, since later additions are not shown until
            // Apply is called again.
            jumpList.Apply();
            // All work above has already run synchronously, so an async that completes at once
            // with unit is returned.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same bind as BindComputation2: runs computation, then passes its unit result to binder.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs the async from Tabbles_decl.disp() first and only then invokes JumpListSetup, so the
    /// jump list is built after that step completes and on whatever thread it resumes on.
    /// </summary>
    [Serializable]
    internal sealed class DisposeThenJumpList : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DisposeThenJumpList Instance = new DisposeThenJumpList();

        internal DisposeThenJumpList()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A new disp() async is obtained each time this runs, not cached.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncComputation(dispatch, JumpListSetup.Instance));
        }
    }

    /// <summary>
    /// Wraps DisposeThenJumpList in Delay so disp() is not called when this async value is made,
    /// only each time it is started.
    /// </summary>
    [Serializable]
    internal sealed class DelayedJumpListSetup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly DelayedJumpListSetup Instance = new DelayedJumpListSetup();

        internal DelayedJumpListSetup()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(DisposeThenJumpList.Instance);
        }
    }

    /// <summary>
    /// Decides whether one-click popups are shown from the shared
    /// mainSplit1.gDisableOneClickPopupsUntil value.
    /// </summary>
    [Serializable]
    internal sealed class OneClickPopupVisibility : FSharpFunc<Unit, Visibility>
    {
        internal static readonly OneClickPopupVisibility Instance = new OneClickPopupVisibility();

        internal OneClickPopupVisibility()
        {
        }

        public override Visibility Invoke(Unit unitVar0)
        {
            FSharpOption<DateTime> disabledUntil = mainSplit1.gDisableOneClickPopupsUntil;
            // No timestamp set means popups are collapsed.
            if (disabledUntil == null)
            {
                return Visibility.Collapsed;
            }

            // Strict comparison: with the value set to 10:00, at 09:59 and at exactly 10:00 the
            // result is Visible, at 10:01 it is Collapsed.
            if (DateTime.Now > disabledUntil.Value)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Subscribes a handler to the panel's Window.Activated event; WindowActivatedRemover can
    /// detach it only when given the same delegate instance.
    /// </summary>
    [Serializable]
    internal sealed class WindowActivatedAdder : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        internal WindowActivatedAdder(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)fp).Activated += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class WindowActivatedRemover : FSharpFunc<EventHandler, Unit>
    {
        public wnd_file_panel fp;

        internal WindowActivatedRemover(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            ((Window)fp).Activated -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to the EventHandler signature; InvokeFast applies both
    /// arguments in one call instead of two partial applications.
    /// </summary>
    [Serializable]
    internal sealed class EventHandlerCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public EventHandlerCallbackInvoker(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, EventArgs delegateArg1)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class EventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();

        internal EventHandlerFactory()
        {
        }

        /// <summary>
        /// A new invoker and delegate are made on every call, so two handlers built from the same
        /// callback are separate instances and cannot remove each other.
        /// </summary>
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new EventHandlerCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// EventHandler target that starts MiscAfterDb.maybeShowNag with the panel passed as the owner
    /// window option.
    /// </summary>
    [Serializable]
    internal sealed class ShowNagHandler
    {
        public wnd_file_panel fp;

        public ShowNagHandler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, EventArgs ea)
        {
            FSharpAsync<Unit> nag = MiscAfterDb.maybeShowNag(FSharpOption<Window>.Some((Window)fp));
            // Started immediately on the raising thread inside the same crash-reporting wrapper
            // used for panel clicks.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(nag), (FSharpOption<CancellationToken>)null);
        }
    }

    /// <summary>
    /// Attaches to PreviewMouseLeftButtonDown, the tunnelling event that fires before the button
    /// handles the press itself.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseDownAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Button eventTarget;

        internal PreviewMouseDownAdder(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches from the same event; the delegate must be the instance that was added, or nothing
    /// is removed.
    /// </summary>
    [Serializable]
    internal sealed class PreviewMouseDownRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Button eventTarget;

        internal PreviewMouseDownRemover(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# mouse callback to the MouseButtonEventHandler signature.
    /// </summary>
    [Serializable]
    internal sealed class MouseButtonCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class MouseButtonHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly MouseButtonHandlerFactory3 Instance = new MouseButtonHandlerFactory3();

        internal MouseButtonHandlerFactory3()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // Like the other factories, each call yields a fresh delegate.
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Attaches a handler to the context menu's Closed event.
    /// </summary>
    [Serializable]
    internal sealed class ContextMenuClosedAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public ContextMenu cm;

        internal ContextMenuClosedAdder(ContextMenu cm)
        {
            this.cm = cm;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            cm.Closed += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches from Closed; needs the exact delegate that was added.
    /// </summary>
    [Serializable]
    internal sealed class ContextMenuClosedRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public ContextMenu cm;

        internal ContextMenuClosedRemover(ContextMenu cm)
        {
            this.cm = cm;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            cm.Closed -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to the RoutedEventHandler signature.
    /// </summary>
    [Serializable]
    internal sealed class RoutedCallbackInvoker2
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedCallbackInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory4 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly RoutedEventHandlerFactory4 Instance = new RoutedEventHandlerFactory4();

        internal RoutedEventHandlerFactory4()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Each call yields a fresh delegate wrapping the given callback.
            return new RoutedEventHandler(new RoutedCallbackInvoker2(callback).Invoke);
        }
    }

    /// <summary>
    /// RoutedEventHandler target that clears IsDefault on the panel's back button, so Enter no
    /// longer activates it.
    /// </summary>
    [Serializable]
    internal sealed class DefaultButtonDisabler
    {
        public wnd_file_panel fp;

        public DefaultButtonDisabler(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            fp.btnBack.IsDefault = false;
        }
    }

    /// <summary>
    /// Five-argument function whose Invoke passes its arguments unchanged and in the same order to
    /// mainRec.activateSearchDesktop; the optimized-closure base lets callers supply all five at
    /// once.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSearchDesktopFunc : OptimizedClosures.FSharpFunc<FSharpOption<string>, Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin, FSharpOption<Misc.ctToHighlight>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        internal static readonly ActivateSearchDesktopFunc Instance = new ActivateSearchDesktopFunc();

        internal ActivateSearchDesktopFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<string> mPrefillSearch, Tabbles_decl.logicalTabbleWithInitData ak, Tabbles_decl.TabOrigin htwa, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            return mainRec.activateSearchDesktop(mPrefillSearch, ak, htwa, ctToHighlight, uid);
        }
    }

    [Serializable]
    internal sealed partial class ActivateSearchFpFunc : OptimizedClosures.FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.TabOrigin, bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>
    {
        internal ActivateSearchFpFunc()
        {
        }

        /// <summary>
        /// Takes the first five search arguments and returns a function still waiting for the
        /// reset-filter choice, the user data and the init data, built by
        /// SearchFpClosure.DefaultFileFilterFactory.
        /// </summary>
        public override FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>> Invoke(Tabbles_decl.phTabble ak, Tabbles_decl.TabOrigin htwa, bool save_undo_info, wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            return SearchFpClosure.DefaultFileFilterFactory.Invoke(ak, htwa, save_undo_info, fp, ctToHighlight);
        }
    }
}

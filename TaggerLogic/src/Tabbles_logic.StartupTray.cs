/*
 * Runs the final part of startup as a chain of F# async steps and sets up the tray icon.
 * CreateDiskTabblesComputation initialises the invisible window and, when it has a handle, starts
 * a background refresh; it then continues into SuperuserStartupComputation, which starts a
 * deletion loop for superusers before continuing with UserContextComputation. Each step is a small
 * FSharpFunc object that keeps its captured values in public fields: the Sequence and Bind classes
 * run a first computation and then the one their binder returns, and the Return classes hand back
 * a stored computation. StartupContinuation installs the plugins, replaces the splash screen with
 * the tray icon and balloon, logs, reports a successful start, and then waits on the background
 * computation. Shared state lives in static globals such as Misc.gTrayIcon and
 * MiscBeforeDb.gPlugins.
 */
using System;
using System.Windows.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerApi;
using TaggerLibCSharp;

public static partial class Tabbles_logic
{
    internal sealed partial class TrayBalloonClickHandler
    {
        /// <summary>
        /// Handles a balloon-tip click. Delay means CreateOrActivateAsync is not invoked until the
        /// workflow starts. StartImmediate runs it on the thread that raised the click until its
        /// first asynchronous wait. Any exception except cancellation goes to the crash handler.
        /// </summary>
        internal void Invoke(object s, EventArgs ea)
        {
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateOrActivateAsync(uid));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// Async body that completes at once with unit. It is stateless, so the single shared
    /// SuccessReturn instance is reused.
    /// </summary>
    internal sealed class UnitAsyncSuccess2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitAsyncSuccess2 SuccessReturn = new UnitAsyncSuccess2();

        internal UnitAsyncSuccess2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# represents the unit value as null, so null is the success result here.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns an async that succeeds immediately. It
    /// follows bg() so the bound result is plain unit.
    /// </summary>
    internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory2 UnitAsyncFactoryInstance = new UnitAsyncFactory2();

        internal UnitAsyncFactory2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each call wraps the shared success body in a new async value.
            return AsyncPrimitives.MakeAsync<Unit>(UnitAsyncSuccess2.SuccessReturn);
        }
    }

    /// <summary>
    /// Runs computation and then the async returned by binder in the same activation context.
    /// Cancellation and exception continuations therefore flow through both parts.
    /// </summary>
    internal sealed class BindAsyncActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last startup step: the user data, connection mode text and plugin list are captured for use
    /// when the step is invoked.
    /// </summary>
    internal sealed class StartupContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public string cloudOrLan;
        public FSharpList<IPlugin> plugins;

        internal StartupContinuation(Tabbles_decl.userData uid, string cloudOrLan, FSharpList<IPlugin> plugins)
        {
            this.uid = uid;
            this.cloudOrLan = cloudOrLan;
            this.plugins = plugins;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Plugins are published globally first, so every later step sees them.
            MiscBeforeDb.gPlugins = plugins;
            ((System.Windows.Window)dbFunctionsWithTransactions.gSplashScreen).Close();
            // A new NotifyIcon replaces whatever Misc.gTrayIcon held before; later code reaches
            // the tray only through this global.
            Misc.gTrayIcon = new NotifyIcon();
            // The confidential icon is used when Tabbles_decl.gIsConfid is set; otherwise the
            // bundled logo is used.
            System.Drawing.Icon icon = Tabbles_decl.gIsConfid
                ? TaggerLibCSharp.icons.confidential
                : TaggerLibCSharp.icons.TabblesLogo_XP_BundledAllSizes;
            Misc.gTrayIcon.Icon = icon;

            NotifyIcon trayIcon = Misc.gTrayIcon;
            // CreateEvent builds an F# event from the adder, remover and forwarder objects so a
            // .NET MouseEventHandler can be attached to trayIcon. TrayClickHandler receives uid
            // for each click.
            RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
                    new TrayMouseClickAdder(trayIcon),
                    new TrayMouseClickRemover(trayIcon),
                    TrayMouseEventForwarderFactory.Instance)
                .AddHandler(new MouseEventHandler(new TrayClickHandler(uid).Invoke));
            // The icon becomes visible only after its click handler is attached.
            Misc.gTrayIcon.Visible = true;

            string version = myLog.code_version();
            // The {V} placeholder in the resource text is replaced by the running code version.
            string title = Tabbles_decl.sd(Resource1.tabblesRunning_2).Replace("{V}", version);
            string text = string.Concat(Tabbles_decl.sd(Resource1.clicHereToShowTabbles_2), ".");

            trayIcon = Misc.gTrayIcon;
            // Same pattern as the mouse handler, but it wires balloon-tip clicks to
            // TrayBalloonClickHandler.
            RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
                    new BalloonTipAdder(trayIcon),
                    new BalloonTipRemover(trayIcon),
                    EventForwarderFactory.Instance)
                .AddHandler(new EventHandler(new TrayBalloonClickHandler(uid).Invoke));
            // 6000 is the requested display time in milliseconds. Windows may show the tip for a
            // different time.
            Misc.gTrayIcon.ShowBalloonTip(6000, title, text, ToolTipIcon.Info);

            myLog.logPrint(string.Concat("Tabbles: initialization finished. Code version = ", myLog.code_version(), " -  Using Cloud or Lan: ", cloudOrLan), null, false);

            // The start report runs on the thread pool through FSharpAsync.Start and is not
            // awaited, so a slow or failing report does not hold up startup. Errors other than
            // cancellation go to the crash handler.
            FSharpAsync<Unit> report = MiscAfterDb.sendNonCrashReportFromWithinTabbles("tabbles-started-correctly");
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(report), null);

            // Unlike the report, bg() is bound into the returned workflow. Whoever awaits this
            // step waits until the background computation finishes, and then UnitAsyncFactory2
            // yields unit.
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncActivation(background, UnitAsyncFactory2.UnitAsyncFactoryInstance));
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the stored computation, so it acts as the
    /// second half of a sequence.
    /// </summary>
    internal sealed class ReturnComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async part2 returns, in one activation.
    /// </summary>
    internal sealed class SequenceComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class UserRandomContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State captured for this function object: the user data and a Random instance.
        /// </summary>
        public Tabbles_decl.userData uid;
        public Random rnd;

        internal UserRandomContext(Tabbles_decl.userData uid, Random rnd)
        {
            this.uid = uid;
            this.rnd = rnd;
        }
    }

    /// <summary>
    /// Binder returning the stored computation2 whatever its argument.
    /// </summary>
    internal sealed class ReturnSecondComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnSecondComputation2(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async produced by part2.
    /// </summary>
    internal sealed class SequenceParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class UserContextComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data captured for this function object.
        /// </summary>
        public Tabbles_decl.userData uid;

        internal UserContextComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }
    }

    /// <summary>
    /// Binder that returns the stored computation2 and ignores its argument.
    /// </summary>
    internal sealed class ReturnComputationWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputationWrapper(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async from part2, sharing the caller's activation.
    /// </summary>
    internal sealed class SequenceBindings : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceBindings(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Startup step that starts superuser work in the background and then continues with the
    /// user-context step.
    /// </summary>
    internal sealed class SuperuserStartupComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal SuperuserStartupComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> first;
            // Both branches set first to Zero, so the sequence never waits on the deletion loop.
            // Only superusers get the loop started.
            if (uid.udIsSuperuser)
            {
                FSharpAsync<Unit> superuserWork = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(CcrDeletionLoop.CcrDeletionLoopInstance);
                // The deletion loop runs on the thread pool without being awaited. Crashes other
                // than cancellation are shown.
                FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(superuserWork), null);
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay ensures UserContextComputation is invoked only when the sequence reaches it,
            // not when this step is built.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UserContextComputation(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputationWrapper(rest);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceBindings(first, part2));
        }
    }

    /// <summary>
    /// Binder that hands back computation2, the delayed superuser step.
    /// </summary>
    internal sealed class ReturnFinalComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnFinalComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async returned by part2.
    /// </summary>
    internal sealed class SequenceFinal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceFinal(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Startup step that sets up the invisible window and the disk-tabble refresh, then continues
    /// into SuperuserStartupComputation.
    /// </summary>
    internal sealed class CreateDiskTabblesComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal CreateDiskTabblesComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The window must be initialised before mHwnd is read below. It receives the shared
            // handler instances and the user data.
            wndInvisible.init<Tabbles_decl.phTabble, string, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>(
                AksModifiedHandler.AksModifiedInstance,
                SaveDbHandler.SaveDbInstance,
                RemoveDriveElementHandler.RemoveDriveInstance,
                QuickOpenDialogFactory2.QuickOpenFactoryInstance,
                ContinueAfterQuickOpenHandler.ContinueAfterQuickOpenInstance,
                uid);

            FSharpAsync<Unit> first;
            FSharpOption<IntPtr> hwnd = wndInvisible.mHwnd;
            // An FSharpOption None is null. If fail2 returns, first is Zero and startup still
            // moves on to the superuser step.
            if (hwnd == null)
            {
                Tabbles_decl.fail2<Unit>("creating disk tabbles - hwnd not initialized");
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                IntPtr handle = hwnd.Value;
                // The refresh workflow gets the window handle and the user data. It runs on the
                // thread pool through FSharpAsync.Start and is not awaited.
                FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DelayedRefreshWorkflow(uid, handle));
                FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(refresh), null);
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The superuser step is delayed, so it is built only after first completes.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SuperuserStartupComputation(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnFinalComputation(rest);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceFinal(first, part2));
        }
    }

    /// <summary>
    /// Binder that ignores its argument and returns the stored computation2.
    /// </summary>
    internal sealed class ReturnTailComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnTailComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}

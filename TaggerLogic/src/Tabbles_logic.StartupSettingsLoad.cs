/*
 * Runs the later part of startup as a chain of asynchronous steps, where each step does some
 * synchronous work and then binds the next one. Control enters at SuggestedTabblesComputation with
 * the computed tabbles result and stores it through critSec. It then starts a detached task,
 * awaits disp, builds the quick-tag window, awaits the delayed UI startup, and loads settings,
 * then the file view mode, then the sort mode, before handing off to the disk-tabbles step. The
 * Bind activation classes run a first computation and pass its unit result to a binder. The Return
 * classes ignore that unit and hand back a computation that was built earlier with Delay, so its
 * body runs only when the chain reaches it. The same userData is carried from step to step, and
 * results are written into shared static settings.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Activation body that runs computation1 and then invokes part2 on its unit result. MakeAsync
    /// wraps an instance into the async that LoadSortModeComputation returns.
    /// </summary>
    [Serializable]
    internal class SortModeBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SortModeBindActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind continues in the caller's activation context. If computation1 fails or is
            // cancelled, part2 is never invoked and the failure flows up the chain.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Last step in this chain: it applies the saved sort mode and then continues into the
    /// disk-tabbles step.
    /// </summary>
    [Serializable]
    internal class LoadSortModeComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal LoadSortModeComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> item;
            // When the key is absent, g_file_sort_mode keeps whatever value it already had; the
            // view-mode step, by contrast, writes a default. If the stored object is not a
            // file_sort_mode, the unboxing cast throws InvalidCastException.
            FSharpOption<object> fSharpOption = configFile.loadVar("g_file_sort_mode");
            if (fSharpOption != null)
            {
                FSharpOption<object> fSharpOption2 = fSharpOption;
                object value = fSharpOption2.Value;
                MiscAfterDb2.g_file_sort_mode = (MiscAfterDb2.file_sort_mode)value;
                // Both branches produce a completed unit async, so the bind below has the same
                // shape whether or not the key was found.
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers the disk-tabbles body until the binder is invoked, so it runs only
            // after the sort mode has been applied.
            FSharpAsync<Unit> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CreateDiskTabblesComputation(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ReturnTailComputation(item2);
            return AsyncPrimitives.MakeAsync(new SortModeBindActivation(computation1: item, part2: binder));
        }
    }
    /// <summary>
    /// Binder that discards the unit from the previous step and returns the stored computation.
    /// Every invocation returns the same instance.
    /// </summary>
    [Serializable]
    internal class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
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
    /// Sequences the view-mode result ahead of the sort-mode step, in the same way as
    /// SortModeBindActivation.
    /// </summary>
    [Serializable]
    internal class BindComputationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindComputationActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Applies the saved file view mode and then chains into LoadSortModeComputation.
    /// </summary>
    [Serializable]
    internal class LoadFileViewModeComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal LoadFileViewModeComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> item;
            // The value is read from key gViewModeFiles7. If the key is missing, FvmSingleColumn
            // is written, so a fresh config still gets a defined view mode; a stored value of the
            // wrong type makes the cast throw.
            FSharpOption<object> fSharpOption = configFile.loadVar("gViewModeFiles7");
            if (fSharpOption != null)
            {
                FSharpOption<object> fSharpOption2 = fSharpOption;
                object value = fSharpOption2.Value;
                Misc.gFileViewMode = (Misc.file_view_mode)value;
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                Misc.gFileViewMode = Misc.file_view_mode.FvmSingleColumn;
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The sort-mode step is delayed, so it runs only after the view mode is set.
            FSharpAsync<Unit> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadSortModeComputation(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ReturnComputation3(item2);
            return AsyncPrimitives.MakeAsync(new BindComputationActivation(computation1: item, part2: binder));
        }
    }
    /// <summary>
    /// Returns the delayed view-mode computation, ignoring the unit produced by the first-boot
    /// check.
    /// </summary>
    [Serializable]
    internal class ReturnFileViewComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnFileViewComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
    /// <summary>
    /// Runs the first-boot check result and then the binder that leads to view-mode loading.
    /// </summary>
    [Serializable]
    internal class BindFileViewActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindFileViewActivation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    /// <summary>
    /// Settings step: it updates the splash label, launches three detached background tasks, loads
    /// flags and dates from the config, and handles first boot.
    /// </summary>
    [Serializable]
    internal class LoadSplashSettingsComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal LoadSplashSettingsComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // The splash label shows the "starting threads" text here and switches to "loading
            // settings" once the three tasks are launched.
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.startingThreads);
            // The startup tasks run detached and concurrently with the rest of this chain, so
            // nothing after this point may assume they have finished; failures other than
            // cancellation are reported as crashes.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(WhileLoopStep.WhileLoopStepInstance);
            // A null cancellation token means Start runs each task with the default token.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(serveRequestsFromExplorer()), null);
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(ShellRefreshLoop.Instance);
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation2), null);
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.loadingSettings);
            // Each of these five boolean flags defaults to true when its key is absent. For
            // example, a config with none of the keys leaves all five flags true, and a stored
            // non-bool value makes the cast throw.
            FSharpOption<object> fSharpOption = configFile.loadVar("g_text_with_tabbles_visible");
            mainSplit1.g_text_with_tabbles_visible = ((fSharpOption != null) ? ((bool)fSharpOption.Value) : true);
            Misc.create_tabble_dirs();
            DateTime now = DateTime.Now;
            fSharpOption = configFile.loadVar("g_show_text_in_nucleus");
            mainSplit1.g_show_text_in_nucleus = ((fSharpOption != null) ? ((bool)fSharpOption.Value) : true);
            fSharpOption = configFile.loadVar("g_never_clicked_on_folder_tabble");
            mainSplit1.g_never_clicked_on_folder_tabble = ((fSharpOption != null) ? ((bool)fSharpOption.Value) : true);
            fSharpOption = configFile.loadVar("g_never_clicked_on_tabble");
            mainSplit1.g_never_clicked_on_tabble = ((fSharpOption != null) ? ((bool)fSharpOption.Value) : true);
            fSharpOption = configFile.loadVar("g_never_clicked_on_navigator_arrow");
            mainSplit1.g_never_clicked_on_navigator_arrow = ((fSharpOption != null) ? ((bool)fSharpOption.Value) : true);
            // Unlike loadVar, load_var_option returns a ConfigFileState. Only Lvv_file_presente
            // with a present item yields Some date; any other state, or a missing item, sets the
            // last-check time to None.
            configFile.ConfigFileState lvv = configFile.load_var_option("g_last_check_for_new_version");
            MiscAfterDb2.g_last_check_for_new_version = ((lvv is configFile.ConfigFileState.Lvv_file_presente && ((configFile.ConfigFileState.Lvv_file_presente)lvv).item != null) ? FSharpOption<DateTime>.Some((DateTime)((configFile.ConfigFileState.Lvv_file_presente)lvv).item.Value) : null);
            // A None value here means the config file has not been loaded yet, and this is
            // reported through fail2. Some true calls registerAutoStartAndShowPopup with false,
            // and Some false does nothing extra.
            FSharpOption<bool> fSharpOption2 = configFile.gThisIsFirstBoot;
            FSharpAsync<Unit> item;
            if (fSharpOption2 != null)
            {
                FSharpOption<bool> fSharpOption3 = fSharpOption2;
                if (fSharpOption3.Value)
                {
                    mainSplit1.registerAutoStartAndShowPopup(false);
                }
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                Tabbles_decl.fail2<Unit>("configfile not uyet loaded 98rj8jr48jr4");
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // View-mode loading is delayed behind the first-boot check, so it sees the settings
            // loaded above.
            FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadFileViewModeComputation(uid));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ReturnFileViewComputation(computation3);
            return AsyncPrimitives.MakeAsync(new BindFileViewActivation(item, binder));
        }
    }
    /// <summary>
    /// Binds the static Caching.UiStateHolder.DelayedStartup computation, so settings loading waits
    /// for it to complete. The member is read each time the activation runs.
    /// </summary>
    [Serializable]
    internal class LoadImagesBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal LoadImagesBinding(FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, Caching.UiStateHolder.DelayedStartup, binder);
        }
    }
    /// <summary>
    /// Builds the quick-tag window, then waits on the delayed UI startup before settings loading.
    /// </summary>
    [Serializable]
    internal class InitQuickTagComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal InitQuickTagComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            // initWndQuickTag runs before the splash text changes, so the "loading more icons"
            // message appears only after the window is initialized.
            Tabbles_logic.initWndQuickTag(uid);
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.loadingMoreIcons);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LoadSplashSettingsComputation(uid);
            return AsyncPrimitives.MakeAsync(new LoadImagesBinding(binder));
        }
    }
    /// <summary>
    /// Awaits the result of disp and then invokes the quick-tag binder.
    /// </summary>
    [Serializable]
    internal class BindDispComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindDispComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Starts the wndInvisible task detached, then awaits disp before moving on to the quick-tag
    /// step.
    /// </summary>
    [Serializable]
    internal class StartNetworkDriveComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal StartNetworkDriveComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            // Startup does not wait for this task. Failures other than cancellation are shown as
            // crashes by the wrapper.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(
                              wndInvisible.taskRicalcolaDaWmiQualiSonoIDischiDiReteSuQuestaMacchinaENelDbAggiornaLaTabellaNetworkDriveEPathTranslationRules)
            , null);
            // The quick-tag step runs only after this disp computation completes.
            FSharpAsync<Unit> item = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new InitQuickTagComputation(uid);
            return AsyncPrimitives.MakeAsync(new BindDispComputation(item, binder));
        }
    }
    /// <summary>
    /// Runs the critSec store and then starts the network-drive step.
    /// </summary>
    [Serializable]
    internal class BindCritSecComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindCritSecComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    /// <summary>
    /// Entry point of this chain. It receives all tabbles with their parent-child relations and
    /// threads uid through every later step.
    /// </summary>
    [Serializable]
    internal class SuggestedTabblesComputation : FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal SuggestedTabblesComputation(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Tabbles_decl.suggestedTabblesComputationResult allTabblesWithTheirParentChildRels)
        {
            // The tabbles are stored inside Tabbles_decl.critSec, and the rest of startup begins
            // only after that store completes.
            FSharpAsync<Unit> item = Tabbles_decl.critSec<Unit>(new StoreAllTabbles(allTabblesWithTheirParentChildRels));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new StartNetworkDriveComputation(uid);
            return AsyncPrimitives.MakeAsync(new BindCritSecComputation(item, binder));
        }
    }
}

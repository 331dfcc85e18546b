/*
 * Expands a pending TreeViewItem when a shared System.Timers.Timer fires, and defines one closure
 * that runs a fill step with a fresh unique id. On each Elapsed event, TimerElapsedHandler starts
 * an async workflow that first awaits Tabbles_decl.disp(). Then it expands the item in tvi, if one
 * is set, and then disables the timer. The timer and the item live in Caching.SharedState, so
 * every caller shares one pending item and one timer. The small FSharpFunc subclasses are the
 * closures that F# async Delay and Bind and event add and remove expect. They hold no state beyond
 * their captured fields.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Timers;
using System.Windows.Controls;
using QuickFillTreeFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Threading.DispatcherPriority, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.TreeView, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.WrapPanel, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Window, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Style, Microsoft.FSharp.Core.FSharpFunc<Misc.QuickOpenDisableDropDownMenu, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>>>>>>>>>>;
using RecentTabblesFillFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Threading.DispatcherPriority, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.ListView, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Controls.WrapPanel, Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.uc_quick_tabble_selector, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.compact_sort, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData>, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion, Microsoft.FSharp.Core.FSharpFunc<System.Windows.Window, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>>>>>>>>>;

public static partial class mainSplit2
{
    /// <summary>
    /// When invoked, builds a new async that awaits Misc.getNextUniqueId and passes the id to
    /// CriticalSectionFill. CriticalSectionFill gets the same five captured values, so every run
    /// uses the same tree filler, list filler, selector, window and arrange mode.
    /// </summary>
    internal sealed class QuickFillWithNextId : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public QuickFillTreeFunc quickFillTreeBg;
        public RecentTabblesFillFunc riempi_lista_tabble_recenti_per_dialog_bg;
        public TaggerLibCSharp.uc_quick_tabble_selector ts;
        public System.Windows.Window dialog_win;
        public Tabbles_decl.arrange_mode_quick_dialog arm;

        internal QuickFillWithNextId(QuickFillTreeFunc quickFillTreeBg, RecentTabblesFillFunc riempi_lista_tabble_recenti_per_dialog_bg, TaggerLibCSharp.uc_quick_tabble_selector ts, System.Windows.Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm) {
            this.quickFillTreeBg = quickFillTreeBg;
            this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
            this.ts = ts;
            this.dialog_win = dialog_win;
            this.arm = arm;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<long> nextId = Misc.getNextUniqueId();
            FSharpFunc<long, FSharpAsync<Unit>> fill = new mainSplit2.CriticalSectionFill(this.quickFillTreeBg, this.riempi_lista_tabble_recenti_per_dialog_bg, this.ts, this.dialog_win, this.arm);
            // The bind step runs fill only after nextId yields its long. Nothing runs until the
            // returned async is started.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindLongAsyncStep(nextId, fill));
        }
    }

    public static class timerOpenTvi
    {
        /// <summary>
        /// Always returns the single timer held in SharedState, so handlers added through any path
        /// stay attached to that one instance.
        /// </summary>
        public static System.Timers.Timer timer
        {
            get
            {
                return Caching.SharedState.ExpandTimer;
            }
        }

        /// <summary>
        /// Setting this decides which item the next tick expands. Null means no pending item, and
        /// the tick then only disables the timer.
        /// </summary>
        public static FSharpOption<System.Windows.Controls.TreeViewItem> tvi
        {
            get
            {
                return Caching.SharedState.PendingTvi;
            }
            set
            {
                Caching.SharedState.PendingTvi = value;
            }
        }

        /// <summary>
        /// Event-add closure for the shared timer's Elapsed event. It is used through the
        /// AddHandlerInstance singleton and returns null as the Unit result.
        /// </summary>
        internal sealed class TimerElapsedAdder : FSharpFunc<System.Timers.ElapsedEventHandler, Unit> {
            internal TimerElapsedAdder() {
            }

            public override Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate) {
                mainSplit2.timerOpenTvi.timer.Elapsed += eventDelegate;
                return null;
            }

            internal static readonly TimerElapsedAdder AddHandlerInstance = new TimerElapsedAdder();
        }

        /// <summary>
        /// Removal only detaches a handler equal to one that was added. Delegates from separate
        /// ElapsedHandlerFactory calls wrap different objects, so they do not compare equal.
        /// </summary>
        internal sealed class TimerElapsedRemover : FSharpFunc<System.Timers.ElapsedEventHandler, Unit> {
            internal TimerElapsedRemover() {
            }

            public override Unit Invoke(System.Timers.ElapsedEventHandler eventDelegate) {
                mainSplit2.timerOpenTvi.timer.Elapsed -= eventDelegate;
                return null;
            }

            internal static readonly TimerElapsedRemover RemoveHandlerInstance = new TimerElapsedRemover();
        }

        /// <summary>
        /// Adapts a curried F# callback (sender, then args) to the two-argument ElapsedEventHandler
        /// shape. InvokeFast applies both arguments in one call.
        /// </summary>
        internal sealed class ElapsedCallbackHandler {
            public FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback;

            public ElapsedCallbackHandler(FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object delegateArg0, System.Timers.ElapsedEventArgs delegateArg1) {
                FSharpFunc<object, System.Timers.ElapsedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }

        internal sealed class ElapsedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>>, System.Timers.ElapsedEventHandler> {
            internal ElapsedHandlerFactory() {
            }

            public override System.Timers.ElapsedEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Timers.ElapsedEventArgs, Unit>> callback) {
                // Each call wraps the callback in a new object, so two calls with the same
                // callback give delegates that cannot detach each other.
                return new System.Timers.ElapsedEventHandler(new mainSplit2.timerOpenTvi.ElapsedCallbackHandler(callback).Invoke);
            }

            internal static readonly ElapsedHandlerFactory FactoryInstance = new ElapsedHandlerFactory();
        }

        /// <summary>
        /// Setting Enabled to false stops further Elapsed events, so after one expansion the timer
        /// stays idle until something enables it again.
        /// </summary>
        internal sealed class TimerDisabler : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal TimerDisabler() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                mainSplit2.timerOpenTvi.timer.Enabled = false;
                // Zero is an async that completes at once with unit. The real work is the
                // assignment above, done when Delay runs this function.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            internal static readonly TimerDisabler DisableInstance = new TimerDisabler();
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt async each time. Because that
        /// async is a Delay, its body still runs anew on every start.
        /// </summary>
        internal sealed class ReturnAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public FSharpAsync<Unit> computation2;

            internal ReturnAsyncFunc(FSharpAsync<Unit> pcomputation2) {
                this.computation2 = pcomputation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return this.computation2;
            }
        }

        /// <summary>
        /// Sequences computation1 and then part2 inside the caller's activation context. This is
        /// how the expand step is followed by the disable step.
        /// </summary>
        internal sealed class AsyncBindActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal AsyncBindActivation(FSharpAsync<Unit> pcomputation1, FSharpFunc<Unit, FSharpAsync<Unit>> ppart2) {
                this.computation1 = pcomputation1;
                this.part2 = ppart2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
            }
        }

        internal sealed class ExpandTviWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal ExpandTviWorkflow() {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg1) {
                FSharpAsync<Unit> async;
                FSharpOption<System.Windows.Controls.TreeViewItem> pending = mainSplit2.timerOpenTvi.tvi;
                // None is null here, so an unset tvi skips straight to Zero.
                if (object.ReferenceEquals(pending, null)) {
                    async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                } else {
                    // This runs when the outer Bind calls ExpandInstance, which happens after
                    // disp() has completed. So the expansion happens at that point, not when the
                    // timer fires.
                    System.Windows.Controls.TreeViewItem item = pending.Value;
                    item.IsExpanded = true;
                    async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                FSharpAsync<Unit> computation1 = async;
                // Wrapping TimerDisabler in Delay defers Enabled = false until the bind reaches
                // it. The timer is therefore disabled after the expansion, or after the empty
                // branch.
                FSharpAsync<Unit> disableTimer = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(mainSplit2.timerOpenTvi.TimerDisabler.DisableInstance);
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainSplit2.timerOpenTvi.ReturnAsyncFunc(disableTimer);
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.timerOpenTvi.AsyncBindActivation(computation1, part2));
            }

            internal static readonly ExpandTviWorkflow ExpandInstance = new ExpandTviWorkflow();
        }

        /// <summary>
        /// Binds disp() to the expand step in the same way AsyncBindActivation binds expand to
        /// disable, giving the order disp, expand, disable.
        /// </summary>
        internal sealed class AsyncBindWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<Unit> computation;
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            internal AsyncBindWorkflow(FSharpAsync<Unit> pcomputation, FSharpFunc<Unit, FSharpAsync<Unit>> pbinder) {
                this.computation = pcomputation;
                this.binder = pbinder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
            }
        }

        internal sealed class DispatcherWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal DispatcherWorkflow() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // disp() is called each time the delayed workflow starts, so every tick gets its
                // own computation.
                FSharpAsync<Unit> computation = Tabbles_decl.disp();
                FSharpFunc<Unit, FSharpAsync<Unit>> f = mainSplit2.timerOpenTvi.ExpandTviWorkflow.ExpandInstance;
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.timerOpenTvi.AsyncBindWorkflow(computation, f));
            }

            internal static readonly DispatcherWorkflow DispatchInstance = new DispatcherWorkflow();
        }

        internal static class TimerElapsedHandler {
            /// <summary>
            /// Each tick builds a fresh delayed workflow and wraps it with
            /// Misc.catchAsyncExcAndShowCrashExceptCanceled. StartImmediate runs it on the thread
            /// that raised Elapsed up to its first asynchronous wait. The null argument is an
            /// absent cancellation token, so the default token applies.
            /// </summary>
            internal static void Invoke(object s, System.Timers.ElapsedEventArgs ea) {
                FSharpAsync<Unit> workflow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(mainSplit2.timerOpenTvi.DispatcherWorkflow.DispatchInstance);
                FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(workflow), null);
            }
        }
    }
}

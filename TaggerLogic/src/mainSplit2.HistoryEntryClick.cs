/*
 * Turns a click on a search-history entry into an asynchronous search that reopens that entry's
 * tabble or tabble combination, either on the desktop or in a file panel. SearchClickClosure does
 * the work: it reads the entry's formula, then picks the desktop call, the single-tabble panel
 * call or the combo panel call from the formula case and whether a file panel is present. It wraps
 * the chosen async so that it finishes with unit. The three Start/Success/Bind groups supply that
 * wrapping, and TabbleToListItem turns combo members into list items for the combo call.
 * CallbackInvoker and RoutedEventHandlerFactory3 adapt a curried F# click callback into a WPF
 * RoutedEventHandler, while SearchClickState holds the same captured functions and data as the
 * closure, without the event arguments.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Windows;

public static partial class mainSplit2
{
    internal sealed partial class CallbackInvoker
    {
        /// <summary>
        /// Keeps the curried callback so it can later be called with both WPF handler arguments at
        /// once.
        /// </summary>
        public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // InvokeFast supplies sender and args in one call when the function supports
            // two-argument application, and otherwise applies them one at a time; the unit result
            // is discarded.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Stateless function value that converts a curried click callback into a RoutedEventHandler;
    /// one shared Instance is enough because it captures nothing.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory3()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Each call creates a new CallbackInvoker, so two delegates built from the same
            // callback are not equal; removing a handler later needs the very delegate object that
            // was added.
            return new RoutedEventHandler(new CallbackInvoker(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory3 Instance = new RoutedEventHandlerFactory3();
    }

    /// <summary>
    /// Async body that completes at once with unit, where null is the unit value, without doing any
    /// work.
    /// </summary>
    internal sealed class FirstStepSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal FirstStepSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly FirstStepSuccess Instance = new FirstStepSuccess();
    }

    internal sealed class FirstStepStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal FirstStepStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The returned async yields unit as soon as it starts; it serves as the continuation
            // after the desktop search.
            return AsyncPrimitives.MakeAsync<Unit>(FirstStepSuccess.Instance);
        }

        internal static readonly FirstStepStart Instance = new FirstStepStart();
    }

    /// <summary>
    /// Async body that runs computation and, when it succeeds, passes its unit result to binder and
    /// continues with the async binder returns.
    /// </summary>
    internal sealed class FirstStepBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The search async that runs first.
        /// </summary>
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// SearchClickClosure passes FirstStepStart.Instance here, so the combined async ends right
        /// after computation.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal FirstStepBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind hands ctxt to computation and calls binder on its result only on success;
            // failure or cancellation goes to ctxt's continuations without calling binder.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same immediate unit completion as FirstStepSuccess, used by the single-tabble file-panel
    /// path.
    /// </summary>
    internal sealed class SecondStepSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SecondStepSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SecondStepSuccess Instance = new SecondStepSuccess();
    }

    /// <summary>
    /// Continuation for SecondStepBind that returns an already finished unit async.
    /// </summary>
    internal sealed class SecondStepStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal SecondStepStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SecondStepSuccess.Instance);
        }

        internal static readonly SecondStepStart Instance = new SecondStepStart();
    }

    /// <summary>
    /// Same run-then-continue composition as FirstStepBind, applied to the single-tabble file-panel
    /// search.
    /// </summary>
    internal sealed class SecondStepBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SecondStepBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Converts one member of a tabble combination into the list-item form that createComboSearchFp
    /// takes.
    /// </summary>
    internal sealed class TabbleToListItem : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, Misc.AkaEntry>
    {
        internal TabbleToListItem()
        {
        }

        public override Misc.AkaEntry Invoke(Tabbles_decl.logicalTabbleWithInitData tabble)
        {
            // The tabble's ltiLt and ltiDat pass through unchanged, while Wctpti_dialog, AkpOther
            // and false are fixed, so entries of one combo differ only in their tabble data.
            return new Misc.AkaEntry(tabble.ltiLt, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, tabble.ltiDat, false);
        }

        internal static readonly TabbleToListItem Instance = new TabbleToListItem();
    }

    /// <summary>
    /// Immediate unit completion for the combo path.
    /// </summary>
    internal sealed class ThirdStepSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ThirdStepSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ThirdStepSuccess Instance = new ThirdStepSuccess();
    }

    /// <summary>
    /// Continuation for ThirdStepBind that returns an already finished unit async.
    /// </summary>
    internal sealed class ThirdStepStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ThirdStepStart()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ThirdStepSuccess.Instance);
        }

        internal static readonly ThirdStepStart Instance = new ThirdStepStart();
    }

    /// <summary>
    /// Same run-then-continue composition, applied to the combo search.
    /// </summary>
    internal sealed class ThirdStepBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ThirdStepBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Deferred body of a history-entry click: the captured values are fixed when the closure is
    /// built, and the search is chosen and built only when Invoke runs. TDesktopParent,
    /// TDesktopExtra and TPanelExtra options are passed only as None here, so they fix types but
    /// carry no data.
    /// </summary>
    internal sealed class SearchClickClosure<TDesktopParent, TDesktopExtra, TPanelExtra> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried desktop search taking an optional parent, the tabble, an origin, an optional
        /// extra and user data.
        /// </summary>
        public FSharpFunc<FSharpOption<TDesktopParent>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<TDesktopExtra>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop;
        /// <summary>
        /// Curried single-tabble panel search taking eight arguments; Invoke applies the first
        /// five, then the remaining three.
        /// </summary>
        public FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<TPanelExtra>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;
        /// <summary>
        /// Curried combo panel search taking a flag, the item list, a flag, the panel and user
        /// data.
        /// </summary>
        public FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;
        /// <summary>
        /// Target file panel; None (null) selects the desktop path for a single tabble and the
        /// error path for a combo.
        /// </summary>
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp;
        public Tabbles_decl.userData uid;
        public Misc.historyData hd;
        /// <summary>
        /// Click arguments, kept so Invoke can mark the event handled.
        /// </summary>
        public RoutedEventArgs ea;

        internal SearchClickClosure(
            FSharpFunc<FSharpOption<TDesktopParent>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<TDesktopExtra>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop,
            FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<TPanelExtra>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp,
            FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp,
            FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp,
            Tabbles_decl.userData uid,
            Misc.historyData hd,
            RoutedEventArgs ea)
        {
            this.activateSearchDesktop = activateSearchDesktop;
            this.activateSearchFp = activateSearchFp;
            this.createComboSearchFp = createComboSearchFp;
            this.mfp = mfp;
            this.uid = uid;
            this.hd = hd;
            this.ea = ea;
        }

        /// <summary>
        /// Example: formula FkdTabble t with mfp None gives activateSearchDesktop(None, t, origin,
        /// None, uid); with mfp Some p it gives activateSearchFp(t.ltiLt, origin, true, p, None),
        /// then (Rf_reset_filter, uid, t.ltiDat).
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Set before the formula is examined, so that if this runs while the event is still
            // routing, later handlers registered without handledEventsToo skip it.
            ea.Handled = true;
            Tabbles_decl.formulaWithData formula = hd.Formula;
            // A null from the type test means the formula is not a combo, and it is then treated
            // as a single tabble.
            var combo = formula as Tabbles_decl.formulaWithData.FkdCombo;

            if (combo == null)
            {
                // The cast treats FkdTabble as the only other case; any other formula case makes
                // it throw InvalidCastException.
                Tabbles_decl.logicalTabbleWithInitData tabble = ((Tabbles_decl.formulaWithData.FkdTabble)formula).Item;

                // F# represents None as null, so this tests for no file panel.
                if (mfp == null)
                {
                    // Parent and extra options are None; the origin is Htwa_from_ground_floor with
                    // Htwagf_none, the same origin the panel path uses.
                    FSharpAsync<Unit> desktopSearch = FSharpFunc<FSharpOption<TDesktopParent>, Tabbles_decl.logicalTabbleWithInitData>
                        .InvokeFast<Tabbles_decl.TabOrigin, FSharpOption<TDesktopExtra>, Tabbles_decl.userData, FSharpAsync<Unit>>(
                            activateSearchDesktop,
                            null,
                            tabble,
                            Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none),
                            null,
                            uid);
                    // Running the returned async runs desktopSearch and then completes with unit
                    // through FirstStepStart.
                    return AsyncPrimitives.MakeAsync<Unit>(new FirstStepBind(desktopSearch, FirstStepStart.Instance));
                }

                TaggerLibCSharp.wnd_file_panel panel = mfp.Value;
                // The first five arguments are the tabble's ltiLt (not the whole tabble), the
                // origin, true, the panel and None; the result is a partly applied function.
                FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>> partialSearch =
                    FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.TabOrigin>
                        .InvokeFast<bool, TaggerLibCSharp.wnd_file_panel, FSharpOption<TPanelExtra>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>(
                            activateSearchFp,
                            tabble.ltiLt,
                            Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none),
                            true,
                            panel,
                            null);
                // The remaining arguments reset the file filter and pass the user data and the
                // tabble's init data, which yields the search async.
                FSharpAsync<Unit> panelSearch = FSharpFunc<Misc.reset_file_filter, Tabbles_decl.userData>
                    .InvokeFast<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>(
                        partialSearch,
                        Misc.reset_file_filter.Rf_reset_filter,
                        uid,
                        tabble.ltiDat);
                // Same wrapping as the desktop path, with SecondStepStart as continuation.
                return AsyncPrimitives.MakeAsync<Unit>(new SecondStepBind(panelSearch, SecondStepStart.Instance));
            }

            // Combo case: the list is passed on after mapping whatever its length, including
            // empty.
            FSharpList<Tabbles_decl.logicalTabbleWithInitData> tabbles = combo.Item;

            // A combo can be searched only in a file panel.
            if (mfp == null)
            {
                // fail2 receives the message; if control comes back, Zero supplies an async that
                // completes with unit and does nothing.
                Tabbles_decl.fail2<Unit>("desktop does not exist anymore");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            TaggerLibCSharp.wnd_file_panel filePanel = mfp.Value;
            // Map keeps the combo's tabble order in the item list.
            FSharpList<Misc.AkaEntry> items = ListModule.Map<Tabbles_decl.logicalTabbleWithInitData, Misc.AkaEntry>(TabbleToListItem.Instance, tabbles);
            // Both flag arguments are true; the list, panel and user data complete the call.
            FSharpAsync<Unit> comboSearch = FSharpFunc<bool, FSharpList<Misc.AkaEntry>>
                .InvokeFast<bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>(
                    createComboSearchFp,
                    true,
                    items,
                    true,
                    filePanel,
                    uid);
            // Wrapped like the other two paths, with ThirdStepStart as continuation.
            return AsyncPrimitives.MakeAsync<Unit>(new ThirdStepBind(comboSearch, ThirdStepStart.Instance));
        }
    }

    internal sealed partial class SearchClickState<TDesktopParent, TDesktopExtra, TPanelExtra>
    {
        /// <summary>
        /// Same three search functions as SearchClickClosure, with the same argument order.
        /// </summary>
        public FSharpFunc<FSharpOption<TDesktopParent>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<TDesktopExtra>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop;
        public FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<TPanelExtra>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp;
        public FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp;
        /// <summary>
        /// Optional file panel; None is null, as in SearchClickClosure.
        /// </summary>
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanelOption;
        public Tabbles_decl.userData uid;
        public Misc.historyData HistoryData;

        /// <summary>
        /// Stores its arguments unchanged; unlike SearchClickClosure it takes no RoutedEventArgs,
        /// so it holds nothing tied to one click.
        /// </summary>
        public SearchClickState(
            FSharpFunc<FSharpOption<TDesktopParent>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<TDesktopExtra>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> activateSearchDesktop,
            FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<TPanelExtra>, FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>>>>>>> activateSearchFp,
            FSharpFunc<bool, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>> createComboSearchFp,
            FSharpOption<TaggerLibCSharp.wnd_file_panel> filePanelOption,
            Tabbles_decl.userData uid,
            Misc.historyData historyData)
        {
            this.activateSearchDesktop = activateSearchDesktop;
            this.activateSearchFp = activateSearchFp;
            this.createComboSearchFp = createComboSearchFp;
            this.FilePanelOption = filePanelOption;
            this.uid = uid;
            this.HistoryData = historyData;
        }
    }
}

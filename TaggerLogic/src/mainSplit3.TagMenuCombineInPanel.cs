/*
 * Turns a click on a tag menu item into an async job that closes the menu's quick dialog, adds the
 * tabbles of a list of aka entries to a file panel, and then runs a delayed step built from the
 * cleanup function. ClickStartHandler holds the click's values and, on Click, starts a delayed
 * MenuCommandState at once on the calling thread. That state chains its steps as F# async
 * computations, so each later step runs only after the earlier one completes. Predicate objects
 * test aka entries against a panel's active tabbles or by physical tabble case. Small adapters
 * attach or detach Click delegates, turn curried callbacks into RoutedEventHandler, forward
 * arguments to activateSearchFp and createComboSearchFp, and bind async steps in order.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

public static partial class mainSplit3
{
    internal sealed partial class MenuCommandState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs when the delayed computation built in ClickStartHandler starts. It closes the quick
        /// dialog first, then builds the tabble-adding step, then appends a delayed step made from
        /// DisposeThenCleanup and cleanupCode.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The dialog is closed synchronously before any async step is built, so it closes even
            // when FilePanel is None.
            closeQuickDialogOfMenu(MenuKind, null);
            FSharpAsync<Unit> computation;
            // An F# option None is null at runtime, so this test is the None case.
            if (FilePanel == null)
            {
                Tabbles_decl.fail2<Unit>("b9biaaa");
                // If fail2 returns, the first step becomes an async that does nothing, and the
                // delayed step built from cleanupCode is still sequenced after it.
                computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // Value is read only after the null check, so it cannot hit None here.
                var id = FilePanel.Value;
                var computation2 = mainSplit2.aggiungi_tabbles_all_atb_fp_aka(akas, id, ComboSearchFpInvoker.Instance, uid);
                var binder = UnitAsyncFactory.Instance;
                computation = AsyncPrimitives.MakeAsync(new BindWithBinder(computation2, binder));
            }
            var at = computation;
            // Delay keeps DisposeThenCleanup from being invoked while this chain is being built;
            // it is invoked only when the chain reaches this part.
            var b = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DisposeThenCleanup(cleanupCode));
            var then = new ReturnStoredComputation(b);
            return AsyncPrimitives.MakeAsync(new SequenceComputations(at, then));
        }
    }

    /// <summary>
    /// Holds the values of one menu item so its Click handler can start the tabble-adding job. The
    /// five fields are passed unchanged to MenuCommandState on every click.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClickStartHandler
    {
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind tkm;
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2;
        public FSharpFunc<Unit, Unit> cleanupCode;

        public ClickStartHandler(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.tkm = tkm;
            this.mfp2 = mfp2;
            this.cleanupCode = cleanupCode;
        }

        /// <summary>
        /// Each click builds a new delayed MenuCommandState, so no work is shared between clicks.
        /// StartImmediate runs the job on the calling thread, here the UI thread of the Click
        /// event, until its first asynchronous wait.
        /// </summary>
        internal void Invoke(object x, RoutedEventArgs ea)
        {
            var uid = this.uid;
            var akas = this.akas;
            var tkm = this.tkm;
            var mfp2 = this.mfp2;

            var cleanupCode = this.cleanupCode;
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new mainSplit3.MenuCommandState(uid, akas, tkm, mfp2, cleanupCode)
                );
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Predicate over one active tabble of a panel: true when its current tab equals the aka's
    /// tabble, or the value negaAk gives for that tabble and the user's udUid. Both tests use F#
    /// generic structural equality, not reference equality.
    /// </summary>
    [Serializable]
    internal sealed class MatchesAkaTabble : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
        public Tabbles_decl.userData uid;
        public Misc.AkaEntry aka;

        [DebuggerNonUserCode]
        internal MatchesAkaTabble(Tabbles_decl.userData uid, Misc.AkaEntry aka)
        {
            this.uid = uid;
            this.aka = aka;
        }

        public override bool Invoke(Tabbles_decl.activeTabbleAndData at)
        {
            // The negated form is recomputed on each call, once per active tabble tested.
            var negated = Misc.negaAk(aka.Tabble, uid.udUid);
            if (at.atdAt.CurrentTab.Equals((object)negated, LanguagePrimitives.GenericEqualityComparer))
            {
                return true;
            }
            return at.atdAt.CurrentTab.Equals((object)aka.Tabble, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// True when any active tabble of fp matches the given aka entry, either directly or in its
    /// negated form. An fp with no entries in ats gives false.
    /// </summary>
    [Serializable]
    internal sealed class HasActiveTabbleForAka : FSharpFunc<Misc.AkaEntry, bool>
    {
        public Tabbles_decl.userData uid;
        public TaggerLibCSharp.wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal HasActiveTabbleForAka(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_file_panel fp)
        {
            this.uid = uid;
            this.fp = fp;
        }

        public override bool Invoke(Misc.AkaEntry aka)
        {
            // A new MatchesAkaTabble is built for each aka entry, and Exists stops at the first
            // match.
            return SeqModule.Exists(new MatchesAkaTabble(uid, aka), (IEnumerable<Tabbles_decl.activeTabbleAndData>)fp.ats);
        }
    }

    /// <summary>
    /// Stateless filter for aka entries, so one shared Instance serves all callers.
    /// </summary>
    [Serializable]
    internal sealed class PtsTagOneFilter : FSharpFunc<Misc.AkaEntry, bool>
    {
        [DebuggerNonUserCode]
        internal PtsTagOneFilter()
        {
        }

        public override bool Invoke(Misc.AkaEntry aka)
        {
            // Only a PtsTabble whose Item has union case index 1 passes. Any other case of Tabble
            // gives false.
            var pts = aka.Tabble as Tabbles_decl.phTabble.PhysicalSetCase;
            // The as cast yields null for other union cases, so they return false without an
            // exception.
            return pts != null && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder;
        }

        internal static readonly PtsTagOneFilter Instance = new PtsTagOneFilter();
    }

    /// <summary>
    /// Stateless filter that accepts where-tabbles only of the PtwExtensionIs case and set-tabbles
    /// only of tags 0, 2 or 3.
    /// </summary>
    [Serializable]
    internal sealed class TabbleTagFilter : FSharpFunc<Misc.AkaEntry, bool>
    {
        [DebuggerNonUserCode]
        internal TabbleTagFilter()
        {
        }

        public override bool Invoke(Misc.AkaEntry aka)
        {
            var tabble = aka.Tabble;
            var ptw = tabble as Tabbles_decl.phTabble.PhysicalWhereCase;
            if (ptw != null)
            {
                return ptw.Item.Tag == Tabbles_decl.physicalTabbleWhere.Tags.PtwExtensionIs;
            }
            // Any tabble that is not a PhysicalWhereCase must be a PhysicalSetCase, or this direct
            // cast throws InvalidCastException.
            var pts = (Tabbles_decl.phTabble.PhysicalSetCase)tabble;
            switch (pts.Item.Tag)
            {
                case 0:
                case 2:
                case 3:
                    return true;
                default:
                    return false;
            }
        }

        internal static readonly TabbleTagFilter Instance = new TabbleTagFilter();
    }

    /// <summary>
    /// Subscribes a given delegate to the Click event of the held MenuItem and returns unit, which
    /// F# represents as null.
    /// </summary>
    [Serializable]
    internal sealed class AddClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem mi;

        [DebuggerNonUserCode]
        internal AddClickHandler2(System.Windows.Controls.MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from mi.Click. Removal only takes effect for a delegate equal to the one that
    /// was added, so the caller must keep the delegate it subscribed.
    /// </summary>
    [Serializable]
    internal sealed class RemoveClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public System.Windows.Controls.MenuItem mi;

        [DebuggerNonUserCode]
        internal RemoveClickHandler2(System.Windows.Controls.MenuItem mi)
        {
            this.mi = mi;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            mi.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback taking sender then event args into the two-argument method a
    /// RoutedEventHandler needs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackHandlerWrapper2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public CallbackHandlerWrapper2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call, using the direct two-argument path
            // when the callback supports it and otherwise applying them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Each call wraps the callback in a new CallbackHandlerWrapper2, so two calls with the same
    /// callback give delegates that compare unequal and cannot remove each other from an event.
    /// </summary>
    [Serializable]
    internal sealed class ToRoutedEventHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CallbackHandlerWrapper2(callback).Invoke);
        }

        internal static readonly ToRoutedEventHandler Instance = new ToRoutedEventHandler();
    }

    /// <summary>
    /// Takes the first five arguments of activateSearchFp and returns a function that waits for the
    /// other three.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSearchFunc: OptimizedClosures.FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.TabOrigin, bool, TaggerLibCSharp.wnd_file_panel, Microsoft.FSharp.Core.FSharpOption<Misc.ctToHighlight>, Microsoft.FSharp.Core.FSharpFunc<Misc.reset_file_filter, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.initTabbleElementData, Microsoft.FSharp.Control.FSharpAsync<Unit>>>>>
    {
        [DebuggerNonUserCode]
        public override FSharpFunc<Misc.reset_file_filter, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>>> Invoke(Tabbles_decl.phTabble ak, Tabbles_decl.TabOrigin htwa, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
        {
            return new ActivateSearchClosure(this, ak, htwa, save_undo_info, fp, ctToHighlight);
        }

        internal static readonly ActivateSearchFunc Instance = new ActivateSearchFunc();
    }

    /// <summary>
    /// Holds the five arguments given to ActivateSearchFunc; calling it with rf, uid and dat passes
    /// all eight, in the original order, to mainRec.activateSearchFp.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSearchClosure: OptimizedClosures.FSharpFunc<Misc.reset_file_filter, Tabbles_decl.userData, Tabbles_decl.initTabbleElementData, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ActivateSearchFunc owner;
        
        public Tabbles_decl.phTabble ak;
        public Tabbles_decl.TabOrigin htwa;
        public bool save_undo_info;
        public TaggerLibCSharp.wnd_file_panel fp;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        [DebuggerNonUserCode]
        internal ActivateSearchClosure(ActivateSearchFunc owner, Tabbles_decl.phTabble ak, Tabbles_decl.TabOrigin htwa, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight) 
        {
            this.owner = owner;
            this.ak = ak;
            this.htwa = htwa;
            this.save_undo_info = save_undo_info;
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
        }

        public override FSharpAsync<Unit> Invoke(Misc.reset_file_filter rf, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData dat)
        {
            var ak = this.ak;
            var htwa = this.htwa;
            var save_undo_info = this.save_undo_info;
            var fp = this.fp;
            var ctToHighlight = this.ctToHighlight;
            // This only returns the async from activateSearchFp; nothing in this class starts it.
            return mainRec.activateSearchFp(ak, htwa, save_undo_info, fp, ctToHighlight, rf, uid, dat);
        }
    } 
 
    /// <summary>
    /// Passes its five arguments unchanged to mainSplit2b.createComboSearchFp and returns that
    /// async without starting it.
    /// </summary>
    [Serializable]
    internal sealed class CreateComboSearchFunc : OptimizedClosures.FSharpFunc<bool, FSharpList<Misc.AkaEntry>, bool, TaggerLibCSharp.wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid)
        {
            return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
        }

        internal static readonly CreateComboSearchFunc Instance = new CreateComboSearchFunc();
    }

    /// <summary>
    /// Async step that succeeds at once with unit and does no other work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitAsync3 Instance = new ReturnUnitAsync3();
    }

    /// <summary>
    /// Ignores its argument and returns an async that completes immediately with unit, built on the
    /// shared ReturnUnitAsync3 step.
    /// </summary>
    [Serializable]
    internal sealed class TabbleAddressBarHolderC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            return AsyncPrimitives.MakeAsync(ReturnUnitAsync3.Instance);
        }

        internal static readonly TabbleAddressBarHolderC Instance = new TabbleAddressBarHolderC();
    }

    /// <summary>
    /// Async step that runs computation and, only when it succeeds, passes its unit result to
    /// binder and continues with the async that binder returns. A failed or cancelled computation
    /// never reaches binder.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Bind continuation that runs cleanupCode synchronously when reached and then completes with
    /// an empty async; an exception from cleanupCode fails the async instead.
    /// </summary>
    [Serializable]
    internal sealed class CleanupAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal CleanupAsync(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit _arg12)
        {
            cleanupCode.Invoke(null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same Bind shape as BindAsync3; CleanupDelayStep puts it between the disp computation and
    /// CleanupAsync, so cleanupCode is skipped if that computation fails.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncWithCleanup : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncWithCleanup(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Invoked as a delayed step; each call builds a new chain of the disp computation followed by
    /// CleanupAsync.
    /// </summary>
    [Serializable]
    internal sealed class CleanupDelayStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, Unit> cleanupCode;

        [DebuggerNonUserCode]
        internal CleanupDelayStep(FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.cleanupCode = cleanupCode;
        }

        [DebuggerNonUserCode]
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Tabbles_decl.disp() is called when this step is invoked. The cleanup runs only
            // after its computation completes.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            var f = new CleanupAsync(cleanupCode);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = f;
            return AsyncPrimitives.MakeAsync(new mainSplit3.BindAsyncWithCleanup(computation, binder));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the same stored async every time, which lets a
    /// prebuilt computation serve as the second part of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation9 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation9(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then calls part2 with its unit result and continues with the async part2
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceAsync3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class TabbleAddWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Hold the same five values as ClickStartHandler, with the menu kind stored as MenuKind
        /// and the optional panel as FilePanel.
        /// </summary>
        public Tabbles_decl.userData uid;
        public FSharpList<Misc.AkaEntry> akas;
        public Misc.tabble_menu_kind MenuKind;
        public FSharpOption<TaggerLibCSharp.wnd_file_panel> FilePanel;
        public FSharpFunc<Unit, Unit> cleanupCode;

        /// <summary>
        /// The constructor takes the names tkm and mfp2 and stores them in MenuKind and FilePanel;
        /// the other three are copied as they are.
        /// </summary>
        [DebuggerNonUserCode]
        internal TabbleAddWorkflow(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<TaggerLibCSharp.wnd_file_panel> mfp2, FSharpFunc<Unit, Unit> cleanupCode)
        {
            this.uid = uid;
            this.akas = akas;
            this.MenuKind = tkm;
            this.FilePanel = mfp2;
            this.cleanupCode = cleanupCode;
        }
    }
}

/*
 * Wires a tabble menu entry to a search. A click on a WPF MenuItem starts an async chain on the
 * calling thread. The chain closes the menu's quick dialog if there is one, opens the entry's
 * tabble either in a given file panel or on the desktop, then awaits Tabbles_decl.disp() and runs
 * the caller's cleanup function. MenuClickCommand is the click target and creates a
 * TabbleMenuAction, which builds that chain out of small F# function objects. The remaining
 * classes are bind and already-completed steps, MenuItem.Click subscription helpers,
 * RoutedEventHandler adapters, a selection filter and a selection-to-AkaEntry mapper.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit3
{
    /// <summary>
    /// Runs computation1 and, once it succeeds with unit, passes that unit to part2 and continues
    /// with the async part2 returns; it is the body handed to AsyncPrimitives.MakeAsync.
    /// </summary>
    [Serializable]
    internal sealed class SequencedAsync : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      /// <summary>
      /// First step of the sequence; it starts only when Invoke runs, not at construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      /// <summary>
      /// Continuation called with computation1's unit result; the async it returns becomes the rest
      /// of the sequence.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

      internal SequencedAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      /// <summary>
      /// Bind runs both steps under ctxt, so the final result or a failure from either step reaches
      /// the continuations carried by ctxt.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
    }

    /// <summary>
    /// Body of a menu entry's click: closes a quick dialog, opens the entry's tabble and then runs
    /// the cleanup, all inside the one async that Invoke returns. Because it is an F# function from
    /// unit, DefaultAsyncBuilder.Delay can defer all of this until the async is started.
    /// </summary>
    [Serializable]
    internal sealed class TabbleMenuAction : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Passed to makePositive and to both search activations.
        /// </summary>
        public userData uid;
        /// <summary>
        /// Tells which menu raised the click; only the quick-dialog kind leads to a Close call.
        /// </summary>
        public tabble_menu_kind tkm;
        /// <summary>
        /// Some panel selects the file-panel search and None selects the desktop search; F#
        /// represents None as null.
        /// </summary>
        public FSharpOption<wnd_file_panel> mfp2;
        /// <summary>
        /// Runs after the search and the disp() step, through DisposeAsyncFactory.
        /// </summary>
        public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;
        /// <summary>
        /// The clicked entry, which supplies the tabble and its init data and, together with mfp2,
        /// the origin.
        /// </summary>
        public AkaEntry aka;

        internal TabbleMenuAction(userData uid, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode, AkaEntry aka)
        {
          this.uid = uid;
          this.tkm = tkm;
          this.mfp2 = mfp2;
          this.cleanupCode = cleanupCode;
          this.aka = aka;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
          // Runs synchronously before any async is built, so the dialog is already closed when the
          // search starts; the null argument is F# unit.
          mainSplit3.closeQuickDialogOfMenu(this.tkm, (Microsoft.FSharp.Core.Unit) null);
          // Turns the entry's tabble into a phTabble through Misc.makePositive, given uid.
          phTabble a = Misc.makePositive<userData>(this.aka.Tabble, this.uid);
          // Origin derived from the entry and the optional panel; both activations receive it.
          TabOrigin htwa = Misc.htwaOfAka(this.aka, this.mfp2);
          FSharpAsync<Microsoft.FSharp.Core.Unit> unitAsync;
          // A non-null option means Some. A click that carries Some(panel) takes this branch, and
          // a click that carries None takes the desktop branch.
          if ((object) this.mfp2 != null)
          {
            FSharpOption<wnd_file_panel> mfp2 = this.mfp2;
            wnd_file_panel value = mfp2.Value;
            // Searches in that panel with Rf_reset_filter and the entry's init data; the true and
            // null arguments are passed as they stand.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainRec.activateSearchFp(a, htwa, true, value, null, Misc.reset_file_filter.Rf_reset_filter, this.uid, this.aka.InitData);
            // This continuation only finishes with unit, so the branch completes when the panel
            // search completes.
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> fsFunc = mainSplit3.CompletedAsyncProvider.Instance;
            unitAsync = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.SequencedAsync(computation, fsFunc));
          }
          else
          {
            // On the desktop, the tabble and its init data travel together as one
            // logicalTabbleWithInitData.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainRec.activateSearchDesktop(null, new logicalTabbleWithInitData(a, this.aka.InitData), htwa, null, this.uid);
            // Behaves like CompletedAsyncProvider: the continuation simply finishes with unit.
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = mainSplit3.SucceedingAsyncProvider.Instance;
            unitAsync = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.SequencedAsync(computation, part2));
          }
          FSharpAsync<Microsoft.FSharp.Core.Unit> computation1 = unitAsync;
          // Delayed so that disp() and the cleanup do not start while Invoke builds the chain,
          // only when the chain reaches this step.
          FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>) new mainSplit3.DisposeAsyncFactory(this.cleanupCode));
          // Wraps the already built computation2 as a continuation that ignores computation1's
          // unit result.
          FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2_1 = new mainSplit3.ReturnComputation8(computation2);
          // The resulting order is search, then disp(), then cleanupCode. If the search raises an
          // exception, Bind never calls part2, so disp() and the cleanup do not run.
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.SequencedAsync(computation1, part2_1));
        }
    }

    /// <summary>
    /// Holds the click's data so that its Invoke method can back a RoutedEventHandler; each click
    /// copies these fields into a new TabbleMenuAction.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping((SourceConstructFlags) 6)]
    internal sealed class MenuClickCommand
    {
      public userData uid;
      public tabble_menu_kind tkm;
      public FSharpOption<wnd_file_panel> mfp2;
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;
      public AkaEntry aka;

      public MenuClickCommand(userData uid, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode, AkaEntry aka)
      {
        this.uid = uid;
        this.tkm = tkm;
        this.mfp2 = mfp2;
        this.cleanupCode = cleanupCode;
        this.aka = aka;
      }

      /// <summary>
      /// Click handler; the sender and event args are not used.
      /// </summary>
      internal void Invoke(object x, RoutedEventArgs ea)
      {
        // Delay defers TabbleMenuAction.Invoke, so closing the dialog and building the search
        // happen only once the async starts.
        FSharpAsync<Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>((FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>) new mainSplit3.TabbleMenuAction(this.uid, this.tkm, this.mfp2, this.cleanupCode, this.aka));
        // StartImmediate begins on the current thread, which is the UI thread for a click, and
        // does not wait for the result. Failures other than cancellation go through
        // catchAsyncExcAndShowCrashExceptCanceled; the null option passes no cancellation token.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), (FSharpOption<CancellationToken>) null);
      }
    }

    /// <summary>
    /// Adds a handler to mi.Click. Removing it through ClickUnsubscriber needs the same delegate
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class ClickSubscriber : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
      public MenuItem mi;

      internal ClickSubscriber(MenuItem mi) => this.mi = mi;

      public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.mi.Click += eventDelegate;
        // F# unit is represented as null.
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }

    /// <summary>
    /// Removes a handler from mi.Click; removing a delegate that was never added has no effect.
    /// </summary>
    [Serializable]
    internal sealed class ClickUnsubscriber : FSharpFunc<RoutedEventHandler, Microsoft.FSharp.Core.Unit>
    {
      public MenuItem mi;

      internal ClickUnsubscriber(MenuItem mi) => this.mi = mi;

      public override Microsoft.FSharp.Core.Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.mi.Click -= eventDelegate;
        return (Microsoft.FSharp.Core.Unit) null;
      }
    }

    /// <summary>
    /// Holds a curried F# callback so that its Invoke method can back a RoutedEventHandler
    /// delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping((SourceConstructFlags) 6)]
    internal sealed class CallbackForwarder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback;

      public CallbackForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
      {
        // InvokeFast applies the curried function to both arguments at once, the same as
        // callback(sender)(args).
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Converts a curried F# callback into a RoutedEventHandler. Each call creates a new forwarder,
    /// so two calls with the same callback give delegates that do not compare equal, and Click -=
    /// with one will not remove the other.
    /// </summary>
    [Serializable]
    internal sealed class RoutedHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>>, RoutedEventHandler>
    {
      internal RoutedHandlerFactory5()
      {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Microsoft.FSharp.Core.Unit>> callback)
      {
        mainSplit3.CallbackForwarder forwarder = new mainSplit3.CallbackForwarder(callback);
        return new RoutedEventHandler(forwarder.Invoke);
      }

      /// <summary>
      /// Shared instance; the class keeps no state.
      /// </summary>
      internal static readonly mainSplit3.RoutedHandlerFactory5 Instance = new mainSplit3.RoutedHandlerFactory5();
    }

    /// <summary>
    /// Keeps only selections whose sa_ak is not negative according to Misc.ak_is_neg.
    /// </summary>
    [Serializable]
    internal sealed class NonNegativeAkFilter : FSharpFunc<TabbleSelection, bool>
    {
      internal NonNegativeAkFilter()
      {
      }

      public override bool Invoke(TabbleSelection sa) => !Misc.ak_is_neg(sa.sa_ak);

      internal static readonly mainSplit3.NonNegativeAkFilter Instance = new mainSplit3.NonNegativeAkFilter();
    }

    /// <summary>
    /// Turns a selection in the file panel fp into an AkaEntry placed relative to that panel.
    /// </summary>
    [Serializable]
    internal sealed class AkaFromSaMapper : FSharpFunc<TabbleSelection, AkaEntry>
    {
      public wnd_file_panel fp;

      internal AkaFromSaMapper(wnd_file_panel fp) => this.fp = fp;

      public override AkaEntry Invoke(TabbleSelection sa)
      {
        // Misc.StoredPoint is read in the item element's coordinates and translated into the
        // coordinate space of fp.canvas_anim.
        Point point = sa.sa_ist.ist_uiel.TranslatePoint(Misc.StoredPoint, (UIElement) this.fp.canvas_anim);
        // The translated point becomes a file-panel origin; the item's wctpti and data are carried
        // over, and the last argument is false.
        return new AkaEntry(sa.sa_ak, sa.sa_ist.ist_wctpti, Misc.ListItemOrigin.NewAkpFilePanel(point), sa.sa_ist.ist_dat, false);
      }
    }

    /// <summary>
    /// Completes at once with unit and awaits nothing.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsync2 : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      internal CompletedAsync2()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit) null);

      internal static readonly mainSplit3.CompletedAsync2 Instance = new mainSplit3.CompletedAsync2();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the finished CompletedAsync2
    /// computation; it follows the file-panel search.
    /// </summary>
    [Serializable]
    internal sealed class CompletedAsyncProvider : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      internal CompletedAsyncProvider()
      {
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg6) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>) mainSplit3.CompletedAsync2.Instance);

      internal static readonly mainSplit3.CompletedAsyncProvider Instance = new mainSplit3.CompletedAsyncProvider();
    }

    /// <summary>
    /// Same bind as SequencedAsync: first the computation, then the async the binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation4 : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

      internal BindComputation4(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// Pairs each tabble with the fixed origin TabOrigin.Htwa_from_dialog.
    /// </summary>
    [Serializable]
    internal sealed class LtiWithHtwaTupler : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, Tuple<Tabbles_decl.logicalTabbleWithInitData, TabOrigin>>
    {
      internal LtiWithHtwaTupler()
      {
      }

      public override Tuple<Tabbles_decl.logicalTabbleWithInitData, TabOrigin> Invoke(Tabbles_decl.logicalTabbleWithInitData lti) => new Tuple<Tabbles_decl.logicalTabbleWithInitData, TabOrigin>(lti, TabOrigin.Htwa_from_dialog);

      internal static readonly mainSplit3.LtiWithHtwaTupler Instance = new mainSplit3.LtiWithHtwaTupler();
    }

    /// <summary>
    /// Completes at once with unit and behaves exactly like CompletedAsync2.
    /// </summary>
    [Serializable]
    internal sealed class SucceedingAsync : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      internal SucceedingAsync()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit) null);

      internal static readonly mainSplit3.SucceedingAsync Instance = new mainSplit3.SucceedingAsync();
    }

    /// <summary>
    /// Continuation that returns the finished SucceedingAsync computation; it follows the desktop
    /// search.
    /// </summary>
    [Serializable]
    internal sealed class SucceedingAsyncProvider : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      internal SucceedingAsyncProvider()
      {
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg7) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>((FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>) mainSplit3.SucceedingAsync.Instance);

      internal static readonly mainSplit3.SucceedingAsyncProvider Instance = new mainSplit3.SucceedingAsyncProvider();
    }

    /// <summary>
    /// Same bind as SequencedAsync.
    /// </summary>
    [Serializable]
    internal sealed class ChainedBind : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

      internal ChainedBind(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// Last link of the chain: runs cleanupCode synchronously, then returns Zero, an async that
    /// completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class CleanupThenZero : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;

      internal CleanupThenZero(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode) => this.cleanupCode = cleanupCode;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg8)
      {
        // Reached only after the disp() computation in front of it has completed.
        this.cleanupCode.Invoke((Microsoft.FSharp.Core.Unit) null);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Same bind as SequencedAsync; DisposeAsyncFactory uses it to run disp() before
    /// CleanupThenZero.
    /// </summary>
    [Serializable]
    internal sealed class ComputationBinder : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

      internal ComputationBinder(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// When the delayed chain reaches it, builds an async that awaits Tabbles_decl.disp() and then
    /// runs the cleanup.
    /// </summary>
    [Serializable]
    internal sealed class DisposeAsyncFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;

      internal DisposeAsyncFactory(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode) => this.cleanupCode = cleanupCode;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // disp() is called when this Invoke runs, so each start of the delayed step gets its own
        // computation.
        FSharpAsync<Microsoft.FSharp.Core.Unit> dispatched = Tabbles_decl.disp();
        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new mainSplit3.CleanupThenZero(this.cleanupCode);
        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new mainSplit3.ComputationBinder(dispatched, binder));
      }
    }

    /// <summary>
    /// Continuation that discards its unit argument and returns the stored computation, the same
    /// object on every call.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation8 : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

      internal ReturnComputation8(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) => this.computation2 = computation2;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0) => this.computation2;
    }

    /// <summary>
    /// Same bind as SequencedAsync.
    /// </summary>
    [Serializable]
    internal sealed class PartialBind : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

      internal PartialBind(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
    }

    [Serializable]
    internal sealed partial class TabbleMenuCommandBody : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public userData uid;
      public tabble_menu_kind MenuKind;
      public FSharpOption<wnd_file_panel> FilePanel;
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode;

      /// <summary>
      /// The parameters keep the names tkm and mfp2, while the fields they fill are MenuKind and
      /// FilePanel.
      /// </summary>
      internal TabbleMenuCommandBody(userData uid, tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> cleanupCode)
      {
        this.uid = uid;
        this.MenuKind = tkm;
        this.FilePanel = mfp2;
        this.cleanupCode = cleanupCode;
      }
    }

    /// <summary>
    /// Run first by every entry of a tabble menu: a menu opened from a quick dialog closes that
    /// dialog before its entry does its work.
    /// </summary>
    internal static void closeQuickDialogOfMenu(tabble_menu_kind tkm, Microsoft.FSharp.Core.Unit unitVar)
    {
      // Other menu kinds have no dialog to close, so nothing happens for them.
      if (tkm is tabble_menu_kind.Tkm_quick_dialog quick)
      {
        // Close is called on the dialog held by the quick menu's item.
        quick.item.Dialog.Close();
      }
    }
}

/*
 * Menu-item click handlers that switch the file panel to the single column view, toggle either the
 * tabbles below the files or the file paths, and then rebuild the panel. A click handler wraps a
 * toggle closure in a delayed async, passes it through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled, and starts it at once on the calling thread. The
 * closure writes the shared globals Misc.gFileViewMode and the matching flag, calls
 * MiscAfterDb.fpShowCorrectPanel, and then binds the async from rebuildFilePanel to a trailing
 * unit step. Small FSharpFunc subclasses attach and detach RoutedEventHandler delegates on a
 * MenuItem's Click event, and turn curried F# callbacks into such delegates.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using TaggerLibCSharp;

public static partial class MiscAfterDb {

   // continuation that ends the rebuild step with ()
   internal sealed partial class DeferredUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
      /// <summary>
      /// Called with the unit result of the rebuild; it returns a new async around
      /// CompletedStepAlt.Instance, and that async becomes the last step of the tabbles toggle.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         return AsyncPrimitives.MakeAsync<Unit>(CompletedStepAlt.Instance);
      }
      /// <summary>
      /// Stateless shared instance, so every tabbles toggle reuses one binder instead of allocating
      /// one per click.
      /// </summary>
      internal static readonly DeferredUnitAsyncFactory Instance = new DeferredUnitAsyncFactory();
   }

   /// <summary>
   /// Activation body that runs computation and then gives its unit result to binder, so the async
   /// from binder finishes the chain.
   /// </summary>
   internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
         this.computation = computation;
         this.binder = binder;
      }
      /// <summary>
      /// ctxt carries the running workflow's continuations and cancellation; Bind passes them on,
      /// so an exception or cancellation in computation skips binder.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
         return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
   }

   // toggles the tabbles shown below the files, switching to the single column view
   internal sealed class ToggleTabblesPanelAsync<T> : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public wnd_file_panel fp;
      /// <summary>
      /// Curried rebuild function taking an option, a bool, the panel and an optional T, and
      /// returning the async that rebuilds the panel; it is stored unapplied so that each click
      /// applies it afresh.
      /// </summary>
      public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
      internal ToggleTabblesPanelAsync(
         wnd_file_panel fp
         ,FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel
         ) {
         this.fp = fp;
         this.rebuildFilePanel = rebuildFilePanel;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         // The flag is flipped only when the view is already single column; from any other mode
         // the tabbles are forced on. For example, single column with the flag true gives false,
         // while another mode gives true whatever the flag was.
         bool showTabbles =
            Misc.gFileViewMode.IsFvmSingleColumn
               ? !Misc.gShowTabblesBelowFiles
               : true;
         // Both globals are written before fpShowCorrectPanel and the rebuild are called, so any
         // read of them inside those calls sees the new state.
         Misc.gShowTabblesBelowFiles = showTabbles;
         Misc.gFileViewMode = Misc.file_view_mode.FvmSingleColumn;
         MiscAfterDb.fpShowCorrectPanel(fp);
         // InvokeFast applies all four curried arguments in one call: Fpr_recalc_files_no, false,
         // the panel and no T. The async it returns has not been started yet.
         FSharpAsync<Unit> rebuild =
            FSharpFunc<Misc.file_panel_rebuild_option, bool>.InvokeFast(
               rebuildFilePanel
               ,Misc.file_panel_rebuild_option.Fpr_recalc_files_no
               ,false
               ,fp
               ,FSharpOption<T>.None
            );
         // The rebuild runs only when the caller starts this async, and the
         // DeferredUnitAsyncFactory step follows once it completes.
         return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(rebuild, DeferredUnitAsyncFactory.Instance));
      }
   }

   /// <summary>
   /// Holds the panel and the rebuild function so that Invoke can serve as a RoutedEventHandler for
   /// a menu item.
   /// </summary>
   internal sealed class TabblesBelowItemClickHandler<T> {
      public wnd_file_panel fp;
      public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
      public TabblesBelowItemClickHandler(
         wnd_file_panel fp
         ,FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel
         ) {
         this.fp = fp;
         this.rebuildFilePanel = rebuildFilePanel;
      }
      /// <summary>
      /// Delay defers the toggle body until the workflow starts, so the globals change once per
      /// click and not when the async is built. StartImmediate then runs it on the thread raising
      /// Click, which is the WPF UI thread, up to its first asynchronous wait. No cancellation
      /// token is given, so the default one is used.
      /// </summary>
      internal void Invoke(object s, RoutedEventArgs ea) {
         FSharpAsync<Unit> toggle =
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ToggleTabblesPanelAsync<T>(fp, rebuildFilePanel));
         FSharpAsync.StartImmediate(
            Misc.catchAsyncExcAndShowCrashExceptCanceled(toggle)
            ,FSharpOption<CancellationToken>.None
         );
      }
   }

   /// <summary>
   /// Adds a handler to mi.Click; to detach it, FilePathItemUnsubscribe must receive the same
   /// delegate instance.
   /// </summary>
   internal sealed class FilePathItemSubscribe : FSharpFunc<RoutedEventHandler, Unit> {
      public MenuItem mi;
      internal FilePathItemSubscribe(MenuItem mi) {
         this.mi = mi;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
         mi.Click += eventDelegate;
         // null is how F# unit is represented at run time.
         return null;
      }
   }

   internal sealed class FilePathItemUnsubscribe : FSharpFunc<RoutedEventHandler, Unit> {
      public MenuItem mi;
      internal FilePathItemUnsubscribe(MenuItem mi) {
         this.mi = mi;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
         mi.Click -= eventDelegate;
         return null;
      }
   }

   /// <summary>
   /// Adapts a curried two-argument F# callback to the (sender, args) shape of a routed event
   /// delegate.
   /// </summary>
   internal sealed class CallbackEventInvoker {
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
      public CallbackEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
         this.callback = callback;
      }
      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
         // InvokeFast passes sender and args together and calls an optimized two-argument closure
         // directly, with no intermediate partial application.
         FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
      }
   }

   internal sealed class CallbackToRoutedHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
      internal CallbackToRoutedHandler() {
      }
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
         // Each call creates a new delegate bound to a new forwarder, so two conversions of the
         // same callback are not equal. The returned delegate must be kept in order to remove it
         // from Click later.
         return new RoutedEventHandler(new CallbackEventInvoker(callback).Invoke);
      }
      internal static readonly CallbackToRoutedHandler Instance = new CallbackToRoutedHandler();
   }

   internal sealed class SuccessReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      internal SuccessReturnUnit() {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
         // Completes the activation at once with the unit value null.
         return AsyncActivation<Unit>.Success(ctxt, null);
      }
      internal static readonly SuccessReturnUnit Instance = new SuccessReturnUnit();
   }

   internal sealed class ReturnUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
      internal ReturnUnitAsyncFactory() {
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         // An async that returns unit immediately; it ends the file paths toggle after the
         // rebuild.
         return AsyncPrimitives.MakeAsync<Unit>(SuccessReturnUnit.Instance);
      }
      internal static readonly ReturnUnitAsyncFactory Instance = new ReturnUnitAsyncFactory();
   }

   /// <summary>
   /// Same bind as AsyncBindStep, used by the file paths toggle.
   /// </summary>
   internal sealed class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      internal AsyncSequenceStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
         this.computation = computation;
         this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
         return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
   }

   // toggles the file paths, switching to the single column view
   internal sealed class ToggleFilePathsAsync<T> : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public wnd_file_panel fp;
      public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
      internal ToggleFilePathsAsync(
         wnd_file_panel fp
         ,FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel
         ) {
         this.fp = fp;
         this.rebuildFilePanel = rebuildFilePanel;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         // Same rule as the tabbles toggle: the flag is flipped only in single column view, and
         // from any other mode paths are shown.
         bool showPaths =
            Misc.gFileViewMode.IsFvmSingleColumn
               ? !Misc.gShowFilePaths
               : true;
         // The flag and mode are set before fpShowCorrectPanel and the rebuild, so both see the
         // new values.
         Misc.gShowFilePaths = showPaths;
         Misc.gFileViewMode = Misc.file_view_mode.FvmSingleColumn;
         MiscAfterDb.fpShowCorrectPanel(fp);
         FSharpAsync<Unit> rebuild =
            FSharpFunc<Misc.file_panel_rebuild_option, bool>.InvokeFast(
               rebuildFilePanel
               ,Misc.file_panel_rebuild_option.Fpr_recalc_files_no
               ,false
               ,fp
               ,FSharpOption<T>.None
            );
         // The rebuild is followed by ReturnUnitAsyncFactory, which only returns unit, so the
         // toggle completes as soon as the rebuild completes.
         return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep(rebuild, ReturnUnitAsyncFactory.Instance));
      }
   }

   internal sealed class FilePathItemClickHandler<T> {
      public wnd_file_panel fp;
      public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
      public FilePathItemClickHandler(
         wnd_file_panel fp
         ,FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel
         ) {
         this.fp = fp;
         this.rebuildFilePanel = rebuildFilePanel;
      }
      /// <summary>
      /// Same start pattern as the tabbles handler: a delayed body, errors routed through
      /// Misc.catchAsyncExcAndShowCrashExceptCanceled, started on the clicking thread.
      /// </summary>
      internal void Invoke(object s, RoutedEventArgs ea) {
         FSharpAsync<Unit> toggle =
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ToggleFilePathsAsync<T>(fp, rebuildFilePanel));
         FSharpAsync.StartImmediate(
            Misc.catchAsyncExcAndShowCrashExceptCanceled(toggle)
            ,FSharpOption<CancellationToken>.None
         );
      }
   }

   /// <summary>
   /// Attaches a handler to mi.Click; FileDateItemUnsubscribe removes it only when given the same
   /// delegate instance.
   /// </summary>
   internal sealed class FileDateItemSubscribe : FSharpFunc<RoutedEventHandler, Unit> {
      public MenuItem mi;
      internal FileDateItemSubscribe(MenuItem mi) {
         this.mi = mi;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
         mi.Click += eventDelegate;
         return null;
      }
   }

   internal sealed class FileDateItemUnsubscribe : FSharpFunc<RoutedEventHandler, Unit> {
      public MenuItem mi;
      internal FileDateItemUnsubscribe(MenuItem mi) {
         this.mi = mi;
      }
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
         mi.Click -= eventDelegate;
         return null;
      }
   }

   internal sealed class CallbackEventForwarder {
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
      public CallbackEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
         this.callback = callback;
      }
      /// <summary>
      /// Forwards sender and args to the callback in one InvokeFast call.
      /// </summary>
      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
         FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
      }
   }

   internal sealed class CallbackToRoutedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
      internal CallbackToRoutedHandlerFactory() {
      }
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
         // As with CallbackToRoutedHandler, each call produces a distinct delegate that must be
         // kept for later removal.
         return new RoutedEventHandler(new CallbackEventForwarder(callback).Invoke);
      }
      internal static readonly CallbackToRoutedHandlerFactory Instance = new CallbackToRoutedHandlerFactory();
   }

   internal sealed class SuccessReturnValue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      internal SuccessReturnValue() {
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
         // Completes the activation at once with the unit value null.
         return AsyncActivation<Unit>.Success(ctxt, null);
      }
      internal static readonly SuccessReturnValue Instance = new SuccessReturnValue();
   }

   internal sealed class SuccessUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
      internal SuccessUnitAsyncFactory() {
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         // Wraps SuccessReturnValue into an async that returns unit without doing any work.
         return AsyncPrimitives.MakeAsync<Unit>(SuccessReturnValue.Instance);
      }
      internal static readonly SuccessUnitAsyncFactory Instance = new SuccessUnitAsyncFactory();
   }

   internal sealed class AsyncBindSequence : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      internal AsyncBindSequence(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
         this.computation = computation;
         this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
         // Runs computation, then binder on success; an exception or cancellation goes to ctxt's
         // own continuations.
         return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
      }
   }

   internal sealed partial class ToggleFilePanelClosure<T> : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public wnd_file_panel fp;
      public FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel;
      internal ToggleFilePanelClosure(
         wnd_file_panel fp
         ,FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<T>, FSharpAsync<Unit>>>>> rebuildFilePanel
         ) {
         this.fp = fp;
         this.rebuildFilePanel = rebuildFilePanel;
      }

      /// <summary>
      /// The normal view: one file per row, in the stack panel.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
         // Unlike the two toggles, this changes no display flag; it only sets the mode, shows the
         // panel and returns the rebuild async directly with no trailing step, so this closure
         // completes when the rebuild completes.
         Misc.gFileViewMode = Misc.file_view_mode.FvmSingleColumn;
         MiscAfterDb.fpShowCorrectPanel(fp);
         return FSharpFunc<Misc.file_panel_rebuild_option, bool>.InvokeFast(rebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_no, false, fp, FSharpOption<T>.None);
      }
   }
}

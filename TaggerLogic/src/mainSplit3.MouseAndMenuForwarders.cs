/*
 * Wraps calls into the tagging program's UI logic as F# function objects that the F# side can pass
 * around, invoke and serialize. The objects handle WPF mouse-button handlers, a shared
 * left-mouse-button flag, picture viewer refreshes, tabble context menu filling and the dialog for
 * files not found. Several groups of these types build F# async steps: an AsyncActivation function
 * that succeeds with unit, a factory that wraps it with MakeAsync, and a bind step that runs one
 * computation and then its binder. The only mutable state they share is
 * MiscAfterDb2.g_left_mouse_button_state_fp, which the getter reads and the two reset types set to
 * Lmf_released.
 */
using System;

using Microsoft.FSharp.Core;

using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using static Tabbles_decl;
using Db;
using Microsoft.FSharp.Control;

public static partial class mainSplit3
{
/// <summary>
/// Adapts a curried F# callback to the two-argument shape of a WPF MouseButtonEventHandler, so an
/// F# function can be attached to a mouse event.
/// </summary>
[Serializable]
internal sealed class CallbackInvoker{
  /// <summary>
  /// Curried function taking the event sender and then the event args and returning unit.
  /// </summary>
  public FSharpFunc<object,FSharpFunc<System.Windows.Input.MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback;
  public CallbackInvoker(FSharpFunc<object,FSharpFunc<System.Windows.Input.MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback){ this.callback = callback;}
  /// <summary>
  /// InvokeFast passes both arguments in one call when the callback is an optimized two-argument
  /// closure; otherwise it applies them one after the other.
  /// </summary>
  internal void Invoke(object delegateArg0,  System.Windows.Input.MouseButtonEventArgs delegateArg1) 
  {FSharpFunc<object,System.Windows.Input.MouseButtonEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);}}

/// <summary>
/// Stateless F# function that turns a curried mouse callback into a real MouseButtonEventHandler
/// delegate.
/// </summary>
[Serializable]
internal sealed class MouseButtonHandlerFactory4
 :FSharpFunc<FSharpFunc<object,FSharpFunc<System.Windows.Input.MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>>,System.Windows.Input.MouseButtonEventHandler>
      {
internal MouseButtonHandlerFactory4() {}
/// <summary>
/// Each call builds a new CallbackInvoker, so two calls with the same callback give delegates that
/// compare unequal. Code that later unsubscribes must keep the handler this returns rather than
/// make a new one.
/// </summary>
public override System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object,FSharpFunc<System.Windows.Input.MouseButtonEventArgs,Microsoft.FSharp.Core.Unit>> callback)
{return new System.Windows.Input.MouseButtonEventHandler(new mainSplit3.CallbackInvoker(callback).Invoke);}
/// <summary>
/// One shared instance is enough because the type holds no state.
/// </summary>
internal static readonly mainSplit3.MouseButtonHandlerFactory4 MouseButtonHandlerFactoryInstance = new mainSplit3.MouseButtonHandlerFactory4();}

/// <summary>
/// F# function from unit that returns the current left-mouse-button state held in MiscAfterDb2.
/// </summary>
[Serializable]
internal sealed class LeftMouseButtonStateGetter
 :FSharpFunc<Microsoft.FSharp.Core.Unit,MiscAfterDb2.left_mouse_button_state_fp>
      {
internal LeftMouseButtonStateGetter() {}
/// <summary>
/// Reads the global at every call, so callers see writes made by LeftMouseButtonReleaser or
/// LeftMouseButtonStateReset after this object was created.
/// </summary>
public override MiscAfterDb2.left_mouse_button_state_fp Invoke(Microsoft.FSharp.Core.Unit unit)
{ return MiscAfterDb2.g_left_mouse_button_state_fp;}
internal static readonly mainSplit3.LeftMouseButtonStateGetter LeftMouseButtonStateGetterInstance = new mainSplit3.LeftMouseButtonStateGetter();}

/// <summary>
/// Five-argument optimized closure that forwards directly to comments.aggiorna_pic_nel_viewer, so
/// F# callers avoid currying through five nested functions.
/// </summary>
[Serializable]
internal sealed class PictureViewerRefresher
 :OptimizedClosures.FSharpFunc<Tabbles_decl.ctInDbFormat,FSharpOption<System.Windows.Controls.TextBlock>,System.Windows.Controls.DockPanel,System.Windows.Controls.ScrollViewer,FSharpOption<System.Windows.Window>,Microsoft.FSharp.Core.Unit>
      {
internal PictureViewerRefresher() {}
/// <summary>
/// The optional TextBlock and optional Window are passed through unchanged as F# options, so a
/// missing value reaches the callee as None, not as a null control.
/// </summary>
public override Microsoft.FSharp.Core.Unit Invoke(Tabbles_decl.ctInDbFormat ct, FSharpOption<System.Windows.Controls.TextBlock> txtToNeverRemoveFromDp, System.Windows.Controls.DockPanel dp, System.Windows.Controls.ScrollViewer sv, FSharpOption<System.Windows.Window> windowForTitle)
{ comments.aggiorna_pic_nel_viewer(ct, txtToNeverRemoveFromDp, dp, sv, windowForTitle);
  // F# represents unit as null at runtime, so this is the normal unit result.
  return null;}
internal static readonly mainSplit3.PictureViewerRefresher PictureViewerRefresherInstance = new mainSplit3.PictureViewerRefresher();}

/// <summary>
/// Returns the async from showDialogWhichDisplaysAndSolvesShadowFiles without starting it; the
/// dialog runs only when the caller starts or binds that async.
/// </summary>
[Serializable]
internal sealed class ShadowFilesDialogLauncher
 :FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal ShadowFilesDialogLauncher() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
{ return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found); }
internal static readonly mainSplit3.ShadowFilesDialogLauncher ShadowFilesDialogLauncherInstance = new mainSplit3.ShadowFilesDialogLauncher();}

/// <summary>
/// Async body that at once calls the success continuation with unit; it is the building block for
/// an async that does nothing.
/// </summary>
[Serializable]
internal sealed class AsyncCompletion
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
internal AsyncCompletion() {}
/// <summary>
/// Success hands null (unit) to the continuation held in ctxt and returns the AsyncReturn marker
/// the async machinery expects.
/// </summary>
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
{ return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null); }
internal static readonly mainSplit3.AsyncCompletion AsyncCompletionInstance = new mainSplit3.AsyncCompletion();}

/// <summary>
/// Binder-shaped function from unit to an empty async, usable as the last step of a Bind chain.
/// </summary>
[Serializable]
internal sealed class AsyncCompletionFactory
 :FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal AsyncCompletionFactory() {}
/// <summary>
/// Each call wraps the shared stateless AsyncCompletion instance in a new async object.
/// </summary>
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unit)
{ return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit3.AsyncCompletion.AsyncCompletionInstance); }
internal static readonly mainSplit3.AsyncCompletionFactory AsyncCompletionFactoryInstance = new mainSplit3.AsyncCompletionFactory();}

/// <summary>
/// Async body that runs computation and, once it succeeds with unit, runs the async that binder
/// returns.
/// </summary>
[Serializable]
internal sealed class AsyncBindContinuation2
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
/// <summary>
/// First step, started when this body is invoked with an activation context.
/// </summary>
public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
/// <summary>
/// Called with unit after computation succeeds; its async continues in the same context.
/// </summary>
public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal AsyncBindContinuation2( FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {this.computation = computation;
         this.binder = binder;}
/// <summary>
/// Bind wires binder in as the success continuation of computation, so errors and cancellation from
/// either step reach ctxt's own continuations.
/// </summary>
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) 
{return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);}}

/// <summary>
/// Five-argument optimized closure that forwards to mainSplit2.fillMenuWithTabblesOfCt, passing the
/// fill function in so the callee does not bind it directly.
/// </summary>
[Serializable]
internal sealed class ContextMenuTabbleFiller
 :OptimizedClosures.FSharpFunc<System.Windows.Controls.ContextMenu,Tabbles_decl.ctInDbFormat,TaggerLibCSharp.wnd_file_panel,Tabbles_decl.userData,
     FSharpFunc<Tabbles_decl.userData,FSharpFunc<System.Windows.Controls.ItemsControl,FSharpFunc<FSharpList<Misc.AkaEntry>,FSharpFunc<Misc.tabble_menu_kind,FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>,FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>,FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>,
     FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal ContextMenuTabbleFiller() {}
/// <summary>
/// fillTabbleContextMenu2 is a curried six-argument function (user data, target ItemsControl, aka
/// entries, menu kind, optional file panel, a unit callback) that yields an async; it is passed
/// through untouched.
/// </summary>
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Windows.Controls.ContextMenu mi, Tabbles_decl.ctInDbFormat ct, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid,
     FSharpFunc<Tabbles_decl.userData,FSharpFunc<System.Windows.Controls.ItemsControl,FSharpFunc<FSharpList<Misc.AkaEntry>,FSharpFunc<Misc.tabble_menu_kind,FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>,FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>,FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2)
{ return mainSplit2.fillMenuWithTabblesOfCt(mi, ct, fp, uid, fillTabbleContextMenu2); }
internal static readonly mainSplit3.ContextMenuTabbleFiller ContextMenuTabbleFillerInstance = new mainSplit3.ContextMenuTabbleFiller();}

/// <summary>
/// Same forwarding as ShadowFilesDialogLauncher: yields the unstarted dialog async for the files
/// not found.
/// </summary>
[Serializable]
internal sealed class ShadowFilesDialogCaller
 :FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal ShadowFilesDialogCaller() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
{ return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found); }
internal static readonly mainSplit3.ShadowFilesDialogCaller ShadowFilesDialogCallerInstance = new mainSplit3.ShadowFilesDialogCaller();}

/// <summary>
/// Async body that succeeds with unit at once, like AsyncCompletion.
/// </summary>
[Serializable]
internal sealed class AsyncSuccessReturn3
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
internal AsyncSuccessReturn3() {}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
{ return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null); }
internal static readonly mainSplit3.AsyncSuccessReturn3 AsyncSuccessReturnInstance = new mainSplit3.AsyncSuccessReturn3();}

/// <summary>
/// Wraps AsyncSuccessReturnInstance into an empty async for each call.
/// </summary>
[Serializable]
internal sealed class AsyncSuccessFactory
 :FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal AsyncSuccessFactory() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unit)
{ return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit3.AsyncSuccessReturn3.AsyncSuccessReturnInstance); }
internal static readonly mainSplit3.AsyncSuccessFactory AsyncSuccessFactoryInstance = new mainSplit3.AsyncSuccessFactory();}

/// <summary>
/// Bind step: runs computation, then the async produced by binder, with the same error and
/// cancellation flow as AsyncBindContinuation2.
/// </summary>
[Serializable]
internal sealed class AsyncBindStep5
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal AsyncBindStep5( FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {this.computation = computation;
         this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) 
{return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);}}

/// <summary>
/// Sets the shared left-mouse-button flag back to released.
/// </summary>
[Serializable]
internal sealed class LeftMouseButtonReleaser
 :FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>
      {
internal LeftMouseButtonReleaser() {}
/// <summary>
/// Overwrites the flag whatever its earlier value, so calling it twice has the same effect as once.
/// </summary>
public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit)
{ MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
  return null; }
internal static readonly mainSplit3.LeftMouseButtonReleaser LeftMouseButtonReleaserInstance = new mainSplit3.LeftMouseButtonReleaser();}

/// <summary>
/// Closure that captures one file panel and, when applied, restores its files scroll viewer to the
/// normal arrow cursor.
/// </summary>
[Serializable]
internal sealed class FilePanelCursorResetter
 :FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
/// <summary>
/// Captured panel; its svFiles control must exist when Invoke runs.
/// </summary>
public TaggerLibCSharp.wnd_file_panel FilePanel;
internal FilePanelCursorResetter(TaggerLibCSharp.wnd_file_panel filePanel)
    {this.FilePanel = filePanel;}
/// <summary>
/// The cursor changes while Invoke runs, not when the returned async is started; inside a Bind
/// chain that happens right after the previous step succeeds, on the thread that step finished on.
/// </summary>
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unit)
{ FilePanel.svFiles.Cursor = System.Windows.Input.Cursors.Arrow;
  // Zero is an async that completes with unit and does nothing else, so the chain carries on.
  return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }}

/// <summary>
/// Bind step that runs computation and then the async produced by binder.
/// </summary>
[Serializable]
internal sealed class AsyncChainContinuation
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal AsyncChainContinuation( FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {this.computation = computation;
         this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) 
{return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);}}

/// <summary>
/// Sets the shared left-mouse-button flag to released, with the same effect as
/// LeftMouseButtonReleaser.
/// </summary>
[Serializable]
internal sealed class LeftMouseButtonStateReset
 :FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>
      {
internal LeftMouseButtonStateReset() {}
public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit)
{ MiscAfterDb2.g_left_mouse_button_state_fp = MiscAfterDb2.left_mouse_button_state_fp.Lmf_released;
  return null; }
internal static readonly mainSplit3.LeftMouseButtonStateReset LeftMouseButtonStateResetInstance = new mainSplit3.LeftMouseButtonStateReset();}

/// <summary>
/// Async body that calls the success continuation with unit at once.
/// </summary>
[Serializable]
internal sealed class AsyncSuccessReturner
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
internal AsyncSuccessReturner() {}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
{ return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null); }
internal static readonly mainSplit3.AsyncSuccessReturner AsyncSuccessReturnerInstance = new mainSplit3.AsyncSuccessReturner();}

/// <summary>
/// Wraps AsyncSuccessReturnerInstance into a new empty async for each call.
/// </summary>
[Serializable]
internal sealed class AsyncUnitFactory
 :FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal AsyncUnitFactory() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unit)
{ return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit3.AsyncSuccessReturner.AsyncSuccessReturnerInstance); }
internal static readonly mainSplit3.AsyncUnitFactory AsyncUnitFactoryInstance = new mainSplit3.AsyncUnitFactory();}

/// <summary>
/// Bind step: computation first, then binder's async; a failure in computation skips binder.
/// </summary>
[Serializable]
internal sealed class AsyncSequenceBinder
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
internal AsyncSequenceBinder( FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
    {this.computation = computation;
         this.binder = binder;}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) 
{return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>(ctxt, computation, binder);}}

/// <summary>
/// Forwards the menu, ct, file panel, user data and fill function to
/// mainSplit2.fillMenuWithTabblesOfCt and returns its async unstarted.
/// </summary>
[Serializable]
internal sealed class TabbleMenuFiller
 :OptimizedClosures.FSharpFunc<System.Windows.Controls.ContextMenu,Tabbles_decl.ctInDbFormat,TaggerLibCSharp.wnd_file_panel,Tabbles_decl.userData,
     FSharpFunc<Tabbles_decl.userData,FSharpFunc<System.Windows.Controls.ItemsControl,FSharpFunc<FSharpList<Misc.AkaEntry>,FSharpFunc<Misc.tabble_menu_kind,FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>,FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>,FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>>,
     FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal TabbleMenuFiller() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Windows.Controls.ContextMenu mi, Tabbles_decl.ctInDbFormat ct, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid,
     FSharpFunc<Tabbles_decl.userData,FSharpFunc<System.Windows.Controls.ItemsControl,FSharpFunc<FSharpList<Misc.AkaEntry>,FSharpFunc<Misc.tabble_menu_kind,FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>,FSharpFunc<FSharpFunc<Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>,FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> fillTabbleContextMenu2)
{ return mainSplit2.fillMenuWithTabblesOfCt(mi, ct, fp, uid, fillTabbleContextMenu2); }
internal static readonly mainSplit3.TabbleMenuFiller TabbleMenuFillerInstance = new mainSplit3.TabbleMenuFiller();}

/// <summary>
/// Returns showDialogWhichDisplaysAndSolvesShadowFiles's async for the given list without running
/// it.
/// </summary>
[Serializable]
internal sealed class ShadowFilesDialogRunner
 :FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal ShadowFilesDialogRunner() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
{ return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found); }
internal static readonly mainSplit3.ShadowFilesDialogRunner ShadowFilesDialogRunnerInstance = new mainSplit3.ShadowFilesDialogRunner();}

/// <summary>
/// Async body that succeeds with unit at once.
/// </summary>
[Serializable]
internal sealed class AsyncUnitCompletion2
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
internal AsyncUnitCompletion2() {}
public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
{ return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null); }
internal static readonly mainSplit3.AsyncUnitCompletion2 AsyncUnitCompletionInstance = new mainSplit3.AsyncUnitCompletion2();}

/// <summary>
/// Turns AsyncUnitCompletionInstance into a fresh empty async for each call.
/// </summary>
[Serializable]
internal sealed class AsyncUnitCompletionFactory
 :FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>>
      {
internal AsyncUnitCompletionFactory() {}
public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unit)
{ return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(mainSplit3.AsyncUnitCompletion2.AsyncUnitCompletionInstance); }
internal static readonly mainSplit3.AsyncUnitCompletionFactory AsyncUnitCompletionFactoryInstance = new mainSplit3.AsyncUnitCompletionFactory();}

[Serializable]
internal sealed partial class AsyncBindPending
 :FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>,AsyncReturn>
      {
/// <summary>
/// Holds the first async step and the function that builds the next step from its unit result, the
/// same pair the other bind types keep.
/// </summary>
public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
public FSharpFunc<Microsoft.FSharp.Core.Unit,FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;}

}

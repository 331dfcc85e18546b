/*
 * Builds F# async workflows and event plumbing for a TaggerLibCSharp.wnd_change_category window,
 * each step as an F# function object that holds the window and any other inputs in its own fields.
 * A routed event handler and a mouse click handler each delay a workflow, pass it through
 * Misc.catchAsyncExcAndShowCrashExceptCanceled and start it on the calling thread. The click path
 * opens the manage-groups dialog, then rebuilds the group list, then finishes with an immediate
 * unit result. The share-all-tags path runs Tabbles_decl.disp() before handing the result to
 * ShareAllTagsHandler. Smaller helpers attach or detach TextBlock mouse handlers, iterate a
 * non-generic sequence, close the window or map exceptions to a handler workflow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
    /// <summary>
    /// Runs computation to completion and then continues with binder under the same activation
    /// context, so binder starts only after computation succeeds.
    /// </summary>
    [Serializable]
    internal sealed class DisposeThenBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal DisposeThenBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind passes computation's unit result to binder and continues with the
        /// async that binder returns, keeping ctxt's continuations and cancellation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
               return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder); 
        }
    }

    [Serializable]
    internal sealed class ShareAllTagsWorkflow : FSharpFunc<dbFunctionsWithTransactions.shareAllTagsResult, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal ShareAllTagsWorkflow(TaggerLibCSharp.wnd_change_category wnd) {
            this.wnd = wnd;
        }

        /// <summary>
        /// Ignores nothing in res itself but passes it to ShareAllTagsHandler, which is built now
        /// and runs only after Tabbles_decl.disp() finishes; if disp fails, the handler is skipped.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.shareAllTagsResult res) {
            
             FSharpAsync<Unit> a = Tabbles_decl.disp();
                       FSharpFunc<Unit, FSharpAsync<Unit>> b = new ShareAllTagsHandler(wnd, res);
                       return AsyncPrimitives.MakeAsync<Unit>(new DisposeThenBind(a, b));
        }
    }

    /// <summary>
    /// Runs a computation that yields a shareAllTagsResult and feeds that value to binder, whose
    /// type matches ShareAllTagsWorkflow.
    /// </summary>
    [Serializable]
    internal sealed class ShareAllTagsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.shareAllTagsResult> computation;

        public FSharpFunc<dbFunctionsWithTransactions.shareAllTagsResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ShareAllTagsBind(
            FSharpAsync<dbFunctionsWithTransactions.shareAllTagsResult> computation,
            FSharpFunc<dbFunctionsWithTransactions.shareAllTagsResult, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.shareAllTagsResult>(
                ctxt,
                computation,
                binder);
        }
    }

    [Serializable]
    internal sealed partial class DelayedWindowWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal DelayedWindowWorkflow(TaggerLibCSharp.wnd_change_category wnd) {
            this.wnd = wnd;
        }
    }

    /// <summary>
    /// Holds the window so a RoutedEventHandler-shaped Invoke can start its workflow.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class RoutedWindowHandler
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        public RoutedWindowHandler(TaggerLibCSharp.wnd_change_category wnd) {
            this.wnd = wnd;
        }

        /// <summary>
        /// Delay defers building DelayedWindowWorkflow's async until the started workflow runs.
        /// StartImmediate runs on the thread raising the event up to the first real asynchronous
        /// wait, so UI access before that point stays on the UI thread. The null option is None,
        /// which selects the default cancellation token.
        /// </summary>
        internal void Invoke(object s, RoutedEventArgs ea) {
               FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                   new DelayedWindowWorkflow(wnd));
                       
               FSharpAsync<Unit> b = Misc.catchAsyncExcAndShowCrashExceptCanceled(a);
               FSharpOption<CancellationToken> FSharpOption_ = null;
               FSharpAsync.StartImmediate(b, FSharpOption_);

        }
    }

    /// <summary>
    /// Together with RemoveMouseLeftButtonDownHandler, forms an add/remove pair for the TextBlock's
    /// MouseLeftButtonDown event; both act on the target captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class AddMouseLeftButtonDownHandler
        : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal AddMouseLeftButtonDownHandler(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            // F# represents the unit value as null.
            return null;
        }
    }

    [Serializable]
    internal sealed class RemoveMouseLeftButtonDownHandler
        : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal RemoveMouseLeftButtonDownHandler(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Removal matches by delegate equality, so it only detaches a handler if given the same
        /// delegate instance that was added.
        /// </summary>
        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class MouseButtonCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        /// <summary>
        /// InvokeFast applies the curried callback to both arguments, in one call when the callback
        /// supports it, otherwise one argument at a time.
        /// </summary>
        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1) {
                       FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(
                           callback,
                           delegateArg0,
                           delegateArg1);
        }
    }

    [Serializable]
    internal sealed class MouseButtonHandlerFactory
        : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal static readonly MouseButtonHandlerFactory Instance = new MouseButtonHandlerFactory();

        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactory() {
        }

        /// <summary>
        /// Each call wraps the callback in a new invoker, so two handlers made from the same
        /// callback are different delegates; keep the returned instance to remove it later.
        /// </summary>
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class SuccessAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessAsyncUnit Instance = new SuccessAsyncUnit();

        [DebuggerNonUserCode]
        internal SuccessAsyncUnit() {
        }

        /// <summary>
        /// Completes at once with unit (null) without scheduling any further work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class SuccessAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly SuccessAsyncFactory Instance = new SuccessAsyncFactory();

        [DebuggerNonUserCode]
        internal SuccessAsyncFactory() {
        }

        /// <summary>
        /// Ignores its argument and returns a workflow that just succeeds, used as the final step
        /// after rebuilding the group list.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg18) {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessAsyncUnit.Instance);
        }
    }

    [Serializable]
    internal sealed class RebuildGroupsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal RebuildGroupsBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class RebuildGroupListWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal RebuildGroupListWorkflow(TaggerLibCSharp.wnd_change_category wnd)
        {
            this.wnd = wnd;
        }

        /// <summary>
        /// Passes null as the first argument to rebuildGroupListWhenWorkspaceWasSelected, then
        /// binds to SuccessAsyncFactory so the workflow ends with unit after the rebuild completes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg17) {
                       FSharpAsync<Unit> a = rebuildGroupListWhenWorkspaceWasSelected(null, wnd);
                       FSharpFunc<Unit, FSharpAsync<Unit>> b = SuccessAsyncFactory.Instance;

                       return AsyncPrimitives.MakeAsync<Unit>(new RebuildGroupsBind(a, b));
        }
    }

    [Serializable]
    internal sealed class ManageGroupsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ManageGroupsBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Chains the manage-groups dialog and the group-list rebuild for the same window and user
    /// data.
    /// </summary>
    [Serializable]
    internal sealed class ShowManageGroupsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal ShowManageGroupsWorkflow(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_change_category wnd)
        {
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                       // The rebuild only starts once showManageGroupsWindow's async completes; if
                       // the dialog workflow fails, the rebuild is skipped.
                       FSharpAsync<Unit> a = groupsDialog.showManageGroupsWindow(wnd, uid);
                       FSharpFunc<Unit, FSharpAsync<Unit>> b = new RebuildGroupListWorkflow(wnd);
                       return AsyncPrimitives.MakeAsync<Unit>(new ManageGroupsBind(a, b));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal sealed class ManageGroupsClickHandler
    {
        public Tabbles_decl.userData uid;

        public TaggerLibCSharp.wnd_change_category wnd;

        public ManageGroupsClickHandler(Tabbles_decl.userData uid, TaggerLibCSharp.wnd_change_category wnd) {
            this.uid = uid;
            this.wnd = wnd;
        }

        /// <summary>
        /// Same start pattern as RoutedWindowHandler but with MouseButtonEventArgs; each click
        /// builds fresh workflow objects, so clicks do not share state beyond uid and wnd.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea)  {
            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShowManageGroupsWorkflow(uid, wnd));
                       FSharpAsync<Unit> b = Misc.catchAsyncExcAndShowCrashExceptCanceled(a);
                       FSharpOption<CancellationToken> FSharpOption_ = null;
                       FSharpAsync.StartImmediate(b, FSharpOption_);
        }
    }

    [Serializable]
    internal sealed class SuccessAsyncUnitAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SuccessAsyncUnitAlt Instance = new SuccessAsyncUnitAlt();

        [DebuggerNonUserCode]
        internal SuccessAsyncUnitAlt() {
        }

        /// <summary>
        /// Behaves exactly like SuccessAsyncUnit: immediate success with unit.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class SuccessAsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly SuccessAsyncUnitFactory Instance = new SuccessAsyncUnitFactory();

        [DebuggerNonUserCode]
        internal SuccessAsyncUnitFactory() {
        }

        /// <summary>
        /// Ignores its argument; the returned async completes without doing any work.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg19) {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessAsyncUnitAlt.Instance);
        }
    }

    /// <summary>
    /// Generic unit-to-unit bind: computation first, then binder with its unit result, under one
    /// activation context.
    /// </summary>
    [Serializable]
    internal sealed class NestedUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal NestedUnitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Supplies the start function for walking a non-generic IEnumerable; MoveNextFunc2 and
    /// CurrentFunc2 supply the step and read functions for the same enumerator.
    /// </summary>
    [Serializable]
    internal sealed class EnumerateSequence
        : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable inputSequence;

        [DebuggerNonUserCode]
        internal EnumerateSequence(IEnumerable inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        /// <summary>
        /// Calls GetEnumerator on every invocation, so each use starts a new pass over the
        /// sequence; a null inputSequence throws NullReferenceException here.
        /// </summary>
        public override IEnumerator Invoke(Unit unitVar) {
            return inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class MoveNextFunc2
        : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextFunc2 Instance = new MoveNextFunc2();

        [DebuggerNonUserCode]
        internal MoveNextFunc2() {
        }

        /// <summary>
        /// Returns false once the sequence is exhausted, and for an empty sequence on the very
        /// first call.
        /// </summary>
        public override bool Invoke(IEnumerator enumerator) {
            return enumerator.MoveNext();
        }
    }

    [Serializable]
    internal sealed class CurrentFunc2
        : FSharpFunc<IEnumerator, object>
    {
        internal static readonly CurrentFunc2 Instance = new CurrentFunc2();

        [DebuggerNonUserCode]
        internal CurrentFunc2() {
        }

        /// <summary>
        /// Only valid after MoveNext has returned true; before that or after the end, the
        /// enumerator decides what happens.
        /// </summary>
        public override object Invoke(IEnumerator enumerator) {
            return enumerator.Current;
        }
    }

    [Serializable]
    internal sealed class NoActionAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly NoActionAsync2 Instance = new NoActionAsync2();

        [DebuggerNonUserCode]
        internal NoActionAsync2() {
        }

        /// <summary>
        /// Returns whatever Misc.noActionA() gives, regardless of the unit argument.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a) {
            return Misc.noActionA();
        }
    }

    [Serializable]
    internal sealed class NoActionWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly NoActionWorkflow Instance = new NoActionWorkflow();

        [DebuggerNonUserCode]
        internal NoActionWorkflow() {
        }

        /// <summary>
        /// Identical in behavior to NoActionAsync2.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a) {
            return Misc.noActionA();
        }
    }

    [Serializable]
    internal sealed class CloseWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal CloseWindowAsync(TaggerLibCSharp.wnd_change_category wnd)
        {
            this.wnd = wnd;
        }

        /// <summary>
        /// Both window calls run when Invoke is called, not when the returned async is awaited;
        /// Zero is an async that completes immediately with unit. In WPF, setting DialogResult
        /// throws InvalidOperationException unless the window was opened with ShowDialog.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                       wnd.DialogResult = new Nullable<bool>(true);
                       wnd.Close();
                       return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class ExceptionFallbackHandler2
        : FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
    {
        internal static readonly ExceptionFallbackHandler2 Instance = new ExceptionFallbackHandler2();

        [DebuggerNonUserCode]
        internal ExceptionFallbackHandler2() {
        }

        /// <summary>
        /// Returns Some for every exception, so the caller always treats the exception as handled
        /// by the workflow from mainSplit2.IgnoreInvalidOperationAlt; it never returns None.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
            return FSharpOption<FSharpAsync<Unit>>.Some(mainSplit2.IgnoreInvalidOperationAlt(x));
        }
    }
}

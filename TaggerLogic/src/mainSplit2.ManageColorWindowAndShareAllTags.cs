/*
 * Builds the async work behind two actions of a wnd_change_category window, using small function
 * objects that keep their inputs in public fields. On a mouse-button event,
 * ManageColorMouseHandler starts an async on the calling thread that runs show_manage_color_window
 * first and rebuild_cat_list_wnd second, only after the first completes, using the tabbles,
 * confidence level and category it captured. ShareAllTagsHandler turns a shareAllTagsResult into
 * one of two things: an error popup, or closing the window with DialogResult true, with exceptions
 * from closing routed to IgnoreInvalidOperation. The remaining types are reusable adapters:
 * add/remove pairs for a button's Click event, a converter from a curried F# callback to a
 * RoutedEventHandler, steps for walking a non-generic IEnumerable, and async values that finish at
 * once.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;
using static Misc;

static public partial class mainSplit2
  {
    /// <summary>
    /// Async step that runs computation and, once it finishes with unit, passes that result to
    /// binder and continues with the async the binder returns. If computation throws, binder is
    /// never called.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindToCategoryRebuild : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal AsyncBindToCategoryRebuild(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that runs after the color window async completes. It keeps the confidence level
    /// and current category from the moment of the click, so the list is rebuilt with those values
    /// and not with later ones.
    /// </summary>
    [Serializable]
    internal sealed class RebuildCategoryListAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public int confidLevel;
      public categOpt categAttuale;
      public wnd_change_category wnd;
      public theseTabbles Tabbles;

      [DebuggerNonUserCode]
      internal RebuildCategoryListAsync(int confidLevel, categOpt categAttuale, wnd_change_category wnd, theseTabbles tabbles)
      {
        this.confidLevel = confidLevel;
        this.categAttuale = categAttuale;
        this.wnd = wnd;
        this.Tabbles = tabbles;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Only the NotNegated part of the captured theseTabbles reaches the rebuild, and the first
        // argument is passed as null.
        FSharpAsync<Unit> rebuild = mainSplit2.rebuild_cat_list_wnd(null, this.wnd, this.Tabbles.NotNegated, this.confidLevel, this.categAttuale);
        // The rebuild is chained to the shared UnitAsyncFactory3 instance, whose async runs only
        // after the rebuild finishes.
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2.UnitAsyncFactory3.Instance;
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.AsyncBindToCategoryRebuild(rebuild, binder));
      }
    }
    /// <summary>
    /// Same bind shape as AsyncBindToCategoryRebuild, used here to chain the color window step to
    /// the rebuild continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindToColorWindow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal AsyncBindToColorWindow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the delayed async for one click. Because it is wrapped in Delay, this Invoke runs
    /// only when the async starts and not when the handler builds it, so the check below happens at
    /// start time.
    /// </summary>
    [Serializable]
    internal sealed class ShowManageColorWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public tabblesToAlter tabbles;
      public userData uid;
      public int confidLevel;
      public categOpt categAttuale;
      public wnd_change_category wnd;

      [DebuggerNonUserCode]
      internal ShowManageColorWindowAsync(tabblesToAlter tabbles, userData uid, int confidLevel, categOpt categAttuale, wnd_change_category wnd)
      {
        this.tabbles = tabbles;
        this.uid = uid;
        this.confidLevel = confidLevel;
        this.categAttuale = categAttuale;
        this.wnd = wnd;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // This flow only works with a concrete set of tabbles, because the rebuild step needs its
        // NotNegated. Any other tabblesToAlter case is reported through fail2 and yields an empty async,
        // so neither the color window nor the rebuild runs.
        if (!(this.tabbles is tabblesToAlter.TalTheseTabbles))
        {
          Tabbles_decl.fail2<Unit>("vkviou8f3eijdskfdhnmfhdre4");
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // This cast cannot fail, because the type test above returns early for every other case.
        theseTabbles x = ((tabblesToAlter.TalTheseTabbles)this.tabbles).item;
        // The window async is created here but runs first when started. RebuildCategoryListAsync
        // is invoked only after it completes, so an exception in the window step leaves the list
        // unrebuilt.
        FSharpAsync<Unit> showWindow = mainSplit2.show_manage_color_window(this.wnd, this.uid);
        FSharpFunc<Unit, FSharpAsync<Unit>> rebuild = new mainSplit2.RebuildCategoryListAsync(this.confidLevel, this.categAttuale, this.wnd, x);
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.AsyncBindToColorWindow(showWindow, rebuild));
      }
    }
    /// <summary>
    /// State for one control's mouse-button handler. Each event builds a new async from these
    /// fields, so nothing from an earlier click carries over except the captured values themselves.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ManageColorMouseHandler
    {
      public tabblesToAlter tabbles;
      public userData uid;
      public int confidLevel;
      public categOpt categAttuale;
      public wnd_change_category wnd;

      public ManageColorMouseHandler(tabblesToAlter tabbles, userData uid, int confidLevel, categOpt categAttuale, wnd_change_category wnd)
      {
        this.tabbles = tabbles;
        this.uid = uid;
        this.confidLevel = confidLevel;
        this.categAttuale = categAttuale;
        this.wnd = wnd;
      }

      internal void Invoke(object s, MouseButtonEventArgs ea)
      {
        // Delay defers ShowManageColorWindowAsync.Invoke until the async starts, so the type
        // check, and anything it throws, happens inside the async and reaches the
        // catchAsyncExcAndShowCrashExceptCanceled wrapper.
        FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.ShowManageColorWindowAsync(this.tabbles, this.uid, this.confidLevel, this.categAttuale, this.wnd));
        // StartImmediate runs the async on the thread that raised the event until its first
        // asynchronous wait, and the handler returns without waiting for the rest. The null option
        // means no cancellation token is supplied, so the default one is used.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<System.Threading.CancellationToken>)null);
      }
    }
    /// <summary>
    /// Adds the given delegate to the button's Click event. DetachButtonClick below is its
    /// counterpart, and removal has an effect only when it is given the same delegate instance that
    /// was added.
    /// </summary>
    [Serializable]
    internal sealed class AttachButtonClick : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [DebuggerNonUserCode]
      internal AttachButtonClick(System.Windows.Controls.Button eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click += eventDelegate;
        return (Unit)null;
      }
    }
    /// <summary>
    /// Removes the given delegate from the button's Click event; a delegate that was never added
    /// leaves the event unchanged.
    /// </summary>
    [Serializable]
    internal sealed class DetachButtonClick : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [DebuggerNonUserCode]
      internal DetachButtonClick(System.Windows.Controls.Button eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click -= eventDelegate;
        return (Unit)null;
      }
    }
    /// <summary>
    /// Holds a curried F# callback and exposes it in the (sender, args) shape that
    /// RoutedEventHandler expects.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RoutedEventCallback2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public RoutedEventCallback2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
      {
        // InvokeFast supplies both arguments in one call. It uses the callback's two-argument path
        // when that exists, and otherwise applies the arguments one after the other.
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Shared stateless instance that wraps each callback in a new RoutedEventCallback2. Every call
    /// yields a distinct delegate, so a caller has to keep the one it attached in order to detach
    /// it later.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory4 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      internal static readonly mainSplit2.RoutedEventHandlerFactory4 Instance = new mainSplit2.RoutedEventHandlerFactory4();

      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory4()
      {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        return new RoutedEventHandler(new mainSplit2.RoutedEventCallback2(callback).Invoke);
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class WindowHolder
    {
      /// <summary>
      /// Mutable reference to the window; any code holding this WindowHolder sees later
      /// reassignments.
      /// </summary>
      public wnd_change_category wnd;

      public WindowHolder(wnd_change_category wnd)
      {
        this.wnd = wnd;
      }
    }
    /// <summary>
    /// Completes the async at once with unit, on the same activation and without switching threads.
    /// It keeps no state, so one shared Instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class SuccessAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal static readonly mainSplit2.SuccessAsyncReturn Instance = new mainSplit2.SuccessAsyncReturn();

      [DebuggerNonUserCode]
      internal SuccessAsyncReturn()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
      }
    }
    [Serializable]
    internal sealed class NoOpAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly mainSplit2.NoOpAsyncFactory Instance = new mainSplit2.NoOpAsyncFactory();

      [DebuggerNonUserCode]
      internal NoOpAsyncFactory()
      {
      }

      /// <summary>
      /// Each call wraps the shared SuccessAsyncReturn in a new async that finishes immediately
      /// with unit.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)mainSplit2.SuccessAsyncReturn.Instance);
      }
    }
    /// <summary>
    /// Same bind shape as the other bind steps: computation first, then the async produced by
    /// binder.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindToNoOp : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal AsyncBindToNoOp(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Adds the delegate to Click in exactly the same way as AttachButtonClick, as a separate type.
    /// </summary>
    [Serializable]
    internal sealed class AttachButtonClickAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [DebuggerNonUserCode]
      internal AttachButtonClickAlt(System.Windows.Controls.Button eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click += eventDelegate;
        return (Unit)null;
      }
    }
    /// <summary>
    /// Removes the delegate from Click exactly as DetachButtonClick does, with the same rule that
    /// only the instance that was added is removed.
    /// </summary>
    [Serializable]
    internal sealed class DetachButtonClickAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [DebuggerNonUserCode]
      internal DetachButtonClickAlt(System.Windows.Controls.Button eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        ((System.Windows.Controls.Primitives.ButtonBase)this.eventTarget).Click -= eventDelegate;
        return (Unit)null;
      }
    }
    /// <summary>
    /// Same bridge as RoutedEventCallback2, from a curried callback to the (sender, args) shape.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RoutedEventCallbackAlt
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public RoutedEventCallbackAlt(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
      {
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }
    /// <summary>
    /// Same conversion as RoutedEventHandlerFactory4, but wraps callbacks in
    /// RoutedEventCallbackAlt, again producing a new delegate on each call.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactoryAlt : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      internal static readonly mainSplit2.RoutedEventHandlerFactoryAlt Instance = new mainSplit2.RoutedEventHandlerFactoryAlt();

      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactoryAlt()
      {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        return new RoutedEventHandler(new mainSplit2.RoutedEventCallbackAlt(callback).Invoke);
      }
    }
    /// <summary>
    /// Each invocation asks inputSequence for a new enumerator. Together with MoveNextFunc and
    /// CurrentFunc it covers the three steps of walking a non-generic IEnumerable.
    /// </summary>
    [Serializable]
    internal sealed class GetEnumeratorFunc : FSharpFunc<Unit, IEnumerator>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable inputSequence;

      [DebuggerNonUserCode]
      internal GetEnumeratorFunc(IEnumerable inputSequence)
      {
        this.inputSequence = inputSequence;
      }

      public override IEnumerator Invoke(Unit unitVar)
      {
        return this.inputSequence.GetEnumerator();
      }
    }
    [Serializable]
    internal sealed class MoveNextFunc : FSharpFunc<IEnumerator, bool>
    {
      internal static readonly mainSplit2.MoveNextFunc Instance = new mainSplit2.MoveNextFunc();

      [DebuggerNonUserCode]
      internal MoveNextFunc()
      {
      }

      /// <summary>
      /// Returns false once the enumerator has moved past the last element. CurrentFunc is
      /// meaningful only after this has returned true.
      /// </summary>
      public override bool Invoke(IEnumerator enumerator)
      {
        return enumerator.MoveNext();
      }
    }
    [Serializable]
    internal sealed class CurrentFunc : FSharpFunc<IEnumerator, object>
    {
      internal static readonly mainSplit2.CurrentFunc Instance = new mainSplit2.CurrentFunc();

      [DebuggerNonUserCode]
      internal CurrentFunc()
      {
      }

      public override object Invoke(IEnumerator enumerator)
      {
        return enumerator.Current;
      }
    }
    /// <summary>
    /// Passed as the last argument of the error popup below. It ignores its unit argument and
    /// returns whatever Misc.noActionA produces.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly mainSplit2.NoActionAsync Instance = new mainSplit2.NoActionAsync();

      [DebuggerNonUserCode]
      internal NoActionAsync()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit a)
      {
        return Misc.noActionA();
      }
    }
    /// <summary>
    /// Sets DialogResult to true and then closes the window. In WPF, setting DialogResult throws
    /// InvalidOperationException when the window was not opened with ShowDialog; TryWithAsync
    /// routes that exception to IgnoreInvalidOperation.
    /// </summary>
    [Serializable]
    internal sealed class CloseWindowWithSuccess : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public wnd_change_category wnd;

      [DebuggerNonUserCode]
      internal CloseWindowWithSuccess(wnd_change_category wnd)
      {
        this.wnd = wnd;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        ((System.Windows.Window)this.wnd).DialogResult = new bool?(true);
        ((System.Windows.Window)this.wnd).Close();
        // Completes with unit once the window calls return normally.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Exception filter for TryWith. It returns Some for every exception, so every exception counts
    /// as handled and the async from IgnoreInvalidOperation runs in its place.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOptionalAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      internal static readonly mainSplit2.ExceptionToOptionalAsync Instance = new mainSplit2.ExceptionToOptionalAsync();

      [DebuggerNonUserCode]
      internal ExceptionToOptionalAsync()
      {
      }

      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
      {
        return FSharpOption<FSharpAsync<Unit>>.Some(mainSplit2.IgnoreInvalidOperation(x));
      }
    }
    /// <summary>
    /// Runs computation and, if it throws, continues with the async that ExceptionToOptionalAsync
    /// builds for that exception instead of failing.
    /// </summary>
    [Serializable]
    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerNonUserCode]
      internal TryWithAsync(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.TryWith(ctxt, this.computation, (FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>)mainSplit2.ExceptionToOptionalAsync.Instance);
      }
    }
    /// <summary>
    /// Acts on the outcome of a share-all-tags call. Only the case with tag 1 closes the window;
    /// every other case shows the permission error and leaves the window open.
    /// </summary>
    [Serializable]
    internal sealed class ShareAllTagsHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public wnd_change_category wnd;
      public dbFunctionsWithTransactions.shareAllTagsResult res;

      [DebuggerNonUserCode]
      internal ShareAllTagsHandler(wnd_change_category wnd, dbFunctionsWithTransactions.shareAllTagsResult res)
      {
        this.wnd = wnd;
        this.res = res;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        // Tag is the union case index. A res with tag 0 or 2, for example, takes this branch,
        // while tag 1 skips it.
        if (this.res.Tag != 1)
        {
          // The popup is shown directly while Invoke runs, before the returned empty async starts.
          // It uses resource strings via sd, an empty list of string/async pairs and no phTag
          // entries.
          popup.showPopup3(sd(TaggerLibCSharp.Resource1.error), sd(TaggerLibCSharp.Resource1.youDontHavePermissionToShareTags), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, popupColor.PopupColorError, null, FSharpList<phTag>.Empty, (FSharpFunc<Unit, FSharpAsync<Unit>>)mainSplit2.NoActionAsync.Instance);
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Delay makes the DialogResult and Close calls run only when the async starts, and inside
        // TryWithAsync, so exceptions they throw reach IgnoreInvalidOperation instead of the
        // caller.
        FSharpAsync<Unit> closeWindow = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.CloseWindowWithSuccess(this.wnd));
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.TryWithAsync(closeWindow));
      }
    }
  }

/*
 * Implements, as F# function objects, the asynchronous steps of the bookmark-creation window. A
 * mouse click starts one job through BookmarkClickHandler. A second chain handles the address in
 * txtUrl: it awaits a list of equivalent addresses. If the list is empty, it fetches the page
 * title and fills the name box; otherwise it disables the name box, swaps the help text and
 * collapses wnd.ts. Each continuation in that chain checks the shared cancellation token and
 * awaits Tabbles_decl.disp() before it touches window controls. Small helpers enumerate a
 * UIElementCollection and map tabble tree controls to dialog entries.
 */
#pragma warning disable 1591
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;

public static partial class mainRec
{
    /// <summary>
    /// Asks the captured collection for a new enumerator each time it is invoked, so every
    /// enumeration starts again from the first child.
    /// </summary>
    [Serializable]
    internal sealed class ChildEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        internal ChildEnumeratorFactory(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }

        public UIElementCollection inputSequence;
    }

    /// <summary>
    /// Advancing step used alongside CurrentElementSelector2: it returns false once the enumerator
    /// is past the last child, which ends the enumeration.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFilter : FSharpFunc<IEnumerator, bool>
    {
        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly MoveNextFilter Instance = new MoveNextFilter();
    }

    [Serializable]
    internal sealed class CurrentElementSelector2 : FSharpFunc<IEnumerator, UIElement>
    {
        /// <summary>
        /// Only valid after MoveNext has returned true; the cast throws InvalidCastException if an
        /// item is not a UIElement.
        /// </summary>
        public override UIElement Invoke(IEnumerator enumerator)
        {
            return (UIElement) enumerator.Current;
        }

        internal static readonly CurrentElementSelector2 Instance = new CurrentElementSelector2();
    }

    /// <summary>
    /// Builds the dialog-canvas entry for a tabble tree control from its m_ak and
    /// mInitTabbleElementData, with origin AkpOther; the last argument is always false.
    /// </summary>
    [Serializable]
    internal sealed class TabbleToBookmarkDialogMapper : FSharpFunc<ucTabbleTree, Misc.AkaEntry>
    {
        public override Misc.AkaEntry Invoke(ucTabbleTree uc)
        {
            return new Misc.AkaEntry(uc.m_ak, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, uc.mInitTabbleElementData, false);
        }

        internal static readonly TabbleToBookmarkDialogMapper Instance = new TabbleToBookmarkDialogMapper();
    }

    /// <summary>
    /// F# represents the unit value as null, so returning null is the unit result.
    /// </summary>
    [Serializable]
    internal sealed class UnitIgnorer : FSharpFunc<Unit, Unit>
    {
        public override Unit Invoke(Unit unitVar0)
        {
            return null;
        }

        internal static readonly UnitIgnorer Instance = new UnitIgnorer();
    }

    /// <summary>
    /// Completes the activation at once with the unit result, without waiting on anything.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccess3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
        }

        internal static readonly AsyncUnitSuccess3 Instance = new AsyncUnitSuccess3();
    }

    /// <summary>
    /// The unit argument is ignored; the async it returns just succeeds through AsyncUnitSuccess3
    /// when run.
    /// </summary>
    [Serializable]
    internal sealed class DelayedUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit _arg245)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncUnitSuccess3.Instance);
        }

        internal static readonly DelayedUnitAsync Instance = new DelayedUnitAsync();
    }

    /// <summary>
    /// Sequences two unit asyncs. The binder runs only after the computation succeeds, and an
    /// exception or cancellation in the computation skips it.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync13 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindUnitAsync13(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    [Serializable]
    internal sealed partial class CreateBookmarkComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the window and user data for the async body that a click starts.
        /// </summary>
        internal CreateBookmarkComputation(wnd_create_bookmark wnd, Tabbles_decl.userData uid)
        {
            this.wnd = wnd;
            this.uid = uid;
        }

        public wnd_create_bookmark wnd;

        public Tabbles_decl.userData uid;
    }

    /// <summary>
    /// Mouse handler for the bookmark-creation job. Because the body is built inside Delay, each
    /// click creates a new computation from the same wnd and uid.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BookmarkClickHandler
    {
        public BookmarkClickHandler(wnd_create_bookmark wnd, Tabbles_decl.userData uid)
        {
            this.wnd = wnd;
            this.uid = uid;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea)
        {
            // Delay defers CreateBookmarkComputation until the async starts, so building a runs
            // none of its code.
            FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateBookmarkComputation(this.wnd, this.uid));
            // StartImmediate begins on the thread raising the mouse event and continues there
            // until the first asynchronous wait. Passing null as the token option means no
            // explicit token, so the default cancellation token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), null);
        }

        public wnd_create_bookmark wnd;

        public Tabbles_decl.userData uid;
    }

    /// <summary>
    /// Last step of the title path. It sets the two help-text runs and makes wnd.ts visible,
    /// resetting the controls that the non-empty branch of UpdateUrlState changes.
    /// </summary>
    [Serializable]
    internal sealed class SetBookmarkLabels : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal SetBookmarkLabels(wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            wnd.runCopyAddressAndPressPaste.Text = Tabbles_decl.sd(Resource1.copyInternetAddressAndPressPaste2);
            wnd.runVideoTutorial.Text = Tabbles_decl.sd(Resource1.watchAVideoTutorial);
            wnd.ts.Visibility = Visibility.Visible;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public wnd_create_bookmark wnd;
    }

    /// <summary>
    /// Ignores its unit argument and returns the already-built computation, so a fixed async can
    /// serve as a bind continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation8 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ReturnComputation8(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return this.computation2;
        }

        public FSharpAsync<Unit> computation2;
    }

    /// <summary>
    /// Runs computation1 and, once it succeeds, the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
        }

        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }

    /// <summary>
    /// Runs after the title fetch. With a title, it puts the title in txt_name and moves focus to
    /// wnd.ts.txt_tabble; without one, the name box text is left as it is. Both branches re-enable
    /// txt_name, which UpdateUrlState disabled before the fetch.
    /// </summary>
    [Serializable]
    internal sealed class ApplyTitleToName : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal ApplyTitleToName(wnd_create_bookmark wnd, FSharpOption<string> t)
        {
            this.wnd = wnd;
            this.t = t;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg249)
        {
            FSharpAsync<Unit> a;
            // F# represents None as null, so a non-null t means a title was returned.
            if (t != null)
            {
                string value = t.Value;
                wnd.txt_name.Text = value;
                wnd.txt_name.IsEnabled = true;
                Tabbles_decl.setFocus(wnd.ts.txt_tabble);
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                wnd.txt_name.IsEnabled = true;
                a = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation = a;
            // Delayed so that SetBookmarkLabels changes the controls only when the bind reaches
            // it, after the branch above has finished.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetBookmarkLabels(this.wnd));
            return AsyncPrimitives.MakeAsync<Unit>(new BindParts(computation, new ReturnComputation8(computation2)));
        }

        public wnd_create_bookmark wnd;

        public FSharpOption<string> t;
    }

    [Serializable]
    internal sealed class BindUnitAsync14 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindUnitAsync14(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Continuation of the title fetch. If cancellation was requested, ThrowIfCancellationRequested
    /// throws OperationCanceledException before any window control is touched. Otherwise it awaits
    /// disp() and then ApplyTitleToName.
    /// </summary>
    [Serializable]
    internal sealed class FetchTitleResult : FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>>
    {
        internal FetchTitleResult(wnd_create_bookmark wnd, CancellationToken cancToken)
        {
            this.wnd = wnd;
            this.cancToken = cancToken;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<string> t)
        {
            cancToken.ThrowIfCancellationRequested();
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ApplyTitleToName(this.wnd, t);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync14(computation, part));
        }

        public wnd_create_bookmark wnd;

        public CancellationToken cancToken;
    }

    /// <summary>
    /// Feeds the optional title produced by computation to binder once it completes; binder does
    /// not run if the fetch fails or is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class BindTitleAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindTitleAsync(FSharpAsync<FSharpOption<string>> computation, FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<string>>(ctxt, this.computation, this.binder);
        }

        public FSharpAsync<FSharpOption<string>> computation;

        public FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Chooses what the window shows from equivalentUrls. If the list is empty, it disables
    /// txt_name, fetches the title of txtUrl and continues in FetchTitleResult. Otherwise it
    /// disables txt_name, shows the thisaddr2 text, clears runVideoTutorial, collapses wnd.ts and
    /// finishes with an empty async.
    /// </summary>
    [Serializable]
    internal sealed class UpdateUrlState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UpdateUrlState(wnd_create_bookmark wnd, string txtUrl, CancellationToken cancToken, FSharpList<string> equivalentUrls)
        {
            this.wnd = wnd;
            this.txtUrl = txtUrl;
            this.cancToken = cancToken;
            this.equivalentUrls = equivalentUrls;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg247)
        {
            // Only an empty list leads to a title lookup; a list with one or more entries takes
            // the branch below.
            if (ListModule.IsEmpty<string>(this.equivalentUrls))
            {
                wnd.txt_name.IsEnabled = false;
                FSharpAsync<FSharpOption<string>> computation = Misc.titleOfUrl_mustExecInThread(this.txtUrl);
                FSharpFunc<FSharpOption<string>, FSharpAsync<Unit>> part = new FetchTitleResult(this.wnd, this.cancToken);
                return AsyncPrimitives.MakeAsync<Unit>(new BindTitleAsync(computation, part));
            }
            // This branch never re-enables txt_name and never reaches SetBookmarkLabels, so wnd.ts
            // stays collapsed.
            wnd.txt_name.IsEnabled = false;
            wnd.runCopyAddressAndPressPaste.Text = Tabbles_decl.sd(Resource1.thisaddr2);
            wnd.runVideoTutorial.Text = String.Empty;
            wnd.ts.Visibility = Visibility.Collapsed;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public wnd_create_bookmark wnd;

        public string txtUrl;

        public CancellationToken cancToken;

        public FSharpList<string> equivalentUrls;
    }

    /// <summary>
    /// Runs the disp() computation and then UpdateUrlState, in that order.
    /// </summary>
    [Serializable]
    internal sealed class BindEquivalentUrls : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindEquivalentUrls(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Continuation for the equivalent-address lookup. It throws if cancellation was requested;
    /// otherwise it awaits disp() and passes the list on to UpdateUrlState together with the same
    /// window, address and token.
    /// </summary>
    [Serializable]
    internal sealed class CheckEquivalentUrls : FSharpFunc<FSharpList<string>, FSharpAsync<Unit>>
    {
        internal CheckEquivalentUrls(wnd_create_bookmark wnd, string txtUrl, CancellationToken cancToken)
        {
            this.wnd = wnd;
            this.txtUrl = txtUrl;
            this.cancToken = cancToken;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<string> equivalentUrls)
        {
            cancToken.ThrowIfCancellationRequested();
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new UpdateUrlState(this.wnd, this.txtUrl, this.cancToken, equivalentUrls);
            return AsyncPrimitives.MakeAsync<Unit>(new BindEquivalentUrls(computation, part));
        }

        public wnd_create_bookmark wnd;

        public string txtUrl;

        public CancellationToken cancToken;
    }

    /// <summary>
    /// Feeds the list produced by computation to binder once it completes; binder does not run if
    /// computation fails or is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class BindEquivalentUrlList : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal BindEquivalentUrlList(FSharpAsync<FSharpList<string>> computation, FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<string>>(ctxt, this.computation, this.binder);
        }

        public FSharpAsync<FSharpList<string>> computation;

        public FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> binder;
    }

    [Serializable]
    internal sealed partial class CheckDuplicateBookmarkAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the window, the address to check and the token. That token is passed unchanged
        /// to every later continuation in the chain.
        /// </summary>
        internal CheckDuplicateBookmarkAsync(wnd_create_bookmark wnd, string txtUrl, CancellationToken cancToken)
        {
            this.wnd = wnd;
            this.txtUrl = txtUrl;
            this.cancToken = cancToken;
        }

        public wnd_create_bookmark wnd;

        public string txtUrl;

        /// <summary>
        /// CancellationToken is a struct, so each continuation gets a copy. All copies observe the
        /// same source, so one cancel request is seen by every step.
        /// </summary>
        public CancellationToken cancToken;
    }
}

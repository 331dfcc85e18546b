/*
 * Builds the async work behind the create-bookmark window: looking up bookmarks that share the
 * typed URL, reacting to URL edits, and validating the dialog before it closes.
 * CreateBookmarkAsync trims the URL and makes a fresh CancellationTokenSource. It cancels whatever
 * source sits in the shared gPreviousThreadWhichRedraws slot, stores the new one there, and then
 * starts the lookup in the background without waiting for it. The lookup stops early if its token
 * is already cancelled, queries URLs with the same url and owner, and passes that list to
 * CheckEquivalentUrls; any exception it raises goes to HandleBookmarkCancellation. The remaining
 * classes turn F# functions into WPF TextChanged and Click handlers and chain small unit-returning
 * async steps.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class CheckDuplicateBookmarkAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs when the delayed async starts, not when it is built, so the cancellation check and
        /// the query see the token state at that moment.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A newer URL edit may already have cancelled this token; throwing here skips the
            // database query. The exception reaches the try-with in TryWithCatchAsync.
            cancToken.ThrowIfCancellationRequested();
            // Gives back a cold async for the list of matching codes; the query only runs when the
            // bind below starts it.
            FSharpAsync<FSharpList<string>> listaCodici = dbFunctionsWithTransactions.urlsWithSameUrlAndOwner(txtUrl);
            FSharpFunc<FSharpList<string>, FSharpAsync<Unit>> continuation = new CheckEquivalentUrls(wnd, txtUrl, cancToken);
            // Binds the query to CheckEquivalentUrls, so the list is handed to it together with
            // the same window, URL and token.
            return AsyncPrimitives.MakeAsync<Unit>(new BindEquivalentUrlList(listaCodici, continuation));
        }
    }

    /// <summary>
    /// Maps every exception to Some, so the surrounding try-with treats all failures as handled and
    /// runs HandleBookmarkCancellation's async in their place.
    /// </summary>
    internal sealed class ExceptionToOptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal ExceptionToOptionHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Because the result is never None, no exception passes this handler untouched;
            // whatever HandleBookmarkCancellation does with it decides what happens next.
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleBookmarkCancellation(x));
        }

        internal static readonly ExceptionToOptionHandler Instance = new ExceptionToOptionHandler();
    }

    /// <summary>
    /// Wraps one computation in F#'s try-with primitive, using the shared ExceptionToOptionHandler
    /// as the filter.
    /// </summary>
    internal sealed class TryWithCatchAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal TryWithCatchAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If computation throws, TryWith asks the handler for a replacement async and
            // continues the same activation with it.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOptionHandler.Instance);
        }
    }

    /// <summary>
    /// Holds the window, the trimmed URL and the token captured when the edit happened, so a later
    /// run checks exactly that URL.
    /// </summary>
    internal sealed class DelayedBookmarkCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_create_bookmark wnd;
        public string txtUrl;
        public CancellationToken cancToken;

        internal DelayedBookmarkCheck(wnd_create_bookmark wnd, string txtUrl, CancellationToken cancToken)
        {
            this.wnd = wnd;
            this.txtUrl = txtUrl;
            this.cancToken = cancToken;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay keeps CheckDuplicateBookmarkAsync from running, and from checking its token,
            // until this async is started.
            FSharpAsync<Unit> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CheckDuplicateBookmarkAsync(wnd, txtUrl, cancToken));
            // The try-with sits outside the delayed check, so a cancellation exception thrown by
            // it is caught here too.
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithCatchAsync(check));
        }
    }

    /// <summary>
    /// Swaps the shared slot's token source: the previous pending check is cancelled and the new
    /// source becomes current.
    /// </summary>
    internal sealed class CancelPreviousRedraw : FSharpFunc<Unit, Unit>
    {
        public FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws;
        public CancellationTokenSource cancTokenSource;

        internal CancelPreviousRedraw(FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws, CancellationTokenSource cancTokenSource)
        {
            this.gPreviousThreadWhichRedraws = gPreviousThreadWhichRedraws;
            this.cancTokenSource = cancTokenSource;
        }

        /// <summary>
        /// The slot starts or stays as None (null in compiled F#) until the first source is stored;
        /// then there is nothing to cancel.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            FSharpOption<CancellationTokenSource> previous = gPreviousThreadWhichRedraws.contents;
            if (previous != null)
            {
                previous.Value.Cancel();
            }
            // Storing the new source means the next edit cancels this check. For example, edits A
            // then B: B's swap cancels A's source and stores B's.
            gPreviousThreadWhichRedraws.contents = FSharpOption<CancellationTokenSource>.Some(cancTokenSource);
            return null;
        }
    }

    /// <summary>
    /// Starts the prepared check on its own and returns without waiting, so the caller's async does
    /// not block on the database lookup.
    /// </summary>
    internal sealed class StartWithCrashReport : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> taskCancellabileCheScriveIlTItoloDellUrl;

        internal StartWithCrashReport(FSharpAsync<Unit> taskCancellabileCheScriveIlTItoloDellUrl)
        {
            this.taskCancellabileCheScriveIlTItoloDellUrl = taskCancellabileCheScriveIlTItoloDellUrl;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.Start with a null token uses the default token; the check relies on its
            // own captured token instead. Misc.catchAsyncExcAndShowCrashExceptCanceled wraps the
            // task before it starts.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(taskCancellabileCheScriveIlTItoloDellUrl), null);
            // Returns an empty async right after starting, so the bound chain finishes while the
            // check runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then feeds its unit result to binder; here that orders the token swap
    /// before the check starts.
    /// </summary>
    internal sealed class BindThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindThenAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class CreateBookmarkAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_create_bookmark wnd;
        public FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws;

        internal CreateBookmarkAsync(wnd_create_bookmark wnd, FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws)
        {
            this.wnd = wnd;
            this.gPreviousThreadWhichRedraws = gPreviousThreadWhichRedraws;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Trimmed so that padding spaces don't make an otherwise equal URL look different to
            // the query.
            string txtUrl = wnd.txt_url.Text.Trim();
            // A new source on every call means each edit gets its own token, which only the
            // following swap can cancel.
            CancellationTokenSource mutableCancTokenSource = new CancellationTokenSource();
            CancellationToken cancToken = mutableCancTokenSource.Token;
            // Built but not started; it runs only when StartWithCrashReport starts it after the
            // swap.
            FSharpAsync<Unit> taskCancellabileCheScriveIlTItoloDellUrl = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DelayedBookmarkCheck(wnd, txtUrl, cancToken));
            // The cancel-and-store step is passed to Tabbles_decl.critSec rather than run
            // directly.
            FSharpAsync<Unit> swapToken = Tabbles_decl.critSec<Unit>(new CancelPreviousRedraw(gPreviousThreadWhichRedraws, mutableCancTokenSource));
            FSharpFunc<Unit, FSharpAsync<Unit>> startCheck = new StartWithCrashReport(taskCancellabileCheScriveIlTItoloDellUrl);
            // The check starts only after the swap has stored this call's source, so a newer edit
            // can always reach it.
            return AsyncPrimitives.MakeAsync<Unit>(new BindThenAsync(swapToken, startCheck));
        }
    }

    /// <summary>
    /// Subscribes a delegate to the box's TextChanged; the cast picks TextBoxBase, where that event
    /// is declared.
    /// </summary>
    internal sealed class AddTextChangedHandler : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal AddTextChangedHandler(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Returns null, the compiled form of F# unit.
        /// </summary>
        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            ((TextBoxBase)eventTarget).TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes the delegate from TextChanged; it must be the same delegate instance that was
    /// added for the removal to match.
    /// </summary>
    internal sealed class RemoveTextChangedHandler : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal RemoveTextChangedHandler(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            ((TextBoxBase)eventTarget).TextChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback so it can be exposed as a two-argument method matching
    /// TextChangedEventHandler.
    /// </summary>
    internal sealed class TextChangedHandlerAdapter
    {
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedHandlerAdapter(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, TextChangedEventArgs delegateArg1)
        {
            // InvokeFast passes sender and args in one call instead of applying the curried
            // function one argument at a time.
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns an F# sender-then-args function into a WPF TextChangedEventHandler; a shared Instance
    /// avoids allocating the factory each time.
    /// </summary>
    internal sealed class TextChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        internal TextChangedHandlerFactory()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            // Each call makes a new adapter, so two calls with the same callback give delegates
            // that don't compare equal for removal.
            return new TextChangedEventHandler(new TextChangedHandlerAdapter(callback).Invoke);
        }

        internal static readonly TextChangedHandlerFactory Instance = new TextChangedHandlerFactory();
    }

    /// <summary>
    /// Async body that completes at once with unit, without any waiting.
    /// </summary>
    internal sealed class ReturnUnitAsync7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitAsync7()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is unit; Success resumes the caller's continuation directly.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitAsync7 Instance = new ReturnUnitAsync7();
    }

    /// <summary>
    /// Function from unit to the empty async, used as the last step of a bind chain.
    /// </summary>
    internal sealed class EmptyAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsyncUnit()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync7.Instance);
        }

        internal static readonly EmptyAsyncUnit Instance = new EmptyAsyncUnit();
    }

    /// <summary>
    /// Same bind shape as BindThenAsync: computation first, then binder with its unit result.
    /// </summary>
    internal sealed class BindAsyncUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncUnit2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs RedrawBookmarkWindowAsync for the window and shared slot, then finishes with the empty
    /// async.
    /// </summary>
    internal sealed class RedrawBookmarkListAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_create_bookmark wnd;
        public FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws;

        internal RedrawBookmarkListAsync(wnd_create_bookmark wnd, FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws)
        {
            this.wnd = wnd;
            this.gPreviousThreadWhichRedraws = gPreviousThreadWhichRedraws;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The third argument is passed as null.
            FSharpAsync<Unit> redraw = RedrawBookmarkWindowAsync(wnd, gPreviousThreadWhichRedraws, null);
            // Binding to EmptyAsyncUnit makes this async finish with unit once the redraw async
            // has completed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncUnit2(redraw, EmptyAsyncUnit.Instance));
        }
    }

    /// <summary>
    /// TextChanged handler for the URL box; it shares gPreviousThreadWhichRedraws with the redraw
    /// logic.
    /// </summary>
    internal sealed class OnUrlTextChanged
    {
        public wnd_create_bookmark wnd;
        public FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws;

        public OnUrlTextChanged(wnd_create_bookmark wnd, FSharpRef<FSharpOption<CancellationTokenSource>> gPreviousThreadWhichRedraws)
        {
            this.wnd = wnd;
            this.gPreviousThreadWhichRedraws = gPreviousThreadWhichRedraws;
        }

        internal void Invoke(object s, TextChangedEventArgs ea)
        {
            // Delayed so the redraw async is built only when the task actually starts.
            FSharpAsync<Unit> taskCallbackGurdaSeEsisteGiaBookmarkConQueUrl = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RedrawBookmarkListAsync(wnd, gPreviousThreadWhichRedraws));
            // StartImmediate runs the task on the calling thread, here the UI thread raising
            // TextChanged, until its first asynchronous wait.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(taskCallbackGurdaSeEsisteGiaBookmarkConQueUrl), null);
        }
    }

    /// <summary>
    /// Click step that lets the dialog close only when both the name and the URL are filled in.
    /// </summary>
    internal sealed class ValidateAndCloseDialog : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_create_bookmark wnd;

        internal ValidateAndCloseDialog(wnd_create_bookmark wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Checked first, so when both fields are blank only the name message appears. A name
            // of three spaces trims to empty and keeps the dialog open.
            if (String.Equals(wnd.txt_name.Text.Trim(), ""))
            {
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.namea), Tabbles_decl.sd(Resource1.inco), (Window)wnd, MessageBoxButton.OK, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Whitespace-only URLs are rejected the same way, after the name has passed.
            if (String.Equals(wnd.txt_url.Text.Trim(), ""))
            {
                TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.interna), Tabbles_decl.sd(Resource1.inco), (Window)wnd, MessageBoxButton.OK, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Setting DialogResult to true before Close is what ShowDialog returns to the caller
            // as acceptance.
            wnd.DialogResult = new System.Nullable<System.Boolean>(true);
            wnd.Close();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Subscribes a delegate to the button's Click, which is declared on ButtonBase.
    /// </summary>
    internal sealed class AddClickHandler3 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal AddClickHandler3(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((ButtonBase)eventTarget).Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from Click; this only works with the same delegate instance that was added.
    /// </summary>
    internal sealed class RemoveClickHandler2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal RemoveClickHandler2(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ((ButtonBase)eventTarget).Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Exposes a curried F# callback as a method matching RoutedEventHandler, the same way
    /// TextChangedHandlerAdapter does for TextChanged.
    /// </summary>
    internal sealed class RoutedHandlerAdapter
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedHandlerAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // Calls the callback with sender and routed args together through InvokeFast.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed partial class RoutedHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        /// <summary>
        /// Has no state; every call to Invoke makes a separate adapter.
        /// </summary>
        internal RoutedHandlerFactory2()
        {
        }

        /// <summary>
        /// Wraps the callback in a new RoutedEventHandler each time, so a later removal needs the
        /// exact delegate this returned.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedHandlerAdapter(callback).Invoke);
        }
    }
}

/*
 * Refreshes an image viewer asynchronously and wires WPF button clicks to F# callbacks, using
 * small closure classes that stand in for F# async and function values. A click reaches
 * ViewerRefreshHandler, which starts a delayed computation on the calling thread. When that
 * computation runs, ViewerRefreshAsync binds aggiorna_viewer_col_nextItem for the viewer's current
 * item to a continuation that finishes with unit. PreviewContinuation takes a bool produced by an
 * earlier async step and either draws the previous item directly through aggiorna_pic_nel_viewer
 * or hands off to aggiorna_viewer_col_prevItem. The viewer, file panel and drawing function pass
 * unchanged from class to class, and vi.ifi is the shared state read and written along the way.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class MiscAfterDb2
{
    internal sealed partial class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs the captured computation and then the binder, passing ctxt so that the bound
        /// result, any exception and any cancellation reach the caller's continuations.
        /// </summary>
        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation, binder );
        }
    }

    /// <summary>
    /// Body of a delayed async: each invocation builds a fresh computation, so the viewer's item is
    /// read when the async starts, not when the handler was created.
    /// </summary>
    internal sealed class ViewerRefreshAsync<a> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_image_viewer vi;
        public wnd_file_panel fp;
        /// <summary>
        /// Curried drawing function taking item content, an optional value of type a, a dock panel,
        /// a scroll viewer and an optional owner window; this class only passes it along.
        /// </summary>
        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        internal ViewerRefreshAsync(
            wnd_image_viewer vi,
            wnd_file_panel fp,
            FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer )
        {
            this.vi = vi;
            this.fp = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        public override FSharpAsync<Unit> Invoke( Unit unitVar )
        {
            // vi.ifi is read at this moment, so if something changed it after the click, the new
            // value is the one stepped from.
            var computation = aggiorna_viewer_col_nextItem<a>( vi, fp, aggiorna_pic_nel_viewer, vi.ifi );
            // Binding to AsyncSuccessUnitFactory adds a final step that succeeds with unit once
            // the next-item computation completes; a failure in that computation skips the step
            // and propagates.
            return AsyncPrimitives.MakeAsync<Unit>( new AsyncBindContinuation( computation, AsyncSuccessUnitFactory.Instance ) );
        }
    }

    /// <summary>
    /// Click handler that captures what a refresh needs; a new async is built on every click, so
    /// repeated clicks start independent refreshes.
    /// </summary>
    internal sealed class ViewerRefreshHandler<a>
    {
        public wnd_image_viewer vi;
        public wnd_file_panel fp;
        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        public ViewerRefreshHandler(
            wnd_image_viewer vi,
            wnd_file_panel fp,
            FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer )
        {
            this.vi = vi;
            this.fp = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        /// <summary>
        /// The sender and event args are ignored; only the captured fields drive the refresh.
        /// </summary>
        internal void Invoke( object s, RoutedEventArgs ea )
        {
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>( new ViewerRefreshAsync<a>( vi, fp, aggiorna_pic_nel_viewer ) );
            // StartImmediate runs the computation synchronously on the current thread, which is
            // the UI thread for a click, until its first asynchronous wait. The null argument is
            // the F# None for the cancellation token, so Async's default token is used. The Misc
            // wrapper is applied before starting.
            FSharpAsync.StartImmediate( Misc.catchAsyncExcAndShowCrashExceptCanceled( computation ), null );
        }
    }

    /// <summary>
    /// Attaches a given delegate to one button's Click, and ButtonClickRemover detaches it;
    /// detaching works only when the very same delegate instance is passed to both.
    /// </summary>
    internal sealed class ButtonClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickAdder( Button eventTarget )
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke( RoutedEventHandler eventDelegate )
        {
            eventTarget.Click += eventDelegate;
            // F# represents unit as null, so null is the unit return value.
            return null;
        }
    }

    internal sealed class ButtonClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ButtonClickRemover( Button eventTarget )
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke( RoutedEventHandler eventDelegate )
        {
            // Removing a delegate that was never added leaves Click unchanged.
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback to the two-argument shape of RoutedEventHandler.
    /// </summary>
    internal sealed class RoutedEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder( FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback )
        {
            this.callback = callback;
        }

        internal void Invoke( object delegateArg0, RoutedEventArgs delegateArg1 )
        {
            // InvokeFast applies both arguments in one call when the callback is compiled as a
            // two-argument closure; otherwise it applies them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>( callback, delegateArg0, delegateArg1 );
        }
    }

    /// <summary>
    /// Converts an F# callback into a WPF RoutedEventHandler. Each call makes a new forwarder and
    /// delegate, so converting the same callback twice gives two delegates that do not match for
    /// removal. Keep the returned delegate if you need to detach it later.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke( FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback )
        {
            return new RoutedEventHandler( new RoutedEventForwarder( callback ).Invoke );
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every conversion.
        /// </summary>
        internal static readonly RoutedEventHandlerFactory Instance = new RoutedEventHandlerFactory();
    }

    /// <summary>
    /// Predicate that tests an item against the item captured at construction.
    /// </summary>
    internal sealed class FileItemEqualityPredicate : FSharpFunc<i_file_item, bool>
    {
        public i_file_item ifi;

        internal FileItemEqualityPredicate( i_file_item ifi )
        {
            this.ifi = ifi;
        }

        public override bool Invoke( i_file_item ifi2 )
        {
            // Uses F# generic equality, which for ordinary classes defers to Equals and, without
            // an override, compares by reference.
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<i_file_item>( ifi2, ifi );
        }
    }

    /// <summary>
    /// Async body that completes at once with unit; AsyncSuccessUnitFactory wraps it as the final
    /// step of ViewerRefreshAsync's bind.
    /// </summary>
    internal sealed class AsyncSuccessUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessUnit()
        {
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncActivation<Unit>.Success( ctxt, null );
        }

        internal static readonly AsyncSuccessUnit Instance = new AsyncSuccessUnit();
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the immediate-success async, so a bind to
    /// it ends with unit right after the first computation succeeds.
    /// </summary>
    internal sealed class AsyncSuccessUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncSuccessUnitFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke( Unit _arg11 )
        {
            return AsyncPrimitives.MakeAsync<Unit>( AsyncSuccessUnit.Instance );
        }

        internal static readonly AsyncSuccessUnitFactory Instance = new AsyncSuccessUnitFactory();
    }

    /// <summary>
    /// Runs computation, then feeds its unit result to binder; it has the same shape as
    /// AsyncBindWrapper and AsyncBindDelayed.
    /// </summary>
    internal sealed class AsyncBindStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep4( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation, binder );
        }
    }

    /// <summary>
    /// Gives the same immediate unit success as AsyncSuccessUnit, held as a separate singleton for
    /// AsyncSuccessUnitTwoFactory.
    /// </summary>
    internal sealed class AsyncSuccessUnitTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessUnitTwo()
        {
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncActivation<Unit>.Success( ctxt, null );
        }

        internal static readonly AsyncSuccessUnitTwo Instance = new AsyncSuccessUnitTwo();
    }

    /// <summary>
    /// Binder returning an async that succeeds at once with unit.
    /// </summary>
    internal sealed class AsyncSuccessUnitTwoFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncSuccessUnitTwoFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke( Unit _arg12 )
        {
            return AsyncPrimitives.MakeAsync<Unit>( AsyncSuccessUnitTwo.Instance );
        }

        internal static readonly AsyncSuccessUnitTwoFactory Instance = new AsyncSuccessUnitTwoFactory();
    }

    /// <summary>
    /// Binds a unit computation to a unit binder; Bind calls binder only if the computation
    /// succeeds, while exceptions and cancellation bypass it.
    /// </summary>
    internal sealed class AsyncBindWrapper : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindWrapper( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation, binder );
        }
    }

    /// <summary>
    /// Deferred existence check: the path is read from fi and DriveLogger.fileExists is called only
    /// when this is invoked, not at construction.
    /// </summary>
    internal sealed class FileExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public fileInDbFormat fi;

        internal FileExistsCheck( fileInDbFormat fi )
        {
            this.fi = fi;
        }

        public override FSharpAsync<bool> Invoke( Unit unitVar )
        {
            return DriveLogger.fileExists( fi.fiPath );
        }
    }

    /// <summary>
    /// Another immediate unit success; its factory serves as the tail of PreviewContinuation's
    /// fallback bind.
    /// </summary>
    internal sealed class AsyncSuccessIdle : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AsyncSuccessIdle()
        {
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncActivation<Unit>.Success( ctxt, null );
        }

        internal static readonly AsyncSuccessIdle Instance = new AsyncSuccessIdle();
    }

    internal sealed class AsyncSuccessIdleFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncSuccessIdleFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke( Unit _arg15 )
        {
            return AsyncPrimitives.MakeAsync<Unit>( AsyncSuccessIdle.Instance );
        }

        internal static readonly AsyncSuccessIdleFactory Instance = new AsyncSuccessIdleFactory();
    }

    /// <summary>
    /// Bind used by PreviewContinuation's fallback: the previous-item computation runs first, then
    /// AsyncSuccessIdleFactory ends it with unit.
    /// </summary>
    internal sealed class AsyncBindDelayed : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindDelayed( FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncPrimitives.Bind<Unit, Unit>( ctxt, computation, binder );
        }
    }

    /// <summary>
    /// Continuation that receives the bool result of an earlier async step as esiste and chooses
    /// how to show the item before the current one.
    /// </summary>
    internal sealed class PreviewContinuation<a> : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public wnd_image_viewer vi;
        public wnd_file_panel fp;
        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
        public i_file_item prevIfi;
        /// <summary>
        /// Fixed at construction; the decision combines it with the bool that arrives later.
        /// </summary>
        public bool preview_supportata;

        internal PreviewContinuation(
            wnd_image_viewer vi,
            wnd_file_panel fp,
            FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<a>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer,
            i_file_item prevIfi,
            bool preview_supportata )
        {
            this.vi = vi;
            this.fp = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
            this.prevIfi = prevIfi;
            this.preview_supportata = preview_supportata;
        }

        public override FSharpAsync<Unit> Invoke( bool esiste )
        {
            // Both must hold. For example, esiste true with preview_supportata false still falls
            // through to the prevItem path, as does esiste false.
            if ( esiste && preview_supportata )
            {
                // Assigned before the call, so the viewer's current item becomes prevIfi and the
                // content argument below is read from prevIfi.
                vi.ifi = prevIfi;
                // Draws synchronously inside the continuation, with no value of type a, into the
                // viewer's own image dock panel and scroll viewer, with the viewer as owner
                // window.
                FSharpFunc<ctInDbFormat, FSharpOption<a>>.InvokeFast<DockPanel, ScrollViewer, FSharpOption<Window>, Unit>(
                    aggiorna_pic_nel_viewer,
                    vi.ifi.ifi_ct,
                    FSharpOption<a>.None,
                    vi.dpImmagini,
                    vi.svImmagini,
                    FSharpOption<Window>.Some( vi ) );
                // Zero is an async that completes with unit, which ends this branch.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // vi.ifi is not changed on this path; prevIfi is passed to
            // aggiorna_viewer_col_prevItem as the starting item.
            var computation = aggiorna_viewer_col_prevItem<a>( vi, fp, aggiorna_pic_nel_viewer, prevIfi );
            return AsyncPrimitives.MakeAsync<Unit>( new AsyncBindDelayed( computation, AsyncSuccessIdleFactory.Instance ) );
        }
    }

    /// <summary>
    /// Binds a bool-producing async, such as the one from FileExistsCheck, to a bool continuation
    /// like PreviewContinuation; in Bind's type arguments the overall result comes first and the
    /// intermediate bool second.
    /// </summary>
    internal sealed class AsyncBindBoolCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        internal AsyncBindBoolCheck( FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke( AsyncActivation<Unit> ctxt )
        {
            return AsyncPrimitives.Bind<Unit, bool>( ctxt, computation, binder );
        }
    }

    internal sealed partial class PreviewDecision<T> : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// These fields mirror PreviewContinuation's captured values, with FileEntry holding a file
        /// record of the same type that FileExistsCheck reads its path from.
        /// </summary>
        public wnd_image_viewer ImageViewer;
        public wnd_file_panel FilePanel;
        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<T>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;
        public i_file_item prevIfi;
        public fileInDbFormat FileEntry;
    }
}

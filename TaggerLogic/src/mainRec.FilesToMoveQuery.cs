/*
 * These are hand-written F# closure classes that run async database work for moving a path and
 * then format the outcome. A click runs MoveFileAsyncBody: it disables the window, normalizes the
 * typed path, and binds a ccr_toDel query to a handler that receives its list and count.
 * FilesToMoveQuery builds a separate chain from a context: it awaits bg(), runs the path-change
 * query under a duration wrapper named "getFilesToMove", checks the returned count with
 * failIfNoAuth, and yields only the list of pathChanged records. AppendPathChangesBody turns such
 * a list into text one record at a time, sharing one StringBuilder across steps. The Button and
 * RoutedEvent helpers adapt F# functions to WPF Click delegates.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using TaggerLibCSharp;
using Db;

public static partial class mainRec {
    /// <summary>
    /// Async step that runs the query producing the path list and count, then passes that tuple to
    /// the binder on the same activation, so cancellation and exception continuations carry
    /// through.
    /// </summary>
    internal sealed class BindPageMoveAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Tuple<FSharpList<string>, Nullable<int>>> computation;
        public FSharpFunc<Tuple<FSharpList<string>, Nullable<int>>, FSharpAsync<Unit>> binder;

        internal BindPageMoveAsync(FSharpAsync<Tuple<FSharpList<string>, Nullable<int>>> computation, FSharpFunc<Tuple<FSharpList<string>, Nullable<int>>, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts computation under ctxt; when it succeeds, binder's async continues with
        /// ctxt, and a failure skips binder entirely.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Tuple<FSharpList<string>, Nullable<int>>>(ctxt, computation, binder);
        }
    }

    internal sealed class MoveFileAsyncBody : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public userData uid;
        public wnd_move_file_in_db wnd;

        internal MoveFileAsyncBody(userData uid, wnd_move_file_in_db wnd) {
            this.uid = uid;
            this.wnd = wnd;
        }

        /// <summary>
        /// The window is disabled first, so further input is blocked while the async work runs;
        /// re-enabling is left to code running after this point.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            ((UIElement)wnd).IsEnabled = false;
            // The trimmed text goes through FormatRootPath, and that normalized string is the one
            // captured by both the query step and the handler, so both see the same path.
            string old_path_full = mainRec.FormatRootPath(wnd.txtPathToDelete.Text.Trim());
            // Only a description of the query is built here; nothing reaches the database until
            // the bound async below is started.
            FSharpAsync<Tuple<FSharpList<string>, Nullable<int>>> filesToMove = sqlServerInterop.ccr_toDel<Tuple<FSharpList<string>, Nullable<int>>>(new mainRec.DeletePathsStep(uid, old_path_full));
            FSharpFunc<Tuple<FSharpList<string>, Nullable<int>>, FSharpAsync<Unit>> onLoaded = new mainRec.FilesListLoadedHandler(uid, wnd, old_path_full);
            // The result is the query followed by onLoaded, wrapped as one async that completes
            // when the handler's async does.
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindPageMoveAsync(filesToMove, onLoaded));
        }
    }

    internal sealed class MoveFileClickHandler {
        public userData uid;
        public wnd_move_file_in_db wnd;

        public MoveFileClickHandler(userData uid, wnd_move_file_in_db wnd) {
            this.uid = uid;
            this.wnd = wnd;
        }

        internal void Invoke(object s, RoutedEventArgs ea) {
            // Delay defers building the body until the async starts, so the window is disabled and
            // the text read only at start, not at click time.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainRec.MoveFileAsyncBody(uid, wnd));
            // StartImmediate runs the first part on the calling thread, so the IsEnabled change
            // and the TextBox read happen on the thread raising Click. Exceptions other than
            // cancellation go to the crash-reporting wrapper; the null option means no explicit
            // cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), (FSharpOption<CancellationToken>)null);
        }
    }

    internal sealed class ButtonClickAdder : FSharpFunc<RoutedEventHandler, Unit> {
        public Button eventTarget;

        internal ButtonClickAdder(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Subscribes the delegate to the stored button's Click; returning null is how F# unit is
        /// represented.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    internal sealed class ButtonClickRemover : FSharpFunc<RoutedEventHandler, Unit> {
        public Button eventTarget;

        internal ButtonClickRemover(Button eventTarget) {
            this.eventTarget = eventTarget;
        }

        /// <summary>
        /// Unsubscribes the delegate; removal matches by delegate equality, so it must be the
        /// instance that was added.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate) {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback of sender then args to the two-argument shape that
    /// RoutedEventHandler expects.
    /// </summary>
    internal sealed class RoutedEventForwarder {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventForwarder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args) {
            // InvokeFast supplies both arguments in one call instead of first building the partial
            // application on sender.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler> {
        internal RoutedEventHandlerFactory2() {
        }

        /// <summary>
        /// Each call wraps the callback in a new forwarder, so two handlers made from one callback
        /// are distinct delegates.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
            return new RoutedEventHandler(new mainRec.RoutedEventForwarder(callback).Invoke);
        }

        /// <summary>
        /// Shared instance, since the factory holds no state.
        /// </summary>
        internal static readonly mainRec.RoutedEventHandlerFactory2 Instance = new mainRec.RoutedEventHandlerFactory2();
    }

    internal sealed class ReturnPathChangesSuccess : FSharpFunc<AsyncActivation<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>, AsyncReturn> {
        public Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>> value;

        internal ReturnPathChangesSuccess(Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>> value) {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation at once with the captured tuple, without suspending.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> ctxt) {
            return AsyncActivation<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>.Success(ctxt, value);
        }
    }

    internal sealed partial class PathChangeQueryBody : FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> {
        /// <summary>
        /// Old and new full paths, the user data and the entity context are captured, so the query
        /// body can run later from these values alone.
        /// </summary>
        public string strOldPathFull;
        public string strNewPathFull;
        public userData ud;
        public tabblesEntities dd;

        internal PathChangeQueryBody(string strOldPathFull, string strNewPathFull, userData ud, tabblesEntities dd) {
            this.strOldPathFull = strOldPathFull;
            this.strNewPathFull = strNewPathFull;
            this.ud = ud;
            this.dd = dd;
        }
    }

    /// <summary>
    /// Sequences a Unit step before the query body: the body is not invoked until computation
    /// succeeds.
    /// </summary>
    internal sealed class BindPathChangeQueryAsync : FSharpFunc<AsyncActivation<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> binder;

        internal BindPathChangeQueryAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> ctxt) {
            return AsyncPrimitives.Bind<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class PathChangeQueryDelayBody : FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> {
        public string strOldPathFull;
        public string strNewPathFull;
        public userData ud;
        public tabblesEntities dd;

        internal PathChangeQueryDelayBody(string strOldPathFull, string strNewPathFull, userData ud, tabblesEntities dd) {
            this.strOldPathFull = strOldPathFull;
            this.strNewPathFull = strNewPathFull;
            this.ud = ud;
            this.dd = dd;
        }

        /// <summary>
        /// bg_async is awaited first, so the query body runs only after the step returned by bg()
        /// has completed.
        /// </summary>
        public override FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> Invoke(Unit unitVar) {
            FSharpAsync<Unit> bg_async = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> query = new mainRec.PathChangeQueryBody(strOldPathFull, strNewPathFull, ud, dd);
            return AsyncPrimitives.MakeAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>(new mainRec.BindPathChangeQueryAsync(bg_async, query));
        }
    }

    internal sealed class PathChangeQueryDelayed : FSharpFunc<Unit, FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>> {
        public string strOldPathFull;
        public string strNewPathFull;
        public userData ud;
        public tabblesEntities dd;

        internal PathChangeQueryDelayed(string strOldPathFull, string strNewPathFull, userData ud, tabblesEntities dd) {
            this.strOldPathFull = strOldPathFull;
            this.strNewPathFull = strNewPathFull;
            this.ud = ud;
            this.dd = dd;
        }

        /// <summary>
        /// Each invocation returns a fresh delayed async, so whoever calls this function decides
        /// when the chain is built and started.
        /// </summary>
        public override FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> Invoke(Unit unitVar0) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>(new mainRec.PathChangeQueryDelayBody(strOldPathFull, strNewPathFull, ud, dd));
        }
    }

    internal sealed class ReturnFilesToMoveSuccess : FSharpFunc<AsyncActivation<FSharpList<dbFunctionsWithTransactions.pathChanged>>, AsyncReturn> {
        public FSharpList<dbFunctionsWithTransactions.pathChanged> filesToMove;

        internal ReturnFilesToMoveSuccess(FSharpList<dbFunctionsWithTransactions.pathChanged> filesToMove) {
            this.filesToMove = filesToMove;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<dbFunctionsWithTransactions.pathChanged>> ctxt) {
            return AsyncActivation<FSharpList<dbFunctionsWithTransactions.pathChanged>>.Success(ctxt, filesToMove);
        }
    }

    /// <summary>
    /// Unpacks the query result, runs the count check, and forwards only the list.
    /// </summary>
    internal sealed class ExtractFilesToMove : FSharpFunc<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> {
        internal ExtractFilesToMove() {
        }

        public override FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>> Invoke(Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>> result) {
            Nullable<int> numOfPaths = result.Item1;
            FSharpList<dbFunctionsWithTransactions.pathChanged> filesToMove = result.Item2;
            // The count goes to failIfNoAuth before anything is returned; if that call throws, the
            // exception travels down the async's error path and the list is never returned.
            Misc.failIfNoAuth(numOfPaths);
            return AsyncPrimitives.MakeAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>(new mainRec.ReturnFilesToMoveSuccess(filesToMove));
        }

        /// <summary>
        /// Shared instance; the binder keeps no state between calls.
        /// </summary>
        internal static readonly mainRec.ExtractFilesToMove Instance = new mainRec.ExtractFilesToMove();
    }

    internal sealed class BindFilesToMoveAsync : FSharpFunc<AsyncActivation<FSharpList<dbFunctionsWithTransactions.pathChanged>>, AsyncReturn> {
        public FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> computation;
        public FSharpFunc<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> binder;

        internal BindFilesToMoveAsync(FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> computation, FSharpFunc<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<dbFunctionsWithTransactions.pathChanged>> ctxt) {
            return AsyncPrimitives.Bind<FSharpList<dbFunctionsWithTransactions.pathChanged>, Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>(ctxt, computation, binder);
        }
    }

    internal sealed class FilesToMoveQueryBody : FSharpFunc<Unit, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> {
        public string strOldPathFull;
        public string strNewPathFull;
        public userData ud;
        public tabblesEntities dd;

        internal FilesToMoveQueryBody(string strOldPathFull, string strNewPathFull, userData ud, tabblesEntities dd) {
            this.strOldPathFull = strOldPathFull;
            this.strNewPathFull = strNewPathFull;
            this.ud = ud;
            this.dd = dd;
        }

        public override FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>> Invoke(Unit unitVar) {
            // The wrapper receives a function rather than a started async, together with the label
            // "getFilesToMove", so it can run the query body in its own scope.
            FSharpAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>> tm = MiscBeforeDb.wrapStoredProcToPrintDurationAsync<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>>("getFilesToMove", new mainRec.PathChangeQueryDelayed(strOldPathFull, strNewPathFull, ud, dd));
            FSharpFunc<Tuple<Nullable<int>, FSharpList<dbFunctionsWithTransactions.pathChanged>>, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> extract = mainRec.ExtractFilesToMove.Instance;
            // The result is the timed query followed by ExtractFilesToMove, so callers see only
            // the list and never the count.
            return AsyncPrimitives.MakeAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>(new mainRec.BindFilesToMoveAsync(tm, extract));
        }
    }

    internal sealed class FilesToMoveQuery : FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>>> {
        public string strOldPathFull;
        public string strNewPathFull;
        public userData ud;

        internal FilesToMoveQuery(string strOldPathFull, string strNewPathFull, userData ud) {
            this.strOldPathFull = strOldPathFull;
            this.strNewPathFull = strNewPathFull;
            this.ud = ud;
        }

        /// <summary>
        /// Delay means nothing touches dd until the returned async runs; the context is captured
        /// here and passed down through each layer.
        /// </summary>
        public override FSharpAsync<FSharpList<dbFunctionsWithTransactions.pathChanged>> Invoke(tabblesEntities dd) {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<dbFunctionsWithTransactions.pathChanged>>(new mainRec.FilesToMoveQueryBody(strOldPathFull, strNewPathFull, ud, dd));
        }
    }

    /// <summary>
    /// Ends the text-building chain by completing with the builder as it stands.
    /// </summary>
    internal sealed class ReturnTextBuilderSuccess : FSharpFunc<AsyncActivation<StringBuilder>, AsyncReturn> {
        public StringBuilder stringa_attuale;

        internal ReturnTextBuilderSuccess(StringBuilder stringa_attuale) {
            this.stringa_attuale = stringa_attuale;
        }

        public override AsyncReturn Invoke(AsyncActivation<StringBuilder> ctxt) {
            return AsyncActivation<StringBuilder>.Success(ctxt, stringa_attuale);
        }
    }

    /// <summary>
    /// One step over the remaining pathChanged list: pairs_rem is what is left, stringa_attuale the
    /// text so far.
    /// </summary>
    internal sealed class AppendPathChangesBody : FSharpFunc<Unit, FSharpAsync<StringBuilder>> {
        public StringBuilder stringa_attuale;
        public FSharpList<dbFunctionsWithTransactions.pathChanged> pairs_rem;

        internal AppendPathChangesBody(StringBuilder stringa_attuale, FSharpList<dbFunctionsWithTransactions.pathChanged> pairs_rem) {
            this.stringa_attuale = stringa_attuale;
            this.pairs_rem = pairs_rem;
        }

        public override FSharpAsync<StringBuilder> Invoke(Unit unitVar) {
            // A null tail marks the empty F# list, so an empty input returns the builder
            // unchanged.
            if ((object)pairs_rem.TailOrNull == null) {
                return AsyncPrimitives.MakeAsync<StringBuilder>(new mainRec.ReturnTextBuilderSuccess(stringa_attuale));
            }
            FSharpList<dbFunctionsWithTransactions.pathChanged> rest = pairs_rem.TailOrNull;
            dbFunctionsWithTransactions.pathChanged change = pairs_rem.HeadOrDefault;
            string oldPath = change.oldPath;
            string newPath = change.newPath;
            // With oldPath "C:\a" and newPath "D:\a" this gives "C:\a", a newline, six spaces,
            // "--> " and "D:\a"; AppendLine then adds Environment.NewLine after it.
            string line = string.Concat(oldPath, "\n      --> ", newPath);
            // AppendLine returns the same builder it was called on, so one StringBuilder is
            // mutated and passed along with the rest of the list to ApplyPathChangesAsync.
            return mainRec.ApplyPathChangesAsync(stringa_attuale.AppendLine(line), rest);
        }
    }
}

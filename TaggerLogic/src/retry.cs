/*
 * Runs a database call in a loop on a background thread until it returns a value, and sorts each
 * failure into those that lead to another attempt and those that are rethrown. retryOnSqlError
 * holds the loop and its result cell, and ClassifyRetryableException picks the error number to
 * pass on. The exception then goes to a RetryHandlerFactory, whose per-type RetryExceptionHandler
 * calls BuildRetryWorkflow, and once that workflow completes the loop tries the call again.
 * BuildRetryWorkflow wraps a delayed RetryArgs workflow so that a NullReferenceException inside it
 * is reported through fail2 instead of escaping. ShowSqlErrorPopup offers quit, restart,
 * quit-and-back-to-login and open-log buttons through hooks kept as shared mutable refs in
 * Caching.PopupHooks, and those refs are read at call time, so they must be set before a popup is
 * needed.
 */
using System;

using System.Data.SqlClient;

using System.Diagnostics;

using System.Net.Sockets;

using System.Runtime.ExceptionServices;

using System.Runtime.InteropServices;

using System.Runtime.Serialization;

using System.Transactions;

using System.Windows.Media;

using Microsoft.FSharp.Collections;

using Microsoft.FSharp.Control;

using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class retry
{
    /// <summary>
    /// Exposes the ref held in Caching.PopupHooks, so a write to its contents through this property
    /// changes the shared value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<int> counter
    {
        get { return Caching.PopupHooks.Counter; }
    }

    /// <summary>
    /// Hook for a blocking database save whose contents are None (null) until other code assigns a
    /// saver; ShowSqlErrorPopup reads it only when the quit-and-back-to-login workflow runs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<FSharpOption<FSharpFunc<FSharpOption<Tabbles_decl.userData>, FSharpAsync<bool>>>> gSaveDbBlocking
    {
        get { return Caching.PopupHooks.SaveDbBlocking; }
    }

    /// <summary>
    /// Curried popup hook taking title, message, a list of button label and action, popup kind,
    /// color, optional image and tag list; ShowSqlErrorPopup does nothing while its contents are
    /// None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpRef<FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpFunc<FSharpList<Tuple<string, FSharpAsync<Unit>>>, FSharpFunc<Tabbles_decl.popupKind, FSharpFunc<Misc.popupColor, FSharpFunc<FSharpOption<ImageSource>, FSharpFunc<FSharpList<Tabbles_decl.phTag>, Unit>>>>>>>>> showPopup2
    {
        get { return Caching.PopupHooks.ShowPopup; }
    }

    /// <summary>
    /// Wraps a C# delegate as an F# function value so the async builder's Bind, Delay and While can
    /// take lambdas.
    /// </summary>
    private static FSharpFunc<T, TResult> Fun<T, TResult>(Converter<T, TResult> body)
    {
        return FSharpFunc<T, TResult>.FromConverter(body);
    }

    // sends the crash report, then switches to the ui thread and shuts down or restarts
    private static FSharpAsync<Unit> ShutdownAfter(FSharpAsync<Unit> first, Misc.restartOrShutdown mode)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Each step is bound to the completion of the one before, so shutdown2 never starts before
        // the crash report workflow has finished.
        return builder.Bind(first, Fun<Unit, FSharpAsync<Unit>>(_sent =>
            builder.Bind(Tabbles_decl.disp(), Fun<Unit, FSharpAsync<Unit>>(_onUiThread =>
            {
                Misc.shutdown2(mode, true);
                return builder.Zero();
            }))));
    }

    /// <summary>
    /// Shows the SQL error popup and returns at once; the button actions are handed over as
    /// unstarted workflows, so nothing here waits for the user's choice.
    /// </summary>
    internal static FSharpAsync<Unit> ShowSqlErrorPopup<TState>(string procName, Exception ecc, FSharpOption<Tuple<int, TState>> sqlNumber, Unit unitVar)
    {
          var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
          var res = showPopup2.contents;

          // A None hook is a null reference at runtime, so with no popup registered the method
          // completes without showing anything.
          if (object.ReferenceEquals(res, null))
              return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

         var showPopup2Unboxed = res.Value;

         FSharpList<Tuple<string, FSharpAsync<Unit>>> lh;
         // Quit button: sends the crash report with the exception text, then shuts down; Delay
         // keeps this from running until the button's workflow is started.
         var part2 = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_u =>
              {
                  var s = "user aborted retrying sql: " + procName;
                  var longDesc = Tabbles_decl.stringOfException(ecc);
                  var fix2 = Misc.sendSilentCrashIfEnoughTimePassed0(s, longDesc, true);

                  return ShutdownAfter(fix2, Misc.restartOrShutdown.RosShutdown);
              }));

         // Restart button: the same report as quit, but shutdown2 is asked to restart.
         var part3 = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_u =>
              {
                  var s = "user aborted retrying sql: " + procName;
                  var longDesc = Tabbles_decl.stringOfException(ecc);
                  var fix2 = Misc.sendSilentCrashIfEnoughTimePassed0(s, longDesc, true);

                  return ShutdownAfter(fix2, Misc.restartOrShutdown.RosRestart);
              }));

         // Quit-and-back-to-login button: saves first, then sends the report and restarts, each
         // step waiting on the one before.
         var part2b = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_u =>
              {
                  var s = "user aborted retrying sql: " + procName;
                  var longDesc = Tabbles_decl.stringOfException(ecc);

                  // saves db if not saved already
                  var fgsave = gSaveDbBlocking.contents;
                  FSharpAsync<Unit> computa;

                  // Without a registered saver, fail2 reports it and computa becomes an empty
                  // workflow, so if fail2 returns, the report and restart still follow.
                  if (ReferenceEquals(fgsave, null))
                  {
                      Tabbles_decl.fail2<Unit>("save db blocking not set");
                      computa = builder.Zero();
                  }
                  else
                  {
                      var fgsaveSome = fgsave.Value;
                      // The saver is called with None for the user data, and the Bind below drops
                      // its bool result.
                      var saveMainColAsync = fgsaveSome.Invoke(null);
                      computa = builder.Bind(saveMainColAsync, Fun<bool, FSharpAsync<Unit>>(_arg6 => builder.Zero()));
                  }

                  var sendCrashAndRestart = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_v =>
                      ShutdownAfter(Misc.sendSilentCrashIfEnoughTimePassed0(s, longDesc, true), Misc.restartOrShutdown.RosRestart)));

                  return builder.Bind(computa, Fun<Unit, FSharpAsync<Unit>>(_saved => sendCrashAndRestart));
              }));

         // Open-log button: opens the core log path through the shell, and TryWith turns any
         // failure of Process.Start into a normal completion so this button's workflow does not
         // fault.
         var part4 = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_u =>
                  builder.TryWith(
                      builder.Delay(Fun<Unit, FSharpAsync<Unit>>(_v =>
                      {
                          Process.Start(myLog.getCoreLogPath());
                          return builder.Zero();
                      })),
                      Fun<Exception, FSharpAsync<Unit>>(_ex => builder.Zero()))));

         // Buttons in the order built: quit, restart, quit-and-back-to-login, open log; their
         // labels come from resources through Tabbles_decl.sd.
         lh =  FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(TaggerLibCSharp.Resource1.quit), part2),
                                        FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                                            new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(TaggerLibCSharp.Resource1.restartSytador), part3),
                                            FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                                                new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(TaggerLibCSharp.Resource1.quitAndBackToLogin), part2b),
                                                FSharpList<Tuple<string, FSharpAsync<Unit>>>.Cons(
                                                  new Tuple<string, FSharpAsync<Unit>>(Tabbles_decl.sd(TaggerLibCSharp.Resource1.openLog), part4),
                                                    FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty))));

         // Only a Some sqlNumber whose number is 11001 picks the connect wording; None or any
         // other number gets the normal message.
         var isConnectError = !object.ReferenceEquals(sqlNumber, null) && sqlNumber.Value.Item1 == 11001;
         var message = isConnectError ?
                         Tabbles_decl.sd(TaggerLibCSharp.Resource1.sqlServerErrorOccurredConnect) :
                          Tabbles_decl.sd(TaggerLibCSharp.Resource1.sqlServerErrorOccurredNormal);

         // Arguments follow the hook's curried order, and the null passed for the image is None.
         showPopup2Unboxed.Invoke(Tabbles_decl.sd(TaggerLibCSharp.Resource1.sqlError))
                     .Invoke(message)
                     .Invoke(lh)
                     .Invoke(Tabbles_decl.popupKind.PkNormal)
                     .Invoke(Misc.popupColor.PopupColorError)
                     .Invoke(null)
                     .Invoke(FSharpList<Tabbles_decl.phTag>.Empty);

         return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Serves as the catch of BuildRetryWorkflow: a NullReferenceException is reported through
    /// fail2 and becomes a normal completion, so the retry loop goes on.
    /// </summary>
    internal static FSharpAsync<Unit> HandleNullReferenceError(Exception error)
    {
          if (error is NullReferenceException)
          {
              Tabbles_decl.fail2<Unit>("NullReferenceException  in handleError");

              return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }

          // Any other exception is rethrown with its original stack trace; the return below only
          // satisfies the compiler.
          ExceptionDispatchInfo.Capture(error).Throw();
          return null;
    }

    /// <summary>
    /// Builds without running the workflow that one failed attempt leads to: Delay starts the
    /// RetryArgs function when the workflow runs, inside a TryWith handled by
    /// HandleNullReferenceError.
    /// </summary>
    internal static FSharpAsync<Unit> BuildRetryWorkflow<TState>(
        FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException,
        string procName, Exception ecc, FSharpOption<Tuple<int, TState>> sqlNumber)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return builder.Delay(Fun<Unit, FSharpAsync<Unit>>(unitVar =>
            builder.TryWith(
                builder.Delay(new RetryArgs<TState>(mMustNotRetryOnThisException, procName, ecc, sqlNumber)),
                Fun<Exception, FSharpAsync<Unit>>(HandleNullReferenceError))));
    }

    /// <summary>
    /// Decides what a failed call becomes: listed exception kinds run the retry workflow and then
    /// complete normally, so the While in retryOnSqlError makes another attempt; anything else is
    /// rethrown and ends the loop.
    /// </summary>
    internal static FSharpAsync<Unit> ClassifyRetryableException(
        FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException,
        string procName, FSharpTypeFunc handleError, Exception e)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // runs the handler, then completes normally so that the loop tries again
        Func<FSharpAsync<Unit>, FSharpAsync<Unit>> thenContinue = handled =>
            builder.Bind(handled, Fun<Unit, FSharpAsync<Unit>>(_u => builder.Return<Unit>(null)));

        // Kinds with no error number specialize the handler at object and pass None (null); the
        // cast holds because the specialized value is an OptimizedClosures two-argument closure,
        // which is also a curried FSharpFunc.
        Func<Exception, FSharpAsync<Unit>> handleWithoutNumber = ecc =>
        {
            var handler = (FSharpFunc<Exception, FSharpFunc<FSharpOption<Tuple<int, object>>, FSharpAsync<Unit>>>)handleError.Specialize<object>();
            return handler.Invoke(ecc).Invoke(null);
        };

        if (e is SocketException)
            return thenContinue(handleWithoutNumber(e));

        if (e is AggregateException)
            return thenContinue(handleWithoutNumber(e));

        // A SqlException passes its Number and byte State, so the handler is specialized at byte;
        // Number 7 with State 2 gives Some((7, 2)).
        var sqlException = e as SqlException;
        if (sqlException != null)
        {
            var handler = (FSharpFunc<Exception, FSharpFunc<FSharpOption<Tuple<int, byte>>, FSharpAsync<Unit>>>)handleError.Specialize<byte>();
            return thenContinue(handler.Invoke(sqlException).Invoke(
                FSharpOption<Tuple<int, byte>>.Some(new Tuple<int, byte>(sqlException.Number, sqlException.State))));
        }

        // The debug exception bypasses the factory and calls BuildRetryWorkflow directly with
        // Data0 and a state of 0, the same call the factory's handler would make.
        var fakeSqlException = e as FakeSqlExceptionDebug;
        if (fakeSqlException != null)
        {
            return thenContinue(BuildRetryWorkflow<byte>(mMustNotRetryOnThisException, procName, e,
                FSharpOption<Tuple<int, byte>>.Some(new Tuple<int, byte>(fakeSqlException.Data0, (byte)0))));
        }

        // Only an InvalidOperationException with the base HRESULT counts; one carrying another
        // HRESULT falls through to the later checks.
        var invalidOperation = e as InvalidOperationException;
        // -2146233079 is COR_E_INVALIDOPERATION
        if (invalidOperation != null && Marshal.GetHRForException(invalidOperation) == -2146233079)
            return thenContinue(handleWithoutNumber(e));

        // also covers in-doubt and aborted transactions
        if (e is TransactionException)
            return thenContinue(handleWithoutNumber(e));

        // Unlisted exceptions leave the loop with their original stack trace.
        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    /// <summary>
    /// Returns a workflow that repeats funcToCall until one call succeeds and yields its value;
    /// each run gets fresh state because res and the counter are created inside the outer Delay.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    public static FSharpAsync<T> retryOnSqlError<T>(
    FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException
    , string procName, FSharpFunc<Unit, FSharpAsync<T>> funcToCall
    )
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return builder.Delay(Fun<Unit, FSharpAsync<T>>(_start =>
        {
          // res stays None (null) until a call succeeds, and the While below tests exactly this.
          var res = new FSharpRef<FSharpOption<T>> (null);
          // Attempt counter paired with an optional time, None before the first pass.
          var howManyTimesIRetried = new FSharpRef<FSharpOption<Tuple<int, FSharpOption<DateTime>>>> (null);
          // One factory per run, carrying the exclusion filter and procName into every handler it
          // specializes.
          FSharpTypeFunc handleError = new RetryHandlerFactory(mMustNotRetryOnThisException, procName);

          var p1 = builder.Delay(Fun<Unit, FSharpAsync<Unit>>(unitVar1 =>
                {
                    var hwnm = howManyTimesIRetried.contents;

                    // The first pass stores (1, None); later passes store (prev + 1, prevTime), so
                    // after three passes it holds (3, prevTime).
                    if (hwnm == null)
                    {
                        howManyTimesIRetried.contents = FSharpOption<Tuple<int, FSharpOption<DateTime>>>.Some(
                            new Tuple<int, FSharpOption<DateTime>>(1, null));
                    }
                    else
                    {
                        var prev = hwnm.Value.Item1;
                        var prevTime = hwnm.Value.Item2;
                        howManyTimesIRetried.contents = FSharpOption<Tuple<int, FSharpOption<DateTime>>>.Some(
                            new Tuple<int, FSharpOption<DateTime>>(prev + 1, prevTime));
                    }

                    // Each attempt first moves onto a background thread; this Bind sits outside
                    // the TryWith, so a failure here is not classified and ends the loop.
                    var part0 = Tabbles_decl.bg();

                    return builder.Bind(part0, Fun<Unit, FSharpAsync<Unit>>(unitVar2 =>
                        builder.TryWith(
                            builder.Delay(Fun<Unit, FSharpAsync<Unit>>(unitVar3 =>
                                builder.Bind(funcToCall.Invoke(null), Fun<T, FSharpAsync<Unit>>(ret =>
                                {
                                    // Writing res is what stops the While after this pass.
                                    res.contents = FSharpOption<T>.Some(ret);
                                    return builder.Zero();
                                })))),
                            Fun<Exception, FSharpAsync<Unit>>(x =>
                                ClassifyRetryableException(mMustNotRetryOnThisException, procName, handleError, x)))));
                }));

          // While re-checks res before every pass; a classified failure completes p1 without
          // setting res, which is what causes the next attempt.
          var loop = builder.While(Fun<Unit, bool>(_u => res.contents == null), p1);

          var result = builder.Delay(Fun<Unit, FSharpAsync<T>>(_unit =>
                  {
                      // The loop above ends only once res holds a value, so this normally unwraps
                      // the successful call's result.
                      var res0 = res.contents;
                      if (res0 == null)
                      {
                          var ret0 = Tabbles_decl.fail2<T>("ljkfk4rn49f49fj");
                          return builder.Return(ret0);
                      }

                      var ret = res0.Value;

                      return builder.Return(ret);
                  }));

          // The result is read only after the loop has completed.
          return builder.Bind(loop, Fun<Unit, FSharpAsync<T>>(_done => result));
        }));
    }

    /// <summary>
    /// Exception carrying one int, with equality and hash based on that int alone;
    /// ClassifyRetryableException treats its Data0 as a SQL error number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Exception)]
    [Serializable]
    public class FakeSqlExceptionDebug : Exception, System.Collections.IStructuralEquatable
    {
        internal int data0;

        public FakeSqlExceptionDebug(int data0) { this.data0 = data0; }

        public FakeSqlExceptionDebug() { }

        protected FakeSqlExceptionDebug(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return this.data0; } }

        /// <summary>
        /// Message renders the whole exception with the %+A format rather than a fixed text.
        /// </summary>
        public override string Message { get { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FakeSqlExceptionDebug, string>>(new PrintfFormat<FSharpFunc<FakeSqlExceptionDebug, string>, Unit, string, string, FakeSqlExceptionDebug>("%+A")).Invoke(this); } }

        /// <summary>
        /// With num starting at 0 both shifts give 0, so the hash is -1640531527 + data0; data0 5
        /// gives -1640531522, wrapping on overflow in unchecked arithmetic.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (!object.ReferenceEquals(this, null))
            {
                var num = 0;

                num = -1640531527 + (this.data0 + ((num << 6) + (num >> 2)));

                return num;
            }

            else return 0;
        }

        public override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        /// <summary>
        /// Equal only to another FakeSqlExceptionDebug with the same data0; null or any other
        /// exception type gives false, and comp is not consulted.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (!object.ReferenceEquals(this, null))
            {
                var other = obj as Exception;

                return !object.ReferenceEquals(other, null) ? other is FakeSqlExceptionDebug ? this.data0 == (other as FakeSqlExceptionDebug).data0 : false : false;
            }

            else return object.ReferenceEquals(obj, null);
        }

        public bool Equals(Exception obj)
        {
            if (!object.ReferenceEquals(this, null))
            {
                return !object.ReferenceEquals(obj, null) ? obj is FakeSqlExceptionDebug ? this.data0 == (obj as FakeSqlExceptionDebug).data0 : false : false;
            }

            else return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Non-Exception objects, null included, compare unequal; exceptions go to the typed
        /// overload.
        /// </summary>
        public override bool Equals(object obj) { var _this = this; var other = obj as Exception; return other is null ? false : _this.Equals(other); }
    }

    [Serializable]
    internal sealed partial class RetryArgs<TState> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Arguments from BuildRetryWorkflow, kept as fields so they are available when Delay
        /// invokes this function.
        /// </summary>
        public FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException;
        public string procName;
        public Exception ecc;
        public FSharpOption<Tuple<int, TState>> sqlNumber;

        internal RetryArgs(FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException, string procName, Exception ecc, FSharpOption<Tuple<int, TState>> sqlNumber)
        {
            this.mMustNotRetryOnThisException = mMustNotRetryOnThisException;
            this.procName = procName;
            this.ecc = ecc;
            this.sqlNumber = sqlNumber;
        }
    }

    /// <summary>
    /// Type function so one value can be specialized per call site: at object when there is no
    /// error number, and at byte for a SqlException's state.
    /// </summary>
    [Serializable]
    internal sealed class RetryHandlerFactory : FSharpTypeFunc
    {
        public FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException;
        public string procName;

        internal RetryHandlerFactory(FSharpOption<FSharpFunc<Exception, bool>> mMustNotRetryOnThisException, string procName)
        {
            this.mMustNotRetryOnThisException = mMustNotRetryOnThisException;
            this.procName = procName;
        }

        /// <summary>
        /// Each call makes a new handler that reads the factory's fields when it is invoked.
        /// </summary>
        public override object Specialize<TState>()
        {
            return new RetryExceptionHandler<TState>(this);
        }
    }

    /// <summary>
    /// Two-argument closure; the curried Invoke(ecc).Invoke(sqlNumber) calls in
    /// ClassifyRetryableException arrive here through the OptimizedClosures adapter.
    /// </summary>
    [Serializable]
    internal sealed class RetryExceptionHandler<TState> : OptimizedClosures.FSharpFunc<Exception, FSharpOption<Tuple<int, TState>>, FSharpAsync<Unit>>
    {
        public RetryHandlerFactory factory;

        internal RetryExceptionHandler(RetryHandlerFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Forwards to BuildRetryWorkflow with the factory's filter and procName, so the workflow
        /// is built here but not run.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Exception ecc, FSharpOption<Tuple<int, TState>> sqlNumber)
        {
            return BuildRetryWorkflow<TState>(factory.mMustNotRetryOnThisException, factory.procName, ecc, sqlNumber);
        }
    }
}

using System;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class retry
{
    /// <summary>
    /// Milliseconds waited after a failed attempt before retryOnSqlError tries again.
    /// </summary>
    internal const int retryDelayMs = 3000;

    /// <summary>
    /// The SQL-error popup comes up at the first failed attempt of the run and then at every
    /// this many failures, so a database that stays away is reported again without the user
    /// getting a popup per attempt.
    /// </summary>
    internal const int popupEveryNFailures = 20;

    internal sealed partial class RetryArgs<TState>
    {
        /// <summary>
        /// Handles one failed attempt of retryOnSqlError: an error the caller marked as not to be
        /// retried is rethrown as it is, which ends the loop. Otherwise the failure is logged and
        /// counted in retry.counter, the SQL-error popup is offered at the first failure and every
        /// popupEveryNFailures after it, and the attempt completes after retryDelayMs so the loop
        /// tries again.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (this.mMustNotRetryOnThisException != null && this.mMustNotRetryOnThisException.Value.Invoke(this.ecc))
            {
                ExceptionDispatchInfo.Capture(this.ecc).Throw();
            }

            string number = this.sqlNumber == null ? "" : " (sql error " + this.sqlNumber.Value.Item1 + ", state " + this.sqlNumber.Value.Item2 + ")";
            myLog.logPrint("retrying " + this.procName + " after error" + number + ": " + this.ecc.Message, null, false);

            FSharpRef<int> failures = retry.counter;
            int n;
            lock (failures)
            {
                failures.contents = failures.contents + 1;
                n = failures.contents;
            }

            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<Unit> popup = (n == 1 || n % popupEveryNFailures == 0)
                ? retry.ShowSqlErrorPopup<TState>(this.procName, this.ecc, this.sqlNumber, null)
                : builder.Zero();
            return builder.Bind(popup, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_shown =>
                FSharpAsync.Sleep(retryDelayMs)));
        }
    }
}

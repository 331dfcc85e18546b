/*
 * Resolves a user name and password to a numeric user id and turns the outcome into an authResult,
 * built as F# async computations from small closure classes. DelayLookupUserId picks the route:
 * with no web API address configured it runs a stored procedure and reads its @idUser output
 * parameter, otherwise it sends an HTTP GET to the web API and parses the reply. Each Bind* class
 * chains one awaited step to the closure that handles its result, and each Return* class completes
 * the continuation with a value fixed at construction. The database route is wrapped so exceptions
 * become an authResult, while the HTTP route is wrapped so the HttpClient it creates is disposed
 * however the computation ends.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Security.Cryptography;
using System.Windows;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Data.Linq;

/// <summary>A module.</summary>
public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Completes the async continuation at once with the failure result that ParseWebApiResponse
    /// builds for a non-success HTTP status.
    /// </summary>
    [Serializable]
    internal sealed class ReturnHttpFailure : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnHttpFailure(authResult value)
        {
            this.value = value;
        }

        /// <summary>
        /// Success hands value straight to the continuation with no further await, so this step
        /// ends the computation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation applied to the web API reply; it captures the credentials and mode so the
    /// downstream handler can build the final result.
    /// </summary>
    [Serializable]
    internal sealed class ParseWebApiResponse : FSharpFunc<HttpResponseMessage, FSharpAsync<authResult>>
    {

        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public Tabbles_decl.tabblesMode tabblesMode;

        [DebuggerNonUserCode]
        internal ParseWebApiResponse(string tabblesUsernameEmail, string tabblesUserPwd, Tabbles_decl.tabblesMode tabblesMode)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<authResult> Invoke(HttpResponseMessage resp)
        {
            // Only success statuses reach the body; any other status skips reading the content
            // entirely.
            if ((resp.IsSuccessStatusCode))
            {
                // Reads the body as WebApiRet, then AwaitTask turns the task into an F# async so
                // it can be bound to HandleWebApiResult, which receives the same captured
                // credentials and mode.
                Task<TaggerLibCSharp.WebApiRet> ret = HttpContentExtensions.ReadAsAsync<TaggerLibCSharp.WebApiRet>(resp.Content);
                FSharpAsync<TaggerLibCSharp.WebApiRet> fsharpAsync = FSharpAsync.AwaitTask<TaggerLibCSharp.WebApiRet>(ret);
                FSharpFunc<TaggerLibCSharp.WebApiRet, FSharpAsync<dbFunctionsWithTransactions.authResult>> binder = new HandleWebApiResult(tabblesUsernameEmail, tabblesUserPwd, tabblesMode);
                
                return AsyncPrimitives.MakeAsync<authResult>(new BindWebApiResult(fsharpAsync, binder));
            }
            else
            {
                // The failure value is computed while the response is handled and is only
                // delivered when the returned async runs.
                authResult value = Tabbles_decl.fail2<authResult>("http get failed");
                return AsyncPrimitives.MakeAsync<authResult>(new ReturnHttpFailure(value));
            }
        }

        
    }

    /// <summary>
    /// Runs the awaited GET and feeds its HttpResponseMessage into binder, here a
    /// ParseWebApiResponse.
    /// </summary>
    [Serializable]
    internal sealed class BindHttpResponse : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<HttpResponseMessage> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<HttpResponseMessage, FSharpAsync<authResult>> binder;

        [DebuggerNonUserCode]
        internal BindHttpResponse(FSharpAsync<HttpResponseMessage> computation, FSharpFunc<HttpResponseMessage, FSharpAsync<authResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            // Bind starts computation on the same activation context and, once it yields, invokes
            // binder with the result; exceptions travel to whatever handler the context carries.
            return AsyncPrimitives.Bind<authResult, HttpResponseMessage>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed web API branch; it runs only when the delayed async is started, so
    /// building it in DelayLookupUserId sends nothing.
    /// </summary>
    [Serializable]
    internal sealed class GetUserIdRequest : FSharpFunc<Unit, FSharpAsync<authResult>>
    {

        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public Tabbles_decl.tabblesMode tabblesMode;
        /// <summary>
        /// Base address from configuration, passed to initHttpClient; client is created and later
        /// disposed by DelayLookupUserId, not by this class.
        /// </summary>
        public string addr;
        public HttpClient client;

        [DebuggerNonUserCode]
        internal GetUserIdRequest(string tabblesUsernameEmail, string tabblesUserPwd, Tabbles_decl.tabblesMode tabblesMode, string addr, HttpClient client)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
            this.addr = addr;
            this.client = client;
        }

        public override FSharpAsync<authResult> Invoke(Unit unitVar)
        {
            // Must run before GetAsync: the request path below is relative, so the client has to
            // be set up from addr first.
            initHttpClient(client, addr);
            // Each value is URL-encoded so characters such as '&', '=' or spaces in the name or
            // password cannot split the query string; a name "a&b" is sent as "a%26b".
            string req0 = ("api/getUserIdOfNameAndPwd?userName=" + HttpUtility.UrlEncode(tabblesUsernameEmail))
                        + "&pwd=" + HttpUtility.UrlEncode(tabblesUserPwd)
                        + "&machineName=" + HttpUtility.UrlEncode(Environment.MachineName);
            // GetAsync starts the request as this line runs; AwaitTask only waits for it when the
            // bound async runs.
            FSharpAsync<HttpResponseMessage> fsharpAsync = FSharpAsync.AwaitTask<HttpResponseMessage>(client.GetAsync(req0));

            FSharpFunc<HttpResponseMessage, FSharpAsync<authResult>> binder = new ParseWebApiResponse(tabblesUsernameEmail, tabblesUserPwd, tabblesMode);
            
            return AsyncPrimitives.MakeAsync<authResult>(new BindHttpResponse(fsharpAsync, binder));
        }

        
    }

    /// <summary>
    /// Finally-block compensation that disposes the HttpClient captured from DelayLookupUserId.
    /// </summary>
    [Serializable]
    internal sealed class DisposeClient : FSharpFunc<Unit, Unit>
    {
        public HttpClient client;

        [DebuggerNonUserCode]
        internal DisposeClient(HttpClient client)
        {
            this.client = client;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Disposal goes through myLog.disposeSafe rather than a direct Dispose call.
            myLog.disposeSafe(client);
            // null is the runtime representation of F# unit.
            return null;
        }
    }

    /// <summary>
    /// Runs computation and then compensation whether it completes, fails or is cancelled; used to
    /// dispose the web API client.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyAuth : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<authResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> compensation;

        [DebuggerNonUserCode]
        internal TryFinallyAuth(FSharpAsync<authResult> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncPrimitives.TryFinally<authResult>(ctxt, computation, compensation);
        }
    }


    [Serializable]
    internal sealed class IdUserParamMatcher : FSharpFunc<SqlParameter, bool>
    {

        [DebuggerNonUserCode]
        internal IdUserParamMatcher()
        {}

        public override bool Invoke(SqlParameter pa)
        {
            return string.Equals(pa.ParameterName, "@idUser");
        }

        /// <summary>
        /// Stateless, so one shared instance serves every lookup.
        /// </summary>
        internal static readonly IdUserParamMatcher Instance = new IdUserParamMatcher();
    }


    /// <summary>
    /// Completes the continuation with the user-not-found result built by HandleStoredProcResult.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUserNotFound : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnUserNotFound(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes the continuation with the successful login result built by HandleStoredProcResult.
    /// </summary>
    [Serializable]
    internal sealed class ReturnLoginOk : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnLoginOk(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Converts the stored procedure's output into an authResult; the captured credentials and mode
    /// are copied into the success payload.
    /// </summary>
    [Serializable]
    internal sealed class HandleStoredProcResult : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<authResult>>
    {

        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public Tabbles_decl.tabblesMode tabblesMode;

        [DebuggerNonUserCode]
        internal HandleStoredProcResult(string tabblesUsernameEmail, string tabblesUserPwd, Tabbles_decl.tabblesMode tabblesMode)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<authResult> Invoke(sqlServerInterop.storedProcResult l)
        {

            // pickUnico chooses the @idUser entry among the out parameters, and its Value is
            // unboxed to int, so the procedure has to leave an int there; ExecuteUserLookupProc
            // starts it at 0.
            int idUser = (int)ListUtils.pickUnico<SqlParameter>(dbFunctionsWithTransactions.IdUserParamMatcher.Instance, l.outParams).Value;

            // Zero means no match: if the procedure leaves the initial 0 unchanged, for example
            // for a wrong password, the result is ArUserNotFound carrying the user name.
            if (idUser == 0)
            {
                authResult value = authResult.NewArUserNotFound(tabblesUsernameEmail);
                return AsyncPrimitives.MakeAsync<authResult>(new ReturnUserNotFound(value));

            }
            else
            {
                // Any nonzero id, for example 42, yields AuthOk holding mode, id, name and
                // password for the login result.
                authResult value = authResult.NewAuthOk(new showWndLoginResult(tabblesMode, idUser, tabblesUsernameEmail, tabblesUserPwd));
                return AsyncPrimitives.MakeAsync<authResult>(new ReturnLoginOk(value));
            }
        }

    }

    /// <summary>
    /// Runs the stored procedure computation and passes its storedProcResult to binder, a
    /// HandleStoredProcResult.
    /// </summary>
    [Serializable]
    internal sealed class BindStoredProcResult2 : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<authResult>> binder;

        [DebuggerNonUserCode]
        internal BindStoredProcResult2(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<authResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncPrimitives.Bind<authResult, sqlServerInterop.storedProcResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of the delayed database branch: builds the parameter list, calls the procedure and
    /// binds its result.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteUserLookupProc : FSharpFunc<Unit, FSharpAsync<authResult>>
    {

        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public Tabbles_decl.tabblesMode tabblesMode;

        [DebuggerNonUserCode]
        internal ExecuteUserLookupProc(string tabblesUsernameEmail, string tabblesUserPwd, Tabbles_decl.tabblesMode tabblesMode)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<authResult> Invoke(Unit unitVar)
        {
            // Four parameters in order: three scalar inputs (user name, password, this machine's
            // name) and the @idUser output, set to 0 so a procedure that never assigns it reads as
            // not found.
            FSharpList<sqlServerInterop.param> l = FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@userName", tabblesUsernameEmail)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", tabblesUserPwd)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@machineName", Environment.MachineName)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@idUser", (object)0)), FSharpList<sqlServerInterop.param>.Empty))));
            // Returns the async that calls the procedure getUserIdOfNameAndPwd with l; the
            // storedProcResult it yields carries the outParams read by HandleStoredProcResult.
            FSharpAsync<sqlServerInterop.storedProcResult> computation = sqlServerInterop.executeStoredProcLowLevel(true, null, "getUserIdOfNameAndPwd", l, "dbGetUserIdOfNameAndPwd");
            FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<dbFunctionsWithTransactions.authResult>> binder = new HandleStoredProcResult(tabblesUsernameEmail, tabblesUserPwd, tabblesMode);
            return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.authResult>(new BindStoredProcResult2(computation, binder));
        }

    }

    /// <summary>
    /// Completes the continuation at once with the authResult passed to its constructor; the four
    /// classes below have the same shape.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCachedAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnCachedAuthResult(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnStoredAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnStoredAuthResult(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnRetriedAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnRetriedAuthResult(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnDefaultAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnDefaultAuthResult(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnFallbackAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public authResult value;

        [DebuggerNonUserCode]
        internal ReturnFallbackAuthResult(authResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncActivation<authResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Exception handler for TryWith: it wraps every exception in Some, so all exceptions count as
    /// handled and none is rethrown; MapExceptionToAuthResult supplies the replacement async.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToAuthOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<dbFunctionsWithTransactions.authResult>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToAuthOption()
        {}

        public override FSharpOption<FSharpAsync<dbFunctionsWithTransactions.authResult>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<dbFunctionsWithTransactions.authResult>>.Some(dbFunctionsWithTransactions.MapExceptionToAuthResult(x));
        }

        /// <summary>
        /// Stateless shared handler referenced by TryWithAuthResult.
        /// </summary>
        internal static readonly ExceptionToAuthOption ExceptionHandler = new ExceptionToAuthOption();
    }

    /// <summary>
    /// Runs computation and, if it throws, continues with the async that ExceptionToAuthOption
    /// derives from the exception instead of failing.
    /// </summary>
    [Serializable]
    internal sealed class TryWithAuthResult : FSharpFunc<AsyncActivation<authResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<authResult> computation;

        [DebuggerNonUserCode]
        internal TryWithAuthResult(FSharpAsync<authResult> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<authResult> ctxt)
        {
            return AsyncPrimitives.TryWith<authResult>(ctxt, computation, dbFunctionsWithTransactions.ExceptionToAuthOption.ExceptionHandler);
        }
    }

    /// <summary>
    /// Entry point of the lookup: chooses the database or web API route from configuration each
    /// time Invoke runs.
    /// </summary>
    [Serializable]
    internal sealed class DelayLookupUserId : FSharpFunc<Unit, FSharpAsync<authResult>>
    {

        public string tabblesUsernameEmail;
        public string tabblesUserPwd;
        public Tabbles_decl.tabblesMode tabblesMode;

        [DebuggerNonUserCode]
        internal DelayLookupUserId(string tabblesUsernameEmail, string tabblesUserPwd, Tabbles_decl.tabblesMode tabblesMode)
        {
            this.tabblesUsernameEmail = tabblesUsernameEmail;
            this.tabblesUserPwd = tabblesUserPwd;
            this.tabblesMode = tabblesMode;
        }

        public override FSharpAsync<authResult> Invoke(Unit unitVar)
        {
            // The address is read on every Invoke, so the route follows the configuration at that
            // moment.
            FSharpOption<string> p = configFile.gWebApiAddress;
            FSharpOption<string> fSharpOption;
            // An F# None option is null at runtime, so this null check means no web API address is
            // configured.
            if (((fSharpOption = p) == null))
            {
                // Database route: the procedure call is delayed and wrapped in TryWith, so an
                // exception from it becomes an authResult through MapExceptionToAuthResult rather
                // than reaching the caller.
                FSharpAsync<authResult> value11 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<authResult>(new ExecuteUserLookupProc(tabblesUsernameEmail, tabblesUserPwd, tabblesMode));
                return AsyncPrimitives.MakeAsync<authResult>(new TryWithAuthResult(value11));
            }
            else
            {
                string value = fSharpOption.Value;
                // One HttpClient per Invoke; it is created before the delayed request and captured
                // by both the request body and the DisposeClient compensation.
                HttpClient client = new HttpClient();
                FSharpAsync<authResult> value11 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<authResult>(new GetUserIdRequest(tabblesUsernameEmail, tabblesUserPwd, tabblesMode, value, client));
                FSharpFunc<Unit, Unit> compensation = new DisposeClient(client);

                // Only TryFinally wraps this route, so the client is disposed on every outcome,
                // but an exception from the request, such as a network failure, propagates to the
                // caller instead of being mapped to an authResult.
                return AsyncPrimitives.MakeAsync<authResult>(new TryFinallyAuth(value11, compensation));
            }
        }


    }
}

/*
 * Function objects for the users dialog, in the F# FSharpFunc and async-primitive style, that
 * adapt curried callbacks to WPF click handlers and build the asynchronous steps for activating
 * subordinate users. Subordinate activation flows DeferredSubordinateActivation →
 * sqlServerInterop.ccr_toDel with a SubordinateActivationFactory → DefaultAsyncBuilder.Delay of
 * DelayedActivation → Tabbles_decl.bg() bound to ActivateSubordinateUser → TupleSuccess, so the
 * database call happens only when the async is started. Other steps show owner-parented error
 * boxes, deactivate a central server license per user record, or pass an activation result to
 * activation.gestisciActivResult. Each object copies what it needs into its own fields at
 * construction; only the tabblesEntities instance handed in by ccr_toDel reaches the database
 * call.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using Db;

public static partial class usersDialog
{
    internal sealed partial class ButtonClickHolder : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// Detaches the given delegate from eventTarget's Click event. Because delegates compare by
        /// target and method, this removes a handler only when passed the very delegate instance
        /// that was attached.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            ButtonBase button = eventTarget;
            button.Click -= eventDelegate;
            // F# represents the unit value as null, so null is the normal return here.
            return null;
        }
    }

    /// <summary>
    /// Lets a curried F# callback of sender then event args stand as the method behind a
    /// RoutedEventHandler delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EventCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public EventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call where it can, instead of first
            // building the partial application on the sender.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Turns a curried callback into a RoutedEventHandler; the single shared Instance suffices
    /// because it keeps no state.
    /// </summary>
    [Serializable]
    internal sealed class RoutedHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal static readonly RoutedHandlerFactory3 Instance = new RoutedHandlerFactory3();

        [DebuggerNonUserCode]
        internal RoutedHandlerFactory3()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // A fresh EventCallbackInvoker is built on every call, so calling this twice with the
            // same callback yields two unequal delegates; code that later detaches the handler
            // must keep the delegate returned here.
            return new RoutedEventHandler(new EventCallbackInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Async step that tells the user they are not a supervisor; Owner parents the message box to
    /// the batch activation window.
    /// </summary>
    [Serializable]
    internal sealed class NotSupervisorMessageAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndActivateUsersBatch Owner;

        [DebuggerNonUserCode]
        internal NotSupervisorMessageAsync(wndActivateUsersBatch Owner)
        {
            this.Owner = Owner;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The box is shown when this step runs, and the async does not move on until
            // showWithOwner returns.
            MessageBoxUtils.showWithOwner((Window)Owner, Tabbles_decl.sd(Resource1.youAreNotSupervisor2), Tabbles_decl.sd(Resource1.error));
            // Zero is an async that completes with unit at once, so later bound steps continue
            // right after the message.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation, then feeds its unit result to binder, inside the caller's async context;
    /// this is how one unit step is chained after another.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnitFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind carries cancellation and exceptions from either side on through ctxt.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same shape as NotSupervisorMessageAsync, but reports that some selected users lie outside
    /// the caller's organization.
    /// </summary>
    [Serializable]
    internal sealed class NotInOrgMessageAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndActivateUsersBatch Owner;

        [DebuggerNonUserCode]
        internal NotInOrgMessageAsync(wndActivateUsersBatch Owner)
        {
            this.Owner = Owner;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            MessageBoxUtils.showWithOwner(
                (Window)Owner,
                Tabbles_decl.sd(Resource1.someUsersYouTriedToModifyAreNotInYourOrg),
                Tabbles_decl.sd(Resource1.error)
            );
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same bind as AsyncBindUnitFirst, kept as its own type for a separate chain.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnitSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder that discards the pair of flags from the license deactivation and finishes with unit,
    /// so a caller of DeactivateServerLicense sees no success or failure from those flags.
    /// </summary>
    [Serializable]
    internal sealed class IgnoreBoolPairResult : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
    {
        internal static readonly IgnoreBoolPairResult Instance = new IgnoreBoolPairResult();

        [DebuggerNonUserCode]
        internal IgnoreBoolPairResult()
        {
        }

        public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> result)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind of the bool-pair deactivation call to a binder that yields an async unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindBoolPair : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<bool, bool>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindBoolPair(
            FSharpAsync<Tuple<bool, bool>> computation,
            FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder
        )
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Per-user async that deactivates a license on the central server, using the three key fields
    /// of the user record.
    /// </summary>
    [Serializable]
    internal sealed class DeactivateServerLicense : FSharpFunc<sqlServerInterop.winusernameNameAndActKey, FSharpAsync<Unit>>
    {
        internal static readonly DeactivateServerLicense Instance = new DeactivateServerLicense();

        [DebuggerNonUserCode]
        internal DeactivateServerLicense()
        {
        }

        public override FSharpAsync<Unit> Invoke(sqlServerInterop.winusernameNameAndActKey ut)
        {
            // Only the async is built here; activation.disattivaLicenzaServerCentrale is called
            // now with adkd, adkc and adkb in that order, but the returned computation runs only
            // when the bound async is started.
            FSharpAsync<Tuple<bool, bool>> computation = activation.disattivaLicenzaServerCentrale(
                ut.adkd,
                ut.adkc,
                ut.adkb
            );
            FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder = IgnoreBoolPairResult.Instance;
            // MakeAsync wraps the bind so the result is an ordinary FSharpAsync that can be
            // sequenced by the caller.
            return AsyncPrimitives.MakeAsync(new AsyncBindBoolPair(computation, binder));
        }
    }

    /// <summary>
    /// Completes at once with the captured done_ list of per-user results.
    /// </summary>
    [Serializable]
    internal sealed class ResultListSuccess : FSharpFunc<AsyncActivation<FSharpList<resultActivateUsers>>, AsyncReturn>
    {
        public FSharpList<resultActivateUsers> done_;

        [DebuggerNonUserCode]
        internal ResultListSuccess(FSharpList<resultActivateUsers> done_)
        {
            this.done_ = done_;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<resultActivateUsers>> ctxt)
        {
            return AsyncActivation<FSharpList<resultActivateUsers>>.Success(ctxt, done_);
        }
    }

    /// <summary>
    /// Same behaviour as ResultListSuccess, as a separate type for a second return point.
    /// </summary>
    [Serializable]
    internal sealed class ResultListSuccessAlt : FSharpFunc<AsyncActivation<FSharpList<resultActivateUsers>>, AsyncReturn>
    {
        public FSharpList<resultActivateUsers> done_;

        [DebuggerNonUserCode]
        internal ResultListSuccessAlt(FSharpList<resultActivateUsers> done_)
        {
            this.done_ = done_;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<resultActivateUsers>> ctxt)
        {
            return AsyncActivation<FSharpList<resultActivateUsers>>.Success(ctxt, done_);
        }
    }

    /// <summary>
    /// Completes at once with the captured triple of ids from ActivateSubordinateUser.
    /// </summary>
    [Serializable]
    internal sealed class TupleSuccess : FSharpFunc<AsyncActivation<Tuple<int, int, int>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<int, int, int> value;

        [DebuggerNonUserCode]
        internal TupleSuccess(Tuple<int, int, int> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int>> ctxt)
        {
            return AsyncActivation<Tuple<int, int, int>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Performs the subordinate activation against the database when invoked as a binder; the call
    /// itself is blocking and runs on whatever thread the preceding step left the async on.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSubordinateUser : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>>
    {
        public string UserCode;
        public string SerialCode;
        public Tabbles_decl.userData UserData;
        /// <summary>
        /// Entities is the context supplied by ccr_toDel through SubordinateActivationFactory and
        /// DelayedActivation.
        /// </summary>
        public tabblesEntities Entities;

        [DebuggerNonUserCode]
        internal ActivateSubordinateUser(string UserCode, string SerialCode, Tabbles_decl.userData UserData, tabblesEntities Entities)
        {
            this.UserCode = UserCode;
            this.SerialCode = SerialCode;
            this.UserData = UserData;
            this.Entities = Entities;
        }

        public override FSharpAsync<Tuple<int, int, int>> Invoke(Unit unitArg)
        {
            // The four nullable locals receive the procedure's output values through ref.
            int? resultCode = null;
            int? idWebSiteAssigned = null;
            int? idUserAssigned = null;
            int? idOrgAssigned = null;
            // The caller's own user name and password go first, so the server can authorize the
            // activation of the subordinate identified by UserCode and SerialCode.
            Entities.activateUserSubordinate(
                UserData.udUserName,
                UserData.udPassword,
                ref resultCode,
                UserCode,
                SerialCode,
                ref idOrgAssigned,
                ref idWebSiteAssigned,
                ref idUserAssigned
            );
            // The result code is checked before any id is read, so an authorization failure
            // surfaces from failIfNoAuth rather than from a missing id.
            Misc.failIfNoAuth(resultCode);
            int arg0, arg1, arg2;
            // If the procedure leaves any id null, reading Value throws InvalidOperationException
            // and the async fails with it.
            arg0 = idWebSiteAssigned.Value;
            arg1 = idUserAssigned.Value;
            arg2 = idOrgAssigned.Value;
            // The triple is ordered website, user, org, unlike the ref order org, website, user;
            // for example org 3, website 7, user 12 yields (7, 12, 3).
            Tuple<int, int, int> value = new Tuple<int, int, int>(arg0, arg1, arg2);
            return AsyncPrimitives.MakeAsync(new TupleSuccess(value));
        }
    }

    /// <summary>
    /// Binds the unit result of Tabbles_decl.bg() to the activation step, producing the triple of
    /// ids.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindActivation : FSharpFunc<AsyncActivation<Tuple<int, int, int>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindActivation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DelayedActivation : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>>
    {
        public string UserCode;
        public string SerialCode;
        public Tabbles_decl.userData UserData;
        public tabblesEntities Entities;

        [DebuggerNonUserCode]
        internal DelayedActivation(string UserCode, string SerialCode, Tabbles_decl.userData UserData, tabblesEntities Entities)
        {
            this.UserCode = UserCode;
            this.SerialCode = SerialCode;
            this.UserData = UserData;
            this.Entities = Entities;
        }

        public override FSharpAsync<Tuple<int, int, int>> Invoke(Unit unitVar)
        {
            // The database call runs only after Tabbles_decl.bg() completes, so the
            // blocking activateUserSubordinate call is sequenced after that step instead of
            // running at build time.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // The activation closure gets its own copy of the captured strings, user data and
            // entities, so nothing is shared with the factory that made it.
            FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>> binder = new ActivateSubordinateUser(UserCode, SerialCode, UserData, Entities);
            return AsyncPrimitives.MakeAsync(new AsyncBindActivation(computation, binder));
        }
    }

    /// <summary>
    /// Given a tabblesEntities context, builds the activation async for that context without
    /// running anything yet.
    /// </summary>
    [Serializable]
    internal sealed class SubordinateActivationFactory : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<int, int, int>>>
    {
        public string UserCode;
        public string SerialCode;
        public Tabbles_decl.userData UserData;

        [DebuggerNonUserCode]
        internal SubordinateActivationFactory(string UserCode, string SerialCode, Tabbles_decl.userData UserData)
        {
            this.UserCode = UserCode;
            this.SerialCode = SerialCode;
            this.UserData = UserData;
        }

        public override FSharpAsync<Tuple<int, int, int>> Invoke(tabblesEntities dd)
        {
            // Delay postpones building the bg-then-activate chain until the async is started, so
            // neither bg() nor the database call happens when the factory is invoked.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DelayedActivation(UserCode, SerialCode, UserData, dd));
        }
    }

    /// <summary>
    /// Entry step of subordinate activation; invoking it hands the factory to
    /// sqlServerInterop.ccr_toDel, which yields the async for the id triple.
    /// </summary>
    [Serializable]
    internal sealed class DeferredSubordinateActivation : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int>>>
    {
        public string UserCode;
        public string SerialCode;
        public Tabbles_decl.userData UserData;

        [DebuggerNonUserCode]
        internal DeferredSubordinateActivation(string UserCode, string SerialCode, Tabbles_decl.userData UserData)
        {
            this.UserCode = UserCode;
            this.SerialCode = SerialCode;
            this.UserData = UserData;
        }

        public override FSharpAsync<Tuple<int, int, int>> Invoke(Unit unitVar)
        {
            return sqlServerInterop.ccr_toDel(new SubordinateActivationFactory(UserCode, SerialCode, UserData));
        }
    }

    /// <summary>
    /// Completes with unit, passed as null, without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccess Instance = new UnitSuccess();

        [DebuggerNonUserCode]
        internal UnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Returns the completed unit async; used as the trailing step after gestisciActivResult so the
    /// chain ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory2 Instance = new UnitAsyncFactory2();

        [DebuggerNonUserCode]
        internal UnitAsyncFactory2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            return AsyncPrimitives.MakeAsync(UnitSuccess.Instance);
        }
    }

    /// <summary>
    /// Bind of the gestisciActivResult async to the trailing unit step.
    /// </summary>
    [Serializable]
    internal sealed class ActivationResultBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ActivationResultBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Async step that passes a stored activation result and the current user data to
    /// activation.gestisciActivResult.
    /// </summary>
    [Serializable]
    internal sealed class HandleActivationResult : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData UserData;
        public Misc.activationResult activResult;

        [DebuggerNonUserCode]
        internal HandleActivationResult(Tabbles_decl.userData UserData, Misc.activationResult activResult)
        {
            this.UserData = UserData;
            this.activResult = activResult;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The handling async is built from activResult and UserData captured at construction,
            // not read at the time the step runs.
            FSharpAsync<Unit> computation = activation.gestisciActivResult(activResult, UserData);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory2.Instance;
            return AsyncPrimitives.MakeAsync(new ActivationResultBind(computation, binder));
        }
    }

    /// <summary>
    /// Same bind as AsyncBindUnitFirst, kept as a third separate type.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnitThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindUnitThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ActivationResultHandler : FSharpFunc<Misc.activationResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// User data kept for handling each activation result this handler receives.
        /// </summary>
        public Tabbles_decl.userData UserData;

        [DebuggerNonUserCode]
        internal ActivationResultHandler(Tabbles_decl.userData UserData)
        {
            this.UserData = UserData;
        }
    }
}

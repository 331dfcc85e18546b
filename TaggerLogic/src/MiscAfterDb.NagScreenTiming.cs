/*
 * Decides, through chains of F# async steps built from small function objects, when a nag window
 * may be shown. StartupDelayLoop runs Tabbles_decl.bg(), then CriticalLastRunCheck reads
 * gLastShownNag through Tabbles_decl.critSec. LastRunCheck then starts the continuation only if no
 * nag was recorded or the last one is more than two minutes old. LicenseNagCheck decides whether
 * the user's license has expired and either shows a license nag or goes straight to its
 * continuation. Each Bind class holds one computation and one binder, and the binder always runs
 * after the computation finishes, so every chain keeps its steps in order.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class MiscAfterDb
    {
    /// <summary>
    /// Binder used after the continuation in LastRunCheck; it ignores its unit argument and wraps
    /// CompletedStepAlt.Instance as a new async.
    /// </summary>
    class ImmediateUnitAsync : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        internal ImmediateUnitAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg31)
            {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedStepAlt.Instance);
            }
        /// <summary>
        /// Shared instance, since the object carries no state.
        /// </summary>
        internal static readonly ImmediateUnitAsync ImmediateUnitInstance = new ImmediateUnitAsync();
        }
    /// <summary>
    /// One sequencing step: it runs computation and then feeds its unit result to binder.
    /// </summary>
    class BindUnitToAsync : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
        internal BindUnitToAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        /// <summary>
        /// AsyncPrimitives.Bind starts computation on the given activation and chains binder as its
        /// continuation, so cancellation and errors follow ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, binder);
            }
        }
    /// <summary>
    /// Gate that receives the last nag time and returns either the continuation or an empty async.
    /// </summary>
    class LastRunCheck : FSharpFunc<FSharpOption<DateTime>,FSharpAsync<Unit>>
        {
        /// <summary>
        /// Continuation to run when enough time has passed since the last nag.
        /// </summary>
        public FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime;
        internal LastRunCheck(FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime) { this.contIfItIsTime = contIfItIsTime; }
        public override FSharpAsync<Unit> Invoke(FSharpOption<DateTime> lastTime)
            {
            FSharpAsync<Unit> computation;
            FSharpFunc<Unit,FSharpAsync<Unit>> binder;
            // A missing value (null option) means no nag has been recorded yet, so the
            // continuation runs at once without a time check.
            if (lastTime == null)
                {
                // F# unit is passed as null here and in the other Invoke(null) calls.
                computation = contIfItIsTime.Invoke(null);
                binder = ImmediateUnitAsync.ImmediateUnitInstance;

                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToAsync(computation, binder));
                }
            else
                {
                var val = lastTime.Value;
                // Uses local time; if the clock has moved back, elapsed is negative and the nag is
                // held back.
                var elapsed = DateTime.Now.Subtract(val);

                // The comparison is strict. A last nag 90 seconds ago gives 1.5 and is skipped,
                // while 121 seconds gives about 2.02 and runs the continuation. Exactly two
                // minutes does not run it.
                if (elapsed.TotalMinutes > 2)
                    {
                    computation = contIfItIsTime.Invoke(null);
                    binder = ImmediateUnitAsync.ImmediateUnitInstance;

                    return AsyncPrimitives.MakeAsync<Unit>(new BindUnitToAsync(computation, binder));
                    }
                else
                    {
                    // Too soon: Zero yields an async that completes with unit and does nothing.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }
            }
        }
    /// <summary>
    /// Sequencing step for the optional last-run time: it runs the read, then passes the option to
    /// LastRunCheck.
    /// </summary>
    class BindLastRunTime : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<DateTime>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<DateTime>,FSharpAsync<Unit>> binder;
        internal BindLastRunTime(FSharpAsync<FSharpOption<DateTime>> computation, FSharpFunc<FSharpOption<DateTime>,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,FSharpOption<DateTime>>(ctxt, computation, binder);
            }
        }
    /// <summary>
    /// Second stage: reads gLastShownNag and hands the value to LastRunCheck along with the same
    /// continuation.
    /// </summary>
    class CriticalLastRunCheck : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        public FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime;
        internal CriticalLastRunCheck(FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime) { this.contIfItIsTime = contIfItIsTime; }
        public override FSharpAsync<Unit> Invoke(Unit _arg28)
            {
            // The field is read inside a function passed to Tabbles_decl.critSec, not directly,
            // and the result comes back as an async that the bind step below awaits.
            var computation = Tabbles_decl.critSec(FSharpFunc<Unit, FSharpOption<DateTime>>.FromConverter(_ => gLastShownNag));

            FSharpFunc<FSharpOption<DateTime>,FSharpAsync<Unit>> binder = new LastRunCheck(contIfItIsTime);
            return AsyncPrimitives.MakeAsync<Unit>(new BindLastRunTime(computation, binder));
            }
        }
    /// <summary>
    /// Sequencing step that runs the startup computation before CriticalLastRunCheck.
    /// </summary>
    class BindCriticalUnit : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
        internal BindCriticalUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, binder);
            }
        }
    /// <summary>
    /// Entry of the timed chain: Tabbles_decl.bg() first, then the last-run read, then the
    /// two-minute gate, then contIfItIsTime.
    /// </summary>
    class StartupDelayLoop : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        public FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime;
        internal StartupDelayLoop(FSharpFunc<Unit,FSharpAsync<Unit>> contIfItIsTime) { this.contIfItIsTime = contIfItIsTime; }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
            var computation = Tabbles_decl.bg();

            FSharpFunc<Unit,FSharpAsync<Unit>> binder = new CriticalLastRunCheck(contIfItIsTime);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCriticalUnit(computation, binder));
            }
        }
    /// <summary>
    /// Activation step that reports success with unit on the given context.
    /// </summary>
    class ReturnUnitActivation3 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        internal ReturnUnitActivation3() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        internal static readonly ReturnUnitActivation3 ReturnUnitInstance = new ReturnUnitActivation3();
        }
    /// <summary>
    /// Binder for the path where no license nag is needed; it wraps ReturnUnitActivation3 so the
    /// chain ends with unit.
    /// </summary>
    class CompletedUnitAsync4 : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        internal CompletedUnitAsync4() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg32)
            {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation3.ReturnUnitInstance);
            }
        internal static readonly CompletedUnitAsync4 Instance = new CompletedUnitAsync4();
        }
    /// <summary>
    /// Sequencing step for the no-nag path: it runs contIfNotShown's async, then
    /// CompletedUnitAsync4.
    /// </summary>
    class BindUnitStep9 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
        internal BindUnitStep9(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, binder);
            }
        }
    /// <summary>
    /// Success-with-unit activation for the end of the nag path.
    /// </summary>
    class SuccessUnitActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        internal SuccessUnitActivation() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        internal static readonly SuccessUnitActivation SuccessUnitInstance = new SuccessUnitActivation();
        }
    /// <summary>
    /// Binder that ends the license-nag path with unit once showNagIfNotVisible's async finishes.
    /// </summary>
    class ReturnUnitAsync3 : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        internal ReturnUnitAsync3() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg33)
            {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitActivation.SuccessUnitInstance);
            }
        internal static readonly ReturnUnitAsync3 Instance = new ReturnUnitAsync3();
        }
    /// <summary>
    /// Sequencing step that runs the license nag and then ReturnUnitAsync3.
    /// </summary>
    class BindNagStep : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
        internal BindNagStep(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, binder);
            }
        }
    /// <summary>
    /// Checks the stored license. If it has expired, it shows the license-violation nag; otherwise
    /// it runs contIfNotShown.
    /// </summary>
    class LicenseNagCheck : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        /// <summary>
        /// Optional owner window passed on to showNagIfNotVisible.
        /// </summary>
        public FSharpOption<Window> parent;
        /// <summary>
        /// Continuation passed to showNagIfNotVisible on the expired path and run directly when the
        /// license is still valid.
        /// </summary>
        public FSharpFunc<Unit,FSharpAsync<Unit>> contIfNotShown;
        internal LicenseNagCheck(FSharpOption<Window> parent, FSharpFunc<Unit,FSharpAsync<Unit>> contIfNotShown)
            {
            this.parent = parent;
            this.contIfNotShown = contIfNotShown;
            }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
            // Read once so that every expiry check in this call compares against the same instant.
            var now = DateTime.Now;
            var userData = Misc.getUid();
            bool theLicenseHasExpired;
            // Twelve license kinds carry licenseData and are checked through licenseExpired. The
            // order of the cases does not matter because each kind is a distinct union case.
            switch(userData.udLicense){
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4   tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4  tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4       tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4    tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4   tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Cv_basic         tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Cv_business      tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5      tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5    tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5        tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5  tv: theLicenseHasExpired = expired(tv.Item); break;
                case Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate     tv: theLicenseHasExpired = expired(tv.Item); break;
                // Any license kind not listed, including ones with no data, is treated as not
                // expired, so no nag is shown for it.
                default: theLicenseHasExpired = false; break;
            }
            // Local function that captures now; it is defined after the switch but can still be
            // called inside it.
            bool expired (Tabbles_decl.licenseData d) => licenseExpired(now, d);

            if (theLicenseHasExpired)
                {
                // The message text comes from the license_expired resource after Tabbles_decl.sd
                // processes it.
                string s = Tabbles_decl.sd(TaggerLibCSharp.Resource1.license_expired);

                // The nag is shown with the license-violation title and the buy and enter-serial
                // buttons. Whether contIfNotShown runs on this path is decided inside
                // showNagIfNotVisible.
                var computation = showNagIfNotVisible(
                    nagTitle.NtLicenseViolation,
                    showHideBtnBuyAndEnterSerial.ShowBtnBuyAndEnterSerial,
                    contIfNotShown,
                    parent, s);
                var binder = ReturnUnitAsync3.Instance;
                return AsyncPrimitives.MakeAsync<Unit>(new BindNagStep(computation, binder));
                }
            else
                {
                // A valid license skips the nag entirely, and the continuation runs at once.
                var computation = contIfNotShown.Invoke(null);
                var binder = CompletedUnitAsync4.Instance;

                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep9(computation, binder));
                }
            }
        }
    /// <summary>
    /// Another success-with-unit activation, built the same way as the ones above.
    /// </summary>
    class CompletedActivation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        internal CompletedActivation() { }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        internal static readonly CompletedActivation CompletedActivationInstance = new CompletedActivation();
        }
    /// <summary>
    /// Unit-to-async binder that wraps CompletedActivation and completes with unit.
    /// </summary>
    class CompletedAsyncStart2 : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
        internal CompletedAsyncStart2() { }
        public override FSharpAsync<Unit> Invoke(Unit _arg34)
            {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedActivation.CompletedActivationInstance);
            }
        internal static readonly CompletedAsyncStart2 CompletedAsyncInstance = new CompletedAsyncStart2();
        }
    /// <summary>
    /// General sequencing step for two unit asyncs, with the same shape as the other Bind classes:
    /// computation first, then binder.
    /// </summary>
    class BindUnitSequence2 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<Unit>> binder;
        internal BindUnitSequence2(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, binder);
            }
        }
    }

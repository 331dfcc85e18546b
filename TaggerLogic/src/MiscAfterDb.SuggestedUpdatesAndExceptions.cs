/*
 * Builds the async pieces that queue tags for the suggested-area update and wake the file-panel
 * thread, both run through critSec, plus a best-effort upload of a text report to a web service.
 * It also declares four exception types that carry zero, one or two data values. Each FSharpFunc
 * subclass is one closure. An Invoke that returns FSharpAsync<Unit> puts a first step and a
 * continuation into a Bind object, and MakeAsync wraps that object so the bind happens only when
 * the async is started. The report upload delays the service call and wraps it in TryWith, whose
 * handler turns any exception into a plain unit result.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

public static partial class MiscAfterDb
{
    internal sealed partial class BindContinuationState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Stores the first step and its continuation; neither is run here, only read later by
        /// Invoke.
        /// </summary>
        [DebuggerNonUserCode]
        internal BindContinuationState(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Called with the activation context when the async built from this object starts.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then passes its unit result to binder and continues with the async
            // that binder returns, all on the same context.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Closure over a recalculation mode and a tag list. Invoke returns an async that runs
    /// AppendSuggestedTagsUpdate through critSec and then continues with UnitToAsyncUnit.
    /// </summary>
    [Serializable]
    internal sealed class SuggestedRecalcAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;

        /// <summary>
        /// Passed unchanged to AppendSuggestedTagsUpdate; this class never reads or changes it.
        /// </summary>
        public FSharpList<Tabbles_decl.phTag> existingTags;

        [DebuggerNonUserCode]
        internal SuggestedRecalcAsync(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, FSharpList<Tabbles_decl.phTag> existingTags)
        {
            this.recalcSuggested = recalcSuggested;
            this.existingTags = existingTags;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The update object is handed to critSec, and the async critSec returns becomes the
            // first step of the bind below.
            FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new AppendSuggestedTagsUpdate(this.recalcSuggested, this.existingTags));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitToAsyncUnit.Instance;
            // MakeAsync only wraps the bind object, so neither step executes until the caller
            // starts or awaits the returned async.
            return AsyncPrimitives.MakeAsync<Unit>(new BindContinuationState(computation, binder));
        }
    }

    /// <summary>
    /// Synchronous body that SuggestedTagsRemovalAsync passes to critSec; only its Invoke touches
    /// the global queue.
    /// </summary>
    [Serializable]
    internal sealed class SuggestedTagsUpdater : FSharpFunc<Unit, Unit>
    {
        public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;

        /// <summary>
        /// Tags to queue for the suggested area; the whole list is put in front of the global list.
        /// </summary>
        public FSharpList<Tabbles_decl.phTag> tabbleRimossi;

        [DebuggerNonUserCode]
        internal SuggestedTagsUpdater(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, FSharpList<Tabbles_decl.phTag> tabbleRimossi)
        {
            this.recalcSuggested = recalcSuggested;
            this.tabbleRimossi = tabbleRimossi;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Tag 1 of recalcSuggested skips queuing, and every other tag queues. Example:
            // tabbleRimossi = [a; b] and a global list [c] give [a; b; c]. Tags already in the
            // global list are not removed, so duplicates can build up.
            if (this.recalcSuggested.Tag != 1)
            {
                Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc = Operators.op_Append<Tabbles_decl.phTag>(this.tabbleRimossi, Misc.gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc);
            }
            // Runs in both branches, so the file-panel thread is woken even when nothing was
            // queued.
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            // null is how F# unit is represented at run time.
            return null;
        }
    }

    /// <summary>
    /// Async body that finishes at once with unit by reporting success on the given context;
    /// stateless, so one shared instance is used.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnUnitAsync4 Instance = new ReturnUnitAsync4();

        [DebuggerNonUserCode]
        internal ReturnUnitAsync4()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async ending in unit, so a bind ending
    /// with it yields unit once the first step is done.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory9 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory9 Instance = new UnitAsyncFactory9();

        [DebuggerNonUserCode]
        internal UnitAsyncFactory9()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync4.Instance);
        }
    }

    /// <summary>
    /// Same shape as BindContinuationState: holds a first step and a continuation, which Invoke
    /// binds on the activation context.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Closure over a recalculation mode and a tag list. Invoke returns an async that runs
    /// SuggestedTagsUpdater through critSec and then ends with UnitAsyncFactory9's unit.
    /// </summary>
    [Serializable]
    internal sealed class SuggestedTagsRemovalAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.recalculateSuggestedAndUpdateAks recalcSuggested;

        public FSharpList<Tabbles_decl.phTag> tabbleRimossi;

        [DebuggerNonUserCode]
        internal SuggestedTagsRemovalAsync(Misc.recalculateSuggestedAndUpdateAks recalcSuggested, FSharpList<Tabbles_decl.phTag> tabbleRimossi)
        {
            this.recalcSuggested = recalcSuggested;
            this.tabbleRimossi = tabbleRimossi;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Building the updater here only copies the two captured values into it.
            FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new SuggestedTagsUpdater(this.recalcSuggested, this.tabbleRimossi));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory9.Instance;
            // Nothing runs until the returned async is started; the bind then runs the critSec
            // step first and the unit continuation second.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation2(computation, binder));
        }
    }

    /// <summary>
    /// Body of the report upload. It gathers identity, mode and license values from global state,
    /// calls the service, and returns an async that completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class WriteReportToDbAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string text;

        [DebuggerNonUserCode]
        internal WriteReportToDbAsync(string text)
        {
            this.text = text;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            bool? presentation = null;
            // A new client is made on every run, with a basic HTTP binding that goes through the
            // system default web proxy.
            TaggerLibCSharp.TabblesUpdateWebServ.TabblesServiceClient updateService = new TaggerLibCSharp.TabblesUpdateWebServ.TabblesServiceClient(new BasicHttpBinding
            {
                UseDefaultWebProxy = true
            }, new EndpointAddress("http://updates.example/ws-update-e-cloud/TabblesServ.svc"));
            string userEmail;
            // With no user data loaded, the user field is sent as "n.a.".
            FSharpOption<Tabbles_decl.userData> fSharpOption = Misc.gUid2;
            if (fSharpOption != null)
            {
                Tabbles_decl.userData value = fSharpOption.Value;
                userEmail = value.udUserName;
            }
            else
            {
                userEmail = "n.a.";
            }
            string userName = Tabbles_decl.ifNull2<string>("", Environment.UserName);
            string computerName = Tabbles_decl.ifNull2<string>("", Environment.MachineName);
            bool? onlyServerReport;
            FSharpOption<Tabbles_decl.tabblesMode> fSharpOption2 = Tabbles_decl.gTabblesMode;
            // Mode tags 1 and 2 send false and every other mode tag sends true. With no mode set,
            // the flag is the null held in presentation.
            if (fSharpOption2 != null)
            {
                switch (fSharpOption2.Value.Tag)
                {
                    case 1:
                    case 2:
                        onlyServerReport = new bool?(false);
                        break;
                    default:
                        onlyServerReport = new bool?(true);
                        break;
                }
            }
            else
            {
                onlyServerReport = presentation;
            }
            fSharpOption = Misc.gUid2;
            string licenseSerial;
            // With no user data loaded, the serial is sent as "n.a.", as the user field was.
            if (fSharpOption != null)
            {
                Tabbles_decl.tabbles_version_you_have_bought license = fSharpOption.Value.udLicense;
                // Tags 0 and 13 send "Free", and each other listed tag casts to its own case and
                // sends its ldSerial. Tag 2 and any tag not listed reach the default arm, which
                // casts to Tv_business_v4.
                string serial = license.Tag switch
                {
                    0 => "Free",
                    1 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v4)license).Item.ldSerial,
                    3 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v4)license).Item.ldSerial,
                    4 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_home_v4)license).Item.ldSerial,
                    5 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_basicNew_v4)license).Item.ldSerial,
                    6 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_corporate_v5)license).Item.ldSerial,
                    7 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_pro_v5)license).Item.ldSerial,
                    8 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_basic_v5)license).Item.ldSerial,
                    9 => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_student_v5)license).Item.ldSerial,
                    10 => ((Tabbles_decl.tabbles_version_you_have_bought.Cv_corporate)license).Item.ldSerial,
                    11 => ((Tabbles_decl.tabbles_version_you_have_bought.Cv_business)license).Item.ldSerial,
                    12 => ((Tabbles_decl.tabbles_version_you_have_bought.Cv_basic)license).Item.ldSerial,
                    13 => "Free",
                    _ => ((Tabbles_decl.tabbles_version_you_have_bought.Tv_business_v4)license).Item.ldSerial,
                };
                licenseSerial = serial;
            }
            else
            {
                licenseSerial = "n.a.";
            }
            // The generated client call blocks the thread running this async until the service
            // answers, and its result is ignored. this.text fills both the first and the sixth
            // argument, and the last flag is always false.
            updateService.writeReportToDb(this.text, userEmail, onlyServerReport, licenseSerial, myLog.code_version(), this.text, userName, computerName, new bool?(false));
            // Zero is an async that does nothing and returns unit. It is reached only when the
            // call above returns; an exception skips it and goes to the TryWith handler.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Handler given to TryWith. For any exception it returns Some of an empty async, so the
    /// failure is absorbed and the whole upload ends with unit; returning None would instead let
    /// the exception through.
    /// </summary>
    [Serializable]
    internal sealed class IgnoreExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal static readonly IgnoreExceptionHandler Instance = new IgnoreExceptionHandler();

        [DebuggerNonUserCode]
        internal IgnoreExceptionHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
    }

    /// <summary>
    /// Runs the stored computation and sends any exception it raises to IgnoreExceptionHandler.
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
            return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, IgnoreExceptionHandler.Instance);
        }
    }

    /// <summary>
    /// Entry point for the best-effort report upload; the caller gets an async that completes with
    /// unit whether or not the service call succeeds.
    /// </summary>
    [Serializable]
    internal sealed class ReportUploadAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string text;

        [DebuggerNonUserCode]
        internal ReportUploadAsync(string text)
        {
            this.text = text;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay defers building the client and calling the service until the async runs, so
            // exceptions from that work are raised inside the TryWith below and not while the
            // async is being built.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriteReportToDbAsync(this.text));
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithAsync(computation));
        }
    }

    /// <summary>
    /// Exception with no data. Every instance equals every other instance of this type and all hash
    /// to 0, so hashing agrees with equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class UserAbortedTaggingFileChunks : Exception, IStructuralEquatable
    {
        public UserAbortedTaggingFileChunks()
        {
        }

        /// <summary>
        /// Serialization constructor; only base Exception state is restored.
        /// </summary>
        protected UserAbortedTaggingFileChunks(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string Message
        {
            get
            {
                // Builds the message by printing the exception with the %+A structured formatter,
                // not from stored text.
                return ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<UserAbortedTaggingFileChunks, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<UserAbortedTaggingFileChunks, string>, Unit, string, string, MiscAfterDb.UserAbortedTaggingFileChunks>("%+A")).Invoke(this);
            }
        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            // Both branches return 0, as there is no field to mix in.
            if (this != null)
            {
                return 0;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Any Exception of this type or a subclass counts as equal, whatever comparer is passed.
        /// Non-exceptions and null give false.
        /// </summary>
        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Exception exception = obj as Exception;
                if (exception != null)
                {
                    if (exception is MiscAfterDb.UserAbortedTaggingFileChunks)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (obj is MiscAfterDb.UserAbortedTaggingFileChunks)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public override bool Equals(object obj)
        {
            // Arguments that are not an Exception, null included, give false before the typed
            // overload is reached.
            MiscAfterDb.UserAbortedTaggingFileChunks gaeExcp = this;
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return gaeExcp.Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Same layout and equality as UserAbortedTaggingFileChunks: no fields, all instances equal and
    /// hashing to 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class UserAbortedGenericTask : Exception, IStructuralEquatable
    {
        public UserAbortedGenericTask()
        {
        }

        protected UserAbortedGenericTask(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string Message
        {
            get
            {
                // Message comes from the %+A structured formatter, as in the other exception types
                // here.
                return ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<UserAbortedGenericTask, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<UserAbortedGenericTask, string>, Unit, string, string, MiscAfterDb.UserAbortedGenericTask>("%+A")).Invoke(this);
            }
        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return 0;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Exception exception = obj as Exception;
                if (exception != null)
                {
                    if (exception is MiscAfterDb.UserAbortedGenericTask)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (obj is MiscAfterDb.UserAbortedGenericTask)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public override bool Equals(object obj)
        {
            MiscAfterDb.UserAbortedGenericTask gaeExcp = this;
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return gaeExcp.Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Exception carrying one string. Two instances are equal when their strings match under
    /// ordinal string.Equals, and two null strings count as equal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class UserExistsInOtherOrg : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Left null by the parameterless and serialization constructors.
        /// </summary>
        internal string data0;

        public UserExistsInOtherOrg(string data0)
        {
            this.data0 = data0;
        }

        public UserExistsInOtherOrg()
        {
        }

        protected UserExistsInOtherOrg(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Data0
        {
            get
            {
                return this.data0;
            }
        }

        public override string Message
        {
            get
            {
                return ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<UserExistsInOtherOrg, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<UserExistsInOtherOrg, string>, Unit, string, string, MiscAfterDb.UserExistsInOtherOrg>("%+A")).Invoke(this);
            }
        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // num starts at 0, so both shift terms add nothing, and the result is -1640531527
                // plus the string hash, wrapping on overflow in the default unchecked context.
                // Example: a null Data0 gives -1640531527.
                int num = 0;
                int num2 = -1640531527;
                string s = ((UserExistsInOtherOrg)this).Data0;
                int stringHash;
                if (s == null)
                {
                    stringHash = 0;
                }
                else
                {
                    // Uses string.GetHashCode directly and not comp, so the comparer passed in
                    // does not change the result.
                    stringHash = s.GetHashCode();
                }
                num = num2 + (stringHash + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Exception exception = obj as Exception;
                if (exception != null)
                {
                    if (exception is MiscAfterDb.UserExistsInOtherOrg)
                    {
                        // The type test above ensures both casts succeed. Instances holding equal
                        // strings compare equal even when they are different objects.
                        return string.Equals(((UserExistsInOtherOrg)this).Data0, ((UserExistsInOtherOrg)exception).Data0);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (obj is MiscAfterDb.UserExistsInOtherOrg)
                    {
                        // Same string comparison as the comparer-taking overload, so the two
                        // overloads agree.
                        return string.Equals(((UserExistsInOtherOrg)this).Data0, ((UserExistsInOtherOrg)obj).Data0);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public override bool Equals(object obj)
        {
            MiscAfterDb.UserExistsInOtherOrg userExistsInOtherOrg = this;
            Exception exception = obj as Exception;
            // Arguments that are not an Exception give false before the typed overload runs.
            if (exception != null)
            {
                return userExistsInOtherOrg.Equals(exception);
            }
            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public partial class SetUserDataFailed : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Batch result of the user-data write, stored as given.
        /// </summary>
        internal dbFunctionsWithTransactions.resultSetUserDataInBatch data0;

        /// <summary>
        /// Second value carried with the failure, stored as given.
        /// </summary>
        internal string data1;

        /// <summary>
        /// Both values are stored without checks; the parameterless and serialization constructors
        /// leave them unassigned.
        /// </summary>
        public SetUserDataFailed(dbFunctionsWithTransactions.resultSetUserDataInBatch data0, string data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public SetUserDataFailed()
        {
        }

        protected SetUserDataFailed(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public dbFunctionsWithTransactions.resultSetUserDataInBatch Data0
        {
            get
            {
                return this.data0;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Data1
        {
            get
            {
                return this.data1;
            }
        }
    }
}

/*
 * Composes F# async workflows from small serializable function objects, each holding its inputs in
 * fields and chained through AsyncPrimitives.Bind, MakeAsync and Delay. Two description chains
 * share one shape: a request reads the current user data and hands a delayed builder to
 * sqlServerInterop.ccr_toDel, which supplies a tabblesEntities. After Tabbles_decl.bg() completes,
 * the inner step writes the description with the user's name and password and checks the returned
 * error code. A ct-info path feeds a critical-section bool to a fetcher, and a tag path updates
 * XML for a file named in a delete result, then completes with unit.
 */
using System;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    /// <summary>
    /// Activation body that runs computation and passes the bool it yields to binder. The ctInfo
    /// activation then continues with whatever async the binder returns, so nothing runs until the
    /// wrapping async is started.
    /// </summary>
    [Serializable]
    internal sealed class BindCriticalSectionBool : FSharpFunc<AsyncActivation<Tabbles_decl.ctInfo>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInfo>> binder;

        internal BindCriticalSectionBool(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInfo>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tabbles_decl.ctInfo> ctxt)
        {
            return AsyncPrimitives.Bind<Tabbles_decl.ctInfo, bool>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DebugCaptureCtAsync : FSharpFunc<Unit, FSharpAsync<Tabbles_decl.ctInfo>>
    {
        public string debugCaller;
        public Tabbles_decl.ctInDbFormat CtRecord;

        internal DebugCaptureCtAsync(string debugCaller, Tabbles_decl.ctInDbFormat ct)
        {
            this.debugCaller = debugCaller;
            this.CtRecord = ct;
        }

        /// <summary>
        /// Each call builds a fresh debug label; for example, caller "load" gives "load -- ct: "
        /// followed by the ct's debug text. The fetcher only receives the bool that critSec yields,
        /// so its work is ordered after the critical-section computation produces a value.
        /// </summary>
        public override FSharpAsync<Tabbles_decl.ctInfo> Invoke(Unit unitVar)
        {
            string debugStr = debugCaller + " -- ct: " + Misc.stringOfCtForDebug(CtRecord);
            FSharpAsync<bool> lockAcquired = Tabbles_decl.critSec<bool>(ShowSubordinateTagsGetter.Instance);
            FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInfo>> getInfo = new CtsWithDataFetcher(CtRecord, debugStr);
            return AsyncPrimitives.MakeAsync<Tabbles_decl.ctInfo>(new BindCriticalSectionBool(lockAcquired, getInfo));
        }
    }

    /// <summary>
    /// Innermost step of the URL-description chain. The entity write happens inside Invoke itself,
    /// and the async it returns is empty, so nothing remains to do when that async runs.
    /// </summary>
    [Serializable]
    internal sealed class SetUrlDescriptionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalUrl Url;
        public string desc;
        public Tabbles_decl.userData Credentials;
        public Db.tabblesEntities Entities;

        internal SetUrlDescriptionStep(Tabbles_decl.logicalUrl lu, string desc, Tabbles_decl.userData ud, Db.tabblesEntities dd)
        {
            this.Url = lu;
            this.desc = desc;
            this.Credentials = ud;
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // Starts null and is passed by reference so setUrlDescription can report an error code
            // back; failIfNoAuth inspects it before the step returns.
            int? merr = null;
            Entities.setUrlDescription(Url.luUrl, desc, Credentials.udUserName, Credentials.udPassword, ref merr);
            Misc.failIfNoAuth(merr);
            // Zero is the empty async result; the write has already been performed by this point.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation first, then binder with its unit result, under the caller's activation,
    /// which makes bg() finish before the write step starts.
    /// </summary>
    [Serializable]
    internal sealed class SetUrlDescriptionBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SetUrlDescriptionBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Orders Tabbles_decl.bg() before the write. The step object is created here, but its Invoke,
    /// and so the database call, runs only after bg() completes.
    /// </summary>
    [Serializable]
    internal sealed class SetUrlDescriptionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalUrl Url;
        public string desc;
        public Tabbles_decl.userData Credentials;
        public Db.tabblesEntities Entities;

        internal SetUrlDescriptionAsync(Tabbles_decl.logicalUrl lu, string desc, Tabbles_decl.userData ud, Db.tabblesEntities dd)
        {
            this.Url = lu;
            this.desc = desc;
            this.Credentials = ud;
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> step = new SetUrlDescriptionStep(Url, desc, Credentials, Entities);
            return AsyncPrimitives.MakeAsync<Unit>(new SetUrlDescriptionBind(background, step));
        }
    }

    /// <summary>
    /// Turns an entities object into the URL-description workflow. Delay defers
    /// SetUrlDescriptionAsync.Invoke, and hence the call to bg(), until the returned async is
    /// started rather than when dd is supplied.
    /// </summary>
    [Serializable]
    internal sealed class SetUrlDescriptionDelayed : FSharpFunc<Db.tabblesEntities, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalUrl Url;
        public string desc;
        public Tabbles_decl.userData Credentials;

        internal SetUrlDescriptionDelayed(Tabbles_decl.logicalUrl lu, string desc, Tabbles_decl.userData ud)
        {
            this.Url = lu;
            this.desc = desc;
            this.Credentials = ud;
        }

        public override FSharpAsync<Unit> Invoke(Db.tabblesEntities dd)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetUrlDescriptionAsync(Url, desc, Credentials, dd));
        }
    }

    /// <summary>
    /// Passes a SetUrlDescriptionDelayed to ccr_toDel, which supplies the tabblesEntities that the
    /// chain uses to store desc as the URL's description.
    /// </summary>
    [Serializable]
    internal sealed class DeleteUrlDescriptionRequest : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalUrl Url;
        public string desc;

        internal DeleteUrlDescriptionRequest(Tabbles_decl.logicalUrl lu, string desc)
        {
            this.Url = lu;
            this.desc = desc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // User data is read when the request runs, so the credentials used are those current
            // at that moment, not when the object was built.
            Tabbles_decl.userData ud = Misc.getUid();
            return sqlServerInterop.ccr_toDel<Unit>(new SetUrlDescriptionDelayed(Url, desc, ud));
        }
    }

    /// <summary>
    /// Sequences bg() before the request, with the same Bind chaining as the other unit binders
    /// here.
    /// </summary>
    [Serializable]
    internal sealed class DeleteUrlDescriptionBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DeleteUrlDescriptionBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Outermost URL entry point. Traced order when run: bg(), getUid, ccr_toDel with the delayed
    /// builder, bg() again inside SetUrlDescriptionAsync, then the entity write and the error-code
    /// check.
    /// </summary>
    [Serializable]
    internal sealed class DeleteUrlDescriptionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalUrl Url;
        public string desc;

        internal DeleteUrlDescriptionAsync(Tabbles_decl.logicalUrl lu, string desc)
        {
            this.Url = lu;
            this.desc = desc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> request = new DeleteUrlDescriptionRequest(Url, desc);
            return AsyncPrimitives.MakeAsync<Unit>(new DeleteUrlDescriptionBind(background, request));
        }
    }

    /// <summary>
    /// Generic counterpart of SetUrlDescriptionStep. The write is keyed by the generic's command
    /// line instead of a URL, and the same by-reference error code is checked by failIfNoAuth.
    /// </summary>
    [Serializable]
    internal sealed class SetGenDescriptionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalGeneric Generic;
        public string desc;
        public Tabbles_decl.userData Credentials;
        public Db.tabblesEntities Entities;

        internal SetGenDescriptionStep(Tabbles_decl.logicalGeneric lg, string desc, Tabbles_decl.userData ud, Db.tabblesEntities dd)
        {
            this.Generic = lg;
            this.desc = desc;
            this.Credentials = ud;
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // Null before the call, so any value here afterward was set by setGenDescription.
            int? merr = null;
            Entities.setGenDescription(Generic.lgCommandLine, desc, Credentials.udUserName, Credentials.udPassword, ref merr);
            Misc.failIfNoAuth(merr);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs bg() to completion before handing control to the generic write step.
    /// </summary>
    [Serializable]
    internal sealed class SetGenDescriptionBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SetGenDescriptionBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Creates the write step eagerly but runs it only after bg() completes, matching the URL
    /// chain's ordering.
    /// </summary>
    [Serializable]
    internal sealed class SetGenDescriptionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalGeneric Generic;
        public string desc;
        public Tabbles_decl.userData Credentials;
        public Db.tabblesEntities Entities;

        internal SetGenDescriptionAsync(Tabbles_decl.logicalGeneric lg, string desc, Tabbles_decl.userData ud, Db.tabblesEntities dd)
        {
            this.Generic = lg;
            this.desc = desc;
            this.Credentials = ud;
            this.Entities = dd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> step = new SetGenDescriptionStep(Generic, desc, Credentials, Entities);
            return AsyncPrimitives.MakeAsync<Unit>(new SetGenDescriptionBind(background, step));
        }
    }

    /// <summary>
    /// Delay postpones building the bg()-then-write workflow until the async is started with the
    /// entities that ccr_toDel provides.
    /// </summary>
    [Serializable]
    internal sealed class SetGenDescriptionDelayed : FSharpFunc<Db.tabblesEntities, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalGeneric Generic;
        public string desc;
        public Tabbles_decl.userData Credentials;

        internal SetGenDescriptionDelayed(Tabbles_decl.logicalGeneric lg, string desc, Tabbles_decl.userData ud)
        {
            this.Generic = lg;
            this.desc = desc;
            this.Credentials = ud;
        }

        public override FSharpAsync<Unit> Invoke(Db.tabblesEntities dd)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SetGenDescriptionAsync(Generic, desc, Credentials, dd));
        }
    }

    /// <summary>
    /// Entry for the generic chain. Traced order when run: getUid, ccr_toDel, bg() inside
    /// SetGenDescriptionAsync, then the write.
    /// </summary>
    [Serializable]
    internal sealed class SetGenDescriptionRequest : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalGeneric Generic;
        public string desc;

        internal SetGenDescriptionRequest(Tabbles_decl.logicalGeneric lg, string desc)
        {
            this.Generic = lg;
            this.desc = desc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.userData ud = Misc.getUid();
            return sqlServerInterop.ccr_toDel<Unit>(new SetGenDescriptionDelayed(Generic, desc, ud));
        }
    }

    /// <summary>
    /// Completes the activation immediately with the stored pair; for example, (3, null) reaches
    /// the continuation unchanged. The other three ReturnIntPair classes have identical bodies.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIntPairOne : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
    {
        public Tuple<int, int?> value;

        internal ReturnIntPairOne(Tuple<int, int?> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
        {
            return AsyncActivation<Tuple<int, int?>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnIntPairTwo : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
    {
        public Tuple<int, int?> value;

        internal ReturnIntPairTwo(Tuple<int, int?> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
        {
            return AsyncActivation<Tuple<int, int?>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnIntPairThree : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
    {
        public Tuple<int, int?> value;

        internal ReturnIntPairThree(Tuple<int, int?> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
        {
            return AsyncActivation<Tuple<int, int?>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ReturnIntPairFour : FSharpFunc<AsyncActivation<Tuple<int, int?>>, AsyncReturn>
    {
        public Tuple<int, int?> value;

        internal ReturnIntPairFour(Tuple<int, int?> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int?>> ctxt)
        {
            return AsyncActivation<Tuple<int, int?>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class PhTagXmlApplier : FSharpFunc<XElement, Unit>
    {
        /// <summary>
        /// Tag captured for the XML callback; DeleteRelatedRulesXmlAsync passes its own Tag3 here.
        /// </summary>
        public Tabbles_decl.phTag Tag2;

        internal PhTagXmlApplier(Tabbles_decl.phTag lt)
        {
            this.Tag2 = lt;
        }
    }

    /// <summary>
    /// Shared instance that succeeds with no data; null is how the F# unit value is represented at
    /// runtime.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessReturn Instance = new UnitSuccessReturn();

        internal UnitSuccessReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class UnitAsyncReturn2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// One shared instance serves every use, because the object holds no state.
        /// </summary>
        internal static readonly UnitAsyncReturn2 Instance = new UnitAsyncReturn2();

        internal UnitAsyncReturn2()
        {
        }

        /// <summary>
        /// Ignores its input and returns an async that succeeds at once, so a bind ending with it
        /// adds no further work.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessReturn.Instance);
        }
    }

    /// <summary>
    /// Runs the XML update first, then the no-op return, so the workflow completes only after the
    /// update.
    /// </summary>
    [Serializable]
    internal sealed class XmlUpdateBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal XmlUpdateBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Takes one result of deleting a tabble and its related rules. It updates XML for that result
    /// by passing its filePath and sharedFolder to doSomethingWithXml, with a PhTagXmlApplier for
    /// Tag3 as the callback.
    /// </summary>
    [Serializable]
    internal sealed class DeleteRelatedRulesXmlAsync : FSharpFunc<Db.deleteTabbleAndRelatedRulesResult, FSharpAsync<Unit>>
    {
        public string sharedFolder;
        public Tabbles_decl.phTag Tag3;

        internal DeleteRelatedRulesXmlAsync(string sharedFolder, Tabbles_decl.phTag lt)
        {
            this.sharedFolder = sharedFolder;
            this.Tag3 = lt;
        }

        public override FSharpAsync<Unit> Invoke(Db.deleteTabbleAndRelatedRulesResult affectedFile)
        {
            FSharpFunc<XElement, Unit> applyToXml = new PhTagXmlApplier(Tag3);
            // The XML computation is only built here; it runs when the returned async is started,
            // and binding it to UnitAsyncReturn2 makes the workflow finish with unit after the
            // update.
            FSharpAsync<Unit> xmlUpdate = MiscBeforeDb.doSomethingWithXml(applyToXml, affectedFile.filePath, sharedFolder);
            FSharpFunc<Unit, FSharpAsync<Unit>> done = UnitAsyncReturn2.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new XmlUpdateBind(xmlUpdate, done));
        }
    }
}

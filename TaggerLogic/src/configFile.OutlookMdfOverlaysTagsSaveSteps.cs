/*
 * Builds, as a chain of F# async closures, a config save that rewrites four attributes on an XML
 * root element and then writes the document out. WriteTagsSetter, DisableOverlaysSetter,
 * MdfFolderSetter and OutlookHandlersSaver run in that order. Each one starts the next through
 * Delay, a stored-computation thunk and a Bind-step class, and all of them share the same
 * XDocument and root passed through their constructors. Each setter adds its own attribute and
 * then removes the attribute the next setter will add, so that later Add never meets a duplicate
 * name. The last step saves the file, reads a write time, and passes it on to a critical-section
 * computation.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class configFile
{
    internal sealed partial class AsyncUnitThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Ignores its unit argument and returns a computation that completes with unit at once. It
        /// is the final continuation bound after the write-time update in ModifDateWriter.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncUnitFactory.UnitSuccess);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every bind that needs it.
        /// </summary>
        internal static readonly AsyncUnitThunk Instance = new AsyncUnitThunk();
    }

    /// <summary>
    /// Activation body that runs computation and then passes its unit result to binder through
    /// AsyncPrimitives.Bind. MakeAsync turns it into an FSharpAsync. BindStepTwo to BindStepSix
    /// have the same shape and differ only in which step creates them.
    /// </summary>
    [Serializable]
    internal sealed class BindStepOne : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindStepOne(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that runs after Tabbles_decl.bg() in OutlookHandlersSaver. It carries the write
    /// time captured right after saving, or None when reading that time failed.
    /// </summary>
    [Serializable]
    internal sealed class ModifDateWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Null here is the F# None, set when the write-time read threw.
        /// </summary>
        public FSharpOption<DateTime> newModifDateOnFileSystem;

        [DebuggerNonUserCode]
        internal ModifDateWriter(FSharpOption<DateTime> newModifDateOnFileSystem)
        {
            this.newModifDateOnFileSystem = newModifDateOnFileSystem;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // The option is passed unchanged, None included, to the computation built by
            // Tabbles_decl.critSec around ApplyWrittenModifDate.
            FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(new ApplyWrittenModifDate(newModifDateOnFileSystem));
            // Binding to the shared unit thunk makes this whole step finish with unit once the
            // critical-section computation completes.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitThunk.Instance;
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindStepOne(computation, binder));
        }
    }

    [Serializable]
    internal sealed class BindStepTwo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindStepTwo(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last step of the chain. It writes the final attribute, saves the document, and captures a
    /// write time for the follow-up update.
    /// </summary>
    [Serializable]
    internal sealed class OutlookHandlersSaver : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal OutlookHandlersSaver(XDocument doc, XElement root)
        {
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The value is the boolean false. MdfFolderSetter removed any earlier
            // "outlook_attach_handlers" just before this step runs, so this Add does not hit
            // XElement's rejection of a duplicate attribute name.
            XAttribute xAttribute = new XAttribute(XName.Get("outlook_attach_handlers"), false);
            root.Add(xAttribute);
            // The document is saved once, after all four attributes have been set on root by the
            // preceding steps.
            Misc.saveXml(doc, fname_with_path);
            FSharpOption<DateTime> fSharpOption;
            // Any exception while getting the time is caught and turned into None. The file is
            // already saved at this point, so a failed read does not fail the async chain.
            try
            {
                fSharpOption = FSharpOption<DateTime>.Some(DriveLogger.warnIfTakesTooLong<DateTime>(ConfigLastWriteTimeReader.LastWriteTimeGetter));
            }
            catch (Exception)
            {
                fSharpOption = null;
            }

            // The time is read synchronously before this bind is built. Tabbles_decl.bg() runs
            // first, and then ModifDateWriter uses the captured value.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ModifDateWriter(fSharpOption);
            return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindStepTwo(computation, binder));
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns a computation built in advance. It chains the
    /// delayed next step after the current step's result.
    /// </summary>
    [Serializable]
    internal sealed class StoredComputationThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal StoredComputationThunk(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same Bind shape as BindStepOne. Here computation1 is the empty computation from
    /// MdfFolderSetter, and part2 yields the delayed OutlookHandlersSaver step.
    /// </summary>
    [Serializable]
    internal sealed class BindStepThree : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStepThree(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class MdfFolderSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal MdfFolderSetter(XDocument doc, XElement root)
        {
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Adds "mdf_folder_tabbles_local" with Misc.gFolderContainingMdfTabblesLocal as its value.
        /// It then clears any "outlook_attach_handlers" so that OutlookHandlersSaver can add that
        /// attribute again.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute xAttribute = new XAttribute(XName.Get("mdf_folder_tabbles_local"), Misc.gFolderContainingMdfTabblesLocal);
            root.Add(xAttribute);
            XAttribute xAttribute2 = root.Attribute(XName.Get("outlook_attach_handlers"));
            FSharpAsync<Unit> result;
            // GenericEqualityIntrinsic against null is the null check on the lookup. Both branches
            // give the same empty computation; the branch only decides whether Remove runs.
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute2, null))
            {
                xAttribute2.Remove();
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers creating OutlookHandlersSaver's computation. Its attribute add, the
            // save and the time read therefore happen only when the chain runs, after result has
            // completed.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                (FSharpFunc<Unit, FSharpAsync<Unit>>)new OutlookHandlersSaver(doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new StoredComputationThunk(computation2);
            // The returned computation runs result first, then the stored delayed step, so removal
            // always precedes the next Add.
            return AsyncPrimitives.MakeAsync<Unit>(new BindStepThree(result, part));
        }
    }

    [Serializable]
    internal sealed class StoredComputationThunkTwo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal StoredComputationThunkTwo(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class BindStepFour : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStepFour(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class DisableOverlaysSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal DisableOverlaysSetter(XDocument doc, XElement root)
        {
            this.doc = doc;
            this.root = root;
        }

        /// <summary>
        /// Second setter in the chain, started by WriteTagsSetter after it has cleared
        /// "disable_overlays".
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The setting is stored as the text from its ToString, read from Caching.UserSettings
            // at the moment this step runs, not when the chain was built.
            XAttribute xAttribute = new XAttribute(XName.Get("disable_overlays"), Caching.UserSettings.DisableOverlays.ToString());
            root.Add(xAttribute);
            // Removes any existing "mdf_folder_tabbles_local" so that MdfFolderSetter's Add, which
            // runs next, finds no duplicate.
            XAttribute xAttribute2 = root.Attribute(XName.Get("mdf_folder_tabbles_local"));
            FSharpAsync<Unit> result;
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute2, null))
            {
                xAttribute2.Remove();
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay wraps MdfFolderSetter so that its body runs only after this step's own adds
            // and removals.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                (FSharpFunc<Unit, FSharpAsync<Unit>>)new MdfFolderSetter(doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new StoredComputationThunkTwo(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new BindStepFour(result, part));
        }
    }

    [Serializable]
    internal sealed class StoredComputationThunkThree : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal StoredComputationThunkThree(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class BindStepFive : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStepFive(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Head of the attribute chain. Running it drives all four setters and the save in sequence on
    /// the shared doc and root.
    /// </summary>
    [Serializable]
    internal sealed class WriteTagsSetter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal WriteTagsSetter(XDocument doc, XElement root)
        {
            this.doc = doc;
            this.root = root;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // XElement rejects duplicate attribute names, so this Add would throw if root already
            // carried "write_tags_as_metadata" when the chain starts.
            XAttribute xAttribute = new XAttribute(XName.Get("write_tags_as_metadata"), Caching.UserSettings.WriteTagsAsMetadata.ToString());
            root.Add(xAttribute);
            // Example: if root holds an old "disable_overlays" from an earlier load, it is removed
            // here. DisableOverlaysSetter, started next, then adds the fresh value without a
            // collision.
            XAttribute xAttribute2 = root.Attribute(XName.Get("disable_overlays"));
            FSharpAsync<Unit> result;
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<XAttribute>(xAttribute2, null))
            {
                xAttribute2.Remove();
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                result = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Same pattern as the other setters: the next step is delayed, wrapped in a thunk that
            // returns it, and bound after the empty result.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                (FSharpFunc<Unit, FSharpAsync<Unit>>)new DisableOverlaysSetter(doc, root));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new StoredComputationThunkThree(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new BindStepFive(result, part));
        }
    }

    [Serializable]
    internal sealed class StoredComputationThunkFour : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal StoredComputationThunkFour(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same Bind shape as the other step classes. It sequences a first computation before the
    /// continuation held in part2.
    /// </summary>
    [Serializable]
    internal sealed class BindStepSix : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStepSix(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class DeferredXmlStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Document and root element this step works on, set once by the constructor and handed on
        /// to the steps it creates.
        /// </summary>
        public XDocument doc;

        public XElement root;

        [DebuggerNonUserCode]
        internal DeferredXmlStep(XDocument doc, XElement root)
        {
            this.doc = doc;
            this.root = root;
        }
    }
}

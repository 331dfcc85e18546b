/*
 * Stores the three confidential-tag names from a userData as attributes on a root XElement, as a
 * chain of F# async steps, and also reads and records the config file's modification time. Each
 * replace and write step does its XML edit when invoked, then returns MakeAsync over a Bind
 * object. That Bind runs a completed Zero step and then a continuation object that hands back the
 * next Delay'd step. The order is: write nameConfidTag0, remove and rewrite nameConfidTag1, remove
 * and rewrite nameConfidTag2, then continue to RemoveConfidTagAttribute. The same root and
 * userData pass through the constructors, so the steps edit one XML tree in sequence.
 * ConfigLastWriteTimeReader reads the file's write time, and ApplyWrittenModifDate stores a date
 * in the shared gLastTimeIWroteTheConfigFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using System.Diagnostics;

public static partial class configFile
{
    internal sealed partial class WriteConfidTag2Name : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        /// <summary>
        /// Writes nameConfidTag2 from ud when present, then hands off to RemoveConfidTagAttribute
        /// through ChainSteps and ReturnStep. When reached from ReplaceConfidTag2Attribute, any
        /// earlier nameConfidTag2 is already gone, so the Add below does not hit XElement's
        /// duplicate-attribute exception.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Microsoft.FSharp.Control.FSharpAsync<Unit> writeStep;
            // When udNameOfConfidTag2 is null, no attribute is written, but the chain still
            // continues to the next step.
            var tagName = ud.udNameOfConfidTag2;
            if (tagName != null)
            {
                var attribute = new XAttribute(
                    XName.Get("nameConfidTag2"),
                    tagName.Value
                );
                root.Add(attribute);
                // Both branches yield the same Zero, an async that completes with unit; the if
                // only decides the side effect on root.
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay postpones creating and invoking RemoveConfidTagAttribute until this async
            // actually runs, which keeps the XML edits in chain order.
            var rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new RemoveConfidTagAttribute(root, ud)
            );
            var continuation = new ReturnStep(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(
                new ChainSteps(writeStep, continuation)
            );
        }
    }

    /// <summary>
    /// Continuation for ReplaceConfidTag2Attribute: ignores the unit result of the remove step and
    /// returns the prepared WriteConfidTag2Name async.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag2WriteStep : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTag2WriteStep(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            // Returns the same stored async on every call; the async only starts when Bind runs
            // it.
            return computation2;
        }
    }

    /// <summary>
    /// Runs ReplaceConfidTag2Attribute's remove step before its continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindConfidTag2Replace : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindConfidTag2Replace(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation1 in the given activation context. Once it succeeds with
            // unit, Bind calls part2 to get the next async and runs that. An exception or
            // cancellation in computation1 skips part2.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class ReplaceConfidTag2Attribute : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        /// <summary>
        /// Shared XML root; each step shown here passes this same element on and edits it in place.
        /// </summary>
        public XElement root;

        /// <summary>
        /// Source of the tag names; only the write steps read it.
        /// </summary>
        public userData ud;

        [DebuggerNonUserCode]
        internal ReplaceConfidTag2Attribute(XElement root, userData ud)
        {
            this.root = root;
            this.ud = ud;
        }

        /// <summary>
        /// Removes any existing nameConfidTag2 from root, then continues to WriteConfidTag2Name to
        /// write the new value, so each save replaces the value instead of appending to it.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // XElement.Attribute returns null when the attribute is absent, and the test below
            // handles that case.
            XAttribute attribute = root.Attribute(XName.Get("nameConfidTag2"));
            Microsoft.FSharp.Control.FSharpAsync<Unit> removeStep;
            // GenericEqualityIntrinsic against null is true only for a null reference, so this
            // branch runs only when an attribute was found.
            if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(attribute, null))
            {
                attribute.Remove();
                removeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                removeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            var rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new WriteConfidTag2Name(root, ud)
            );
            // The stored continuation is the already delayed async, so none of the next step's XML
            // work happens while this one is being built.
            var continuation = new ConfidTag2WriteStep(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
                new BindConfidTag2Replace(removeStep, continuation)
            );
        }
    }

    /// <summary>
    /// Continuation for WriteConfidTag1Attribute: discards the write step's unit and returns the
    /// delayed ReplaceConfidTag2Attribute async.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag2ReplaceStep : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTag2ReplaceStep(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs WriteConfidTag1Attribute's write step, then its continuation, through
    /// AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindConfidTag1Write : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindConfidTag1Write(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Second write step: adds nameConfidTag1 from ud, then moves on to replacing nameConfidTag2.
    /// </summary>
    [Serializable]
    internal sealed class WriteConfidTag1Attribute : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public XElement root;

        public userData ud;

        [DebuggerNonUserCode]
        internal WriteConfidTag1Attribute(XElement root, userData ud)
        {
            this.root = root;
            this.ud = ud;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Microsoft.FSharp.Control.FSharpAsync<Unit> writeStep;
            // A null name means nothing is written for this tag, so the attribute removed just
            // before stays absent.
            var tagName = ud.udNameOfConfidTag1;
            if (tagName != null)
            {
                var attribute = new XAttribute(
                    XName.Get("nameConfidTag1"),
                    tagName.Value
                );
                // Reached after ReplaceConfidTag1Attribute has removed any old nameConfidTag1, so
                // this Add does not hit XElement's duplicate-attribute exception.
                root.Add(attribute);
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Deferred so that nameConfidTag2 is removed only after nameConfidTag1 has been
            // written.
            var rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new ReplaceConfidTag2Attribute(root, ud)
            );
            var continuation = new ConfidTag2ReplaceStep(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
                new BindConfidTag1Write(writeStep, continuation)
            );
        }
    }

    /// <summary>
    /// Continuation for ReplaceConfidTag1Attribute that returns the delayed
    /// WriteConfidTag1Attribute async.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag1WriteStep : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTag1WriteStep(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs ReplaceConfidTag1Attribute's remove step before the write of the new value.
    /// </summary>
    [Serializable]
    internal sealed class BindConfidTag1Replace : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindConfidTag1Replace(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Removes any nameConfidTag1 from root, then continues to WriteConfidTag1Attribute, the same
    /// remove-then-write pattern used for nameConfidTag2.
    /// </summary>
    [Serializable]
    internal sealed class ReplaceConfidTag1Attribute : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public XElement root;

        public userData ud;

        [DebuggerNonUserCode]
        internal ReplaceConfidTag1Attribute(XElement root, userData ud)
        {
            this.root = root;
            this.ud = ud;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XAttribute attribute = root.Attribute(XName.Get("nameConfidTag1"));
            Microsoft.FSharp.Control.FSharpAsync<Unit> removeStep;
            if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(attribute, null))
            {
                // Removing first means a repeated save replaces the value. For example, old value
                // "A" and new value "B" leave exactly one nameConfidTag1="B". If the new name is
                // null, the old attribute is removed and nothing replaces it.
                attribute.Remove();
                removeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                removeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay keeps WriteConfidTag1Attribute from running until the remove step has
            // completed inside Bind.
            var rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new WriteConfidTag1Attribute(root, ud)
            );
            var continuation = new ConfidTag1WriteStep(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
                new BindConfidTag1Replace(removeStep, continuation)
            );
        }
    }

    /// <summary>
    /// Continuation for WriteConfidTag0Attribute that returns the delayed
    /// ReplaceConfidTag1Attribute async.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTag1ReplaceStep : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTag1ReplaceStep(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs WriteConfidTag0Attribute's write step before its continuation.
    /// </summary>
    [Serializable]
    internal sealed class BindConfidTag0Write : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindConfidTag0Write(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// First of the tag steps in this sequence: writes nameConfidTag0, then starts the
    /// replace-and-write steps for tags 1 and 2. No remove step comes before it, and XElement.Add
    /// throws on a duplicate attribute name. So root must not already carry nameConfidTag0 when
    /// this runs.
    /// </summary>
    [Serializable]
    internal sealed class WriteConfidTag0Attribute : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public XElement root;

        public userData ud;

        [DebuggerNonUserCode]
        internal WriteConfidTag0Attribute(XElement root, userData ud)
        {
            this.root = root;
            this.ud = ud;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Microsoft.FSharp.Control.FSharpAsync<Unit> writeStep;
            var tagName = ud.udNameOfConfidTag0;
            // When udNameOfConfidTag0 is null, the tag is skipped and the later tags are still
            // processed.
            if (tagName != null)
            {
                var attribute = new XAttribute(
                    XName.Get("nameConfidTag0"),
                    tagName.Value
                );
                root.Add(attribute);
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                writeStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Deferred so that nameConfidTag1 is removed only after nameConfidTag0 has been
            // written.
            var rest = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new ReplaceConfidTag1Attribute(root, ud)
            );
            var continuation = new ConfidTag1ReplaceStep(rest);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
                new BindConfidTag0Write(writeStep, continuation)
            );
        }
    }

    /// <summary>
    /// Pass-through continuation: whatever unit it receives, it returns computation2 unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ConfidTagSequenceTail : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConfidTagSequenceTail(Microsoft.FSharp.Control.FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2, the same Bind pattern the per-tag binders use.
    /// </summary>
    [Serializable]
    internal sealed class BindConfidTagSequence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindConfidTagSequence(Microsoft.FSharp.Control.FSharpAsync<Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Reads the config file's last write time each time it is invoked, with no caching.
    /// </summary>
    [Serializable]
    internal sealed class ConfigLastWriteTimeReader : Microsoft.FSharp.Core.FSharpFunc<Unit, DateTime>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly configFile.ConfigLastWriteTimeReader LastWriteTimeGetter = new configFile.ConfigLastWriteTimeReader();

        [DebuggerNonUserCode]
        internal ConfigLastWriteTimeReader()
        {
        }

        public override DateTime Invoke(Unit unitVar0)
        {
            // Returns local time for configFile.fname_with_path. For a missing file, .NET returns
            // a fixed sentinel time instead of throwing, but an invalid path still throws.
            return File.GetLastWriteTime(configFile.fname_with_path);
        }
    }

    /// <summary>
    /// When invoked, copies a captured modification date into the shared configFile state.
    /// </summary>
    [Serializable]
    internal sealed class ApplyWrittenModifDate : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// None means no date is known; Some carries the date to store.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpOption<DateTime> newModifDateOnFileSystem;

        [DebuggerNonUserCode]
        internal ApplyWrittenModifDate(Microsoft.FSharp.Core.FSharpOption<DateTime> newModifDateOnFileSystem)
        {
            this.newModifDateOnFileSystem = newModifDateOnFileSystem;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Overwrites the shared gLastTimeIWroteTheConfigFile with the captured option,
            // including None.
            configFile.gLastTimeIWroteTheConfigFile = newModifDateOnFileSystem;
            // Null is how F# unit is represented here.
            return null;
        }
    }

    /// <summary>
    /// Async body that completes at once with unit and does no work.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Stateless, so a single shared instance is reused.
        /// </summary>
        internal static readonly configFile.AsyncUnitFactory UnitSuccess = new configFile.AsyncUnitFactory();

        [DebuggerNonUserCode]
        internal AsyncUnitFactory()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            // Success passes unit, here null, to the activation's success continuation
            // synchronously.
            return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed partial class AsyncUnitThunk : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitThunk()
        {
        }
    }
}

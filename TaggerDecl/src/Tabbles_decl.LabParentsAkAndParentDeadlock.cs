/*
 * Defines F#-shaped data and helper closures inside Tabbles_decl. The data types are a three-case
 * union describing a label's parents for moving (nothing available, a list of phTabble parents, or
 * one phTag), a record pairing a phTabble with such a parent value and its init data, and an
 * exception carrying a text description. The record and the exception implement structural
 * equality, ordering and hashing by walking their fields in a fixed order, so instances with equal
 * fields compare equal and hash alike. The other classes are closures that build FSharpAsync<Unit>
 * values. They cover unit steps that finish at once, a bind of one async onto a continuation, and
 * a step that runs Tabbles_decl.bg() only when a captured flag is false. They also include a
 * logger that warns when a timed section ran longer than half a second, and an exception handler
 * that turns any failure into an empty async.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;

public static partial class Tabbles_decl
{
    public abstract partial class labParentsForMoving : IEquatable<labParentsForMoving>,
                                                        IStructuralEquatable, IComparable<labParentsForMoving>,
                                                        IComparable, IStructuralComparable
    {
        /// <summary>
        /// Payload-free case used when no parent information is available; its constructor is
        /// internal, so it can be created only within this assembly.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(NotAvailableDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _LpNotAvailable : labParentsForMoving
        {
            [DebuggerNonUserCode]
            internal _LpNotAvailable()
            {
            }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(ListParentDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ListParent : labParentsForMoving
        {
            /// <summary>
            /// Backing storage for the parent list, hidden from the debugger so the proxy's Item is
            /// shown instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<phTabble> item;
            [DebuggerNonUserCode]
            internal ListParent(FSharpList<phTabble> item)
            {
                this.item = item;
            }

            /// <summary>
            /// The mapping marks this as field 0 of union case 1, which F# reflection and %A
            /// printing read to treat the class as a union case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public FSharpList<phTabble> Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }

        /// <summary>
        /// Case carrying exactly one phTag parent, mapped as union case 2.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(SingleLabDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class LpSingleLab : labParentsForMoving
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly phTag item;
            [DebuggerNonUserCode]
            internal LpSingleLab(phTag item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public phTag Item
            {
                [DebuggerNonUserCode]
                get { return item; }
            }
        }

        /// <summary>
        /// Debugger proxy for the empty case; it exposes no members, so nothing is listed beneath a
        /// _LpNotAvailable value.
        /// </summary>
        internal class NotAvailableDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _LpNotAvailable _obj;
            [DebuggerNonUserCode]
            public NotAvailableDebugView(_LpNotAvailable obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Debugger proxy that shows only the list held by a ListParent, read straight from its
        /// internal field.
        /// </summary>
        internal class ListParentDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.labParentsForMoving.ListParent _obj;
            [DebuggerNonUserCode]
            public ListParentDebugView(Tabbles_decl.labParentsForMoving.ListParent obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public FSharpList<phTabble> Item
            {
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }

        /// <summary>
        /// Debugger proxy that shows only the phTag held by an LpSingleLab.
        /// </summary>
        internal class SingleLabDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles_decl.labParentsForMoving.LpSingleLab _obj;
            [DebuggerNonUserCode]
            public SingleLabDebugView(Tabbles_decl.labParentsForMoving.LpSingleLab obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public phTag Item
            {
                [DebuggerNonUserCode]
                get { return _obj.item; }
            }
        }

        /// <summary>
        /// Null and any object that is not a labParentsForMoving are unequal; otherwise the typed
        /// Equals overload decides. Being sealed, this rule applies to every case.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            labParentsForMoving other = obj as labParentsForMoving;
            if (other == null)
            {
                return false;
            }
            return Equals(other);
        }
    }

    /// <summary>
    /// Immutable record linking a tabble with its parent value and initial element data; the three
    /// fields are set once by the constructor and exposed through getters only.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class akAndParent : IEquatable<akAndParent>, IStructuralEquatable, IComparable<akAndParent>,
                                      IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal phTabble TabbleValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal labParentsForMoving ParentValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal initTabbleElementData DataValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public phTabble Tabble
        {
            get { return TabbleValue; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public labParentsForMoving apParent
        {
            get { return ParentValue; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public initTabbleElementData ElementData
        {
            get { return DataValue; }
        }

        /// <summary>
        /// Stores the arguments as given without null checks; the ordering, hashing and equality
        /// members call instance methods on all three fields, so callers must pass non-null values
        /// for those members to work.
        /// </summary>
        public akAndParent(phTabble apAk, labParentsForMoving apParent, initTabbleElementData apDat)
        {
            this.TabbleValue = apAk;
            this.ParentValue = apParent;
            this.DataValue = apDat;
        }

        /// <summary>
        /// Renders the record with F#'s %+A structured formatting, which prints each field by name
        /// with its value.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<akAndParent, string>>(new PrintfFormat<FSharpFunc<akAndParent, string>, Unit, string, string, akAndParent>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders lexicographically: Tabble first, then apParent, then ElementData, each with F#'s
        /// generic comparer, and the first non-zero result wins. For example, if the tabbles
        /// compare as -1, that -1 is returned without looking at the parents. A null argument sorts
        /// before this record, giving 1.
        /// </summary>
        public int CompareTo(akAndParent obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    int tabbleOrder = this.TabbleValue.CompareTo(obj.TabbleValue, comparer);
                    if (tabbleOrder < 0)
                    {
                        return tabbleOrder;
                    }
                    if (tabbleOrder > 0)
                    {
                        return tabbleOrder;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    int parentOrder = this.ParentValue.CompareTo(obj.ParentValue, comparer);
                    if (parentOrder < 0)
                    {
                        return parentOrder;
                    }
                    if (parentOrder > 0)
                    {
                        return parentOrder;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    return this.DataValue.CompareTo(obj.DataValue, comparer);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Casts without a type check, so an argument of another type throws InvalidCastException,
        /// while null reaches the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((akAndParent)obj);
        }

        /// <summary>
        /// Uses the same field order as the typed CompareTo, but passes the caller's comparer down
        /// to each field instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            akAndParent other = (akAndParent)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int tabbleOrder = this.TabbleValue.CompareTo(other.TabbleValue, comp);
                    if (tabbleOrder < 0)
                    {
                        return tabbleOrder;
                    }
                    if (tabbleOrder > 0)
                    {
                        return tabbleOrder;
                    }
                    int parentOrder = this.ParentValue.CompareTo(other.ParentValue, comp);
                    if (parentOrder < 0)
                    {
                        return parentOrder;
                    }
                    if (parentOrder > 0)
                    {
                        return parentOrder;
                    }
                    return this.DataValue.CompareTo(other.DataValue, comp);
                }
                return 1;
            }
            if (other != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Mixes the field hashes in reverse declaration order (ElementData, then apParent, then
        /// Tabble); each step adds a constant, the field hash and the previous hash shifted left 6
        /// and right 2. Starting from 0, the first step yields -1640531527 plus the data hash,
        /// since both shifts of 0 are 0. In C#'s default unchecked context the sums wrap on
        /// overflow instead of throwing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                hash = -1640531527 + (this.DataValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this.ParentValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this.TabbleValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Hashes with F#'s generic equality comparer so that equal records, as judged by Equals,
        /// produce the same hash.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Field-by-field equality using the supplied comparer in the order Tabble, apParent,
        /// ElementData, stopping at the first mismatch; a null argument or one of another type
        /// gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                akAndParent other = obj as akAndParent;
                if (other != null)
                {
                    if (this.TabbleValue.Equals(other.TabbleValue, comp))
                    {
                        if (this.ParentValue.Equals(other.ParentValue, comp))
                        {
                            return this.DataValue.Equals(other.DataValue, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality that calls each field's own Equals rather than a passed comparer; like
        /// the other overloads, it stops at the first differing field.
        /// </summary>
        public bool Equals(akAndParent obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (this.TabbleValue.Equals(obj.TabbleValue))
                    {
                        if (this.ParentValue.Equals(obj.ParentValue))
                        {
                            return this.DataValue.Equals(obj.DataValue);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Rejects null and other types before deferring to the typed overload, so Equals(object)
        /// and Equals(akAndParent) agree.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            akAndParent other = obj as akAndParent;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }
    }

    /// <summary>
    /// Exception carrying a description string, compared and hashed only by that string; the base
    /// Exception's message, stack trace and inner exception take no part in equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class DeadlockFound : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Set by the one-argument constructor; the parameterless constructor leaves it null.
        /// </summary>
        internal string Description;
        public DeadlockFound(string data0)
        {
            this.Description = data0;
        }

        public DeadlockFound()
        {
        }

        /// <summary>
        /// Serialization constructor that passes the stored state to the Exception base.
        /// </summary>
        protected DeadlockFound(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Data0
        {
            get { return Description; }
        }

        /// <summary>
        /// The hash depends only on Data0 through string.GetHashCode, and the comp argument is not
        /// used. A null description counts as 0, so the result is then the bare constant. With a
        /// data hash h, the result is -1640531527 + h, since the initial hash of 0 adds nothing.
        /// </summary>
        public virtual int GetHashCode(IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int hash = 0;
                int seed = -1640531527;
                string data = this.Data0;
                int dataHash;
                if (data != null)
                {
                    dataHash = data.GetHashCode();
                }
                else
                {
                    dataHash = 0;
                }
                hash = seed + (dataHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only to another DeadlockFound whose Data0 matches by ordinal string comparison;
        /// two null descriptions are equal. Other exception types and non-exceptions give false.
        /// </summary>
        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                Exception other = obj as Exception;
                if ((object)other != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<DeadlockFound>(other))
                    {
                        return false;
                    }
                    return string.Equals(this.Data0, ((DeadlockFound)other).Data0);
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed on Exception so any exception can be compared; the generic type test accepts
        /// DeadlockFound and any type derived from it.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<DeadlockFound>(obj))
                    {
                        return false;
                    }
                    return string.Equals(this.Data0, ((DeadlockFound)obj).Data0);
                }
                return false;
            }
            return (object)obj == null;
        }

        /// <summary>
        /// Non-exceptions and null give false before the Exception overload runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            DeadlockFound self = this;
            Exception other = obj as Exception;
            if ((object)other == null)
            {
                return false;
            }
            return self.Equals(other);
        }
    }

    /// <summary>
    /// Async body that completes at once by passing unit, represented as null, to the success
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return ctxt.OnSuccess(null);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns a new async that finishes
    /// immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitToAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitSuccess());
        }
    }

    /// <summary>
    /// A separate closure type with the same behaviour as AsyncUnitSuccess; UnitToAsyncFactoryAlt
    /// wraps it.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccessAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitSuccessAlt()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return ctxt.OnSuccess(null);
        }
    }

    /// <summary>
    /// Returns an async built on AsyncUnitSuccessAlt, which finishes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitToAsyncFactoryAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToAsyncFactoryAlt()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitSuccessAlt());
        }
    }

    /// <summary>
    /// Another immediately succeeding unit body, paired with UnitToAsyncFactorySecond.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitSuccessSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitSuccessSecond()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return ctxt.OnSuccess(null);
        }
    }

    /// <summary>
    /// Used by GuardedAsync as the continuation after bg(), so that branch ends with a plain unit
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class UnitToAsyncFactorySecond : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitToAsyncFactorySecond()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncUnitSuccessSecond());
        }
    }

    /// <summary>
    /// Async body that runs computation and, once it succeeds, passes its unit result to binder and
    /// continues with the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class GuardedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Flag captured when the closure is built; when true, Invoke yields an empty async.
        /// </summary>
        public bool guiEraBloccata;
        [DebuggerNonUserCode]
        internal GuardedAsync(bool guiEraBloccata)
        {
            this.guiEraBloccata = guiEraBloccata;
        }

        /// <summary>
        /// The flag is checked on each Invoke. When it is false, Tabbles_decl.bg() is called to
        /// obtain an async, which is bound to UnitToAsyncFactorySecond so it finishes with unit.
        /// When it is true, the builder's Zero is returned; it completes immediately and bg() is
        /// never called.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (!guiEraBloccata)
            {
                FSharpAsync<Unit> computation = Tabbles_decl.bg();
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = new UnitToAsyncFactorySecond();
                return AsyncPrimitives.MakeAsync<Unit>(new BindAsync(computation, binder));
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Closure that reports slow critical sections: time0bis is the start time supplied by the
    /// caller, and Producer's text is placed in the message to identify the code that ran.
    /// </summary>
    [Serializable]
    internal sealed class TimedLogger<TResult> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, TResult> Producer;
        public DateTime time0bis;
        [DebuggerNonUserCode]
        internal TimedLogger(FSharpFunc<Unit, TResult> producer, DateTime time0bis)
        {
            this.Producer = producer;
            this.time0bis = time0bis;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Logging is optional: with no printer set in gLogPrint, the elapsed time is neither
            // measured nor reported.
            FSharpOption<FSharpFunc<string, Unit>> logPrintOption = Tabbles_decl.gLogPrint.contents;
            if ((object)logPrintOption != null)
            {
                FSharpFunc<string, Unit> logPrint = logPrintOption.Value;
                DateTime now = DateTime.Now;
                TimeSpan elapsed = now.Subtract(this.time0bis);
                double elapsedSeconds = elapsed.TotalSeconds;
                // Only durations strictly over 0.5 seconds are logged, so exactly 0.5 stays
                // silent. For example, an elapsed span of 750 ms gives 0.75 and the message reads
                // "took 0.75 seconds".
                if (elapsedSeconds > 0.5)
                {
                    string prefix = "WARNING: code in critical section (with gui locked) took ";
                    object value = elapsedSeconds;
                    IFormattable formattable;
                    string secondsText;
                    // Formats the double with the invariant culture so the log always uses a dot
                    // as decimal separator, whatever the machine's locale.
                    if (value != null)
                    {
                        formattable = value as IFormattable;
                        if ((object)formattable != null)
                        {
                            secondsText = formattable.ToString(null, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            secondsText = value.ToString();
                        }
                    }
                    else
                    {
                        secondsText = "";
                    }
                    string middle = " seconds. Fun = ";
                    // The same formatting path is reused for Producer; unless that function object
                    // implements IFormattable, its ToString text appears after "Fun = ".
                    value = Producer;
                    string producerText;
                    if (value != null)
                    {
                        formattable = value as IFormattable;
                        if ((object)formattable != null)
                        {
                            producerText = formattable.ToString(null, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            producerText = value.ToString();
                        }
                    }
                    else
                    {
                        producerText = "";
                    }
                    // The timing check and the log write happen when Invoke is called, not when
                    // the returned async runs; every branch returns an empty async.
                    logPrint.Invoke(string.Concat(prefix, secondsText, middle, producerText));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Handler that ignores the exception it receives and returns Some of an empty async, so a
    /// caller treating Some as handled recovers with unit instead of propagating the failure.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToNoneHandler :
        FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToNoneHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception edi)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
        }
    }

    [Serializable]
    internal sealed partial class ComputationHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The async computation captured at construction, stored as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerNonUserCode]
        internal ComputationHolder(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }
    }
}

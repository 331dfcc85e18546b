/*
 * Gives two pass-result records value equality, ordering and hashing, and builds the F# async
 * chain that turns DataRows into ctPassesPatternServerSide entries. Both records compare field by
 * field with the id first, and they hash the same fields, so records that are equal share a hash.
 * For each row, DataRowHandler first awaits the computation that ApplyDefaultAsync builds from its
 * function field. ReadPassRowsAsync then awaits Tabbles_decl.bg(), and AddPassRowAsync reads three
 * columns and appends one record to a list that all of that handler's rows share. Each Bind* class
 * runs one computation and passes its unit result to the next step's function.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class sqlServerInterop
{
    public sealed partial class ctPassesPatternServerSideNeg : IEquatable<sqlServerInterop.ctPassesPatternServerSideNeg>, IStructuralEquatable, IComparable<sqlServerInterop.ctPassesPatternServerSideNeg>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders by NegCtIdNum, then by NegPatternText, then by NegPassesFlag, and the first field
        /// that differs decides the result. If obj is of a different type, the cast throws
        /// InvalidCastException. A null obj casts to null and takes the branch that returns 1.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            sqlServerInterop.ctPassesPatternServerSideNeg ctPassesPatternServerSideNeg = (sqlServerInterop.ctPassesPatternServerSideNeg)obj;
            sqlServerInterop.ctPassesPatternServerSideNeg y = this;
            if (y != null)
            {
                if ((object)ctPassesPatternServerSideNeg != null)
                {
                    int num;
                    num = Operators.Compare<int>(y.NegCtIdNum, ctPassesPatternServerSideNeg.NegCtIdNum);
                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    // Ordinal comparison works on UTF-16 code units and ignores culture, so "B"
                    // (66) sorts before "a" (97). A null pattern sorts before any non-null one.
                    num = string.CompareOrdinal(y.NegPatternText, ctPassesPatternServerSideNeg.NegPatternText);
                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    bool value = y.NegPassesFlag;
                    bool flag = ctPassesPatternServerSideNeg.NegPassesFlag;
                    // With booleans, false sorts before true, so a record that passes comes after
                    // a failing record that has the same id and pattern.
                    return Operators.Compare<bool>(value, flag);
                }
                else
                {
                    // Any instance ranks above a null argument.
                    return 1;
                }
            }
            if ((object)ctPassesPatternServerSideNeg != null)
            {
                return -1;
            }
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            // Each step computes new = C + field + (old << 6) + (old >> 2), with the same constant
            // C every time and int arithmetic that wraps on overflow. Starting from 0 with the
            // flag true, this first step gives -1640531526. Fields are folded in from flag to id,
            // so the id goes through the fewest shifts.
            num = -1640531527 + (this.NegPassesFlag ? 1 : 0) + ((num << 6) + (num >> 2));
            int num2 = -1640531527;
            string pattern = this.NegPatternText;
            int num3;
            // A null pattern adds 0. string.GetHashCode is randomized per process on .NET Core, so
            // this hash value can change between runs.
            if (pattern == null)
            {
                num3 = 0;
            }
            else
            {
                num3 = pattern.GetHashCode();
            }
            num = num2 + num3 + ((num << 6) + (num >> 2));
            num = -1640531527 + this.NegCtIdNum + ((num << 6) + (num >> 2));
            return num;
        }

        public override sealed int GetHashCode()
        {
            // Returns the same value as the structural overload, so records that Equals treats as
            // equal also hash alike.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }
            sqlServerInterop.ctPassesPatternServerSideNeg ctPassesPatternServerSideNeg = obj as sqlServerInterop.ctPassesPatternServerSideNeg;
            // True only when obj is this record type and all three fields match. string.Equals
            // compares ordinally, and two null patterns count as equal.
            return ctPassesPatternServerSideNeg != null && (this.NegCtIdNum == ctPassesPatternServerSideNeg.NegCtIdNum && string.Equals(this.NegPatternText, ctPassesPatternServerSideNeg.NegPatternText) && this.NegPassesFlag == ctPassesPatternServerSideNeg.NegPassesFlag);
        }

        public bool Equals(sqlServerInterop.ctPassesPatternServerSideNeg obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            return obj != null && (this.NegCtIdNum == obj.NegCtIdNum && string.Equals(this.NegPatternText, obj.NegPatternText) && this.NegPassesFlag == obj.NegPassesFlag);
        }

        public override sealed bool Equals(object obj)
        {
            // The as-cast turns an object of any other type into null, so the comparison returns
            // false instead of throwing.
            return this.Equals(obj as sqlServerInterop.ctPassesPatternServerSideNeg);
        }
    }

    /// <summary>
    /// Immutable record of whether one CtId passes one filter. The constructor sets its three
    /// fields once, and read-only properties expose them under different public names.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ctPassesOtherFilterServerSide : IEquatable<sqlServerInterop.ctPassesOtherFilterServerSide>, IStructuralEquatable, IComparable<sqlServerInterop.ctPassesOtherFilterServerSide>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal, so equality, ordering and hashing read them directly
        /// rather than going through the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int IdCt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int filterId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool passes;

        /// <summary>
        /// The CompilationMapping indexes 0 to 2 match the order of the constructor arguments:
        /// CtId, then cpoIdFilter, then cpoPasses.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int CtId
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.IdCt;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int cpoIdFilter
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.filterId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool cpoPasses
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.passes;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(sqlServerInterop.ctPassesOtherFilterServerSide))]
        public ctPassesOtherFilterServerSide(int cpoIdCt, int cpoIdFilter, bool cpoPasses)
        {
            this.IdCt = cpoIdCt;
            this.filterId = cpoIdFilter;
            this.passes = cpoPasses;
        }

        /// <summary>
        /// %+A prints the record with its field names and values using F# structured formatting. A
        /// new format object is built on every call.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<sqlServerInterop.ctPassesOtherFilterServerSide, string>>(new PrintfFormat<FSharpFunc<sqlServerInterop.ctPassesOtherFilterServerSide, string>, Unit, string, string, sqlServerInterop.ctPassesOtherFilterServerSide>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Lexicographic order on (IdCt, filterId, passes). For example, (3,7,true) against
        /// (3,9,false) returns a negative value at filterId and never looks at passes.
        /// </summary>
        public int CompareTo(sqlServerInterop.ctPassesOtherFilterServerSide obj)
        {
            sqlServerInterop.ctPassesOtherFilterServerSide y = this;
            if (y != null)
            {
                if (obj != null)
                {
                    int num;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    num = Operators.Compare<int>(y.IdCt, obj.IdCt);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    num = Operators.Compare<int>(y.filterId, obj.filterId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    bool value = y.passes;
                    bool flag = obj.passes;
                    return Operators.Compare<bool>(value, flag);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type. A null obj casts
            // to null, and the typed overload then returns 1.
            return this.CompareTo((sqlServerInterop.ctPassesOtherFilterServerSide)obj);
        }

        /// <summary>
        /// Uses the same field order as the typed CompareTo, but each step yields exactly -1, 0 or
        /// 1 from (a &gt; b) - (a &lt; b). For example, IdCt 5 against 2 gives 1 - 0 = 1. Both
        /// operands are 0 or 1, so the checked subtraction cannot overflow.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            sqlServerInterop.ctPassesOtherFilterServerSide obj2 = (sqlServerInterop.ctPassesOtherFilterServerSide)obj;
            sqlServerInterop.ctPassesOtherFilterServerSide y = this;
            if (y != null)
            {
                if (obj2 != null)
                {
                    int num = y.IdCt;
                    int idCt = obj2.IdCt;
                    int num2 = (num > idCt) ? 1 : 0;
                    int num3 = (num < idCt) ? 1 : 0;
                    int num4 = checked(num2 - num3);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    num = y.filterId;
                    int idFilter = obj2.filterId;
                    num2 = ((num > idFilter) ? 1 : 0);
                    num3 = ((num < idFilter) ? 1 : 0);
                    int num5 = checked(num2 - num3);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    bool value = y.passes;
                    bool passes = obj2.passes;
                    // true counts as 1 and false as 0, so a record that passes sorts after a
                    // failing record with the same ids.
                    int num6 = (value ? 1 : 0) - (passes ? 1 : 0);
                    if (num6 < 0)
                    {
                        return num6;
                    }
                    if (num6 > 0)
                    {
                        return num6;
                    }
                    return 0;
                }
                return 1;
            }
            if ((object)obj2 != null)
            {
                return -1;
            }
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int num = 0;
            // Mixes the fields in the same way as ctPassesPatternServerSideNeg, in the order
            // passes, filterId, IdCt. Equal records therefore give equal hashes within one
            // process.
            num = -1640531527 + (this.passes ? 1 : 0) + ((num << 6) + (num >> 2));
            num = -1640531527 + this.filterId + ((num << 6) + (num >> 2));
            num = -1640531527 + this.IdCt + ((num << 6) + (num >> 2));
            return num;
        }

        public override sealed int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }
            sqlServerInterop.ctPassesOtherFilterServerSide ctPassesOtherFilterServerSide = obj as sqlServerInterop.ctPassesOtherFilterServerSide;
            // Equal only for the same record type with IdCt, filterId and passes all matching. An
            // object of any other type gives false instead of throwing.
            return ctPassesOtherFilterServerSide != null && (this.IdCt == ctPassesOtherFilterServerSide.IdCt && this.filterId == ctPassesOtherFilterServerSide.filterId && this.passes == ctPassesOtherFilterServerSide.passes);
        }

        public bool Equals(sqlServerInterop.ctPassesOtherFilterServerSide obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            return obj != null && (this.IdCt == obj.IdCt && this.filterId == obj.filterId && this.passes == obj.passes);
        }

        public override sealed bool Equals(object obj)
        {
            return this.Equals(obj as sqlServerInterop.ctPassesOtherFilterServerSide);
        }
    }

    /// <summary>
    /// Async body that completes at once, sending the unit result to the activation's success
    /// continuation. It holds no state, so the single Instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly sqlServerInterop.ReturnUnitAsync Instance = new sqlServerInterop.ReturnUnitAsync();
    }

    [Serializable]
    internal sealed class StartEmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal StartEmptyAsync()
        {
        }

        /// <summary>
        /// Each call returns a new async that wraps ReturnUnitAsync, which lets SequenceAsync2 end
        /// its chain with an async that completes with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            return AsyncPrimitives.MakeAsync<Unit>(sqlServerInterop.ReturnUnitAsync.Instance);
        }

        internal static readonly sqlServerInterop.StartEmptyAsync Instance = new sqlServerInterop.StartEmptyAsync();
    }

    /// <summary>
    /// Async body that starts computation and, once it succeeds with unit, invokes binder and
    /// continues with the async that binder returns. Exceptions or cancellation in computation pass
    /// through Bind to ctxt, and binder is not called.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class SequenceAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SequenceAsync2()
        {
        }

        /// <summary>
        /// Builds an async that awaits Tabbles_decl.bg() and then finishes. bg() itself is called
        /// when Invoke runs, not when the resulting async starts.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = sqlServerInterop.StartEmptyAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new sqlServerInterop.BindAsyncContinuation(computation, binder));
        }

        internal static readonly sqlServerInterop.SequenceAsync2 Instance = new sqlServerInterop.SequenceAsync2();
    }

    /// <summary>
    /// Has the same bind shape as BindAsyncContinuation. RunThenBindAsync uses it to join its first
    /// computation to SequenceAsync2.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class RunThenBindAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Function that RunThenBindAsync.Invoke calls with unit to get the first computation of
        /// its chain.
        /// </summary>
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        [DebuggerNonUserCode]
        internal RunThenBindAsync(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
        }

        /// <summary>
        /// The result runs the field's computation, then SequenceAsync2. The field function is
        /// invoked during this call, so an exception it throws surfaces here rather than inside the
        /// async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = sqlServerInterop.SequenceAsync2.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new sqlServerInterop.BindAsyncStep2(computation, binder));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassIdGetter
    {
        /// <summary>
        /// Returns the IdCtNum of a pass record. The method is static, so calling it allocates no
        /// closure object.
        /// </summary>
        internal static int Invoke(sqlServerInterop.ctPassesPatternServerSide x)
        {
            return x.IdCtNum;
        }
    }

    /// <summary>
    /// Final step for one DataRow: converts the row into a ctPassesPatternServerSide and stores it
    /// in the shared list.
    /// </summary>
    [Serializable]
    internal sealed class AddPassRowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public List<ctPassesPatternServerSide> ctpassesList;

        public DataRow row;

        [DebuggerNonUserCode]
        internal AddPassRowAsync(List<sqlServerInterop.ctPassesPatternServerSide> ctpassesList, DataRow r)
        {
            this.ctpassesList = ctpassesList;
            this.row = r;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg7)
        {
            // Each cast unboxes the column value and throws InvalidCastException when the value is
            // DBNull or of another type. An unknown column name throws from the DataRow indexer.
            // The arguments must stay in the order id, pattern, flag to match the constructor.
            sqlServerInterop.ctPassesPatternServerSide item = new sqlServerInterop.ctPassesPatternServerSide((int)row["idCt"], (string)row["pattern"], (bool)row["matchesPatternServerSide"]);
            // The list is the one held by the DataRowHandler that built this step, so rows are
            // added in the order their chains reach this line.
            this.ctpassesList.Add(item);
            // Zero is a unit async that is already complete, so the step ends once the row has
            // been added.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Joins Tabbles_decl.bg() to AddPassRowAsync inside ReadPassRowsAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed class ReadPassRowsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public List<ctPassesPatternServerSide> ctpassesList;

        public DataRow row;

        [DebuggerNonUserCode]
        internal ReadPassRowsAsync(List<sqlServerInterop.ctPassesPatternServerSide> ctpassesList, DataRow r)
        {
            this.ctpassesList = ctpassesList;
            this.row = r;
        }

        /// <summary>
        /// For one row, awaits Tabbles_decl.bg() and then runs AddPassRowAsync on that row. bg() is
        /// called when Invoke runs.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new sqlServerInterop.AddPassRowAsync(this.ctpassesList, this.row);
            return AsyncPrimitives.MakeAsync<Unit>(new sqlServerInterop.BindAsyncChain(computation, binder));
        }
    }

    /// <summary>
    /// Joins the computation built from DataRowHandler's function field to ReadPassRowsAsync for
    /// one row.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncTail(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Maps a DataRow to the async that records it. One instance holds the list that every row
    /// passed to it appends to.
    /// </summary>
    [Serializable]
    internal sealed class DataRowHandler : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public List<sqlServerInterop.ctPassesPatternServerSide> ctpassesList;

        [DebuggerNonUserCode]
        internal DataRowHandler(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, List<sqlServerInterop.ctPassesPatternServerSide> ctpassesList)
        {
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.ctpassesList = ctpassesList;
        }

        public override FSharpAsync<Unit> Invoke(DataRow r)
        {
            // The computation built from the field comes first, so the row is read and added only
            // after it completes. If it faults or is cancelled, Bind stops before
            // ReadPassRowsAsync runs, and the row is not added.
            FSharpAsync<Unit> computation = sqlServerInterop.ApplyDefaultAsync(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new sqlServerInterop.ReadPassRowsAsync(this.ctpassesList, r);
            return AsyncPrimitives.MakeAsync<Unit>(new sqlServerInterop.BindAsyncTail(computation, binder));
        }
    }
}

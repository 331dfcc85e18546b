/*
 * Turns query result tables into comment and who-tagged records, and joins them into a ctInfo
 * through F# async continuation objects. CtInfoWorkflow takes three tables and runs a For loop in
 * which CommentRowAdder appends one ctComment per comment row to a List it owns. Only after that
 * loop does it start the delayed CtInfoDelayedBuild, which holds the same List. CtInfoBindStep,
 * CtInfoBuilder and CtInfoSuccess form a bind chain that wraps a tabble list and a comment list
 * into a ctInfo. whoTagged gets field-by-field equality, ordering and hashing, and the last record
 * exposes maps of tabble relationships.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Tabbles_decl;

public static partial class sqlServerInterop
{
    public sealed partial class whoTagged : IEquatable<whoTagged>, IStructuralEquatable, IComparable<whoTagged>, IComparable, IStructuralComparable
    {
        public override string ToString()
        {
            // Uses F# structured "%+A" printf formatting, so the text comes from the F# runtime's
            // record rendering rather than from hand-written field concatenation.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<whoTagged, string>>(
                new PrintfFormat<FSharpFunc<whoTagged, string>, Unit, string, string, whoTagged>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by UserNameEmail, then WhenTagged, then TagId, then CtId; the first field that
        /// differs decides. A null instance sorts before any non-null one, and two nulls compare
        /// equal.
        /// </summary>
        public int CompareTo(whoTagged obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    // The option fields go through F# generic comparison, which handles a None
                    // (held as null) without a null dereference.
                    var num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        genericComparer, UserNameEmail, obj.UserNameEmail);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                    var num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        genericComparer2, WhenTagged, obj.WhenTagged);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
                    int num3 = TagId;
                    int num4 = obj.TagId;
                    // Builds -1, 0 or 1 from two tests instead of subtracting, so extreme ints
                    // cannot overflow; TagId 3 against 7 gives 0 - 1 = -1, and int.MaxValue
                    // against int.MinValue still gives 1.
                    int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                    int num6 = CtId;
                    int num7 = obj.CtId;
                    return ((num6 > num7) ? 1 : 0) - ((num6 < num7) ? 1 : 0);
                }
                // A null other instance sorts after this one, matching the rule that null sorts
                // first.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// A non-null argument of another type fails the cast with InvalidCastException; null goes
        /// through the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((whoTagged)obj);
        }
        /// <summary>
        /// Same field order as CompareTo(whoTagged), but the two option fields use the caller's
        /// comparer instead of the default one; the ints are always compared directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast throws InvalidCastException when obj is neither null nor a whoTagged.
            var obj2 = (whoTagged)obj;
            if (this != null)
            {
                if ((whoTagged)obj != null)
                {
                    var num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        comp, UserNameEmail, obj2.UserNameEmail);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    var num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        comp, WhenTagged, obj2.WhenTagged);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = TagId;
                    int num4 = obj2.TagId;
                    int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    int num6 = CtId;
                    int num7 = obj2.CtId;
                    return ((num6 > num7) ? 1 : 0) - ((num6 < num7) ? 1 : 0);
                }
                return 1;
            }
            if ((whoTagged)obj != null)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Mixes the same four fields that equality checks, so equal instances get equal hashes. It
        /// folds them in the reverse of comparison order: CtId, TagId, WhenTagged, UserNameEmail.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // num starts at 0, so this step is just the constant plus CtId; CtId 5 gives
                // -1640531522. Later steps shift the running value left by 6 and right by 2, and
                // overflow wraps silently because C# arithmetic is unchecked by default.
                num = -1640531527 + CtId + ((num << 6) + (num >> 2));
                num = -1640531527 + TagId + ((num << 6) + (num >> 2));
                // Option fields are hashed with the supplied comparer so that hashing agrees with
                // Equals(object, IEqualityComparer) under the same comparer.
                num = -1640531527 + (
                    LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, WhenTagged) + ((num << 6) + (num >> 2)));
                return -1640531527 + (
                    LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, UserNameEmail) + ((num << 6) + (num >> 2)));
            }
            return 0;
        }
        public sealed override int GetHashCode()
        {
            // Uses F#'s generic equality comparer, so this hash agrees with Equals(whoTagged) for
            // the option fields.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Returns false for any obj that is not a whoTagged, including null. Fields are checked in
        /// comparison order and the first mismatch ends the check.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var whoTagged = obj as whoTagged;
                if (whoTagged != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, UserNameEmail, whoTagged.UserNameEmail))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, WhenTagged, whoTagged.WhenTagged))
                        {
                            if (TagId == whoTagged.TagId)
                            {
                                return CtId == whoTagged.CtId;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        public bool Equals(whoTagged obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            if (obj == null)
            {
                return false;
            }
            // The option fields are compared with F# generic equality, so two None values count as
            // equal.
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(UserNameEmail, obj.UserNameEmail))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(WhenTagged, obj.WhenTagged))
            {
                return false;
            }
            if (TagId != obj.TagId)
            {
                return false;
            }
            return CtId == obj.CtId;
        }
        public sealed override bool Equals(object obj)
        {
            var whoTagged = obj as whoTagged;
            // A null or differently typed obj gives false without reaching the typed overload.
            return whoTagged != null && Equals(whoTagged);
        }
    }

    [Serializable]
    internal sealed class CommentRowAdder : FSharpFunc<DataRow, FSharpAsync<Unit>>
    {
        public List<ctComment> ccos;

        [DebuggerNonUserCode]
        internal CommentRowAdder(List<ctComment> ccos)
        {
            this.ccos = ccos;
        }

        public override FSharpAsync<Unit> Invoke(DataRow r)
        {
            // Each column is cast directly, so a DBNull in any of these seven columns throws
            // InvalidCastException and fails the whole loop.
            string commentTextTrunc = (string)r["commentTextTrunc"];
            DateTime dateCreated = (DateTime)r["dateCreated"];
            DateTime dateModified = (DateTime)r["dateModified"];
            int idUserAuthor = (int)r["idUserAuthor"];
            string userName = (string)r["userName"];
            int idTaggable = (int)r["idTaggable"];
            int idComment = (int)r["idComment"];
            // The constructor takes its arguments in a different order from the column reads
            // above: idComment comes second and idTaggable last.
            ctComment item = new ctComment(
                commentTextTrunc,
                idComment,
                userName,
                idUserAuthor,
                dateCreated,
                dateModified,
                idTaggable);
            ccos.Add(item);
            // Returns an already completed unit computation, because the work was done
            // synchronously by the Add above.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class WhoTaggedMapper
    {
        /// <summary>
        /// Converts one who-tagged row into a whoTagged. The two nullable columns become None,
        /// which F# stores as null, when the row holds DBNull.
        /// </summary>
        internal static whoTagged Invoke(DataRow r)
        {
            FSharpOption<string> item;
            if (r.IsNull("userNameEmailWhoTagged"))
            {
                item = null;
            }
            else
            {
                item = FSharpOption<string>.Some((string)r["userNameEmailWhoTagged"]);
            }
            FSharpOption<DateTime> item2;
            if (r.IsNull("whenTagged"))
            {
                item2 = null;
            }
            else
            {
                item2 = FSharpOption<DateTime>.Some((DateTime)r["whenTagged"]);
            }
            // idTag and idCt are cast without a null check, so the query must never return DBNull
            // in them.
            return new whoTagged(item, item2, (int)r["idTag"], (int)r["idCt"]);
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class WhoTaggedTagId
    {
        internal static int Invoke(whoTagged x)
        {
            return x.TagId;
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class GroupKeySelector
    {
        /// <summary>
        /// Projects a grouping to its int key; paired with the selector below it turns a group into
        /// a key and a representative element.
        /// </summary>
        internal static int Invoke(IGrouping<int, whoTagged> x)
        {
            return x.Key;
        }
    }
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal static class GroupFirstSelector
    {
        internal static whoTagged Invoke(IGrouping<int, whoTagged> x)
        {
            // Keeps only the first element of each group. Groups made by LINQ GroupBy always hold
            // at least one element, so First does not throw on them.
            return x.First<whoTagged>();
        }
    }
    [Serializable]
    internal sealed class DataRowsEnumerator : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DataRowCollection inputSequence;

        [DebuggerNonUserCode]
        internal DataRowsEnumerator(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }
    }
    /// <summary>
    /// Holds no state, so the single shared Instance below is enough for every caller.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNext : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal EnumeratorMoveNext()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNext Instance = new EnumeratorMoveNext();
    }
    [Serializable]
    internal sealed class EnumeratorCurrentRow : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal EnumeratorCurrentRow()
        {
        }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            // The cast throws if the enumerator yields something other than a DataRow; a
            // DataRowCollection enumerator yields only rows.
            return (DataRow)enumerator.Current;
        }

        internal static readonly EnumeratorCurrentRow Instance = new EnumeratorCurrentRow();
    }
    [Serializable]
    internal sealed class LogicalTabbleSuccess : FSharpFunc<AsyncActivation<logicalTabbleWithInitDataAndWhoAssignedIt>, AsyncReturn>
    {
        public logicalTabbleWithInitDataAndWhoAssignedIt ltia;

        [DebuggerNonUserCode]
        internal LogicalTabbleSuccess(logicalTabbleWithInitDataAndWhoAssignedIt ltia)
        {
            this.ltia = ltia;
        }

        public override AsyncReturn Invoke(AsyncActivation<logicalTabbleWithInitDataAndWhoAssignedIt> ctxt)
        {
            return AsyncActivation<logicalTabbleWithInitDataAndWhoAssignedIt>.Success(ctxt, ltia);
        }
    }
    [Serializable]
    internal sealed class LogicalTabbleAsync : FSharpFunc<Unit, FSharpAsync<logicalTabbleWithInitDataAndWhoAssignedIt>>
    {
        public logicalTabbleWithInitDataAndWhoAssignedIt ltia;

        [DebuggerNonUserCode]
        internal LogicalTabbleAsync(logicalTabbleWithInitDataAndWhoAssignedIt ltia)
        {
            this.ltia = ltia;
        }

        public override FSharpAsync<logicalTabbleWithInitDataAndWhoAssignedIt> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new LogicalTabbleSuccess(ltia));
        }
    }
    [Serializable]
    internal sealed class CtInfoSuccess : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ctInfo value;

        [DebuggerNonUserCode]
        internal CtInfoSuccess(ctInfo value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            return AsyncActivation<ctInfo>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class CtInfoBuilder : FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, FSharpAsync<ctInfo>>
    {
        public FSharpList<ctComment> ccos;
        [DebuggerNonUserCode]
        internal CtInfoBuilder(FSharpList<ctComment> ccos)
        {
            this.ccos = ccos;
        }

        public override FSharpAsync<ctInfo> Invoke(FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> tabblesWithInitDataAndWhoTagged)
        {
            var res = new ctInfo(tabblesWithInitDataAndWhoTagged, ccos);
            return AsyncPrimitives.MakeAsync(new CtInfoSuccess(res));
        }
    }
    [Serializable]
    internal sealed class CtInfoBindStep : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, FSharpAsync<ctInfo>> binder;

        [DebuggerNonUserCode]
        internal CtInfoBindStep(FSharpAsync<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>> computation, FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, FSharpAsync<ctInfo>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            // Runs computation first and passes its result to binder; binder's async becomes the
            // result of this step.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
    [Serializable]
    internal sealed partial class CtInfoDelayedBuild : FSharpFunc<Unit, FSharpAsync<ctInfo>>
    {
        public DataTable dtInitData;
        public DataTable dtWhoTagged;
        public List<ctComment> ccos;

        [DebuggerNonUserCode]
        internal CtInfoDelayedBuild(DataTable dtInitData, DataTable dtWhoTagged, List<ctComment> ccos)
        {
            this.dtInitData = dtInitData;
            this.dtWhoTagged = dtWhoTagged;
            this.ccos = ccos;
        }
    }
    [Serializable]
    internal sealed class CtInfoComputation : FSharpFunc<Unit, FSharpAsync<ctInfo>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ctInfo> computation2;

        [DebuggerNonUserCode]
        internal CtInfoComputation(FSharpAsync<ctInfo> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt computation, so it can serve as
        /// the continuation after the comment loop.
        /// </summary>
        public override FSharpAsync<ctInfo> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
    [Serializable]
    internal sealed class CtInfoSequenceStep : FSharpFunc<AsyncActivation<ctInfo>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<ctInfo>> part2;

        [DebuggerNonUserCode]
        internal CtInfoSequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ctInfo>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInfo> ctxt)
        {
            // Sequencing: part2 is called only after computation1 has finished, which is what
            // makes the comment list complete before the build step reads it.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    [Serializable]
    internal sealed class CtInfoWorkflow : FSharpFunc<Unit, FSharpAsync<ctInfo>>
    {
        public DataTable[] dataTables;

        [DebuggerNonUserCode]
        internal CtInfoWorkflow(DataTable[] dataTables)
        {
            this.dataTables = dataTables;
        }

        /// <summary>
        /// Nothing here reads the tables yet; it only builds the async that will. The rows are read
        /// when the returned computation is started.
        /// </summary>
        public override FSharpAsync<ctInfo> Invoke(Unit unitVar)
        {
            // The array must hold at least three tables in this order: init data, who-tagged,
            // comments. A shorter array throws IndexOutOfRangeException.
            DataTable dtInitData = dataTables[0];
            DataTable dtWhoTagged = dataTables[1];
            DataTable dtComments = dataTables[2];
            // A fresh list on each Invoke is the only state shared between the comment loop and
            // the later build step.
            List<ctComment> list = new List<ctComment>();
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder
                .For(dtComments.AsEnumerable(), new CommentRowAdder(list));
            // Delay postpones running CtInfoDelayedBuild until it is reached in sequence, rather
            // than running it now while the list is still empty.
            FSharpAsync<ctInfo> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                new CtInfoDelayedBuild(dtInitData, dtWhoTagged, list));
            FSharpFunc<Unit, FSharpAsync<ctInfo>> part = new CtInfoComputation(computation2);
            return AsyncPrimitives.MakeAsync(new CtInfoSequenceStep(computation, part));
        }
    }
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class suggestedTabblesCalculationOutputIntermediate : IEquatable<suggestedTabblesCalculationOutputIntermediate>, IStructuralEquatable
    {
        /// <summary>
        /// Maps each logical tabble to the set of its logical children; stcChildrenOfAk exposes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> LogicalChildrenMap;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<phTabble, HashSet<phTabble>> PhChildren;
        /// <summary>
        /// Maps each physical tabble to the logical tabbles that are its parents.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<phTabble, HashSet<logicalTabbleWithInitData>> PhParents;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> LogicalParents;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<logicalTabbleWithInitData> LogicalTabbles;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<phTabble> PhTabbles;
        /// <summary>
        /// Separate from PhTabbles; holds the physical tabbles that are in the workspace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<phTabble> PhTabblesInWs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Dictionary<phTabble, initTabbleElementData> PhInitData;

        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller that changes it changes this
        /// record's state.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> stcChildrenOfAk
        {
            [DebuggerNonUserCode]
            get
            {
                return LogicalChildrenMap;
            }
        }
    }
}

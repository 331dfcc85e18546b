/*
 * Turns the DataTables of a query result into the F# values the tagging logic uses, and defines
 * two records that note who assigned a tag and when. DataTablesUsersAsync reads three tables into
 * users, user-group pairs and groups. DataTablesLogicalRulesAsync reads five tables and joins
 * paths, patterns, tags and colours to each rule by id. Both are function objects whose Invoke
 * reads every row at once and returns an async that only hands the finished value back through a
 * small result class. The two records compare field by field in declaration order.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Data.SqlClient;
using System.Data;
using static Tabbles_decl;

public static partial class sqlServerInterop
{
    internal sealed partial class RowSeqAdvancer : FSharpFunc<IEnumerator, bool>
    {
        /// <summary>
        /// Shared instance handed to EnumerateFromFunctions as the move step when the group table
        /// is walked.
        /// </summary>
        internal static readonly RowSeqAdvancer Instance = new RowSeqAdvancer();
    }

    /// <summary>
    /// Read step for the group table: casts the enumerator's current item to DataRow. The cast
    /// holds because a DataRowCollection enumerates DataRow objects. It keeps no state, so one
    /// Instance is shared.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqSelector : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqSelector() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqSelector Instance = new RowSeqSelector();
    }

    /// <summary>
    /// Body of an async that finishes at once: Invoke passes the stored value to the success
    /// continuation without waiting or doing other work, so the value must be complete when this
    /// object is built.
    /// </summary>
    [Serializable]
    internal sealed class UsersInfoAsyncResult : FSharpFunc<AsyncActivation<usersInfoForSupervisor>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UsersInfoAsyncResult(usersInfoForSupervisor value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<usersInfoForSupervisor> ctxt)
        {
            return AsyncActivation<usersInfoForSupervisor>.Success(ctxt, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly usersInfoForSupervisor value;
    }

    /// <summary>
    /// Takes a unit argument and builds the supervisor view of users and groups from an array of
    /// tables that is already filled. The array must hold at least three tables, or the indexing in
    /// Invoke throws.
    /// </summary>
    [Serializable]
    internal sealed class DataTablesUsersAsync : FSharpFunc<Unit, FSharpAsync<usersInfoForSupervisor>>
    {
        [DebuggerNonUserCode]
        internal DataTablesUsersAsync(DataTable[] dts)
        {
            this.DataTables = dts;
        }

        /// <summary>
        /// The first table holds the users (idUser, usernameEmail, their permission flags and
        /// activationKey), the second which user belongs to which group (idUser, idGroup, admin)
        /// and the third the groups (idGroup, name).
        /// </summary>
        public override FSharpAsync<usersInfoForSupervisor> Invoke(Unit unitVar)
        {
            // Each list is built eagerly with ListModule.OfSeq, so every row is read while Invoke
            // runs and not later when the async is started. Later changes to the tables do not
            // reach the result. A DBNull in idUser or usernameEmail makes the cast throw
            // InvalidCastException, while activationKey goes through stringOptionOfObj.
            FSharpList<userInfoForSupervisor> users = ListModule.OfSeq(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowEnumeratorFactory4(DataTables[0].Rows), EnumeratorMoveNext2.Instance, CurrentRowAccessor.Instance).Select(r =>
                new userInfoForSupervisor((int)r["idUser"], (string)r["usernameEmail"], boolOfObjIntOrByte(r, "isSupervisor"), boolOfObjIntOrByte(r, "canCreateTags"), boolOfObjIntOrByte(r, "canShareTags"), boolOfObjIntOrByte(r, "canTagFiles"), boolOfObjIntOrByte(r, "canUntagFiles"), boolOfObjIntOrByte(r, "canDeleteTags"), boolOfObjIntOrByte(r, "canRenameTags"), stringOptionOfObj(r["activationKey"]), boolOfObjIntOrByte(r, "canMoveSharedTags"))));
            // Gives one pair per membership row, in table order, so a user in two groups yields
            // two pairs. Nothing here checks that idUser or idGroup exists in the other two
            // tables.
            FSharpList<userGroupPair> pairs = ListModule.OfSeq(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowEnumeratorSource2(DataTables[1].Rows), EnumeratorAdvance.Instance, CurrentRowSelector3.Instance).Select(r =>
                new userGroupPair((int)r["idUser"], (int)r["idGroup"], boolOfObjIntOrByte(r, "admin"))));
            // Groups keep the row order of the third table. The name column is cast straight to
            // string, so a DBNull name throws.
            FSharpList<groupInfoForSupervisor> groups = ListModule.OfSeq(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowEnumeratorProvider2(DataTables[2].Rows), RowSeqAdvancer.Instance, RowSeqSelector.Instance).Select(r =>
                new groupInfoForSupervisor((string)r["name"], (int)r["idGroup"])));
            // The three lists are bundled only after all of them are built, so a bad row in any
            // table surfaces as an exception from Invoke itself rather than from the async.
            return AsyncPrimitives.MakeAsync(new UsersInfoAsyncResult(new usersInfoForSupervisor(users, pairs, groups)));
        }

        /// <summary>
        /// Holds the caller's array itself, not a copy. It is read only when Invoke runs.
        /// </summary>
        public readonly DataTable[] DataTables;
    }

    /// <summary>
    /// Enumerator factory for EnumerateFromFunctions. Each call asks the row collection for a new
    /// enumerator, so every walk of the resulting sequence starts again at the first row.
    /// </summary>
    [Serializable]
    internal sealed class RowCollectionEnumerable : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerNonUserCode]
        internal RowCollectionEnumerable(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly DataRowCollection inputSequence;
    }

    /// <summary>
    /// Move step: advances the enumerator and reports whether a row is left. A false return ends
    /// the sequence.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqMoveNext : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal RowSeqMoveNext() { }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly RowSeqMoveNext Instance = new RowSeqMoveNext();
    }

    /// <summary>
    /// Read step: casts the current item to DataRow. It is stateless, so the single Instance is
    /// shared.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqCurrent : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqCurrent() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqCurrent Instance = new RowSeqCurrent();
    }

    /// <summary>
    /// The same factory as RowCollectionEnumerable, used for the paths table at index 1.
    /// </summary>
    [Serializable]
    internal sealed class RowCollectionEnumerableAlt : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerNonUserCode]
        internal RowCollectionEnumerableAlt(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly DataRowCollection inputSequence;
    }

    /// <summary>
    /// Move step for the paths table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqMoveNextAlt : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal RowSeqMoveNextAlt() { }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly RowSeqMoveNextAlt Instance = new RowSeqMoveNextAlt();
    }

    /// <summary>
    /// Read step for the paths table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqCurrentAlt : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqCurrentAlt() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqCurrentAlt Instance = new RowSeqCurrentAlt();
    }

    /// <summary>
    /// Enumerator factory for the patterns table at index 2.
    /// </summary>
    [Serializable]
    internal sealed class RowCollectionEnumerableAlt2 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerNonUserCode]
        internal RowCollectionEnumerableAlt2(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly DataRowCollection inputSequence;
    }

    /// <summary>
    /// Move step for the patterns table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqMoveNextAlt2 : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal RowSeqMoveNextAlt2() { }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly RowSeqMoveNextAlt2 Instance = new RowSeqMoveNextAlt2();
    }

    /// <summary>
    /// Read step for the patterns table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqCurrentAlt2 : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqCurrentAlt2() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqCurrentAlt2 Instance = new RowSeqCurrentAlt2();
    }

    /// <summary>
    /// Enumerator factory for the tags table at index 3.
    /// </summary>
    [Serializable]
    internal sealed class RowCollectionEnumerableAlt3 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerNonUserCode]
        internal RowCollectionEnumerableAlt3(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly DataRowCollection inputSequence;
    }

    /// <summary>
    /// Move step for the tags table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqMoveNextAlt3 : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal RowSeqMoveNextAlt3() { }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly RowSeqMoveNextAlt3 Instance = new RowSeqMoveNextAlt3();
    }

    /// <summary>
    /// Read step for the tags table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqCurrentAlt3 : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqCurrentAlt3() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqCurrentAlt3 Instance = new RowSeqCurrentAlt3();
    }

    /// <summary>
    /// Enumerator factory for the tag colour table at index 4.
    /// </summary>
    [Serializable]
    internal sealed class RowCollectionEnumerableAlt4 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerNonUserCode]
        internal RowCollectionEnumerableAlt4(DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return inputSequence.GetEnumerator();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly DataRowCollection inputSequence;
    }

    /// <summary>
    /// Move step for the tag colour table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqMoveNextAlt4 : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode]
        internal RowSeqMoveNextAlt4() { }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly RowSeqMoveNextAlt4 Instance = new RowSeqMoveNextAlt4();
    }

    /// <summary>
    /// Read step for the tag colour table.
    /// </summary>
    [Serializable]
    internal sealed class RowSeqCurrentAlt4 : FSharpFunc<IEnumerator, DataRow>
    {
        [DebuggerNonUserCode]
        internal RowSeqCurrentAlt4() { }

        public override DataRow Invoke(IEnumerator enumerator)
        {
            return (DataRow)enumerator.Current;
        }

        internal static readonly RowSeqCurrentAlt4 Instance = new RowSeqCurrentAlt4();
    }

    /// <summary>
    /// Async body that completes at once with the finished rule list, in the same way
    /// UsersInfoAsyncResult does for users.
    /// </summary>
    [Serializable]
    internal sealed class LogicalRulesAsyncResult : FSharpFunc<AsyncActivation<FSharpList<logicalRule>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal LogicalRulesAsyncResult(FSharpList<logicalRule> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<logicalRule>> ctxt)
        {
            return AsyncActivation<FSharpList<logicalRule>>.Success(ctxt, value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpList<logicalRule> value;
    }

    /// <summary>
    /// Takes a unit argument and builds every logical rule from an array of at least five tables.
    /// Child rows are joined to their rule in memory.
    /// </summary>
    [Serializable]
    internal sealed class DataTablesLogicalRulesAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<logicalRule>>>
    {
        [DebuggerNonUserCode]
        internal DataTablesLogicalRulesAsync(DataTable[] dts)
        {
            this.DataTables = dts;
        }

        /// <summary>
        /// The five tables of the rules: the rules themselves (the columns of
        /// datatableAddColumnsForAtrule4), their paths, their patterns and their tags (the columns of
        /// datatableAddColumnsForAtrulePath, ...Pattern and ...Tag, joined on id_atrule), and the
        /// colours of those tags (datatableAddColumnsForTagWithColor). Rules come back in the order
        /// of the first table.
        /// </summary>
        public override FSharpAsync<FSharpList<logicalRule>> Invoke(Unit unitVar)
        {
            // Left lazy: a new enumerator is taken when the foreach below walks it, and that
            // foreach is its only walk.
            IEnumerable<DataRow> rules = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowCollectionEnumerable(DataTables[0].Rows), RowSeqMoveNext.Instance, RowSeqCurrent.Instance);
            // ToLookup reads the whole table right away. A rule id with no rows gives an empty
            // group, not an error, so rules without paths, patterns or tags are still built.
            ILookup<int, DataRow> pathsOfRule = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowCollectionEnumerableAlt(DataTables[1].Rows), RowSeqMoveNextAlt.Instance, RowSeqCurrentAlt.Instance).ToLookup(r => (int)r["id_atrule"]);
            ILookup<int, DataRow> patternsOfRule = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowCollectionEnumerableAlt2(DataTables[2].Rows), RowSeqMoveNextAlt2.Instance, RowSeqCurrentAlt2.Instance).ToLookup(r => (int)r["id_atrule"]);
            ILookup<int, DataRow> tagsOfRule = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowCollectionEnumerableAlt3(DataTables[3].Rows), RowSeqMoveNextAlt3.Instance, RowSeqCurrentAlt3.Instance).ToLookup(r => (int)r["id_atrule"]);
            // Holds a colour per tag, keyed on tag name and owner id. The indexer is used rather
            // than Add, so a later row for the same tag overwrites an earlier one instead of
            // throwing. A lookup below only hits if phTag treats two separately built instances
            // with equal name and owner as equal.
            Dictionary<phTag, System.Windows.Media.Color> colorOfTag = new Dictionary<phTag, System.Windows.Media.Color>();
            foreach (DataRow r in Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.EnumerateFromFunctions<IEnumerator, DataRow>(new RowCollectionEnumerableAlt4(DataTables[4].Rows), RowSeqMoveNextAlt4.Instance, RowSeqCurrentAlt4.Instance))
            {
                // The r, g and b values are unboxed to byte, so each column must come back as a
                // byte. An int or a DBNull there throws InvalidCastException.
                colorOfTag[new phTag((string)r["tagName"], (int)r["tagIdOwner"])] = System.Windows.Media.Color.FromRgb((byte)r["r"], (byte)r["g"], (byte)r["b"]);
            }
            List<logicalRule> result = new List<logicalRule>();
            foreach (DataRow r in rules)
            {
                int id = (int)r["id"];
                // Null stands for None. It stays None when the rule has no path row.
                FSharpOption<rulePath> path = null;
                // If several path rows share the rule id, each one overwrites the last, so the
                // last row in table order is kept. Example: rows for paths A then B give Some(B).
                foreach (DataRow p in pathsOfRule[id])
                {
                    path = FSharpOption<rulePath>.Some(new rulePath((string)p["path"], (string)p["diskId"], boolOfObjIntOrByte(p, "match_subfolders")));
                }
                // Pattern rows are split by the neg flag: rows that read false go to patterns and
                // rows that read true go to patternsNeg, each in table order. Example: three rows
                // where only the second reads true give two positive patterns and one negative.
                // The group is walked once for each list.
                FSharpList<string> patterns = ListModule.OfSeq(patternsOfRule[id].Where(p => !boolOfObjIntOrByte(p, "neg")).Select(p => (string)p["pattern"]));
                FSharpList<string> patternsNeg = ListModule.OfSeq(patternsOfRule[id].Where(p => boolOfObjIntOrByte(p, "neg")).Select(p => (string)p["pattern"]));
                // A tag with no colour row falls back to Gray rather than failing.
                FSharpList<logicalTagWithColor> tags = ListModule.OfSeq(tagsOfRule[id].Select(t =>
                {
                    phTag tag = new phTag((string)t["tagName"], (int)t["tagIdOwner"]);
                    System.Windows.Media.Color col;
                    return new logicalTagWithColor(tag, colorOfTag.TryGetValue(tag, out col) ? col : System.Windows.Media.Colors.Gray);
                }));
                // The positive and the negative ruPattern each take their own four flags from the
                // rule row, in the order whole word, file path, file name, file content.
                result.Add(new logicalRule(
                    (int)r["id_user_owner"],
                    path,
                    stringOptionOfObj(r["regexp"]),
                    tags,
                    new ruPattern(patterns, boolOfObjIntOrByte(r, "pattern_match_whole_word"), boolOfObjIntOrByte(r, "pattern_search_in_file_path"), boolOfObjIntOrByte(r, "pattern_search_in_file_name"), boolOfObjIntOrByte(r, "pattern_search_in_file_content")),
                    new ruPattern(patternsNeg, boolOfObjIntOrByte(r, "pattern_neg_match_whole_word"), boolOfObjIntOrByte(r, "pattern_neg_search_in_file_path"), boolOfObjIntOrByte(r, "pattern_neg_search_in_file_name"), boolOfObjIntOrByte(r, "pattern_neg_search_in_file_content")),
                    stringOptionOfObj(r["pattern_end"]),
                    boolOfObjIntOrByte(r, "show_popup"),
                    stringOptionOfObj(r["name"]),
                    r.IsNull("regexp_in_content") ? null : FSharpOption<bool>.Some(boolOfObjIntOrByte(r, "regexp_in_content")),
                    IntOption(r, "startYear"), IntOption(r, "startMonth"), IntOption(r, "startDay"),
                    IntOption(r, "endYear"), IntOption(r, "endMonth"), IntOption(r, "endDay")));
            }
            // The rules are collected in a List in the order of the rule table and converted once,
            // so the F# list keeps that order.
            return AsyncPrimitives.MakeAsync(new LogicalRulesAsyncResult(ListModule.OfSeq(result)));
        }

        /// <summary>
        /// DBNull gives None. Any other value is unboxed to int, so a column holding another
        /// numeric type throws. It is used for the six start and end date parts, and each part is
        /// optional on its own.
        /// </summary>
        private static FSharpOption<int> IntOption(DataRow r, string column)
        {
            return r.IsNull(column) ? null : FSharpOption<int>.Some((int)r[column]);
        }

        /// <summary>
        /// Holds the caller's array itself. It is read only when Invoke runs.
        /// </summary>
        public readonly DataTable[] DataTables;
    }

    /// <summary>
    /// Immutable record of one tag assignment: the tag id, an optional user and time of tagging,
    /// and twIdCt. Equality, ordering and hashing all use the same four fields, so records that are
    /// equal also hash alike and compare as 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class tagAndWhoAssignedIt : IEquatable<tagAndWhoAssignedIt>, IStructuralEquatable, IComparable<tagAndWhoAssignedIt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backs twIdTag. It is the first key in ordering and the last value mixed into the hash.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly int tagId;

        /// <summary>
        /// Backs twUserNameEmailWhoTagged. Null is None, and None sorts before any Some.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly FSharpOption<string> taggedBy;

        /// <summary>
        /// Backs twWhenTagged. Like taggedBy, null means None.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly FSharpOption<DateTime> taggedAt;

        /// <summary>
        /// Backs twIdCt. It is the last tie-breaker in ordering and the first value mixed into the
        /// hash.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly int ctId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int twIdTag
        {
            [DebuggerNonUserCode]
            get
            {
                return this.tagId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> twUserNameEmailWhoTagged
        {
            [DebuggerNonUserCode]
            get
            {
                return this.taggedBy;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> twWhenTagged
        {
            [DebuggerNonUserCode]
            get
            {
                return this.taggedAt;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int twIdCt
        {
            [DebuggerNonUserCode]
            get
            {
                return this.ctId;
            }
        }

        /// <summary>
        /// Stores the four values as given, with no checks. A null option means None.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(tagAndWhoAssignedIt))]
        public tagAndWhoAssignedIt(int twIdTag, FSharpOption<string> twUserNameEmailWhoTagged, FSharpOption<DateTime> twWhenTagged, int twIdCt)
        {
            this.tagId = twIdTag;
            this.taggedBy = twUserNameEmailWhoTagged;
            this.taggedAt = twWhenTagged;
            this.ctId = twIdCt;
        }

        /// <summary>
        /// Renders the record with the F# %+A format, which prints its field names and values.
        /// </summary>
        public override string ToString()
        {
            PrintfFormat<FSharpFunc<tagAndWhoAssignedIt,string>, Unit, string, string, tagAndWhoAssignedIt> expr_05 = new PrintfFormat<FSharpFunc<tagAndWhoAssignedIt,string>, Unit, string, string, tagAndWhoAssignedIt>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tagAndWhoAssignedIt, string>>(expr_05).Invoke(this);
        }

        /// <summary>
        /// Orders by tagId, then who tagged, then when, then twIdCt, and the first field that
        /// differs decides. A null record sorts before any non-null one, and two nulls compare
        /// equal.
        /// </summary>
        public int CompareTo(tagAndWhoAssignedIt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer gComparer = LanguagePrimitives.GenericComparer;
                    // Tag ids are compared first. Only a tie moves on to the next field.
                    int num = Operators.Compare(this.tagId, obj.tagId);
                    int num2 = num;
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    // Under F# generic comparison, None sorts below Some and strings compare
                    // ordinally. Example: (5, None, ...) sorts before (5, Some x, ...) whatever x
                    // is.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.taggedBy, obj.taggedBy);
                    int num3 = num;
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, this.taggedAt, obj.taggedAt);
                    int num4 = num;
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    gComparer = LanguagePrimitives.GenericComparer;
                    // ctId decides only when the other three fields are all equal.
                    return Operators.Compare(this.ctId, obj.ctId);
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
        /// The cast throws InvalidCastException for an object of another type. A null argument
        /// passes through, and this record sorts after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((tagAndWhoAssignedIt)obj);
        }

        /// <summary>
        /// Uses the same key order as the typed CompareTo, but the option fields use the comparer
        /// passed in, while the ints are compared directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            tagAndWhoAssignedIt tagAndWhoAssignedIt = (tagAndWhoAssignedIt)obj;
            if (this != null)
            {
                if ((tagAndWhoAssignedIt)obj != null)
                {
                    int num = Operators.Compare(this.tagId, tagAndWhoAssignedIt.tagId);
                    int num2 = num;
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.taggedBy, tagAndWhoAssignedIt.taggedBy);
                    int num3 = num;
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.taggedAt, tagAndWhoAssignedIt.taggedAt);
                    int num4 = num;
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    return Operators.Compare(this.ctId, tagAndWhoAssignedIt.ctId);
                }
                return 1;
            }
            if ((tagAndWhoAssignedIt)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Mixes the fields in reverse order, ctId first and tagId last. Each step adds the
        /// field to shifted copies of the running value. Starting from 0, the first step gives
        /// -1640531527 + ctId, so ctId 3 gives -1640531524. Sums wrap rather than throw in
        /// the default unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (this.ctId + ((num << 6) + (num >> 2)));
                // Each later field is folded in the same way as ctId, so the order matters.
                // Swapping the values of two fields usually changes the hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.taggedAt) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.taggedBy) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.tagId + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        /// <summary>
        /// Hashes with the F# generic equality comparer over the same four fields that Equals
        /// checks.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Any object that is not a tagAndWhoAssignedIt, including null, gives false. Otherwise the
        /// fields are checked in order, and the first mismatch ends the check.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                tagAndWhoAssignedIt tagAndWhoAssignedIt = obj as tagAndWhoAssignedIt;
                if (tagAndWhoAssignedIt != null)
                {
                    if (this.tagId == tagAndWhoAssignedIt.tagId)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.taggedBy, tagAndWhoAssignedIt.taggedBy))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.taggedAt, tagAndWhoAssignedIt.taggedAt))
                            {
                                return this.ctId == tagAndWhoAssignedIt.ctId;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Checks the fields one by one with F# equality on the option fields, so two None values
        /// count as equal.
        /// </summary>
        public bool Equals(tagAndWhoAssignedIt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (this.tagId == obj.tagId)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.taggedBy, obj.taggedBy))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.taggedAt, obj.taggedAt))
                            {
                                return this.ctId == obj.ctId;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Passes to the typed Equals after an as cast, so null or an object of another type gives
        /// false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            tagAndWhoAssignedIt tagAndWhoAssignedIt = obj as tagAndWhoAssignedIt;
            if (tagAndWhoAssignedIt != null)
            {
                return this.Equals(tagAndWhoAssignedIt);
            }
            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class phTabbleAndWhoAssignedIt : IEquatable<phTabbleAndWhoAssignedIt>, IStructuralEquatable, IComparable<phTabbleAndWhoAssignedIt>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backs pwTabble. It is the first key in ordering and is compared through phTabble's own
        /// structural CompareTo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly phTabble tabble;

        /// <summary>
        /// Backs pwUserNameEmailWhoTagged. Null is None, and None sorts before any Some.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly FSharpOption<string> AssignedUser;

        /// <summary>
        /// Backs pwWhenTagged, the last key in ordering.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        internal readonly FSharpOption<DateTime> taggedAt;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public phTabble pwTabble
        {
            [DebuggerNonUserCode]
            get
            {
                return this.tabble;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> pwUserNameEmailWhoTagged
        {
            [DebuggerNonUserCode]
            get
            {
                return this.AssignedUser;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> pwWhenTagged
        {
            [DebuggerNonUserCode]
            get
            {
                return this.taggedAt;
            }
        }

        /// <summary>
        /// Stores the three values as given, with no checks. A null option means None.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(phTabbleAndWhoAssignedIt))]
        public phTabbleAndWhoAssignedIt(phTabble pwTabble, FSharpOption<string> pwUserNameEmailWhoTagged, FSharpOption<DateTime> pwWhenTagged)
        {
            this.tabble = pwTabble;
            this.AssignedUser = pwUserNameEmailWhoTagged;
            this.taggedAt = pwWhenTagged;
        }

        /// <summary>
        /// Renders the record with %+A, which prints its field names and values.
        /// </summary>
        public override string ToString()
        {
            PrintfFormat<FSharpFunc<phTabbleAndWhoAssignedIt,string>, Unit, string, string, phTabbleAndWhoAssignedIt> expr_05 = new PrintfFormat<FSharpFunc<phTabbleAndWhoAssignedIt,string>, Unit, string, string, phTabbleAndWhoAssignedIt>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<phTabbleAndWhoAssignedIt, string>>(expr_05).Invoke(this);
        }

        /// <summary>
        /// Orders by tabble, then by who tagged, then by when, and the first difference decides. A
        /// null argument sorts below this record.
        /// </summary>
        public int CompareTo(phTabbleAndWhoAssignedIt obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer gComparer = LanguagePrimitives.GenericComparer;
                    // Passes the F# generic comparer down, so the fields inside tabble compare the
                    // same way as the option fields here.
                    int num = this.tabble.CompareTo(obj.tabble, gComparer);
                    int num2 = num;
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.AssignedUser, obj.AssignedUser);
                    int num3 = num;
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    // The time is the last key, so its result is returned as it is.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, this.taggedAt, obj.taggedAt);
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
        /// The cast throws InvalidCastException for an object of another type. A null argument
        /// sorts below this record.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((phTabbleAndWhoAssignedIt)obj);
        }
    }
}

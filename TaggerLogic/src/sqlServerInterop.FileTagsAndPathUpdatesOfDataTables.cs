/*
 * Turns query results held in ADO.NET DataTables into F# lists of tagged files or ctInDbFormat
 * items, wrapped as already-completed asyncs. It also defines two record types with value equality
 * and ordering: tagWithIdFile for a single tag row and pathUpdated for a path change. Each loader
 * reads its rows through a trio of small function objects: one creates an enumerator over a
 * DataRowCollection, one advances it, and one casts Current to a DataRow.
 * RuntimeHelpers.EnumerateFromFunctions joins each trio into a sequence. All row reading and
 * conversion happens when Invoke runs, so any exception surfaces there and not later when the
 * async runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Concurrent;
using static Tabbles_decl;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using CompilationMappingAttribute = Microsoft.FSharp.Core.CompilationMappingAttribute;
using SourceConstructFlags = Microsoft.FSharp.Core.SourceConstructFlags;
using DebuggerBrowsableAttribute = System.Diagnostics.DebuggerBrowsableAttribute;
using DebuggerBrowsableState = System.Diagnostics.DebuggerBrowsableState;
using DebuggerNonUserCodeAttribute = System.Diagnostics.DebuggerNonUserCodeAttribute;

public static partial class sqlServerInterop
{
    public sealed partial class tagWithIdFile : global::System.IEquatable<tagWithIdFile>, global::System.Collections.IStructuralEquatable, IComparable<tagWithIdFile>, IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Formats with the F# "%+A" structured printer, which writes the record with its field
        /// names, for logging and debugging.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<tagWithIdFile, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<tagWithIdFile, string>, Unit, string, string, tagWithIdFile>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by TagName, then TagIdOwner, then FileIdValue, and the first field that differs decides. TagName
        /// uses ordinal, culture-independent comparison. These are the same fields Equals checks,
        /// so a result of 0 always coincides with Equals returning true.
        /// </summary>
        public int CompareTo(tagWithIdFile obj)
        {
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals(obj, null)
                    ? 0
                    : -1;
            }
            else
            {
                if ((object)obj != null)
                {
                    // CompareOrdinal puts a null TagName before any non-null name, and two null
                    // names compare equal here, so nulls cannot throw at this step.
                    var compare = string.CompareOrdinal(this.TagName, obj.TagName);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    else
                    {
                        if (compare > 0)
                        {
                            return compare;
                        }
                        else
                        {
                            // Reached only when the names are equal. Example: both names "work",
                            // TagIdOwner 3 against 7, so this returns a negative value and
                            // FileIdValue is never looked at.
                            compare = Operators.Compare(this.TagIdOwner, obj.TagIdOwner);
                            if (compare < 0)
                            {
                                return compare;
                            }
                            else
                            {
                                if (compare > 0)
                                {
                                    return compare;
                                }
                                else
                                {
                                    return Operators.Compare(this.FileIdValue, obj.FileIdValue);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any instance sorts after a null argument.
                    return 1;
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type, while a null obj casts
        /// to null and so makes the typed overload return 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((tagWithIdFile)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted, and the order matches the typed CompareTo field
        /// for field. A non-null obj of another type throws InvalidCastException at the cast above.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            var tupledArg = ((tagWithIdFile)obj);
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals((tagWithIdFile)obj, null)
                    ? 0
                    : -1;
            }
            else
            {
                if ((tagWithIdFile)obj != null)
                {
                    var compare = string.CompareOrdinal(this.TagName, tupledArg.TagName);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    else
                    {
                        if (compare > 0)
                        {
                            return compare;
                        }
                        else
                        {
                            compare = Operators.Compare(this.TagIdOwner, tupledArg.TagIdOwner);
                            if (compare < 0)
                            {
                                return compare;
                            }
                            else
                            {
                                if (compare > 0)
                                {
                                    return compare;
                                }
                                else
                                {
                                    return Operators.Compare(this.FileIdValue, tupledArg.FileIdValue);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// The comparer argument is ignored. Because the hash uses exactly the three fields that
        /// Equals compares, equal records always hash alike, which is what dictionaries and
        /// ToLookup depend on.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (object.ReferenceEquals(this, null))
            {
                return 0;
            }
            else
            {
                // Fields are folded in the reverse of the comparison order: FileIdValue, then TagIdOwner, then
                // TagName. Each step shifts the running value, adds a fixed constant, and then adds
                // the field. Example with FileIdValue = 5: the first step gives -1640531527 + (0 + 0) + 5
                // = -1640531522. Overflow wraps silently in the default unchecked context, which
                // does no harm to a hash.
                var hashResult = 0;
                hashResult = (-1640531527 + ((hashResult << 6) + (hashResult >> 2)) + this.FileIdValue);
                hashResult = (-1640531527 + ((hashResult << 6) + (hashResult >> 2)) + this.TagIdOwner);
                // A null TagName hashes to 0 through the default string comparer instead of
                // throwing.
                hashResult = (-1640531527 + ((hashResult << 6) + (hashResult >> 2)) + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.TagName));
                return hashResult;
            }
        }

        /// <summary>
        /// Sends the plain override through the comparer-taking overload so both give the same
        /// value.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer argument is ignored here too. An obj that is null or of another type yields
        /// false.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals(obj, null);
            }
            else
            {
                var tupledArg = obj as tagWithIdFile;
                if ((object)tupledArg != null)
                {
                    // TagName equality is ordinal, matching the ordinal ordering in CompareTo. The
                    // chain stops at the first field that differs.
                    return string.Equals(this.TagName, tupledArg.TagName)
                        ? Operators.Equals(this.TagIdOwner, tupledArg.TagIdOwner)
                            ? Operators.Equals(this.FileIdValue, tupledArg.FileIdValue)
                        : false
                    : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Has the same field-by-field check as the comparer overload, typed so that callers using
        /// IEquatable avoid a type test.
        /// </summary>
        public bool Equals(tagWithIdFile obj)
        {
            if (object.ReferenceEquals((tagWithIdFile)this, null))
            {
                return object.ReferenceEquals(obj, null);
            }
            else
            {
                if ((object)obj != null)
                {
                    return string.Equals(this.TagName, obj.TagName)
                        ? Operators.Equals(this.TagIdOwner, obj.TagIdOwner)
                            ? Operators.Equals(this.FileIdValue, obj.FileIdValue)
                        : false
                    : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A null obj or one of another type gives false at once, and every other case goes to the
        /// typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var tupledArg = obj as tagWithIdFile;
            if ((object)tupledArg != null)
            {
                return this.Equals(tupledArg);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A change of a file or directory's location, holding the old path, machine name and org
    /// together with the new ones and a directory flag. It is an immutable record: all seven fields
    /// are set once in the constructor and read only through the pu-prefixed properties.
    /// </summary>
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class pathUpdated : global::System.IEquatable<pathUpdated>, global::System.Collections.IStructuralEquatable, IComparable<pathUpdated>, IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// These backing fields are hidden from the debugger's variable view, so the pu properties
        /// appear there in their place.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string OldPath;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string OldMachineName;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal int OldOrg;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string NewPath;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string NewMachineName;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal int NewOrg;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal bool IsDir;
        /// <summary>
        /// The parameters are taken in the same order as the CompilationMapping field indexes 0 to
        /// 6 on the properties. F# record reflection and "%A" printing rely on that order.
        /// </summary>
        public pathUpdated(string puOldPath, string puOldMachineName, int puOldOrg, string puNewPath, string puNewMachineName, int puNewOrg, bool puIsDir)
        {
            this.OldPath = puOldPath;
            this.OldMachineName = puOldMachineName;
            this.OldOrg = puOldOrg;
            this.NewPath = puNewPath;
            this.NewMachineName = puNewMachineName;
            this.NewOrg = puNewOrg;
            this.IsDir = puIsDir;
        }
        /// <summary>
        /// Exposes OldPath read-only. Index 0 marks this as the record's first field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string puOldPath
        {
            [DebuggerNonUserCode]
            get
            {
                return this.OldPath;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string puOldMachineName
        {
            [DebuggerNonUserCode]
            get
            {
                return this.OldMachineName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int puOldOrg
        {
            [DebuggerNonUserCode]
            get
            {
                return this.OldOrg;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string puNewPath
        {
            [DebuggerNonUserCode]
            get
            {
                return this.NewPath;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string puNewMachineName
        {
            [DebuggerNonUserCode]
            get
            {
                return this.NewMachineName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int puNewOrg
        {
            [DebuggerNonUserCode]
            get
            {
                return this.NewOrg;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public bool puIsDir
        {
            [DebuggerNonUserCode]
            get
            {
                return this.IsDir;
            }
        }
        /// <summary>
        /// Prints all seven fields with their names through the F# "%+A" formatter.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<pathUpdated, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<pathUpdated, string>, Unit, string, string, pathUpdated>("%+A")).Invoke(this);
        }

        public int CompareTo(pathUpdated obj)
        {
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals(obj, null)
                    ? 0
                    : -1;
            }
            else
            {
                if ((object)obj != null)
                {
                    // The first key is OldPath and the second is OldMachineName, both ordinal and
                    // case-sensitive, so "C:\a" and "c:\a" are ordered as different paths.
                    var compare = string.CompareOrdinal(this.OldPath, obj.OldPath);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    else
                    {
                        if (compare > 0)
                        {
                            return compare;
                        }
                        else
                        {
                            compare = string.CompareOrdinal(this.OldMachineName, obj.OldMachineName);
                            if (compare < 0)
                            {
                                return compare;
                            }
                            else
                            {
                                if (compare > 0)
                                {
                                    return compare;
                                }
                                else
                                {
                                    // When both the old path and the old machine name are equal,
                                    // the order is decided by sqlServerInterop.ComparePathUpdated,
                                    // called with a null comparer.
                                    return sqlServerInterop.ComparePathUpdated(this, obj, null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // As with tagWithIdFile, any instance is greater than null.
                    return 1;
                }
            }
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for other types, and a null obj gives 1 through
            // the typed overload.
            return this.CompareTo((pathUpdated)obj);
        }

        /// <summary>
        /// The comparer argument is not passed on. The first two keys are the same as in the typed
        /// CompareTo.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            var tupledArg = ((pathUpdated)obj);
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals((pathUpdated)obj, null)
                    ? 0
                    : -1;
            }
            else
            {
                if ((pathUpdated)obj != null)
                {
                    var compare = string.CompareOrdinal(this.OldPath, tupledArg.OldPath);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    else
                    {
                        if (compare > 0)
                        {
                            return compare;
                        }
                        else
                        {
                            compare = string.CompareOrdinal(this.OldMachineName, tupledArg.OldMachineName);
                            if (compare < 0)
                            {
                                return compare;
                            }
                            else
                            {
                                if (compare > 0)
                                {
                                    return compare;
                                }
                                else
                                {
                                    // The tie-break here goes to
                                    // sqlServerInterop.ComparePathUpdatedFast rather than
                                    // ComparePathUpdated, again with a null comparer.
                                    return sqlServerInterop.ComparePathUpdatedFast(this, tupledArg, null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (object.ReferenceEquals(this, null))
            {
                return 0;
            }
            else
            {
                // The hash comes from sqlServerInterop.HashPathUpdated with a null comparer, and
                // the comp argument is dropped.
                return sqlServerInterop.HashPathUpdated(this, null);
            }
        }

        /// <summary>
        /// Routes through the comparer overload with the F# generic equality comparer, which that
        /// overload does not use.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer argument is ignored. The result is true only if all seven fields match,
        /// with strings compared ordinally and case-sensitively.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (object.ReferenceEquals(this, null))
            {
                return object.ReferenceEquals(obj, null);
            }
            else
            {
                var tupledArg = obj as pathUpdated;
                if ((object)tupledArg != null)
                {
                    // The fields are checked in declaration order, and the first mismatch returns
                    // false without checking the rest.
                    return string.Equals(this.OldPath, tupledArg.OldPath)
                        ? string.Equals(this.OldMachineName, tupledArg.OldMachineName)
                            ? Operators.Equals(this.OldOrg, tupledArg.OldOrg)
                                ? string.Equals(this.NewPath, tupledArg.NewPath)
                                    ? string.Equals(this.NewMachineName, tupledArg.NewMachineName)
                                        ? Operators.Equals(this.NewOrg, tupledArg.NewOrg)
                                            ? Operators.Equals(this.IsDir, tupledArg.IsDir)
                                        : false
                                    : false
                                : false
                            : false
                        : false
                    : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This does the same seven-field check as the comparer overload, typed for IEquatable
        /// callers.
        /// </summary>
        public bool Equals(pathUpdated obj)
        {
            if (object.ReferenceEquals((pathUpdated)this, null))
            {
                return object.ReferenceEquals(obj, null);
            }
            else
            {
                if ((object)obj != null)
                {
                    return string.Equals(this.OldPath, obj.OldPath)
                        ? string.Equals(this.OldMachineName, obj.OldMachineName)
                            ? Operators.Equals(this.OldOrg, obj.OldOrg)
                                ? string.Equals(this.NewPath, obj.NewPath)
                                    ? string.Equals(this.NewMachineName, obj.NewMachineName)
                                        ? Operators.Equals(this.NewOrg, obj.NewOrg)
                                            ? Operators.Equals(this.IsDir, obj.IsDir)
                                        : false
                                    : false
                                : false
                            : false
                        : false
                    : false;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A null obj or one of another type gives false, and every other case uses the typed
        /// Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var tupledArg = obj as pathUpdated;
            if ((object)tupledArg != null)
            {
                return this.Equals(tupledArg);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// This is the enumerator source for the file-table rows. Each time the resulting sequence is
    /// enumerated, Invoke calls GetEnumerator again on the held row collection, so every pass
    /// starts over from the first row.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RowEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::System.Data.DataRowCollection inputSequence;

        [DebuggerNonUserCode]
        internal RowEnumeratorFactory2(global::System.Data.DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// This step advances the enumerator and reports whether a row remains. It holds no state, so
    /// one shared Instance serves every caller.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveNextFunction : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextFunction Instance = new MoveNextFunction();

        [DebuggerNonUserCode]
        internal MoveNextFunction()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Reads the row under the enumerator as a DataRow. A DataRowCollection yields only DataRow
    /// objects, so the cast holds for it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CurrentRowSelector : FSharpFunc<IEnumerator, global::System.Data.DataRow>
    {
        internal static readonly CurrentRowSelector Instance = new CurrentRowSelector();

        [DebuggerNonUserCode]
        internal CurrentRowSelector()
        {
        }

        public override global::System.Data.DataRow Invoke(IEnumerator enumerator)
        {
            return (global::System.Data.DataRow)enumerator.Current;
        }
    }

    /// <summary>
    /// This is the enumerator source for the tag-table rows and works the same way as
    /// RowEnumeratorFactory2, with a fresh enumerator for each pass.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RowEnumeratorSource : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public global::System.Data.DataRowCollection inputSequence;

        [DebuggerNonUserCode]
        internal RowEnumeratorSource(global::System.Data.DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Advances the tag-row enumerator. It is stateless and shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveNextSelector : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextSelector Instance = new MoveNextSelector();

        [DebuggerNonUserCode]
        internal MoveNextSelector()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Casts the current tag-row item to DataRow. It is stateless and shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CurrentRowExtractor : FSharpFunc<IEnumerator, global::System.Data.DataRow>
    {
        internal static readonly CurrentRowExtractor Instance = new CurrentRowExtractor();

        [DebuggerNonUserCode]
        internal CurrentRowExtractor()
        {
        }

        public override global::System.Data.DataRow Invoke(IEnumerator enumerator)
        {
            return (global::System.Data.DataRow)enumerator.Current;
        }
    }

    /// <summary>
    /// Projects a tag row to its FileIdValue value for use as a key. Rows with equal FileIdValue yield equal keys
    /// whatever their TagName and TagIdOwner.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TagKeySelector : FSharpFunc<tagWithIdFile, int>
    {
        internal static readonly TagKeySelector Instance = new TagKeySelector();

        [DebuggerNonUserCode]
        internal TagKeySelector()
        {
        }

        /// <summary>
        /// Returns only FileIdValue as the key. TagName and TagIdOwner play no part in grouping.
        /// </summary>
        public override int Invoke(tagWithIdFile x)
        {
            int value = x.FileIdValue;
            return value;
        }
    }

    /// <summary>
    /// A finished async step holding a precomputed list of files with their tags. Invoke completes
    /// the async at once with ret and does no further work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileTagsAsyncResult : FSharpFunc<AsyncActivation<FSharpList<fileAndTags>>, AsyncReturn>
    {
        public FSharpList<fileAndTags> ret;

        [DebuggerNonUserCode]
        internal FileTagsAsyncResult(FSharpList<fileAndTags> ret)
        {
            this.ret = ret;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<fileAndTags>> ctxt)
        {
            // Success hands ret to the continuation waiting in ctxt, which resumes the awaiting
            // async code.
            return AsyncActivation<FSharpList<fileAndTags>>.Success(ctxt, this.ret);
        }
    }

    [global::System.Serializable]
    internal sealed partial class LoadFileTagsAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<fileAndTags>>>
    {
        /// <summary>
        /// The tables from the query. Invoke reads index 0 for files and index 1 for tags, so it
        /// needs at least two tables.
        /// </summary>
        public DataTable[] dts;

        [DebuggerNonUserCode]
        internal LoadFileTagsAsync(DataTable[] dts)
        {
            this.dts = dts;
        }

        /// <summary>
        /// The first table holds the files (fiPath, fiMachineName, fiOrg, fiIsDir and the idFile
        /// that the tag rows refer to), the second one their tags (tagName, tagIdOwner, idFile).
        /// Each file comes back once, in row order, with its tags in row order; a file without
        /// tag rows gets an empty list.
        /// </summary>
        public override FSharpAsync<FSharpList<fileAndTags>> Invoke(Unit unitVar)
        {
            // The file rows are materialized into a List right away, so the first table is read
            // only once.
            IEnumerable<global::System.Data.DataRow> fileRows = RuntimeHelpers.EnumerateFromFunctions<IEnumerator, global::System.Data.DataRow>(new RowEnumeratorFactory2(this.dts[0].Rows), MoveNextFunction.Instance, CurrentRowSelector.Instance);
            // Each cast throws InvalidCastException if its column holds DBNull or some other type,
            // and a missing column name throws during indexing. The nested file value keeps path,
            // machine name, org and directory flag, and idFile is kept next to it for matching
            // tags.
            List<fileWithId> files = fileRows.Select(r => new fileWithId(new fileInDbFormat((string)r["fiPath"], (string)r["fiMachineName"], (int)r["fiOrg"], (bool)r["fiIsDir"]), (int)r["idFile"])).ToList();
            IEnumerable<global::System.Data.DataRow> tagRows = RuntimeHelpers.EnumerateFromFunctions<IEnumerator, global::System.Data.DataRow>(new RowEnumeratorSource(this.dts[1].Rows), MoveNextSelector.Instance, CurrentRowExtractor.Instance);
            // The lookup is built eagerly and groups tag rows by idFile. A tag whose idFile
            // matches no file row is dropped silently, and two file rows sharing an idFile each
            // get the same tags.
            ILookup<int, tagWithIdFile> tagsOfFile = tagRows.Select(r => new tagWithIdFile((string)r["tagName"], (int)r["tagIdOwner"], (int)r["idFile"])).ToLookup(t => TagKeySelector.Instance.Invoke(t));
            // Indexing the lookup with an absent key yields an empty sequence, not an exception.
            // Example: file ids 1 and 2, tag rows (x,1) and (y,1), so file 1 gets [x; y] and file
            // 2 gets [].
            FSharpList<fileAndTags> ret = ListModule.OfSeq(files.Select(f => new fileAndTags(f.fidFile, ListModule.OfSeq(tagsOfFile[f.fidId].Select(t => new phTag(t.twiTagName, t.twiTagIdOwner))))));
            // The list is fully built before the async is made, so running it later does no
            // database or table work.
            return AsyncPrimitives.MakeAsync<FSharpList<fileAndTags>>(new FileTagsAsyncResult(ret));
        }
    }

    /// <summary>
    /// A finished async step that delivers a fixed ctInDbFormat list. The loader uses it for the
    /// empty result when no table was returned.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CtInDbFormatAsyncResult : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpList<ctInDbFormat> value;

        [DebuggerNonUserCode]
        internal CtInDbFormatAsyncResult(FSharpList<ctInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// This is the enumerator source for rows of the first table in LoadCtInDbFormatAsync, with a
    /// new enumerator for each pass over the sequence.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RowEnumeratorProvider : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public global::System.Data.DataRowCollection inputSequence;

        [DebuggerNonUserCode]
        internal RowEnumeratorProvider(global::System.Data.DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Advances the ctInDbFormat row enumerator. It holds no state and is shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveNextInvoker : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextInvoker Instance = new MoveNextInvoker();

        [DebuggerNonUserCode]
        internal MoveNextInvoker()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Casts the current item of the ctInDbFormat row enumerator to DataRow.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CurrentRowGetter : FSharpFunc<IEnumerator, global::System.Data.DataRow>
    {
        internal static readonly CurrentRowGetter Instance = new CurrentRowGetter();

        [DebuggerNonUserCode]
        internal CurrentRowGetter()
        {
        }

        public override global::System.Data.DataRow Invoke(IEnumerator enumerator)
        {
            return (global::System.Data.DataRow)enumerator.Current;
        }
    }

    /// <summary>
    /// A finished async step delivering the converted ctInDbFormat list. It is the non-empty
    /// counterpart of CtInDbFormatAsyncResult.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CtInDbFormatAsyncSuccess : FSharpFunc<AsyncActivation<FSharpList<ctInDbFormat>>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpList<ctInDbFormat> value;

        [DebuggerNonUserCode]
        internal CtInDbFormatAsyncSuccess(FSharpList<ctInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ctInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpList<ctInDbFormat>>.Success(ctxt, this.value);
        }
    }

    [global::System.Serializable]
    internal sealed partial class LoadCtInDbFormatAsync : FSharpFunc<Unit, FSharpAsync<FSharpList<ctInDbFormat>>>
    {
        /// <summary>
        /// This option is passed unchanged to each ctOfDataRow call, so every row is converted with
        /// the same setting.
        /// </summary>
        public FSharpOption<string> fo;

        public DataTable[] dts;

        [DebuggerNonUserCode]
        internal LoadCtInDbFormatAsync(FSharpOption<string> fo, DataTable[] dts)
        {
            this.fo = fo;
            this.dts = dts;
        }

        /// <summary>
        /// One item for each row of the first table, read by ctOfDataRow; with no table at all the
        /// list is empty.
        /// </summary>
        public override FSharpAsync<FSharpList<ctInDbFormat>> Invoke(Unit unitVar)
        {
            // The early return keeps dts[0] from throwing IndexOutOfRangeException when the query
            // returned no tables.
            if (this.dts.Length == 0)
            {
                return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new CtInDbFormatAsyncResult(FSharpList<ctInDbFormat>.Empty));
            }
            // Only the first table is read, and any further tables in dts are ignored.
            IEnumerable<global::System.Data.DataRow> rows = RuntimeHelpers.EnumerateFromFunctions<IEnumerator, global::System.Data.DataRow>(new RowEnumeratorProvider(this.dts[0].Rows), MoveNextInvoker.Instance, CurrentRowGetter.Instance);
            // ListModule.OfSeq forces every row through ctOfDataRow here, so a conversion error is
            // thrown by Invoke itself and not by the returned async. The list keeps row order.
            FSharpList<ctInDbFormat> value = ListModule.OfSeq(rows.Select(r => ctOfDataRow(this.fo, r)));
            // The converted list is wrapped in an async that completes at once.
            return AsyncPrimitives.MakeAsync<FSharpList<ctInDbFormat>>(new CtInDbFormatAsyncSuccess(value));
        }
    }

    /// <summary>
    /// A finished async step that yields a list of optional pathUpdated values. Invoke completes at
    /// once with the stored list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PathUpdatedListAsyncResult : FSharpFunc<AsyncActivation<FSharpList<FSharpOption<pathUpdated>>>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpOption<pathUpdated>> value;

        [DebuggerNonUserCode]
        internal PathUpdatedListAsyncResult(FSharpList<FSharpOption<pathUpdated>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<FSharpOption<pathUpdated>>> ctxt)
        {
            return AsyncActivation<FSharpList<FSharpOption<pathUpdated>>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// This enumerator source works like the others: each pass calls GetEnumerator afresh on the
    /// held row collection.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RowEnumeratorCreator : FSharpFunc<Unit, IEnumerator>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public global::System.Data.DataRowCollection inputSequence;

        [DebuggerNonUserCode]
        internal RowEnumeratorCreator(global::System.Data.DataRowCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.inputSequence.GetEnumerator();
        }
    }

    /// <summary>
    /// Advances a row enumerator. It is stateless, so a single static Instance is enough.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveNextChecker : FSharpFunc<IEnumerator, bool>
    {
        internal static readonly MoveNextChecker Instance = new MoveNextChecker();

        [DebuggerNonUserCode]
        internal MoveNextChecker()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }
    }

    /// <summary>
    /// Casts the enumerator's current item to DataRow. It is stateless and shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CurrentRowReader : FSharpFunc<IEnumerator, global::System.Data.DataRow>
    {
        internal static readonly CurrentRowReader Instance = new CurrentRowReader();

        [DebuggerNonUserCode]
        internal CurrentRowReader()
        {
        }

        public override global::System.Data.DataRow Invoke(IEnumerator enumerator)
        {
            return (global::System.Data.DataRow)enumerator.Current;
        }
    }

    [global::System.Serializable]
    internal sealed partial class PathUpdatedListAsyncState : FSharpFunc<AsyncActivation<FSharpList<FSharpOption<pathUpdated>>>, AsyncReturn>
    {
        /// <summary>
        /// The list that Invoke delivers. It must be assigned before Invoke runs, because whatever
        /// it holds then, null included, is what the async completes with.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpOption<pathUpdated>> value;

        /// <summary>
        /// Completes the waiting continuation with the stored list, doing no other work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<FSharpOption<pathUpdated>>> ctxt)
        {
            return AsyncActivation<FSharpList<FSharpOption<pathUpdated>>>.Success(ctxt, this.value);
        }
    }
}

/*
 * Defines an immutable record of a partial path, a disk ID string and a directory flag, plus a
 * three-case result type that either carries an F# list of those records or marks one of two error
 * cases with no data. Both types implement structural equality, ordering and hashing by hand. The
 * result type orders first by case number and only then hands two success lists to the list's own
 * structural comparison, which compares the records element by element. The error cases are held
 * as shared static instances reached through static properties, while the success case is built
 * with a factory method. Text for ToString and the debugger comes from F# printf formatting of the
 * whole value.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class dbImportExport {
    public sealed partial class fileDaXmlTabbles3 : IEquatable<fileDaXmlTabbles3>, IStructuralEquatable, IComparable<fileDaXmlTabbles3>, IComparable, IStructuralComparable {
        /// <summary>
        /// Exposes the disk ID kept in the detail field; there is no setter, so the value is fixed
        /// at construction.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string fix3DiskId {
            [DebuggerNonUserCode]
            get {
                return detail;
            }
        }

        /// <summary>
        /// Exposes the directory flag kept in the flag field, fixed at construction like the other
        /// two values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool fix3IsDir {
            [DebuggerNonUserCode]
            get {
                return flag;
            }
        }

        /// <summary>
        /// Stores the three values as given with no null check; a null path or disk ID is accepted,
        /// and the equality, ordering and hashing below all handle null strings.
        /// </summary>
        public fileDaXmlTabbles3(string fix3PartialPath, string fix3DiskId, bool fix3IsDir) {
            partialPath = fix3PartialPath;
            detail = fix3DiskId;
            flag = fix3IsDir;
        }

        /// <summary>
        /// Formats the whole record with F# structured printing ("%+A"), field names included.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fileDaXmlTabbles3, string>>(new PrintfFormat<FSharpFunc<fileDaXmlTabbles3, string>, Unit, string, string, fileDaXmlTabbles3>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by partial path, then disk ID, then directory flag, with strings compared
        /// ordinally by character code, so culture and case folding play no part.
        /// </summary>
        public int CompareTo(fileDaXmlTabbles3 obj) {
            if (this != null) {
                if (obj != null) {
                    int pathOrder;
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    // CompareOrdinal can return any negative or positive value, not just -1 or 1,
                    // and that value is passed straight back, so callers must look only at the
                    // sign.
                    pathOrder = string.CompareOrdinal(partialPath, obj.partialPath);
                    if (pathOrder < 0) {
                        return pathOrder;
                    }
                    if (pathOrder > 0) {
                        return pathOrder;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    // Reached only when the paths are ordinally equal; the disk ID then breaks the
                    // tie.
                    int diskIdOrder = string.CompareOrdinal(detail, obj.detail);
                    if (diskIdOrder < 0) {
                        return diskIdOrder;
                    }
                    if (diskIdOrder > 0) {
                        return diskIdOrder;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    bool isDir = flag;
                    bool otherIsDir = obj.flag;
                    // Flags map to 0 and 1, so the result is -1, 0 or 1. For the same path and
                    // disk ID, with this a directory (1) and the other a file (0), it gives 1 - 0
                    // = 1, so directories sort after files.
                    return (isDir ? 1 : 0) - (otherIsDir ? 1 : 0);
                }
                // A non-null record sorts after null.
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Direct cast: an argument of another type throws InvalidCastException, while null casts
        /// to null and takes the null branch of the typed overload, returning 1.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((fileDaXmlTabbles3)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted; fields are compared ordinally exactly as in the
        /// typed overload, so both overloads give the same sign for every pair.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            fileDaXmlTabbles3 other = (fileDaXmlTabbles3)obj;
            if (this != null) {
                if ((fileDaXmlTabbles3)obj != null) {
                    int pathOrder = string.CompareOrdinal(partialPath, other.partialPath);
                    if (pathOrder < 0) {
                        return pathOrder;
                    }
                    if (pathOrder > 0) {
                        return pathOrder;
                    }
                    int diskIdOrder = string.CompareOrdinal(detail, other.detail);
                    if (diskIdOrder < 0) {
                        return diskIdOrder;
                    }
                    if (diskIdOrder > 0) {
                        return diskIdOrder;
                    }
                    bool isDir = flag;
                    bool otherIsDir = other.flag;
                    return (isDir ? 1 : 0) - (otherIsDir ? 1 : 0);
                }
                return 1;
            }
            if ((fileDaXmlTabbles3)obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Combines flag, disk ID and path in that order, each step adding a fixed constant, the
        /// field's hash and the running value shifted left by 6 and right by 2. The comparer
        /// argument is unused; strings use their own GetHashCode, and a null string contributes 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int hash = 0;
                // Starting from 0 both shift terms are 0, so this step yields the constant plus 1
                // for a directory or plus 0 for a file.
                hash = -1640531527 + ((flag ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                int diskIdHash = -1640531527;
                string text = detail;
                if (text == null) {
                    diskIdHash += 0 + ((hash << 6) + (hash >> 2));
                } else {
                    diskIdHash += text.GetHashCode() + ((hash << 6) + (hash >> 2));
                }
                hash = diskIdHash;
                // The path is mixed in last, so its hash is added directly while the flag and disk
                // ID reach the result only through the shifted running value.
                int pathHash = -1640531527;
                text = partialPath;
                if (text == null) {
                    pathHash += 0 + ((hash << 6) + (hash >> 2));
                } else {
                    pathHash += text.GetHashCode() + ((hash << 6) + (hash >> 2));
                }
                hash = pathHash;
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Routes through the structural overload with F#'s generic equality comparer; since that
        /// overload ignores the comparer, both give the same value.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True only when the other object is this record type and all three fields match, with
        /// strings compared ordinally by string.Equals; the comparer is not consulted. Because
        /// ordinal equality and CompareOrdinal agree, this is true exactly when CompareTo returns
        /// 0, and equal records get equal hashes.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                fileDaXmlTabbles3 other;
                if ((other = (obj as fileDaXmlTabbles3)) != null) {
                    if (string.Equals(partialPath, other.partialPath)) {
                        if (string.Equals(detail, other.detail)) {
                            if (flag == other.flag) {
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            if (obj == null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same three field checks as the structural overload; a null argument gives false.
        /// </summary>
        public bool Equals(fileDaXmlTabbles3 obj) {
            if (this != null) {
                if (obj != null) {
                    if (string.Equals(partialPath, obj.partialPath)) {
                        if (string.Equals(detail, obj.detail)) {
                            if (flag == obj.flag) {
                                return true;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            if (obj == null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or an object of any other type returns false without reaching the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
            fileDaXmlTabbles3 other;
            if ((other = (obj as fileDaXmlTabbles3)) != null) {
                return Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class xmlExtractDiskIdResult : IEquatable<xmlExtractDiskIdResult>, IStructuralEquatable, IComparable<xmlExtractDiskIdResult>, IComparable, IStructuralComparable {
        /// <summary>
        /// Shared instance of the no-access-rights case, returned by the static property below so
        /// that case needs no new allocation per use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly xmlExtractDiskIdResult _unique_Xir3ErrorNoAccessRights = new _Xir3ErrorNoAccessRights();

        /// <summary>
        /// Shared instance of the corrupt-zip case, returned by its static property in the same
        /// way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly xmlExtractDiskIdResult _unique_Xir3ErrorCorruptZip = new _Xir3ErrorCorruptZip();

        /// <summary>
        /// The internal constructor stops code outside the assembly from deriving further cases.
        /// </summary>
        [DebuggerNonUserCode]
        internal xmlExtractDiskIdResult() {
        }

        /// <summary>
        /// Wraps the given list in the success case; the list is stored as passed, and an empty
        /// list still counts as success.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static xmlExtractDiskIdResult NewXir3_ok(FSharpList<fileDaXmlTabbles3> item) {
            return new SuccessResult(item);
        }

        /// <summary>
        /// Type test on the runtime case, matching case number 0 in Tag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsSuccess {
            [DebuggerNonUserCode]
            get {
                return this is SuccessResult;
            }
        }

        /// <summary>
        /// Returns the shared instance, so results taken from here are all one object, though
        /// equality below compares by case rather than by reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static xmlExtractDiskIdResult Xir3ErrorNoAccessRights {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get {
                return _unique_Xir3ErrorNoAccessRights;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXir3ErrorNoAccessRights {
            [DebuggerNonUserCode]
            get {
                return this is _Xir3ErrorNoAccessRights;
            }
        }

        /// <summary>
        /// Returns the shared corrupt-zip instance, case number 2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static xmlExtractDiskIdResult Xir3ErrorCorruptZip {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get {
                return _unique_Xir3ErrorCorruptZip;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXir3ErrorCorruptZip {
            [DebuggerNonUserCode]
            get {
                return this is _Xir3ErrorCorruptZip;
            }
        }

        /// <summary>
        /// Derives the case number from the runtime type: 0 for success, 1 for no access rights, 2
        /// for corrupt zip. The comparison, equality and hashing methods repeat these type tests
        /// inline rather than calling this property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag {
            [DebuggerNonUserCode]
            get {
                int result;
                if (this is _Xir3ErrorCorruptZip) {
                    result = 2;
                } else if (this is _Xir3ErrorNoAccessRights) {
                    result = 1;
                } else {
                    result = 0;
                }
                return result;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attributes on this type and its cases, rendering the value as
        /// F# structured text.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xmlExtractDiskIdResult, string>>(new PrintfFormat<FSharpFunc<xmlExtractDiskIdResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xmlExtractDiskIdResult, string>>(new PrintfFormat<FSharpFunc<xmlExtractDiskIdResult, string>, Unit, string, string, xmlExtractDiskIdResult>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case number, then, for two successes, by their lists.
        /// </summary>
        public int CompareTo(xmlExtractDiskIdResult obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag;
                    xmlExtractDiskIdResult current = this;
                    if (current is _Xir3ErrorCorruptZip) {
                        thisTag = 2;
                    } else if (current is _Xir3ErrorNoAccessRights) {
                        thisTag = 1;
                    } else {
                        thisTag = 0;
                    }
                    int otherTag;
                    xmlExtractDiskIdResult target = obj;
                    if (target is _Xir3ErrorCorruptZip) {
                        otherTag = 2;
                    } else if (target is _Xir3ErrorNoAccessRights) {
                        otherTag = 1;
                    } else {
                        otherTag = 0;
                    }
                    // Same case: only success carries data, so two results of the same error case
                    // compare as 0.
                    if (thisTag == otherTag) {
                        if (this is SuccessResult) {
                            SuccessResult successResult = (SuccessResult)this;
                            SuccessResult otherResult = (SuccessResult)obj;
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            FSharpList<fileDaXmlTabbles3> item = successResult.item;
                            FSharpList<fileDaXmlTabbles3> other = otherResult.item;
                            // The lists are compared structurally with F#'s generic comparer,
                            // lexicographically element by element, with a list that is a prefix
                            // of the other sorting first.
                            return item.CompareTo(other, genericComparer);
                        }
                        return 0;
                    }
                    // Different cases: the difference of case numbers puts success before no
                    // access before corrupt zip; corrupt zip (2) against success (0) gives 2.
                    return thisTag - otherTag;
                }
                // A non-null result sorts after null.
                return 1;
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Direct cast: another type throws InvalidCastException; null goes to the null handling of
        /// the typed overload.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((xmlExtractDiskIdResult)obj);
        }

        /// <summary>
        /// Same steps as the typed overload, except the supplied comparer is handed to the list
        /// comparison instead of F#'s generic comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            xmlExtractDiskIdResult that = (xmlExtractDiskIdResult)obj;
            if (this != null) {
                if ((xmlExtractDiskIdResult)obj != null) {
                    int thisTag;
                    xmlExtractDiskIdResult current = this;
                    if (current is _Xir3ErrorCorruptZip) {
                        thisTag = 2;
                    } else if (current is _Xir3ErrorNoAccessRights) {
                        thisTag = 1;
                    } else {
                        thisTag = 0;
                    }
                    int otherTag;
                    xmlExtractDiskIdResult target = that;
                    if (target is _Xir3ErrorCorruptZip) {
                        otherTag = 2;
                    } else if (target is _Xir3ErrorNoAccessRights) {
                        otherTag = 1;
                    } else {
                        otherTag = 0;
                    }
                    if (thisTag == otherTag) {
                        if (this is SuccessResult) {
                            SuccessResult successResult = (SuccessResult)this;
                            SuccessResult otherResult = (SuccessResult)that;
                            FSharpList<fileDaXmlTabbles3> item = successResult.item;
                            FSharpList<fileDaXmlTabbles3> other = otherResult.item;
                            return item.CompareTo(other, comp);
                        }
                        return 0;
                    }
                    return thisTag - otherTag;
                }
                return 1;
            }
            if ((xmlExtractDiskIdResult)obj != null) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A success hashes to the constant plus the list's structural hash under the given
        /// comparer; the error cases hash to their case numbers 1 and 2, which stays consistent
        /// with equality since all results of one error case are equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                int hash = 0;
                SuccessResult successResult;
                if ((successResult = (this as SuccessResult)) != null) {
                    hash = 0;
                    // With hash reset to 0 the shift terms vanish, so the value is just the
                    // constant plus the list hash.
                    hash = -1640531527 + (successResult.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                xmlExtractDiskIdResult current = this;
                int result;
                if (current is _Xir3ErrorCorruptZip) {
                    result = 2;
                } else if (current is _Xir3ErrorNoAccessRights) {
                    result = 1;
                } else {
                    result = 0;
                }
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so list elements are hashed by their structural
        /// hash.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal when both are results of the same case, and for two successes only when the lists
        /// are equal under the supplied comparer; a non-result object gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this != null) {
                xmlExtractDiskIdResult that;
                if ((that = (obj as xmlExtractDiskIdResult)) != null) {
                    int thisTag;
                    xmlExtractDiskIdResult current = this;
                    if (current is _Xir3ErrorCorruptZip) {
                        thisTag = 2;
                    } else if (current is _Xir3ErrorNoAccessRights) {
                        thisTag = 1;
                    } else {
                        thisTag = 0;
                    }
                    int otherTag;
                    xmlExtractDiskIdResult target = that;
                    if (target is _Xir3ErrorCorruptZip) {
                        otherTag = 2;
                    } else if (target is _Xir3ErrorNoAccessRights) {
                        otherTag = 1;
                    } else {
                        otherTag = 0;
                    }
                    if (thisTag == otherTag) {
                        // Only success carries data, so two results of the same error case are
                        // equal with nothing further to check.
                        if (this is SuccessResult) {
                            SuccessResult successResult = (SuccessResult)this;
                            SuccessResult otherResult = (SuccessResult)that;
                            FSharpList<fileDaXmlTabbles3> item = successResult.item;
                            FSharpList<fileDaXmlTabbles3> other = otherResult.item;
                            return item.Equals(other, comp);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            if (obj == null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same case test as the structural overload; a null argument gives false.
        /// </summary>
        public bool Equals(xmlExtractDiskIdResult obj) {
            if (this != null) {
                if (obj != null) {
                    int thisTag;
                    xmlExtractDiskIdResult current = this;
                    if (current is _Xir3ErrorCorruptZip) {
                        thisTag = 2;
                    } else if (current is _Xir3ErrorNoAccessRights) {
                        thisTag = 1;
                    } else {
                        thisTag = 0;
                    }
                    int otherTag;
                    xmlExtractDiskIdResult target = obj;
                    if (target is _Xir3ErrorCorruptZip) {
                        otherTag = 2;
                    } else if (target is _Xir3ErrorNoAccessRights) {
                        otherTag = 1;
                    } else {
                        otherTag = 0;
                    }
                    if (thisTag == otherTag) {
                        if (this is SuccessResult) {
                            SuccessResult successResult = (SuccessResult)this;
                            SuccessResult otherResult = (SuccessResult)obj;
                            // F#'s generic structural equality on the two lists, which needs the
                            // same length and pairwise-equal records.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<fileDaXmlTabbles3>>(successResult.item, otherResult.item);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            if (obj == null) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or any other type gives false; otherwise defers to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
            xmlExtractDiskIdResult that;
            if ((that = (obj as xmlExtractDiskIdResult)) != null) {
                return Equals(that);
            }
            return false;
        }

        /// <summary>
        /// Success case holding the list; its constructor is internal, so outside the assembly it
        /// is built only through NewXir3_ok.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(SuccessDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SuccessResult : xmlExtractDiskIdResult {
            /// <summary>
            /// Read directly by the base type's comparison, equality and hashing and by the debug
            /// view; the public Item property returns the same list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<fileDaXmlTabbles3> item;

            [DebuggerNonUserCode]
            internal SuccessResult(FSharpList<fileDaXmlTabbles3> item) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public FSharpList<fileDaXmlTabbles3> Item {
                [DebuggerNonUserCode]
                get {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case with no data; the static field in the base type holds a shared instance of it.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(NoAccessRightsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Xir3ErrorNoAccessRights : xmlExtractDiskIdResult {
            [DebuggerNonUserCode]
            internal _Xir3ErrorNoAccessRights() {
            }
        }

        /// <summary>
        /// Case with no data, case number 2; its shared instance is also held in a static field of
        /// the base type.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CorruptZipDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Xir3ErrorCorruptZip : xmlExtractDiskIdResult {
            [DebuggerNonUserCode]
            internal _Xir3ErrorCorruptZip() {
            }
        }

        /// <summary>
        /// Debugger type proxy for the success case, showing the stored list as Item instead of the
        /// hidden field.
        /// </summary>
        [SpecialName]
        internal class SuccessDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SuccessResult _obj;

            [DebuggerNonUserCode]
            public SuccessDebugView(SuccessResult obj) {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public FSharpList<fileDaXmlTabbles3> Item {
                [DebuggerNonUserCode]
                get {
                    return _obj.item;
                }
            }
        }
    }
}

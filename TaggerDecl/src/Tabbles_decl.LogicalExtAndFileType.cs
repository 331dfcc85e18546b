/*
 * Defines value types used to describe tag queries: a file extension owned by a user, a file-type
 * choice between a folder and a file with that extension, and a set of "where" conditions.
 * logicalExt is a record that orders by extension string and then by owner id. logicalFileType is
 * a two-case union whose ordering, hashing and equality first look at the case and then delegate
 * to the payload, calling into logicalExt for the file case. logicalTabbleWhere stores its case
 * number in a field set at construction, and its Is* tests all read that number. Every type keeps
 * these rules in step: values that are equal hash the same, and null sorts before any instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl {

public abstract partial class logicalTabbleSet : IEquatable<logicalTabbleSet>, IStructuralEquatable, IComparable<logicalTabbleSet>, IComparable, IStructuralComparable {
    /// <summary>
    /// Debugger view over an LtsIsTagged value that exposes its hidden item field as a plain Item
    /// property, so the debugger shows the payload instead of the raw field.
    /// </summary>
    [SpecialName]
    internal class LtsIsTaggedItemView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LtsIsTagged _obj;

        [DebuggerNonUserCode]
        public LtsIsTaggedItemView(LtsIsTagged obj) {
            this._obj = obj;
        }

        /// <summary>
        /// The attribute marks Item as field 0 of union case 3, so FSharp.Core reflection reads it
        /// as that case's payload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public int Item {
            [DebuggerNonUserCode]
            get {
                return this._obj.item;
            }
        }
    }
}

/// <summary>
/// Immutable pair of an extension string and the id of the user who owns it. The fields are set
/// only in the constructor, so hash codes and ordering stay stable while a value sits in a
/// dictionary or sorted set.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class logicalExt : IEquatable<logicalExt>, IStructuralEquatable, IComparable<logicalExt>, IComparable, IStructuralComparable {
    /// <summary>
    /// Backing field read by lfeExt and compared ordinally in CompareTo and Equals. It may be null;
    /// hashing maps null to 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ext;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int idUserOwner;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string lfeExt {
        get {
            return this.ext;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int lfeIdUserOwner {
        get {
            return this.idUserOwner;
        }
    }

    public logicalExt(string lfeExt, int lfeIdUserOwner) {
        this.ext = lfeExt;
        this.idUserOwner = lfeIdUserOwner;
    }

    public override string ToString() {
        // Formats with FSharp.Core's "%+A" structured printer, so the output lists both fields by
        // name rather than the type name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalExt, string>>(new PrintfFormat<FSharpFunc<logicalExt, string>, Unit, string, string, logicalExt>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by extension first, with ordinal (char-code) comparison, then by owner id. A non-zero
    /// result from CompareOrdinal is returned as is, so callers must test the sign and not compare
    /// against -1 or 1. For example, ("doc",2) vs ("doc",9) has equal strings, so the ids decide
    /// and the result is -1.
    /// </summary>
    public int CompareTo(logicalExt obj) {
        // Null ordering: an instance is greater than null (1), null is less than an instance (-1),
        // and two nulls are equal (0).
        if ((object)this != null) {
            if ((object)obj != null) {
                IComparer genericComparer;
                int num = string.CompareOrdinal(this.ext, obj.ext);
                if (num < 0) {
                    return num;
                }
                if (num > 0) {
                    return num;
                }
                genericComparer = LanguagePrimitives.GenericComparer;
                int num2 = this.idUserOwner;
                int num3 = obj.idUserOwner;
                if (num2 < num3) {
                    return -1;
                }
                return (num2 > num3) ? 1 : 0;
            }
            return 1;
        }
        if ((object)obj != null) {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj) {
        // The cast throws InvalidCastException for an object that is not a logicalExt; a null
        // argument passes through and gets the null ordering above.
        return this.CompareTo((logicalExt) obj);
    }

    /// <summary>
    /// Same ordering as CompareTo(logicalExt). The comp argument is not consulted, because both
    /// fields are compared directly, so logicalFileType gets the same result whichever comparer it
    /// passes down.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        logicalExt obj2 = (logicalExt) obj;
        if ((object)this != null) {
            if ((object)((logicalExt) obj) != null) {
                int num = string.CompareOrdinal(this.ext, obj2.ext);
                if (num < 0) {
                    return num;
                }
                if (num > 0) {
                    return num;
                }
                int num2 = this.idUserOwner;
                int num3 = obj2.idUserOwner;
                if (num2 < num3) {
                    return -1;
                }
                return (num2 > num3) ? 1 : 0;
            }
            return 1;
        }
        if ((object)((logicalExt) obj) != null) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Mixes the owner id first and the extension hash second; each step adds the running value
    /// shifted left 6 and right 2. For example, with idUserOwner 5 the first step gives -1640531527
    /// + 5 = -1640531522, and that value is shifted into the string's hash in the second step. The
    /// default unchecked C# arithmetic lets the sums wrap instead of throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if ((object)this != null) {
            int num = 0;
            num = -1640531527 + (this.idUserOwner + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string text = this.ext;
            int num3;
            // A null extension contributes 0, matching Equals, for which two null extensions are
            // equal.
            if (text != null) {
                num3 = text.GetHashCode();
            }
            else {
                num3 = 0;
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    public sealed
    override int GetHashCode() {
        // Routes the plain override through the comparer overload so both give the same value;
        // equal values from Equals always collide here.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when the other object is a logicalExt with an ordinally equal extension (null
    /// equals null) and the same owner id. An object of any other type is unequal, never an
    /// exception.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
        if ((object)this != null) {
            logicalExt obj2 = obj as logicalExt;
            if (obj2 != null) {
                if (string.Equals(this.ext, obj2.ext)) {
                    return this.idUserOwner == obj2.idUserOwner;
                }
                return false;
            }
            return false;
        }
        return (object)obj == null;
    }

    public bool Equals(logicalExt obj) {
        if ((object)this != null) {
            if ((object)obj != null) {
                if (string.Equals(this.ext, obj.ext)) {
                    return this.idUserOwner == obj.idUserOwner;
                }
                return false;
            }
            return false;
        }
        return (object)obj == null;
    }

    public sealed
    override bool Equals(object obj) {
        logicalExt obj2 = obj as logicalExt;
        logicalExt obj3 = obj2;
        if (obj2 != null) {
            return this.Equals(obj3);
        }
        return false;
    }
}

/// <summary>
/// Two-case union: LftFolder holds an int, and LftFile holds a logicalExt. The internal constructor
/// keeps these as the only subclasses, so any value that is not LftFile is LftFolder, and the type
/// tests below depend on that.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[DataContract]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class logicalFileType : IEquatable<logicalFileType>, IStructuralEquatable, IComparable<logicalFileType>, IComparable, IStructuralComparable {
    [DebuggerNonUserCode]
    internal logicalFileType() {
    }

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LftFolderProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LftFolder : logicalFileType {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;

        [DebuggerNonUserCode]
        internal LftFolder(int item) {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
        public int Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static logicalFileType NewLftFolder(int item) {
        return new logicalFileType.LftFolder(item);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLftFolder {
        [DebuggerNonUserCode]
        get {
            return this is LftFolder;
        }
    }

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LftFileProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LftFile : logicalFileType {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly logicalExt item;

        [DebuggerNonUserCode]
        internal LftFile(logicalExt item) {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
        public logicalExt Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static logicalFileType NewLftFile(logicalExt item) {
        return new logicalFileType.LftFile(item);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLftFile {
        [DebuggerNonUserCode]
        get {
            return this is LftFile;
        }
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
        [DebuggerNonUserCode]
        get {
            int result;
            if (this is LftFile) {
                result = 1;
            }
            else {
                result = 0;
            }
            return result;
        }
    }

    [SpecialName, DebuggerNonUserCode]
    internal object __DebugDisplay() {
        // Text shown by DebuggerDisplay on this type and its cases, built with the FSharp.Core
        // printer.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalFileType, string>>(new PrintfFormat<FSharpFunc<logicalFileType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalFileType, string>>(new PrintfFormat<FSharpFunc<logicalFileType, string>, Unit, string, string, logicalFileType>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares case numbers first; only when they match does it compare payloads. For a folder vs
    /// a file, num - num3 = 0 - 1 = -1, so every folder sorts before every file no matter what the
    /// payloads are.
    /// </summary>
    public int CompareTo(logicalFileType obj) {
        if ((object)this != null) {
            if ((object)obj != null) {
                int num;
                logicalFileType obj2 = this;
                int num2;
                if (obj2 is LftFile) {
                    num2 = 1;
                }
                else {
                    num2 = 0;
                }
                num = num2;
                int num3;
                logicalFileType obj3 = obj;
                int num4;
                if (obj3 is LftFile) {
                    num4 = 1;
                }
                else {
                    num4 = 0;
                }
                num3 = num4;
                // With equal case numbers both sides are the same subclass, so the casts below
                // cannot fail.
                if (num == num3) {
                    IComparer genericComparer;
                    // Folders compare by their int: Folder 3 vs Folder 8 gives -1, and equal ints
                    // give 0.
                    if (this is LftFolder) {
                        LftFolder lftFolder = (LftFolder) this;
                        LftFolder lftFolder2 = (LftFolder) obj;
                        genericComparer = LanguagePrimitives.GenericComparer;
                        int num5 = lftFolder.item;
                        int num6 = lftFolder2.item;
                        if (num5 < num6) {
                            return -1;
                        }
                        return (num5 > num6) ? 1 : 0;
                    }
                    LftFile lftFile = (LftFile) this;
                    LftFile lftFile2 = (LftFile) obj;
                    genericComparer = LanguagePrimitives.GenericComparer;
                    logicalExt logicalExt = lftFile.item;
                    logicalExt logicalExt2 = lftFile2.item;
                    // Files defer to logicalExt's ordering: extension first, then owner id.
                    return logicalExt.CompareTo(logicalExt2, genericComparer);
                }
                return num - num3;
            }
            return 1;
        }
        if ((object)obj != null) {
            return -1;
        }
        return 0;
    }

    public int CompareTo(object obj) {
        // Throws InvalidCastException for a non-logicalFileType argument; null gets the null
        // ordering, so an instance compares greater than null.
        return this.CompareTo((logicalFileType) obj);
    }

    /// <summary>
    /// Same algorithm as CompareTo(logicalFileType), except that comp is passed through to
    /// logicalExt for file payloads.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        logicalFileType obj2 = (logicalFileType) obj;
        if ((object)this != null) {
            if ((object)((logicalFileType) obj) != null) {
                int num;
                logicalFileType obj3 = this;
                int num2;
                if (obj3 is LftFile) {
                    num2 = 1;
                }
                else {
                    num2 = 0;
                }
                num = num2;
                int num3;
                logicalFileType obj4 = obj2;
                int num4;
                if (obj4 is LftFile) {
                    num4 = 1;
                }
                else {
                    num4 = 0;
                }
                num3 = num4;
                if (num == num3) {
                    if (this is LftFolder) {
                        LftFolder lftFolder = (LftFolder) this;
                        LftFolder lftFolder2 = (LftFolder) obj2;
                        int num5 = lftFolder.item;
                        int num6 = lftFolder2.item;
                        if (num5 < num6) {
                            return -1;
                        }
                        return (num5 > num6) ? 1 : 0;
                    }
                    LftFile lftFile = (LftFile) this;
                    LftFile lftFile2 = (LftFile) obj2;
                    logicalExt logicalExt = lftFile.item;
                    logicalExt logicalExt2 = lftFile2.item;
                    return logicalExt.CompareTo(logicalExt2, comp);
                }
                // Case numbers differ by exactly one here, so the result is -1 (folder first) or 1
                // (file first).
                return num - num3;
            }
            return 1;
        }
        if ((object)((logicalFileType) obj) != null) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Seeds the hash with the case number so a folder and a file rarely collide. Folder 7 hashes
    /// to -1640531527 + 7 = -1640531520. A file starts from 1, whose shifts give 64 + 0, so its
    /// hash is -1640531527 + extHash + 64.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if ((object)this != null) {
            int num = 0;
            LftFolder lftFolder;
            if (this is LftFolder) {
                lftFolder = (LftFolder) this;
                num = 0;
                num = -1640531527 + (lftFolder.item + ((num << 6) + (num >> 2)));
                return num;
            }
            LftFile lftFile = (LftFile) this;
            num = 1;
            num = -1640531527 + (lftFile.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }

    public sealed
    override int GetHashCode() {
        // Uses FSharp.Core's generic equality comparer, so the plain override agrees with the
        // structural overload.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for a non-logicalFileType or a case mismatch. Otherwise folders compare their
    /// ints with ==, and files defer to logicalExt.Equals with the same comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
        if ((object)this != null) {
            logicalFileType obj2 = obj as logicalFileType;
            if (obj2 != null) {
                int num;
                logicalFileType obj3 = this;
                int num2;
                if (obj3 is LftFile) {
                    num2 = 1;
                }
                else {
                    num2 = 0;
                }
                num = num2;
                int num3;
                logicalFileType obj4 = obj2;
                int num4;
                if (obj4 is LftFile) {
                    num4 = 1;
                }
                else {
                    num4 = 0;
                }
                num3 = num4;
                if (num == num3) {
                    if (this is LftFolder) {
                        LftFolder lftFolder = (LftFolder) this;
                        LftFolder lftFolder2 = (LftFolder) obj2;
                        return lftFolder.item == lftFolder2.item;
                    }
                    LftFile lftFile = (LftFile) this;
                    LftFile lftFile2 = (LftFile) obj2;
                    logicalExt logicalExt = lftFile.item;
                    logicalExt logicalExt2 = lftFile2.item;
                    return logicalExt.Equals(logicalExt2, comp);
                }
                return false;
            }
            return false;
        }
        return (object)obj == null;
    }

    /// <summary>
    /// Typed equality with the same case-then-payload rule, using logicalExt's typed Equals for
    /// files. A null argument is unequal to an instance.
    /// </summary>
    public bool Equals(logicalFileType obj) {
        if ((object)this != null) {
            if ((object)obj != null) {
                int num;
                logicalFileType obj2 = this;
                int num2;
                if (obj2 is LftFile) {
                    num2 = 1;
                }
                else {
                    num2 = 0;
                }
                num = num2;
                int num3;
                logicalFileType obj3 = obj;
                int num4;
                if (obj3 is LftFile) {
                    num4 = 1;
                }
                else {
                    num4 = 0;
                }
                num3 = num4;
                if (num == num3) {
                    if (this is LftFolder) {
                        LftFolder lftFolder = (LftFolder) this;
                        LftFolder lftFolder2 = (LftFolder) obj;
                        return lftFolder.item == lftFolder2.item;
                    }
                    LftFile lftFile = (LftFile) this;
                    LftFile lftFile2 = (LftFile) obj;
                    return lftFile.item.Equals(lftFile2.item);
                }
                return false;
            }
            return false;
        }
        return (object)obj == null;
    }

    public sealed
    override bool Equals(object obj) {
        // A null or foreign-typed argument gives false before the typed Equals is reached.
        logicalFileType obj2 = obj as logicalFileType;
        logicalFileType obj3 = obj2;
        if (obj2 != null) {
            return this.Equals(obj3);
        }
        return false;
    }

    /// <summary>
    /// Debugger type proxy named on LftFolder; it shows the case's int as Item.
    /// </summary>
    [SpecialName]
    internal class LftFolderProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LftFolder _obj;

        [DebuggerNonUserCode]
        public LftFolderProxy(LftFolder obj) {
            this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public int Item {
            [DebuggerNonUserCode]
            get {
                return this._obj.item;
            }
        }
    }

    /// <summary>
    /// Debugger type proxy named on LftFile; it shows the wrapped logicalExt as Item, which the
    /// debugger can then expand.
    /// </summary>
    [SpecialName]
    internal class LftFileProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LftFile _obj;

        [DebuggerNonUserCode]
        public LftFileProxy(LftFile obj) {
            this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public logicalExt Item {
            [DebuggerNonUserCode]
            get {
                return this._obj.item;
            }
        }
    }
}

[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class logicalTabbleWhere : IEquatable<logicalTabbleWhere>, IStructuralEquatable, IComparable<logicalTabbleWhere>, IComparable, IStructuralComparable {
    /// <summary>
    /// Case number, fixed at construction and read by Tag. Unlike logicalFileType, the case is
    /// found from this stored value and not from a type test.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerNonUserCode]
    internal logicalTabbleWhere(int _tag) {
        this._tag = _tag;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static logicalTabbleWhere NewLtwTaggableNameContains(string item1, int item2) {
        return new logicalTabbleWhere.LtwTaggableNameContains(item1, item2);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLtwTaggableNameContains {
        [DebuggerNonUserCode]
        get {
            return this.Tag == 0;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static logicalTabbleWhere NewLtwExtensionIs(logicalFileType item) {
        return new logicalTabbleWhere.LtwExtensionIs(item);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLtwExtensionIs {
        [DebuggerNonUserCode]
        get {
            return this.Tag == 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static logicalTabbleWhere NewLtwExtensionIsNot(logicalFileType item) {
        return new logicalTabbleWhere.LtwExtensionIsNot(item);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLtwExtensionIsNot {
        [DebuggerNonUserCode]
        get {
            return this.Tag == 2;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static logicalTabbleWhere NewLtwDoesNotHaveTag(logiTag item1, int item2) {
        return new logicalTabbleWhere.LtwDoesNotHaveTag(item1, item2);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLtwDoesNotHaveTag {
        [DebuggerNonUserCode]
        get {
            return this.Tag == 3;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static logicalTabbleWhere NewLtwIsNotAnUrl(int item) {
        return new logicalTabbleWhere.LtwIsNotAnUrl(item);
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLtwIsNotAnUrl {
        [DebuggerNonUserCode]
        get {
            return this.Tag == 4;
        }
    }

    [DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
        [DebuggerNonUserCode]
        get {
            return this._tag;
        }
    }
}

}

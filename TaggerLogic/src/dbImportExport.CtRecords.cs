/*
 * Models two closed sets of cases as class hierarchies nested in dbImportExport, in the F# union
 * style. ContentKind has three cases, each holding one payload: an xFile, or a string in the two
 * other cases. xctMaybeUntranslatable has two cases, holding either an
 * xFileOldVersionUntranslatable or a ContentKind. Values are made through the static New...
 * factories, and the Is... properties and Tag read the case from the runtime type. ContentKind
 * orders, compares and hashes first by case index and then by payload, and builds its text forms
 * with F# structured printf formatting.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public static partial class dbImportExport
{
    /// <summary>
    /// Abstract root of the three ContentKind cases. Its internal constructor means only types in
    /// this assembly can derive from it, and the code below treats any value that is neither XctUrl
    /// nor XctGen as XctFile.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class ContentKind : IEquatable<ContentKind>, IStructuralEquatable, IComparable<ContentKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Tells the trimmer to keep this type's fields, properties and nested case types, so
        /// reflection-based code such as the %A formatting below can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicNestedTypes |
                        DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
        [DebuggerNonUserCode]
        internal ContentKind()
        {
        }

        /// <summary>
        /// Case 0. The index in CompilationMapping matches what Tag returns for XctFile.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ContentKind NewXctFile(xFile item)
        {
            return new XctFile(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXctFile
        {
            [DebuggerNonUserCode]
            get
            {
                // The cast to object makes this a plain runtime type test on the instance, not a
                // call to any overloaded operator.
                return ((object)this) is XctFile;
            }
        }

        /// <summary>
        /// Case 1, wrapping a string. The factory does no check on the string, so a null payload is
        /// kept as is.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static ContentKind NewXctUrl(string item)
        {
            return new XctUrl(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXctUrl
        {
            [DebuggerNonUserCode]
            get
            {
                return ((object)this) is XctUrl;
            }
        }

        /// <summary>
        /// Case 2, wrapping a string. As with XctUrl, a null item is accepted and stored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static ContentKind NewXctGen(string item)
        {
            return new XctGen(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXctGen
        {
            [DebuggerNonUserCode]
            get
            {
                return ((object)this) is XctGen;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                // XctGen and XctUrl are tested by name, and everything else falls through to 0.
                // For example, an XctFile instance fails both tests and gets 0.
                if (((object)this) is XctGen)
                {
                    result = 2;
                }
                else if (((object)this) is XctUrl)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Backs the DebuggerDisplay attribute, whose nq option shows the result without
            // surrounding quotes. The format is %A with the + flag and precision 8.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ContentKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Full structured F# formatting of the value with the + flag, for example the case
            // name followed by its payload.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ContentKind, string>, Unit, string, string, ContentKind>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering rules: a null argument sorts before any value, and two nulls compare equal.
        /// Otherwise values are ordered by case index first and then by payload.
        /// </summary>
        public int CompareTo(ContentKind obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The case index is found the same way as in Tag. When the cases differ, the
                    // result is the index difference. For example, XctGen (2) against XctFile (0)
                    // returns 2, so files sort first, then URLs, then XctGen values.
                    int num = this is XctGen ? 2 : (this is XctUrl ? 1 : 0);
                    int num2 = obj is XctGen ? 2 : (obj is XctUrl ? 1 : 0);
                    if (num == num2)
                    {
                        if (this is XctUrl)
                        {
                            XctUrl xctUrl = (XctUrl)this;
                            XctUrl xctUrl2 = (XctUrl)obj;
                            // Ordinal comparison uses UTF-16 code units and ignores culture. For
                            // example, "B" (66) sorts before "a" (97).
                            return string.CompareOrdinal(xctUrl.item, xctUrl2.item);
                        }
                        if (this is XctGen)
                        {
                            XctGen xctGen = (XctGen)this;
                            XctGen xctGen2 = (XctGen)obj;
                            return string.CompareOrdinal(xctGen.item, xctGen2.item);
                        }
                        // This is reached only when both indices are 0, so the cast of obj to
                        // XctFile matches the test above.
                        XctFile xctFile = (XctFile)this;
                        XctFile xctFile2 = (XctFile)obj;
                        // The xFile payloads are compared through their comparer-taking CompareTo,
                        // using F#'s generic comparer as the default.
                        IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        xFile item = xctFile.item;
                        xFile item2 = xctFile2.item;
                        return item.CompareTo(item2, genericComparer);
                    }
                    return num - num2;
                }
                return 1;
            }
            if (obj == null)
            {
                return 0;
            }
            return -1;
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to null and yields 1 from the overload above. An argument of
            // any other type throws InvalidCastException at the cast.
            return this.CompareTo((ContentKind)obj);
        }

        /// <summary>
        /// Structural form used by comparers that pass their own IComparer. Only the xFile payload
        /// receives comp, and string payloads are still compared ordinally.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before any null check, so a non-ContentKind argument throws here,
            // while null goes on to the null rules below.
            ContentKind other = (ContentKind)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int num = this is XctGen ? 2 : (this is XctUrl ? 1 : 0);
                    int num2 = other is XctGen ? 2 : (other is XctUrl ? 1 : 0);
                    if (num == num2)
                    {
                        if (this is XctUrl)
                        {
                            XctUrl xctUrl = (XctUrl)this;
                            XctUrl xctUrl2 = (XctUrl)other;
                            return string.CompareOrdinal(xctUrl.item, xctUrl2.item);
                        }
                        if (this is XctGen)
                        {
                            XctGen xctGen = (XctGen)this;
                            XctGen xctGen2 = (XctGen)other;
                            return string.CompareOrdinal(xctGen.item, xctGen2.item);
                        }
                        XctFile xctFile = (XctFile)this;
                        XctFile xctFile2 = (XctFile)other;
                        xFile item = xctFile.item;
                        xFile item2 = xctFile2.item;
                        return item.CompareTo(item2, comp);
                    }
                    return num - num2;
                }
                return 1;
            }
            if (other == null)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// The hash mixes the case index and the payload hash as constant + payloadHash + (index
        /// &lt;&lt; 6) + (index &gt;&gt; 2). For example, an XctUrl with a null item gives
        /// -1640531527 + 0 + 64 + 0 = -1640531463.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is XctUrl)
                {
                    XctUrl xctUrl = (XctUrl)this;
                    num = 1;
                    string text = xctUrl.item;
                    // A null string counts as hash 0. The string's own GetHashCode is used, so
                    // comp does not affect string cases.
                    num = -1640531527 + ((text != null) ? text.GetHashCode() : 0) + (num << 6) + (num >> 2);
                    return num;
                }
                if (this is XctGen)
                {
                    XctGen xctGen = (XctGen)this;
                    num = 2;
                    string text = xctGen.item;
                    // Same formula with index 2: 2 << 6 is 128 and 2 >> 2 is 0, so XctGen and
                    // XctUrl values with the same text get different hashes.
                    num = -1640531527 + ((text != null) ? text.GetHashCode() : 0) + (num << 6) + (num >> 2);
                    return num;
                }
                XctFile xctFile = (XctFile)this;
                num = 0;
                // For index 0 both shift terms are 0, so this is the constant plus the xFile hash
                // computed with the supplied comparer.
                num = -1640531527 + (xctFile.item.GetHashCode(comp) + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Uses F#'s generic equality comparer, so this hash agrees with Equals(object, comp)
            // called with that same comparer.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality. An argument that is not a ContentKind, including null, returns
        /// false. Values in different cases are never equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                // Using as instead of a cast means a foreign type yields false here instead of
                // throwing as CompareTo does.
                ContentKind other = obj as ContentKind;
                if (other != null)
                {
                    int num = this is XctGen ? 2 : (this is XctUrl ? 1 : 0);
                    int num2 = other is XctGen ? 2 : (other is XctUrl ? 1 : 0);
                    if (num == num2)
                    {
                        if (this is XctUrl)
                        {
                            XctUrl xctUrl = (XctUrl)this;
                            XctUrl xctUrl2 = (XctUrl)other;
                            // The static string.Equals is ordinal and accepts nulls: two null
                            // items are equal, and null against text is not.
                            return string.Equals(xctUrl.item, xctUrl2.item);
                        }
                        if (this is XctGen)
                        {
                            XctGen xctGen = (XctGen)this;
                            XctGen xctGen2 = (XctGen)other;
                            return string.Equals(xctGen.item, xctGen2.item);
                        }
                        XctFile xctFile = (XctFile)this;
                        XctFile xctFile2 = (XctFile)other;
                        xFile item = xctFile.item;
                        xFile item2 = xctFile2.item;
                        // Only the xFile case passes comp on, so the caller's comparer decides
                        // file equality.
                        return item.Equals(item2, comp);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Same case-then-payload rules as the comparer form, but the xFile payloads are checked
        /// with xFile's Equals overload that takes no comparer.
        /// </summary>
        public bool Equals(ContentKind obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = this is XctGen ? 2 : (this is XctUrl ? 1 : 0);
                    int num2 = obj is XctGen ? 2 : (obj is XctUrl ? 1 : 0);
                    if (num == num2)
                    {
                        if (this is XctUrl)
                        {
                            XctUrl xctUrl = (XctUrl)this;
                            XctUrl xctUrl2 = (XctUrl)obj;
                            return string.Equals(xctUrl.item, xctUrl2.item);
                        }
                        if (this is XctGen)
                        {
                            XctGen xctGen = (XctGen)this;
                            XctGen xctGen2 = (XctGen)obj;
                            return string.Equals(xctGen.item, xctGen2.item);
                        }
                        XctFile xctFile = (XctFile)this;
                        XctFile xctFile2 = (XctFile)obj;
                        return xctFile.item.Equals(xctFile2.item);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            // A null or non-ContentKind argument fails the as cast and gives false, so this path
            // never reaches the null-equals-null branch of Equals(ContentKind).
            ContentKind other = obj as ContentKind;
            if (other != null)
            {
                return this.Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Case holding an xFile. Its readonly field is set once in the internal constructor, and
        /// the Item property exposes it.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(XctFileDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class XctFile : ContentKind
        {
            /// <summary>
            /// The field is hidden from the debugger, so the debugger view shows the Item property
            /// through the type proxy instead.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly xFile item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            internal XctFile(xFile item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public xFile Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case holding a string. Comparison and equality are ordinal, and a null item is allowed.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(XctUrlDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class XctUrl : ContentKind
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            internal XctUrl(string item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case holding a string, treated the same way as XctUrl except for its case index 2, which
        /// also changes its hash and sort position.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(XctGenDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class XctGen : ContentKind
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            internal XctGen(string item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger type proxy for XctFile. When the debugger expands a value, it builds this view
        /// and shows only Item, read from the wrapped instance's internal field.
        /// </summary>
        [SpecialName]
        internal class XctFileDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal XctFile _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            public XctFileDebugView(XctFile obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public xFile Item
            {
                [DebuggerNonUserCode]
                get
                {
                    // Reads the field directly, so _obj must be non-null. The debugger supplies
                    // the instance it is showing.
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for XctUrl. It exposes the string payload as Item.
        /// </summary>
        [SpecialName]
        internal class XctUrlDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal XctUrl _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            public XctUrlDebugView(XctUrl obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for XctGen. It exposes the string payload as Item.
        /// </summary>
        [SpecialName]
        internal class XctGenDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal XctGen _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContentKind))]
            [DebuggerNonUserCode]
            public XctGenDebugView(XctGen obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public string Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class xctMaybeUntranslatable : IEquatable<xctMaybeUntranslatable>, IStructuralEquatable, IComparable<xctMaybeUntranslatable>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The internal constructor of the xctMaybeUntranslatable root keeps its cases within this
        /// assembly. The class is partial, so it may have more members elsewhere.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                        DynamicallyAccessedMemberTypes.NonPublicFields |
                        DynamicallyAccessedMemberTypes.PublicNestedTypes |
                        DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
                        DynamicallyAccessedMemberTypes.PublicProperties |
                        DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(xctMaybeUntranslatable))]
        [DebuggerNonUserCode]
        internal xctMaybeUntranslatable()
        {
        }

        /// <summary>
        /// Case 0 wraps an xFileOldVersionUntranslatable.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static xctMaybeUntranslatable NewXctmUntranslatable(xFileOldVersionUntranslatable item)
        {
            return new XctmUntranslatable(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXctmUntranslatable
        {
            [DebuggerNonUserCode]
            get
            {
                return ((object)this) is XctmUntranslatable;
            }
        }

        /// <summary>
        /// Case 1 wraps any ContentKind, so every value of all three ContentKind cases can be
        /// lifted into this type.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static xctMaybeUntranslatable NewXctmTranslatable(ContentKind item)
        {
            return new XctmTranslatable(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsXctmTranslatable
        {
            [DebuggerNonUserCode]
            get
            {
                return ((object)this) is XctmTranslatable;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                // Only XctmTranslatable is tested, so any other instance, including
                // XctmUntranslatable, reports Tag 0.
                if (((object)this) is XctmTranslatable)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }
    }
}

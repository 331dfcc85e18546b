/*
 * Defines two serializable record types for database import and export. The first is a two-case
 * union: it holds either an old-version file record that could not be translated, or a translated
 * xFile paired with its file_data. The second is a folder record keyed by path and machine name.
 * Both types implement structural equality, ordering and hashing by comparing fields in a fixed
 * order; the union compares its case first, with untranslatable before translatable, and then its
 * payload. Values are built through the NewXfim factory methods or the xFolder constructor, and
 * text output uses F# structured %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;


  public static partial class dbImportExport
  {
    /// <summary>
    ///  possibly untranslatable version of xFile
    ///</summary>
    [Serializable]
    public abstract class xfileMaybeUntranslatable : IEquatable<dbImportExport.xfileMaybeUntranslatable>, 
    IComparable<dbImportExport.xfileMaybeUntranslatable>, IComparable, System.Collections.IStructuralEquatable, 
    System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Keeps the union's fields, properties and nested case classes when the assembly is
        /// trimmed, so that reflection-based %A printing and serialization still find them. The
        /// constructor is internal, so code outside the assembly cannot add new cases, and
        /// instances come from the two factory methods.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes |
            DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties |
            DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(dbImportExport.xfileMaybeUntranslatable))]
        internal xfileMaybeUntranslatable()
        {
        }

        /// <summary>
        /// Wraps an old-version record that could not be translated into the case whose Tag is 0.
        /// The argument is stored without a null check.
        /// </summary>
        public static xfileMaybeUntranslatable NewXfimUntranslatable(
          dbImportExport.xFileOldVersionUntranslatable item)
        {
            return (xfileMaybeUntranslatable)new
                dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable(item);
        }

        public bool IsXfimUntranslatable => this is dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable;

        /// <summary>
        /// Pairs a translated xFile with its file_data in the case whose Tag is 1. Neither argument
        /// is checked for null.
        /// </summary>
        public static xfileMaybeUntranslatable NewXfimTranslatable(
          dbImportExport.xFile item1,
          dbImportExport.file_data item2)
        {
            return (xfileMaybeUntranslatable)new
                dbImportExport.xfileMaybeUntranslatable.XfimTranslatable(item1, item2);
        }

        public bool IsXfimTranslatable => this is xfileMaybeUntranslatable.XfimTranslatable;

        /// <summary>
        /// The tag is not stored but derived from the runtime case class: 1 for XfimTranslatable
        /// and 0 otherwise, which means XfimUntranslatable. CompareTo and Equals use the same test,
        /// so untranslatable values sort before translatable ones.
        /// </summary>
        public int Tag => this is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;

        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            // Formats the value through F# printf with the "%+0.8A" format string, which produces
            // structured text naming the case and its fields. It differs from ToString only in the
            // format modifiers.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xfileMaybeUntranslatable, string>>(new PrintfFormat<FSharpFunc<xfileMaybeUntranslatable, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xfileMaybeUntranslatable, string>>(new PrintfFormat<FSharpFunc<xfileMaybeUntranslatable, string>, Unit, string, string, dbImportExport.xfileMaybeUntranslatable>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders values by case first and then by payload, and uses F#'s GenericComparer for the
        /// nested records. For example, with this untranslatable and obj translatable, num1 is 0
        /// and num2 is 1, so the result is 0 - 1 = -1.
        /// </summary>
        public int CompareTo(dbImportExport.xfileMaybeUntranslatable obj)
        {
            if (this == null)
                return obj == null ? 0 : -1;
            if (obj == null)
                return 1;
            // These are the case tags. Because the tags can only be 0 or 1, the difference between
            // them is always -1 or 1.
            int num1 = this is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num2 = obj is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num3;
            if (num1 != num2)
                num3 = num1 - num2;
            else if (this is xfileMaybeUntranslatable.XfimUntranslatable)
            {
                // Both values have the same tag here, so casting obj to the same case cannot fail.
                dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable xfimUntranslatable1 = (dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)this;
                dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable untranslatable = (dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)obj;
                IComparer structuralComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                dbImportExport.xFileOldVersionUntranslatable untranslatable2 = xfimUntranslatable1.item;
                dbImportExport.xFileOldVersionUntranslatable versionUntranslatable = untranslatable.item;
                return untranslatable2.CompareTo((object)versionUntranslatable, structuralComparer);
            }
            else
            {
                dbImportExport.xfileMaybeUntranslatable.XfimTranslatable xfimTranslatable1 = (dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this;
                dbImportExport.xfileMaybeUntranslatable.XfimTranslatable xfimTranslatable2 = (dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)obj;
                IComparer structuralComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                dbImportExport.xFile xfile1 = xfimTranslatable1.item1;
                dbImportExport.xFile xfile2 = xfimTranslatable2.item1;
                // For translatable values the xFile decides the order, and file_data is compared
                // only when the two xFile values are equal.
                int num4 = xfile1.CompareTo((object)xfile2, structuralComparer);
                if (num4 != 0)
                    return num4;
                structuralComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                dbImportExport.file_data item = xfimTranslatable1.item2;
                dbImportExport.file_data fileData = xfimTranslatable2.item2;
                return item.CompareTo((object)fileData, structuralComparer);
            }
            // Reached only when the cases differ, so it returns the tag difference computed above.
            return num3;
        }

        /// <summary>
        /// A non-null argument that is not an xfileMaybeUntranslatable throws InvalidCastException.
        /// A null argument becomes a typed null, and the typed overload returns 1 for it.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((dbImportExport.xfileMaybeUntranslatable)obj);

        /// <summary>
        /// Uses the same case-then-payload order as the typed overload, but passes the caller's
        /// comparer down to the nested records. This lets an outer structural comparison keep its
        /// semantics all the way down.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            dbImportExport.xfileMaybeUntranslatable untranslatable = (dbImportExport.xfileMaybeUntranslatable)obj;
            if (this == null)
                return (dbImportExport.xfileMaybeUntranslatable)obj == null ? 0 : -1;
            if ((dbImportExport.xfileMaybeUntranslatable)obj == null)
                return 1;
            int num1 = this is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num2 = untranslatable is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num3;
            if (num1 != num2)
                num3 = num1 - num2;
            else if (this is xfileMaybeUntranslatable.XfimUntranslatable)
            {
                return ((dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)this).item.CompareTo((object)((dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)untranslatable).item, comp);
            }
            else
            {
                // The payload is compared through IStructuralComparable so that comp, and not the
                // default generic comparer, governs the nested comparison.
                IStructuralComparable comparable = (IStructuralComparable)((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this).item1;
                dbImportExport.xFile item1 = ((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)untranslatable).item1;
                int num4 = comparable.CompareTo((object)item1, comp);
                if (num4 != 0)
                    return num4;
                IStructuralComparable fileDataComparable = (IStructuralComparable)((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this).item2;
                dbImportExport.file_data untranslatable1 = ((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)untranslatable).item2;
                return fileDataComparable.CompareTo((object)untranslatable1, comp);
            }
            return num3;
        }

        /// <summary>
        /// Mixes each field hash into an accumulator as seed + (fieldHash + (acc &lt;&lt; 6) + (acc
        /// &gt;&gt; 2)), starting with the case tag as acc. Equal values under comp therefore get
        /// equal hashes, and the two cases usually hash apart even when their payload hashes match.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            int num1 = 0;
            dbImportExport.xfileMaybeUntranslatable untranslatable1 = this;
            dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable xfimUntranslatable;
            if (untranslatable1 is xfileMaybeUntranslatable.XfimUntranslatable)
            {
                xfimUntranslatable = (dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)untranslatable1;
                int num2 = 0;
                // A fixed seed added at each mixing step. For the untranslatable case acc is 0, so
                // the hash is simply seed + item's hash.
                int num3 = -1640531527;
                dbImportExport.xFileOldVersionUntranslatable untranslatable2 = xfimUntranslatable.item;
                int hashCode = ((IStructuralEquatable)untranslatable2).GetHashCode(comp);
                int num4 = num2 << 6;
                int num5 = num2 >> 2;
                int num6 = hashCode + num4 + num5;
                num1 = num3 + num6;
            }
            else
            {
                // Worked trace for the translatable case. acc starts at tag 1, so step one gives
                // seed + hash(file_data) + 64 + 0. Step two shifts that value and adds
                // hash(xFile). In the default unchecked context the sums wrap on overflow instead
                // of throwing.
                dbImportExport.xfileMaybeUntranslatable.XfimTranslatable untranslatable1_1 = (dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)untranslatable1;
                int num2 = 1;
                int num3 = -1640531527;
                dbImportExport.file_data fileData = untranslatable1_1.item2;
                int hashCode1 = ((IStructuralEquatable)fileData).GetHashCode(comp);
                int num4 = num2 << 6;
                int num5 = num2 >> 2;
                int num6 = hashCode1 + num4 + num5;
                int num7 = num3 + num6;
                int num8 = num7;
                dbImportExport.xfileMaybeUntranslatable.XfimTranslatable untranslatable2 = untranslatable1_1;
                dbImportExport.xFile xfile = untranslatable2.item1;
                int hashCode2 = ((IStructuralEquatable)xfile).GetHashCode(comp);
                int num9 = num8 << 6;
                int num10 = num8 >> 2;
                int num11 = hashCode2 + num9 + num10;
                num1 = num3 + num11;
            }
            return num1;
        }

        public sealed override int GetHashCode()
        {
            // Default hashing uses F#'s generic equality comparer, which matches the structural
            // rule that Equals applies.
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false when obj is not this union type or holds the other case. Otherwise it
        /// compares payloads with the supplied comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            if (!(obj is dbImportExport.xfileMaybeUntranslatable untranslatable))
                return false;
            int num1 = this is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num2 = untranslatable is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            if (num1 != num2)
                return false;
            if (this is xfileMaybeUntranslatable.XfimUntranslatable)
                return ((IStructuralEquatable)((dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)this).item).Equals((object)((dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)untranslatable).item, comp);
            // Two translatable values are equal only when both the xFile and the file_data are
            // equal. The xFile is checked first, and a mismatch there skips the file_data check.
            IStructuralEquatable structuralEquatable1 = (IStructuralEquatable)((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this).item1;
            dbImportExport.xFile item1 = ((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)untranslatable).item1;
            IEqualityComparer comp1 = comp;
            if (!structuralEquatable1.Equals((object)item1, comp1))
                return false;
            IStructuralEquatable structuralEquatable2 = (IStructuralEquatable)((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this).item2;
            dbImportExport.file_data untranslatable1 = ((dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)untranslatable).item2;
            IEqualityComparer comp2 = comp;
            return structuralEquatable2.Equals((object)untranslatable1, comp2);
        }

        /// <summary>
        /// Typed equality uses the case test, then the payload types' own Equals, with no comparer
        /// argument.
        /// </summary>
        public bool Equals(dbImportExport.xfileMaybeUntranslatable obj)
        {
            if (this == null)
                return obj == null;
            if (obj == null)
                return false;
            int num1 = this is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            int num2 = obj is xfileMaybeUntranslatable.XfimTranslatable ? 1 : 0;
            if (num1 != num2)
                return false;
            if (this is dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable xfimUntranslatable)
            {
                dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable untranslatable = (dbImportExport.xfileMaybeUntranslatable.XfimUntranslatable)obj;
                dbImportExport.xFileOldVersionUntranslatable untranslatable2 = xfimUntranslatable.item;
                dbImportExport.xFileOldVersionUntranslatable versionUntranslatable = untranslatable.item;
                return untranslatable2.Equals(versionUntranslatable);
            }
            dbImportExport.xfileMaybeUntranslatable.XfimTranslatable xfimTranslatable = (dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)this;
            dbImportExport.xfileMaybeUntranslatable.XfimTranslatable untranslatable1 = (dbImportExport.xfileMaybeUntranslatable.XfimTranslatable)obj;
            dbImportExport.xFile xfile = xfimTranslatable.item1;
            dbImportExport.xFile file = untranslatable1.item1;
            return xfile.Equals(file) && xfimTranslatable.item2.Equals(untranslatable1.item2);
        }

        public sealed override bool Equals(object obj)
        {
            // An object of any other type, or null, gives false without calling the typed
            // overload.
            return obj is dbImportExport.xfileMaybeUntranslatable untranslatable && this.Equals(untranslatable);
        }

        /// <summary>
        ///  possibly untranslatable version of xFile
        ///</summary>
        [Serializable]
        public class XfimUntranslatable : dbImportExport.xfileMaybeUntranslatable
        {
            /// <summary>
            /// The untranslatable payload. It is set once by the constructor and exposed read-only
            /// through Item.
            /// </summary>
            internal readonly dbImportExport.xFileOldVersionUntranslatable item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties |
                DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(dbImportExport.xfileMaybeUntranslatable))]
            internal XfimUntranslatable(
              dbImportExport.xFileOldVersionUntranslatable item)
            {
                this.item = item;
            }

            public dbImportExport.xFileOldVersionUntranslatable Item => this.item;
        }

        /// <summary>
        ///  possibly untranslatable version of xFile
        ///</summary>
        [Serializable]
        public class XfimTranslatable : dbImportExport.xfileMaybeUntranslatable
        {
            /// <summary>
            /// The translated file record and its data. Both are set once by the constructor and
            /// exposed through Item1 and Item2; equality and ordering examine Item1 before Item2.
            /// </summary>
            internal readonly dbImportExport.xFile item1;
            internal readonly dbImportExport.file_data item2;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties |
                DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(dbImportExport.xfileMaybeUntranslatable))]
            internal XfimTranslatable(dbImportExport.xFile item1, dbImportExport.file_data item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public dbImportExport.xFile Item1 => this.item1;

            public dbImportExport.file_data Item2 => this.item2;
        }
    }

    /// <summary>
    /// A folder is identified by its path together with the machine it belongs to. Two folders are
    /// equal only when both strings match exactly, ordinal and case-sensitive.
    /// </summary>
    [Serializable]
    public sealed class xFolder : IEquatable<dbImportExport.xFolder>, IComparable<dbImportExport.xFolder>, 
        IComparable, IStructuralEquatable, IStructuralComparable
    {
        internal string FolderPath;
        internal string MachineName;

        public string xfoPath => this.FolderPath;

        public string xfoMachineName => this.MachineName;

        /// <summary>
        /// Stores both arguments as given, with no null check and no path normalisation. Paths that
        /// differ only in letter case or separator style are therefore different folders.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
            DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties |
            DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(dbImportExport.xFolder))]
        public xFolder(string xfoPath, string xfoMachineName)
        {
            this.FolderPath = xfoPath;
            this.MachineName = xfoMachineName;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<dbImportExport.xFolder, string>>(new PrintfFormat<FSharpFunc<dbImportExport.xFolder, string>, Unit, string, string, dbImportExport.xFolder>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by ordinal comparison of the path first, then of the machine name. For example,
        /// the same path on machines "pc1" and "pc2" orders by the machine names. CompareOrdinal
        /// treats a null string as less than any non-null string.
        /// </summary>
        public int CompareTo(dbImportExport.xFolder obj)
        {
            if (this == null)
                return obj == null ? 0 : -1;
            if (obj == null)
                return 1;
            int num = string.CompareOrdinal(this.FolderPath, obj.FolderPath);
            if (num != 0)
                return num;
            string xfoMachineName = this.xfoMachineName;
            string strB = obj.xfoMachineName;
            return string.CompareOrdinal(xfoMachineName, strB);
        }

        /// <summary>
        /// A non-null argument of another type throws InvalidCastException. A null argument returns
        /// 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((dbImportExport.xFolder)obj);

        /// <summary>
        /// Uses the same path-then-machine ordinal order as the typed overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            dbImportExport.xFolder xFolder = (dbImportExport.xFolder)obj;
            if (this == null)
                return (dbImportExport.xFolder)obj == null ? 0 : -1;
            if ((dbImportExport.xFolder)obj == null)
                return 1;
            int num = string.CompareOrdinal(this.FolderPath, xFolder.FolderPath);
            if (num != 0)
                return num;
            string machineName1 = this.MachineName;
            string machineName2 = xFolder.MachineName;
            return string.CompareOrdinal(machineName1, machineName2);
        }

        /// <summary>
        /// Combines the machine name first and the path second using the same shift-and-add mixing
        /// as the union, and counts a null string as 0. For example, with a null machine name, step
        /// one yields just the seed, and step two adds hash(path) + (seed &lt;&lt; 6) + (seed
        /// &gt;&gt; 2) to the seed.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            int num1 = 0;
            int num2 = -1640531527;
            string text = this.MachineName;
            int num3 = text == null ? 0 : text.GetHashCode();
            int num4 = num1 << 6;
            int num5 = num1 >> 2;
            int num6 = num3 + num4 + num5;
            int num7 = num2 + num6;
            int num8 = num7;
            int num9 = -1640531527;
            text = this.FolderPath;
            int num10 = text == null ? 0 : text.GetHashCode();
            int num11 = num8 << 6;
            int num12 = num8 >> 2;
            int num13 = num10 + num11 + num12;
            return num9 + num13;
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            // True only when obj is an xFolder whose path and machine name both match under
            // ordinal string equality. Two null strings count as equal.
            return !(!(obj is dbImportExport.xFolder xFolder) || !string.Equals(this.FolderPath, xFolder.FolderPath)) && string.Equals(this.MachineName, xFolder.MachineName);
        }

        public bool Equals(dbImportExport.xFolder obj)
        {
            if (this == null)
                return obj == null;
            // Compares the path first, so the machine name is checked only when the paths match. A
            // null argument gives false.
            return obj != null && string.Equals(this.FolderPath, obj.FolderPath) && string.Equals(this.MachineName, obj.MachineName);
        }

        public sealed override bool Equals(object obj)
        {
            // Delegates to the typed overload after a type test, so objects of other types, and
            // null, compare unequal.
            return obj is dbImportExport.xFolder xFolder && this.Equals(xFolder);
        }
    }
  }

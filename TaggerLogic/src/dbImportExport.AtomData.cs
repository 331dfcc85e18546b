/*
 * Gives FolderData value equality, and defines atom_data, a tagged union with six cases. Each case
 * holds one readonly payload: ImportFlags, FolderData, ComboUsageRecord, UsageRecord,
 * UsageRecordWithParents or AddEntry. Callers build values through the factories NewAdLabel to
 * NewAdDesktop, and each case constructor passes its own fixed tag to the shared base constructor.
 * Comparison, hashing and equality all check that tag first. When both sides share a tag, they
 * cast both sides to that case and pass the wrapped payloads to the payload's own CompareTo,
 * GetHashCode or Equals. Values of different cases order by tag number and are never equal.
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
        public sealed partial class FolderData : IEquatable<dbImportExport.FolderData>
        {
            /// <summary>
            /// Compares the fields in the order lastUsedInCombo, Common, readableName, category and stops at the first
            /// mismatch. readableName is compared with ordinal string equality, under which two null
            /// strings are equal.
            /// </summary>
            public bool Equals(dbImportExport.FolderData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // lastUsedInCombo is an optional DateTime. Two None values are equal, and Some values
                        // are equal when their DateTime values are equal.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.lastUsedInCombo, obj.lastUsedInCombo) && this.Common.Equals(obj.Common) && string.Equals(this.readableName, obj.readableName) && this.category == obj.category;
                    }
                    // A non-null FolderData is never equal to a null argument.
                    return false;
                }
                // Reached only when the receiver is null, so the result is true just when the
                // argument is null too.
                return obj == null;
            }

            /// <summary>
            /// Any argument that is not a FolderData, null included, gives false through the
            /// as-cast. Otherwise the typed Equals above decides, so both overloads always agree.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                dbImportExport.FolderData folderData = obj as dbImportExport.FolderData;
                if (folderData != null)
                {
                    return this.Equals(folderData);
                }
                return false;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.SumType)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract partial class atom_data : IEquatable<dbImportExport.atom_data>, IComparable<dbImportExport.atom_data>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Case index, set once by the base constructor and never changed. Every comparison,
            /// hash and equality method switches on it and then casts this and the other value to
            /// the matching case class. A case class that passed the wrong number to base would
            /// make those casts throw InvalidCastException.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so new values can only be made inside the assembly, through the New
            /// factories or the case constructors. DynamicDependency tells the .NET trimmer to keep
            /// the listed fields, properties and nested types of atom_data. Without it, trimming
            /// could drop them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
            [DebuggerNonUserCode]
            internal atom_data(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Factory for case 0. The CompilationMapping index 0 matches the tag that AdLabel
            /// passes to the base constructor.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static atom_data NewAdLabel(dbImportExport.ImportFlags item)
            {
                return new dbImportExport.atom_data.AdLabel(item);
            }

            /// <summary>
            /// Hidden from debugger views. True only for tag 0, which, given the tag rule on _tag,
            /// is the same as a type test for AdLabel.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAdLabel
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Factory for case 1. It wraps the FolderData whose equality is defined at the top of
            /// this file.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static atom_data NewAdFolder(dbImportExport.FolderData item)
            {
                return new dbImportExport.atom_data.AdFolder(item);
            }

            /// <summary>
            /// True only when the tag is 1.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAdFolder
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// Factory for case 2, wrapping a ComboUsageRecord.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static atom_data NewAdExtension(dbImportExport.ComboUsageRecord item)
            {
                return new dbImportExport.atom_data.AdExtension(item);
            }

            /// <summary>
            /// True only when the tag is 2.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAdExtension
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 2;
                }
            }

            /// <summary>
            /// Factory for case 3, wrapping a UsageRecord.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static atom_data NewAd_used(dbImportExport.UsageRecord item)
            {
                return new dbImportExport.atom_data.Ad_used(item);
            }

            /// <summary>
            /// True only when the tag is 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAd_used
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 3;
                }
            }

            /// <summary>
            /// Factory for case 4, wrapping a UsageRecordWithParents.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static atom_data NewAd_url(dbImportExport.UsageRecordWithParents item)
            {
                return new dbImportExport.atom_data.Ad_url(item);
            }

            /// <summary>
            /// True only when the tag is 4.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAd_url
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 4;
                }
            }

            /// <summary>
            /// Factory for case 5, wrapping an AddEntry.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static atom_data NewAdDesktop(dbImportExport.AddEntry item)
            {
                return new dbImportExport.atom_data.AdDesktop(item);
            }

            /// <summary>
            /// True only when the tag is 5.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public bool IsAdDesktop
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 5;
                }
            }

            /// <summary>
            /// Public read-only view of _tag. The switches below go through Tag, while the
            /// tag-equality checks read _tag directly; both give the same number.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Called by the DebuggerDisplay attributes on atom_data and its case classes. It
            /// formats the value with F# structured printing, using the "%+0.8A" pattern instead of
            /// the "%+A" pattern that ToString uses.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<atom_data, string>>(new PrintfFormat<FSharpFunc<atom_data, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Formats the whole value, case name and payload, with F# structured "%+A" printing.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<atom_data, string>>(new PrintfFormat<FSharpFunc<atom_data, string>, Unit, string, string, atom_data>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders first by case, then by payload. Null sorts before every instance, and two
            /// nulls compare equal. Payloads are compared with F#'s generic comparer, so the result
            /// matches the comparer-taking overload below when that one receives
            /// LanguagePrimitives.GenericComparer.
            /// </summary>
            public int CompareTo(atom_data obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int tag2 = obj._tag;
                        // Only values of the same case reach the payload comparison. Mixed cases
                        // skip to the tag difference below.
                        if (tag == tag2)
                        {
                            switch (this.Tag)
                            {
                            case 0:
                                {
                                    dbImportExport.atom_data.AdLabel adLabel = (dbImportExport.atom_data.AdLabel)this;
                                    dbImportExport.atom_data.AdLabel adLabel2 = (dbImportExport.atom_data.AdLabel)obj;
                                    // GenericComparer is passed so that fields nested inside the
                                    // payload are compared structurally, as F# compare would
                                    // compare them.
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.ImportFlags item = adLabel.item;
                                    dbImportExport.ImportFlags item2 = adLabel2.item;
                                    return item.CompareTo(item2, genericComparer);
                                }
                            case 1:
                                {
                                    dbImportExport.atom_data.AdFolder adFolder = (dbImportExport.atom_data.AdFolder)this;
                                    dbImportExport.atom_data.AdFolder adFolder2 = (dbImportExport.atom_data.AdFolder)obj;
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.FolderData item3 = adFolder.item;
                                    dbImportExport.FolderData item4 = adFolder2.item;
                                    // For two AdFolder values, the order comes entirely from
                                    // FolderData's own comparer-based CompareTo.
                                    return item3.CompareTo(item4, genericComparer);
                                }
                            case 2:
                                {
                                    dbImportExport.atom_data.AdExtension adExtension = (dbImportExport.atom_data.AdExtension)this;
                                    dbImportExport.atom_data.AdExtension adExtension2 = (dbImportExport.atom_data.AdExtension)obj;
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.ComboUsageRecord item5 = adExtension.item;
                                    dbImportExport.ComboUsageRecord item6 = adExtension2.item;
                                    return item5.CompareTo(item6, genericComparer);
                                }
                            case 3:
                                {
                                    dbImportExport.atom_data.Ad_used ad_used = (dbImportExport.atom_data.Ad_used)this;
                                    dbImportExport.atom_data.Ad_used ad_used2 = (dbImportExport.atom_data.Ad_used)obj;
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.UsageRecord item7 = ad_used.item;
                                    dbImportExport.UsageRecord item8 = ad_used2.item;
                                    return item7.CompareTo(item8, genericComparer);
                                }
                            case 4:
                                {
                                    dbImportExport.atom_data.Ad_url ad_url = (dbImportExport.atom_data.Ad_url)this;
                                    dbImportExport.atom_data.Ad_url ad_url2 = (dbImportExport.atom_data.Ad_url)obj;
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.UsageRecordWithParents item9 = ad_url.item;
                                    dbImportExport.UsageRecordWithParents item10 = ad_url2.item;
                                    return item9.CompareTo(item10, genericComparer);
                                }
                            case 5:
                                {
                                    dbImportExport.atom_data.AdDesktop adDesktop = (dbImportExport.atom_data.AdDesktop)this;
                                    dbImportExport.atom_data.AdDesktop adDesktop2 = (dbImportExport.atom_data.AdDesktop)obj;
                                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                                    dbImportExport.AddEntry item11 = adDesktop.item;
                                    dbImportExport.AddEntry item12 = adDesktop2.item;
                                    return item11.CompareTo(item12, genericComparer);
                                }
                            }
                            // Reached only when Tag is not 0 to 5. Both sides are then cast and
                            // compared as AdLabel.
                            dbImportExport.atom_data.AdLabel adLabel3 = (dbImportExport.atom_data.AdLabel)this;
                            dbImportExport.atom_data.AdLabel adLabel4 = (dbImportExport.atom_data.AdLabel)obj;
                            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
                            dbImportExport.ImportFlags item13 = adLabel3.item;
                            dbImportExport.ImportFlags item14 = adLabel4.item;
                            return item13.CompareTo(item14, genericComparer2);
                        }
                        // Mixed cases order by tag alone, whatever the payloads. For example, an
                        // AdLabel (tag 0) against an Ad_used (tag 3) gives 0 - 3 = -3. The size is
                        // not normalized, so callers should look only at the sign.
                        return tag - tag2;
                    }
                    // Any instance sorts after null.
                    return 1;
                }
                // Null receiver: it sorts before a non-null argument and equals a null one.
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The cast comes first, so an argument of another type throws InvalidCastException.
            /// Null passes the cast and, per the rules above, gives 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((dbImportExport.atom_data)obj);
            }

            /// <summary>
            /// Same ordering as CompareTo(atom_data), but the caller's comparer goes to the
            /// payloads instead of GenericComparer. This keeps structural comparison of a container
            /// holding atom_data under one comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // An explicit cast, not as, so a wrong argument type throws here, before any null
                // check. A null argument gives a null reference and takes the null branches below.
                dbImportExport.atom_data atom_data = (dbImportExport.atom_data)obj;
                if (this != null)
                {
                    if ((dbImportExport.atom_data)obj != null)
                    {
                        int tag = this._tag;
                        int tag2 = atom_data._tag;
                        // As in the typed overload, payloads are compared only when both sides are
                        // the same case.
                        if (tag == tag2)
                        {
                            switch (this.Tag)
                            {
                            case 0:
                                {
                                    dbImportExport.atom_data.AdLabel adLabel = (dbImportExport.atom_data.AdLabel)this;
                                    dbImportExport.atom_data.AdLabel adLabel2 = (dbImportExport.atom_data.AdLabel)atom_data;
                                    dbImportExport.ImportFlags item = adLabel.item;
                                    dbImportExport.ImportFlags item2 = adLabel2.item;
                                    // The caller's comparer is passed through unchanged, so nested
                                    // fields of the ImportFlags payload are compared with it too.
                                    return item.CompareTo(item2, comp);
                                }
                            case 1:
                                {
                                    dbImportExport.atom_data.AdFolder adFolder = (dbImportExport.atom_data.AdFolder)this;
                                    dbImportExport.atom_data.AdFolder adFolder2 = (dbImportExport.atom_data.AdFolder)atom_data;
                                    dbImportExport.FolderData item3 = adFolder.item;
                                    dbImportExport.FolderData item4 = adFolder2.item;
                                    return item3.CompareTo(item4, comp);
                                }
                            case 2:
                                {
                                    dbImportExport.atom_data.AdExtension adExtension = (dbImportExport.atom_data.AdExtension)this;
                                    dbImportExport.atom_data.AdExtension adExtension2 = (dbImportExport.atom_data.AdExtension)atom_data;
                                    dbImportExport.ComboUsageRecord item5 = adExtension.item;
                                    dbImportExport.ComboUsageRecord item6 = adExtension2.item;
                                    return item5.CompareTo(item6, comp);
                                }
                            case 3:
                                {
                                    dbImportExport.atom_data.Ad_used ad_used = (dbImportExport.atom_data.Ad_used)this;
                                    dbImportExport.atom_data.Ad_used ad_used2 = (dbImportExport.atom_data.Ad_used)atom_data;
                                    dbImportExport.UsageRecord item7 = ad_used.item;
                                    dbImportExport.UsageRecord item8 = ad_used2.item;
                                    return item7.CompareTo(item8, comp);
                                }
                            case 4:
                                {
                                    dbImportExport.atom_data.Ad_url ad_url = (dbImportExport.atom_data.Ad_url)this;
                                    dbImportExport.atom_data.Ad_url ad_url2 = (dbImportExport.atom_data.Ad_url)atom_data;
                                    dbImportExport.UsageRecordWithParents item9 = ad_url.item;
                                    dbImportExport.UsageRecordWithParents item10 = ad_url2.item;
                                    return item9.CompareTo(item10, comp);
                                }
                            case 5:
                                {
                                    dbImportExport.atom_data.AdDesktop adDesktop = (dbImportExport.atom_data.AdDesktop)this;
                                    dbImportExport.atom_data.AdDesktop adDesktop2 = (dbImportExport.atom_data.AdDesktop)atom_data;
                                    dbImportExport.AddEntry item11 = adDesktop.item;
                                    dbImportExport.AddEntry item12 = adDesktop2.item;
                                    return item11.CompareTo(item12, comp);
                                }
                            }
                            // Reached only when Tag is not 0 to 5. Both sides are then handled as
                            // AdLabel with the caller's comparer.
                            dbImportExport.atom_data.AdLabel adLabel3 = (dbImportExport.atom_data.AdLabel)this;
                            dbImportExport.atom_data.AdLabel adLabel4 = (dbImportExport.atom_data.AdLabel)atom_data;
                            dbImportExport.ImportFlags item13 = adLabel3.item;
                            dbImportExport.ImportFlags item14 = adLabel4.item;
                            return item13.CompareTo(item14, comp);
                        }
                        // Different cases: the sign follows tag order. For example, AdDesktop (5)
                        // against AdFolder (1) gives 4.
                        return tag - tag2;
                    }
                    // Any instance sorts after a null argument.
                    return 1;
                }
                if ((dbImportExport.atom_data)obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hash mixes the case tag with the payload's comparer-based hash. The result is a
            /// fixed constant, plus the payload hash, plus ((tag &lt;&lt; 6) + (tag &gt;&gt; 2)).
            /// The sum can exceed the int range, and under C#'s default unchecked arithmetic it
            /// wraps. A null receiver hashes to 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    int tag = this.Tag;
                    switch (tag)
                    {
                    case 0:
                        {
                            dbImportExport.atom_data.AdLabel adLabel = (dbImportExport.atom_data.AdLabel)this;
                            num = 0;
                            // For tag 0 the tag term is (0 << 6) + (0 >> 2) = 0, so AdLabel hashes
                            // to the constant plus the ImportFlags hash.
                            num = -1640531527 + (adLabel.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 1:
                        {
                            dbImportExport.atom_data.AdFolder adFolder = (dbImportExport.atom_data.AdFolder)this;
                            num = 1;
                            // Tag term for 1 is 64 + 0 = 64. With a payload hash of 10, the result
                            // is -1640531527 + 74 = -1640531453.
                            num = -1640531527 + (adFolder.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 2:
                        {
                            dbImportExport.atom_data.AdExtension adExtension = (dbImportExport.atom_data.AdExtension)this;
                            num = 2;
                            // Tag term for 2 is 128 + 0 = 128. An AdExtension and an AdLabel with
                            // equal payload hashes therefore still differ by 128.
                            num = -1640531527 + (adExtension.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 3:
                        {
                            dbImportExport.atom_data.Ad_used ad_used = (dbImportExport.atom_data.Ad_used)this;
                            num = 3;
                            // Tag term for 3 is 192 + 0 = 192.
                            num = -1640531527 + (ad_used.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 4:
                        {
                            dbImportExport.atom_data.Ad_url ad_url = (dbImportExport.atom_data.Ad_url)this;
                            num = 4;
                            // Tag term for 4 is 256 + 1 = 257, because 4 >> 2 is 1.
                            num = -1640531527 + (ad_url.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    case 5:
                        {
                            dbImportExport.atom_data.AdDesktop adDesktop = (dbImportExport.atom_data.AdDesktop)this;
                            num = 5;
                            // Tag term for 5 is 320 + 1 = 321.
                            num = -1640531527 + (adDesktop.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return num;
                        }
                    }
                    // Reached only when Tag is not 0 to 5. The value is then hashed as an AdLabel
                    // with tag term 0.
                    dbImportExport.atom_data.AdLabel adLabel2 = (dbImportExport.atom_data.AdLabel)this;
                    num = 0;
                    num = -1640531527 + (adLabel2.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            /// <summary>
            /// Uses F#'s generic equality comparer for the payload hash, the same comparer F#
            /// structural equality uses for nested fields.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality with a caller-supplied comparer, passed on to the payload's
            /// Equals. The as-cast means an argument of another type, or null, gives false rather
            /// than throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    dbImportExport.atom_data atom_data = obj as dbImportExport.atom_data;
                    if (atom_data != null)
                    {
                        int tag = this._tag;
                        int tag2 = atom_data._tag;
                        // Equal only when both sides are the same case; then the payloads decide.
                        if (tag == tag2)
                        {
                            switch (this.Tag)
                            {
                            case 0:
                                {
                                    dbImportExport.atom_data.AdLabel adLabel = (dbImportExport.atom_data.AdLabel)this;
                                    dbImportExport.atom_data.AdLabel adLabel2 = (dbImportExport.atom_data.AdLabel)atom_data;
                                    dbImportExport.ImportFlags item = adLabel.item;
                                    dbImportExport.ImportFlags item2 = adLabel2.item;
                                    return item.Equals(item2, comp);
                                }
                            case 1:
                                {
                                    dbImportExport.atom_data.AdFolder adFolder = (dbImportExport.atom_data.AdFolder)this;
                                    dbImportExport.atom_data.AdFolder adFolder2 = (dbImportExport.atom_data.AdFolder)atom_data;
                                    dbImportExport.FolderData item3 = adFolder.item;
                                    dbImportExport.FolderData item4 = adFolder2.item;
                                    // For AdFolder, the FolderData comparer-based Equals decides,
                                    // using the same comparer.
                                    return item3.Equals(item4, comp);
                                }
                            case 2:
                                {
                                    dbImportExport.atom_data.AdExtension adExtension = (dbImportExport.atom_data.AdExtension)this;
                                    dbImportExport.atom_data.AdExtension adExtension2 = (dbImportExport.atom_data.AdExtension)atom_data;
                                    dbImportExport.ComboUsageRecord item5 = adExtension.item;
                                    dbImportExport.ComboUsageRecord item6 = adExtension2.item;
                                    return item5.Equals(item6, comp);
                                }
                            case 3:
                                {
                                    dbImportExport.atom_data.Ad_used ad_used = (dbImportExport.atom_data.Ad_used)this;
                                    dbImportExport.atom_data.Ad_used ad_used2 = (dbImportExport.atom_data.Ad_used)atom_data;
                                    dbImportExport.UsageRecord item7 = ad_used.item;
                                    dbImportExport.UsageRecord item8 = ad_used2.item;
                                    return item7.Equals(item8, comp);
                                }
                            case 4:
                                {
                                    dbImportExport.atom_data.Ad_url ad_url = (dbImportExport.atom_data.Ad_url)this;
                                    dbImportExport.atom_data.Ad_url ad_url2 = (dbImportExport.atom_data.Ad_url)atom_data;
                                    dbImportExport.UsageRecordWithParents item9 = ad_url.item;
                                    dbImportExport.UsageRecordWithParents item10 = ad_url2.item;
                                    return item9.Equals(item10, comp);
                                }
                            case 5:
                                {
                                    dbImportExport.atom_data.AdDesktop adDesktop = (dbImportExport.atom_data.AdDesktop)this;
                                    dbImportExport.atom_data.AdDesktop adDesktop2 = (dbImportExport.atom_data.AdDesktop)atom_data;
                                    dbImportExport.AddEntry item11 = adDesktop.item;
                                    dbImportExport.AddEntry item12 = adDesktop2.item;
                                    return item11.Equals(item12, comp);
                                }
                            }
                            dbImportExport.atom_data.AdLabel adLabel3 = (dbImportExport.atom_data.AdLabel)this;
                            dbImportExport.atom_data.AdLabel adLabel4 = (dbImportExport.atom_data.AdLabel)atom_data;
                            dbImportExport.ImportFlags item13 = adLabel3.item;
                            dbImportExport.ImportFlags item14 = adLabel4.item;
                            // Reached only when Tag is not 0 to 5. Both sides are then compared as
                            // AdLabel payloads.
                            return item13.Equals(item14, comp);
                        }
                        // Values of different cases are never equal, even if their payloads would
                        // be.
                        return false;
                    }
                    return false;
                }
                // Null receiver: equal only to a null argument.
                return obj == null;
            }

            /// <summary>
            /// Typed equality. Unlike the comparer-based overload, it calls each payload's own
            /// Equals with no comparer. A mismatch in case, or a null argument, gives false; two
            /// nulls give true.
            /// </summary>
            public bool Equals(dbImportExport.atom_data obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int tag2 = obj._tag;
                        if (tag == tag2)
                        {
                            switch (this.Tag)
                            {
                            case 0:
                                {
                                    dbImportExport.atom_data.AdLabel adLabel = (dbImportExport.atom_data.AdLabel)this;
                                    dbImportExport.atom_data.AdLabel adLabel2 = (dbImportExport.atom_data.AdLabel)obj;
                                    // ImportFlags decides equality through its own Equals overload
                                    // for its type.
                                    return adLabel.item.Equals(adLabel2.item);
                                }
                            case 1:
                                {
                                    dbImportExport.atom_data.AdFolder adFolder = (dbImportExport.atom_data.AdFolder)this;
                                    dbImportExport.atom_data.AdFolder adFolder2 = (dbImportExport.atom_data.AdFolder)obj;
                                    // Resolves to FolderData.Equals(FolderData) at the top of this
                                    // file, which checks lastUsedInCombo, Common, readableName and
                                    // category in turn.
                                    return adFolder.item.Equals(adFolder2.item);
                                }
                            case 2:
                                {
                                    dbImportExport.atom_data.AdExtension adExtension = (dbImportExport.atom_data.AdExtension)this;
                                    dbImportExport.atom_data.AdExtension adExtension2 = (dbImportExport.atom_data.AdExtension)obj;
                                    // ComboUsageRecord's own Equals decides.
                                    return adExtension.item.Equals(adExtension2.item);
                                }
                            case 3:
                                {
                                    dbImportExport.atom_data.Ad_used ad_used = (dbImportExport.atom_data.Ad_used)this;
                                    dbImportExport.atom_data.Ad_used ad_used2 = (dbImportExport.atom_data.Ad_used)obj;
                                    // UsageRecord's own Equals decides.
                                    return ad_used.item.Equals(ad_used2.item);
                                }
                            case 4:
                                {
                                    dbImportExport.atom_data.Ad_url ad_url = (dbImportExport.atom_data.Ad_url)this;
                                    dbImportExport.atom_data.Ad_url ad_url2 = (dbImportExport.atom_data.Ad_url)obj;
                                    // UsageRecordWithParents' own Equals decides.
                                    return ad_url.item.Equals(ad_url2.item);
                                }
                            case 5:
                                {
                                    dbImportExport.atom_data.AdDesktop adDesktop = (dbImportExport.atom_data.AdDesktop)this;
                                    dbImportExport.atom_data.AdDesktop adDesktop2 = (dbImportExport.atom_data.AdDesktop)obj;
                                    // AddEntry's own Equals decides.
                                    return adDesktop.item.Equals(adDesktop2.item);
                                }
                            }
                            // Reached only when Tag is not 0 to 5. Both payloads are then compared
                            // as ImportFlags.
                            dbImportExport.atom_data.AdLabel adLabel3 = (dbImportExport.atom_data.AdLabel)this;
                            dbImportExport.atom_data.AdLabel adLabel4 = (dbImportExport.atom_data.AdLabel)obj;
                            return adLabel3.item.Equals(adLabel4.item);
                        }
                        // A different case on the other side is never equal.
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Non-atom_data arguments and null give false. Otherwise the typed Equals above
            /// decides, so payloads are compared without an explicit comparer.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                dbImportExport.atom_data atom_data = obj as dbImportExport.atom_data;
                if (atom_data != null)
                {
                    return this.Equals(atom_data);
                }
                return false;
            }

            /// <summary>
            /// Case 0. It wraps one ImportFlags and passes tag 0 to the base constructor. Its
            /// debugger display goes through the shared __DebugDisplay.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(atom_data.AdLabelView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AdLabel : atom_data
            {
                /// <summary>
                /// Payload, set once in the constructor. The comparison, hash and equality methods
                /// above read it directly, and Item exposes it publicly.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly dbImportExport.ImportFlags item;

                /// <summary>
                /// Internal: callers build this case through NewAdLabel. DynamicDependency keeps
                /// the members of atom_data from being trimmed.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
                [DebuggerNonUserCode]
                internal AdLabel(dbImportExport.ImportFlags item) : base(0)
                {
                    this.item = item;
                }

                /// <summary>
                /// CompilationMapping marks this as field 0 of union case 0, so F# reflection can
                /// find the payload of an AdLabel.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
                public dbImportExport.ImportFlags Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 1. It wraps one FolderData and passes tag 1 to the base constructor.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(atom_data.AdFolderView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AdFolder : atom_data
            {
                /// <summary>
                /// FolderData payload, compared through FolderData's own Equals and CompareTo.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly dbImportExport.FolderData item;

                /// <summary>
                /// Reached through NewAdFolder. Tag 1 must stay in step with IsAdFolder and the
                /// case-1 branches above.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
                [DebuggerNonUserCode]
                internal AdFolder(dbImportExport.FolderData item) : base(1)
                {
                    this.item = item;
                }

                /// <summary>
                /// F# reflection mapping: field 0 of case 1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
                public dbImportExport.FolderData Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }
            /// <summary>
            /// Case 2. It wraps one ComboUsageRecord and passes tag 2 to the base constructor.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(atom_data.AdExtensionView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AdExtension : atom_data
            {
                /// <summary>
                /// ComboUsageRecord payload, set once in the constructor.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly dbImportExport.ComboUsageRecord item;

                /// <summary>
                /// Reached through NewAdExtension. Tag 2 ties this class to the case-2 casts in
                /// every switch above.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
                [DebuggerNonUserCode]
                internal AdExtension(dbImportExport.ComboUsageRecord item) : base(2)
                {
                    this.item = item;
                }

                /// <summary>
                /// F# reflection mapping: field 0 of case 2.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
                public dbImportExport.ComboUsageRecord Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }
            /// <summary>
            /// Case 3. It wraps one UsageRecord and passes tag 3 to the base constructor.
            /// </summary>
            [Serializable, SpecialName, DebuggerTypeProxy(typeof(atom_data.AdUsedView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Ad_used : atom_data
            {
                /// <summary>
                /// UsageRecord payload, set once in the constructor.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly dbImportExport.UsageRecord item;

                /// <summary>
                /// Reached through NewAd_used. Tag 3 ties this class to IsAd_used and the case-3
                /// branches above.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(atom_data))]
                [DebuggerNonUserCode]
                internal Ad_used(dbImportExport.UsageRecord item) : base(3)
                {
                    this.item = item;
                }

                /// <summary>
                /// F# reflection mapping: field 0 of case 3.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
                public dbImportExport.UsageRecord Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }
        }
    }

/*
 * Turns XML elements of an exported tag database into typed records: tabbles, tagged files,
 * favorite folders, categories and usage records. It also supplies the hashing, equality and
 * ordering those records use. The tabble, tagged-file and favorite-folder readers return delayed
 * F# async computations built around reader objects, while category and usage readers parse
 * attributes at once. The readers share a dictionary from category name to category id:
 * coppia_of_xelement fills it as categories are read, and the usage readers look names up in it. A
 * category must therefore be read before any record naming it, or the lookup throws
 * KeyNotFoundException.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using static Tabbles_decl;
using static Misc;
using static Misc0;

public static partial class dbImportExport {

    /// <summary>
    /// Joins a path prefix and a path, then passes the result through firstLetterToUpper. When the
    /// path starts with a backslash, the prefix first goes through removeTrailingSlash, so the two
    /// separators are not simply concatenated. A null path throws at StartsWith.
    /// </summary>
    public static string combinePrefixAndPath(string chosenPrefix, string path)
    {
        if (path.StartsWith("\\"))
        {
            string chosenPrefix2 = removeTrailingSlash(chosenPrefix);
            return firstLetterToUpper(chosenPrefix2 + path);
        }
        return firstLetterToUpper(chosenPrefix + path);
    }

    /// <summary>
    /// Folds nine fields into one hash in a fixed order, each step being hash = -1640531527 +
    /// (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)) in unchecked int arithmetic. Reordering
    /// the steps changes every resulting value.
    /// </summary>
    internal static int XmlDbHashCode(IEqualityComparer comp, xmlDb db, Unit unitVar)
    {
        int hash = 0;
        // Hash is still 0 here, so both shifts add nothing and the result is just the constant
        // plus the hash of the rules.
        hash = -1640531527 + (db.dbtRules.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, db.dbtTabbleFavorites) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, db.dbtTabbleWorkspace) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, db.dbtTabbleMyComputer) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, db.dbt_color_generic) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, db.dbt_color_mycomputer) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<ContentKind, ct_data>>(comp, db.dbtDataOfCt) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<xTabble, atom_data>>(comp, db.dbtDataOfFk) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<int, category_data>>(comp, db.dbtDataOfColor) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Hashes the same ten fields that XmlTabbleEquals compares, using the same combining step as
    /// XmlDbHashCode. Option and list fields go through the supplied comparer, CategoryId is added
    /// as its raw value, and Name uses string.GetHashCode.
    /// </summary>
    internal static int XmlTabbleHashCode(IEqualityComparer comp, xml_tabble tabble, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<common_data>>(comp, tabble.CommonData) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, tabble.Color) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, tabble.LastUsageTime) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (tabble.Parents.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (tabble.Tabbles.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, tabble.LastUsedInCombo) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (tabble.TaggedFiles.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, tabble.ColorName) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (tabble.CategoryId + ((hash << 6) + (hash >> 2)));
        string name = tabble.Name;
        int nameHash;
        // A null name contributes 0 instead of throwing, matching string.Equals, which treats two
        // null names as equal.
        if (name == null)
        {
            nameHash = 0;
        }
        else
        {
            nameHash = name.GetHashCode();
        }
        hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Structural equality over ten fields that stops at the first mismatch. The cheap name and
    /// category-id checks run before the list and option comparisons.
    /// </summary>
    internal static bool XmlTabbleEquals(xml_tabble tabble, xml_tabble other, Unit unitVar)
    {
        return string.Equals(tabble.Name, other.Name)
            && tabble.CategoryId == other.CategoryId
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(tabble.ColorName, other.ColorName)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<xctMaybeUntranslatable>>(tabble.TaggedFiles, other.TaggedFiles)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(tabble.LastUsedInCombo, other.LastUsedInCombo)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<xTabble>>(tabble.Tabbles, other.Tabbles)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(tabble.Parents, other.Parents)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(tabble.LastUsageTime, other.LastUsageTime)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(tabble.Color, other.Color)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<common_data>>(tabble.CommonData, other.CommonData);
    }

    /// <summary>
    /// Orders favorite folders lexicographically by CategoryId, then LastUsageTime, Name, Path and
    /// finally CommonData. Option fields use F#'s generic comparer and strings use ordinal
    /// comparison.
    /// </summary>
    internal static int CompareXmlFavoriteFolders(xml_favorite_folder folder, xml_favorite_folder other, Unit unitVar)
    {
        int category = folder.CategoryId;
        int otherCategory = other.CategoryId;
        // Gives -1, 0 or 1 without subtracting the ids, so extreme values cannot overflow. For
        // example, 3 against 7 gives 0 - 1 = -1.
        int result = (category > otherCategory ? 1 : 0) - (category < otherCategory ? 1 : 0);
        if (result != 0)
        {
            return result;
        }
        // Under F# generic comparison an absent time (None, held as null) sorts before any present
        // one.
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, folder.LastUsageTime, other.LastUsageTime);
        if (result != 0)
        {
            return result;
        }
        // Ordinal comparison goes by character codes, independent of culture, and a null name
        // sorts before any non-null one.
        result = string.CompareOrdinal(folder.Name, other.Name);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(folder.Path, other.Path);
        if (result != 0)
        {
            return result;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<common_data>>(LanguagePrimitives.GenericComparer, folder.CommonData, other.CommonData);
    }

    /// <summary>
    /// Same ordering as CompareXmlFavoriteFolders, except that the two option fields use the
    /// caller's comparer. Name and Path stay ordinal whatever comparer is passed.
    /// </summary>
    internal static int CompareXmlFavoriteFoldersWith(IComparer comp, xml_favorite_folder folder, xml_favorite_folder objTemp, Unit unitVar)
    {
        int category = folder.CategoryId;
        int otherCategory = objTemp.CategoryId;
        int result = (category > otherCategory ? 1 : 0) - (category < otherCategory ? 1 : 0);
        if (result != 0)
        {
            return result;
        }
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, folder.LastUsageTime, objTemp.LastUsageTime);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(folder.Name, objTemp.Name);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(folder.Path, objTemp.Path);
        if (result != 0)
        {
            return result;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<common_data>>(comp, folder.CommonData, objTemp.CommonData);
    }

    /// <summary>
    /// Mixes six fields with the same combining step as the other hash helpers, covering
    /// CommonData, Path, Name, LastUsageTime, CategoryId and DiskId in that order. Each null string
    /// contributes 0.
    /// </summary>
    internal static int XmlFavoriteFolderHashCode(IEqualityComparer comp, xml_favorite_folder folder, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<common_data>>(comp, folder.CommonData) + ((hash << 6) + (hash >> 2)));
        string text = folder.Path;
        int hashCode;
        if (text == null)
        {
            hashCode = 0;
        }
        else
        {
            hashCode = text.GetHashCode();
        }
        hash = -1640531527 + (hashCode + ((hash << 6) + (hash >> 2)));
        text = folder.Name;
        int hashCode2;
        if (text == null)
        {
            hashCode2 = 0;
        }
        else
        {
            hashCode2 = text.GetHashCode();
        }
        hash = -1640531527 + (hashCode2 + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, folder.LastUsageTime) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (folder.CategoryId + ((hash << 6) + (hash >> 2)));
        text = folder.DiskId;
        int hashCode3;
        if (text == null)
        {
            hashCode3 = 0;
        }
        else
        {
            hashCode3 = text.GetHashCode();
        }
        hash = -1640531527 + (hashCode3 + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// An explicit cdInWorkspace attribute decides the answer. When it is absent, the element
    /// counts as in the workspace exactly when it has a posDesktop child. bool.Parse accepts "true"
    /// or "false" in any letter case and throws FormatException on other text.
    /// </summary>
    public static bool IsInWorkspace<T>(XElement xel_cd, T parentAlreadyFound)
    {
        XAttribute inWorkspace = xel_cd.Attribute(XName.Get("cdInWorkspace"));
        if (inWorkspace == null)
        {
            XElement posDesktop = xel_cd.Element(XName.Get("posDesktop"));
            return posDesktop != null;
        }
        return bool.Parse(inWorkspace.Value);
    }

    /// <summary>
    /// Maps every "parent" child element, in document order, through ParentPathMapper. An element
    /// with no parent children yields the empty list.
    /// </summary>
    public static FSharpList<string> parentsOfXelCd(XElement xel_cd)
    {
        return ListModule.Map<XElement, string>((FSharpFunc<XElement, string>)ParentPathMapper.Instance, SeqModule.ToList<XElement>(xel_cd.Elements(XName.Get("parent"))));
    }

    /// <summary>
    /// Delay wraps the reader, so the element is only read once the returned async is started.
    /// </summary>
    internal static FSharpAsync<xctMaybeUntranslatable> ReadTabbleFileAsync<TIndex>(Dictionary<string, string> pathOfDiskId, FSharpFunc<string, string> un, Tabbles_decl.userData ud, TIndex indexOfFile, XElement xelf)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xctMaybeUntranslatable>(new TabbleFileReader(pathOfDiskId, un, ud, xelf));
    }

    /// <summary>
    /// Builds a deferred computation over tabble element t. The path table, unique-name function,
    /// color default and the shared category dictionary are handed to an XmlTabbleReader that runs
    /// when the async starts.
    /// </summary>
    public static FSharpAsync<xml_tabble> xmlTabbleOfXel<TDebugString, TFavoriteFolders>(
        Dictionary<string, string> pathOfDiskId,
        TDebugString debugString,
        TFavoriteFolders xml_fav_folders,
        bool ignoreFolderTabbles,
        FSharpFunc<string, string> un,
        bool firstExec,
        FSharpOption<int> color_generic,
        FSharpFunc<string, string> nome_unico_cat,
        Dictionary<string, int> transition_catid_of_catname,
        XElement t)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xml_tabble>(new XmlTabbleReader(pathOfDiskId, ignoreFolderTabbles, un, firstExec, color_generic, nome_unico_cat, transition_catid_of_catname, t));
    }

        /// <summary>
        /// Reads one category element into an (id, data) pair. The id comes from the cat_id
        /// attribute, or from the element's position when that attribute is absent. For example, an
        /// element at position 3 with no cat_id and name "Work" gets id 3, and the key
        /// nome_unico_cat(un("Work")) is set to 3 in the transition dictionary.
        /// </summary>
        public static Tuple<int, category_data> coppia_of_xelement<TName>(
            Dictionary<string, int> transition_catid_of_catname,
            FSharpFunc<string, TName> un,
            FSharpFunc<TName, string> nome_unico_cat,
            int indice, XElement t)
        {
            int cat_id;

            XAttribute cat_idd = t.Attribute(XName.Get("cat_id"));
            if (cat_idd == null) { cat_id = indice; } else { cat_id = int.Parse(cat_idd.Value.ToString()); }


            XAttribute Namee = t.Attribute(XName.Get("name"));

            if (Namee != null) {

                TName un2 = un.Invoke(Namee.Value.ToString());
                // Indexer assignment, so a later category whose key matches overwrites the id
                // stored by an earlier one instead of throwing.
                transition_catid_of_catname[nome_unico_cat.Invoke(un2)] = cat_id;
                
            }
          
                

            XAttribute color_namee = t.Attribute(XName.Get("color_name"));

            FSharpOption<string> color_name;
                       
            // A null here is F# None. A present color name is trimmed of surrounding whitespace.
            if (color_namee == null) { color_name = null; } else { color_name = FSharpOption<string>.Some(color_namee.Value.ToString().Trim()); }

            // cad_cat_color is required: without it Attribute returns null and the Value access
            // throws.
            return new Tuple<int, category_data>(cat_id, new category_data(t.Attribute(XName.Get("cad_cat_color")).Value.ToString(), color_name));

        }

        /// <summary>
        /// Folds known spellings of the built-in categories to one form: "" and "None" become
        /// "None", "Uncategorized tabbles" and "Uncategorized" become "Uncategorized", and "My
        /// Computer" becomes "My computer". Matching is exact and case-sensitive, and any other
        /// name is returned unchanged.
        /// </summary>
        internal static string NormalizeCategoryName(string nome_cat)
        {
            string nome_cat2;
            if (string.Equals(nome_cat, "") || string.Equals(nome_cat, "None")) { nome_cat2 = "None"; }
           else
            {
                if(string.Equals(nome_cat, "Uncategorized tabbles") || string.Equals(nome_cat, "Uncategorized")) { nome_cat2 = "Uncategorized"; }

                else
                {
                    if(string.Equals(nome_cat, "My computer") || string.Equals(nome_cat, "My Computer"))
                    {
                        nome_cat2 = "My computer";

                    }

                    else
                    {
                        nome_cat2 = nome_cat;

                    }
                    


                }
            }

            return nome_cat2;
        }
    
              

        /// <summary>
        /// Defers reading favorite folder element t. The async yields an option, so a reader can
        /// report an element that gives no folder.
        /// </summary>
        internal static FSharpAsync<FSharpOption<xml_favorite_folder>> ReadXmlFavoriteFolderAsync(
            FSharpFunc<string, string> un, Dictionary<string, int> transition_catid_of_catname, XElement t)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<xml_favorite_folder>>(new XmlFavoriteFolderReader(un, transition_catid_of_catname, t));
        }

        /// <summary>
        /// Builds a combo-usage record and always returns Some. The category comes from three
        /// sources in order: the ade_cat name looked up after normalization, then the numeric
        /// ade_cat2 id, and 0 when neither is present.
        /// </summary>
        internal static FSharpOption<ComboUsageRecord> ReadComboUsageRecord(DateTime now, Dictionary<string, int> transition_catid_of_catname, XElement t, Unit unitVar)
        {
            int categoryId;
            XAttribute categoryName = t.Attribute(XName.Get("ade_cat"));
            if (categoryName == null)
            {
                XAttribute categoryIdAttribute = t.Attribute(XName.Get("ade_cat2"));
                if (categoryIdAttribute == null)
                {
                    categoryId = 0;
                }
                else
                {
                    categoryId = int.Parse(categoryIdAttribute.Value.ToString());
                }
            }
            else
            {
                // The name is only normalized here, not passed through a unique-name function, so
                // it must already match a key stored by coppia_of_xelement.
                categoryId = transition_catid_of_catname[NormalizeCategoryName(categoryName.Value.ToString())];
            }

            XAttribute lastUsedAttribute = t.Attribute(XName.Get("ade_last_used_in_combo"));
            FSharpOption<DateTime> lastUsedInCombo;
            if (lastUsedAttribute == null)
            {
                lastUsedInCombo = null;
            }
            else
            {
                // Parses with the shared culture from Tabbles_decl, and text in another format
                // throws FormatException.
                lastUsedInCombo = FSharpOption<DateTime>.Some(DateTime.Parse(lastUsedAttribute.Value.ToString(), Tabbles_decl.date_culture_invariant));
            }

            XElement commonDataElement = t.Element(XName.Get("common_data"));
            common_data commonData;
            if (commonDataElement == null)
            {
                // Records without common_data get an empty default stamped with the caller's now.
                // Every record read in one pass with the same now therefore shares that timestamp.
                commonData = new common_data(FSharpList<string>.Empty, false, null, 0, now);
            }
            else
            {
                commonData = cd_of_xel_cd(commonDataElement);
            }

            return FSharpOption<ComboUsageRecord>.Some(new ComboUsageRecord(commonData, categoryId, lastUsedInCombo));
        }

        /// <summary>
        /// Builds a usage record with the same three-step category resolution as
        /// ReadComboUsageRecord, using the adu_ attributes. Unlike the combo reader, it passes the
        /// category name through un before normalizing it for the lookup.
        /// </summary>
        internal static FSharpOption<UsageRecord> ReadUsageRecord(FSharpFunc<string, string> un, Dictionary<string, int> transition_catid_of_catname, XElement t, Unit unitVar)
        {
            int categoryId;
            XAttribute categoryName = t.Attribute(XName.Get("adu_cat"));
            if (categoryName == null)
            {
                XAttribute categoryIdAttribute = t.Attribute(XName.Get("adu_cat2"));
                if (categoryIdAttribute == null)
                {
                    categoryId = 0;
                }
                else
                {
                    categoryId = int.Parse(categoryIdAttribute.Value.ToString());
                }
            }
            else
            {
                string uniqueName = un.Invoke(categoryName.Value.ToString());
                categoryId = transition_catid_of_catname[NormalizeCategoryName(uniqueName)];
            }

            XAttribute lastUsedAttribute = t.Attribute(XName.Get("adu_last_used_in_combo"));
            FSharpOption<DateTime> lastUsedInCombo;
            if (lastUsedAttribute == null)
            {
                lastUsedInCombo = null;
            }
            else
            {
                lastUsedInCombo = FSharpOption<DateTime>.Some(DateTime.Parse(lastUsedAttribute.Value.ToString(), Tabbles_decl.date_culture_invariant));
            }

            // adu_usage_count is required: if it is missing, the Value access throws, and
            // non-numeric text makes int.Parse throw FormatException.
            int usageCount = int.Parse(t.Attribute(XName.Get("adu_usage_count")).Value.ToString());

            XAttribute lastUsageAttribute = t.Attribute(XName.Get("adu_last_usage_time"));
            FSharpOption<DateTime> lastUsageTime;
            if (lastUsageAttribute == null)
            {
                lastUsageTime = null;
            }
            else
            {
                lastUsageTime = FSharpOption<DateTime>.Some(DateTime.Parse(lastUsageAttribute.Value.ToString(), Tabbles_decl.date_culture_invariant));
            }

            FSharpList<string> parents = parentsOfXelCd(t);
            // TailOrNull is null only for the empty F# list, so the second argument is true
            // exactly when at least one parent was read.
            bool inWorkspace = IsInWorkspace<bool>(t, parents.TailOrNull != null);
            return FSharpOption<UsageRecord>.Some(new UsageRecord(parents, inWorkspace, lastUsageTime, usageCount, categoryId, lastUsedInCombo));
        }

        /// <summary>
        /// Mirrors ReadUsageRecord with the adur_ attributes but looks the category name up without
        /// un. It also passes lastUsedInCombo before lastUsageTime to its constructor, the reverse
        /// of UsageRecord's order.
        /// </summary>
        internal static FSharpOption<UsageRecordWithParents> ReadUsageRecordWithParents(Dictionary<string, int> transition_catid_of_catname, XElement t, Unit unitVar)
        {
            int categoryId;
            XAttribute categoryName = t.Attribute(XName.Get("adur_cat"));
            if (categoryName == null)
            {
                XAttribute categoryIdAttribute = t.Attribute(XName.Get("adur_cat2"));
                if (categoryIdAttribute == null)
                {
                    categoryId = 0;
                }
                else
                {
                    categoryId = int.Parse(categoryIdAttribute.Value.ToString());
                }
            }
            else
            {
                categoryId = transition_catid_of_catname[NormalizeCategoryName(categoryName.Value.ToString())];
            }

            XAttribute lastUsedAttribute = t.Attribute(XName.Get("adur_last_used_in_combo"));
            FSharpOption<DateTime> lastUsedInCombo;
            if (lastUsedAttribute == null)
            {
                lastUsedInCombo = null;
            }
            else
            {
                lastUsedInCombo = FSharpOption<DateTime>.Some(DateTime.Parse(lastUsedAttribute.Value.ToString(), Tabbles_decl.date_culture_invariant));
            }

            // Required like adu_usage_count: a missing attribute throws at Value and non-numeric
            // text throws in int.Parse.
            int usageCount = int.Parse(t.Attribute(XName.Get("adur_usage_count")).Value.ToString());

            XAttribute lastUsageAttribute = t.Attribute(XName.Get("adur_last_usage_time"));
            FSharpOption<DateTime> lastUsageTime;
            if (lastUsageAttribute == null)
            {
                lastUsageTime = null;
            }
            else
            {
                lastUsageTime = FSharpOption<DateTime>.Some(DateTime.Parse(lastUsageAttribute.Value.ToString(), Tabbles_decl.date_culture_invariant));
            }

            FSharpList<string> parents = parentsOfXelCd(t);
            bool hasParents = parents.TailOrNull != null;
            return FSharpOption<UsageRecordWithParents>.Some(new UsageRecordWithParents(parents, IsInWorkspace<bool>(t, hasParents), lastUsedInCombo, lastUsageTime, usageCount, categoryId));
        }
}

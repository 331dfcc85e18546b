/*
 * Reads an XML export of the database into an xmlDb and then writes that xmlDb into the database;
 * it also holds the records and result types the reading produces. ParseZippedXmlWorker reads the
 * file, zipped or not, and either hands its root element on or returns an error result; AsyncStart
 * wraps the parse so that any exception becomes a result. Each parser closure turns one element
 * into a record: categories, tabbles, favourite folders, extensions, URLs, generic items and
 * rules. Every name passes through a shared name function, and every disk id is looked up in a
 * shared pathOfDiskId dictionary. The tabble, folder, extension and desktop atoms collect in one
 * Dictionary<xTabble, atom_data> that the steps fill in turn, and ImportAfterAdd ends the read
 * with the rules and XirOk. importXmlIntoSqlServer then writes the categories, the tabbles, their
 * parents and the item tags, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// The types of dbImportExport that its callers use and no other file holds, and the steps of
/// reading an export and writing it into the database that no file holds.
/// </summary>
public static partial class dbImportExport
{
    /// <summary>
    /// How an export without an "encrypted" mark is read.
    /// </summary>
    public sealed class assumeEnc
    {
        /// <summary>
        /// The constructor is internal, so callers only ever see the two shared instances: Tag 0
        /// means an unmarked export is taken as encrypted, and Tag 1 means it is taken as
        /// unencrypted.
        /// </summary>
        internal assumeEnc(int tag) { Tag = tag; }
        public int Tag { get; }
        /// <summary>
        /// Both cases are singletons, so a value can be tested by reference or by Tag; there is no
        /// IsAssumeUnencryptedIfNotSpecified, so that case is the negation of
        /// IsAssumeEncryptedIfNotSpecified.
        /// </summary>
        public static assumeEnc AssumeEncryptedIfNotSpecified { get; } = new assumeEnc(0);
        public bool IsAssumeEncryptedIfNotSpecified => Tag == 0;
        public static assumeEnc AssumeUnencryptedIfNotSpecified { get; } = new assumeEnc(1);
    }

    /// <summary>
    /// Outcome of reading an exported database: what it holds, or why it could not be read.
    /// </summary>
    public class xml_import_result
    {
        /// <summary>
        /// Tag 0 is reserved for the XirOk subclass; tags 1 and 2 are the two shared error
        /// singletons, so an error result carries no detail beyond its kind.
        /// </summary>
        internal xml_import_result(int tag) { Tag = tag; }
        public int Tag { get; }
        /// <summary>
        /// This is the only way to build a success result, and it always yields an XirOk whose Tag
        /// is 0.
        /// </summary>
        public static xml_import_result NewXirOk(xmlDb item) => new XirOk(item);
        public static xml_import_result XirErrorNoAccessRights { get; } = new xml_import_result(1);
        public bool IsXirErrorNoAccessRights => Tag == 1;
        public static xml_import_result XirErrorCorruptZip { get; } = new xml_import_result(2);
        public bool IsXirErrorCorruptZip => Tag == 2;

        /// <summary>
        /// A caller reads Item by casting to XirOk after ruling out both error flags, as
        /// importXmlIntoSqlServer does.
        /// </summary>
        public sealed class XirOk : xml_import_result
        {
            internal XirOk(xmlDb item) : base(0)
            {
                Item = item;
            }

            public xmlDb Item { get; }
        }
    }

    /// <summary>
    /// A category of the export: its colour, as written in the file, and the colour's name.
    /// </summary>
    public sealed class category_data
    {
        /// <summary>
        /// The colour stays the raw string from the file; nothing here parses or checks it.
        /// </summary>
        public string catColor { get; }
        /// <summary>
        /// This is None when the export gives no colour name.
        /// </summary>
        public FSharpOption<string> colorName { get; }

        public category_data(string catColor, FSharpOption<string> colorName)
        {
            this.catColor = catColor;
            this.colorName = colorName;
        }
    }

    /// <summary>
    /// What the export holds about a command-line item: description, use count, last use, tabbles
    /// and the last time a tabble was added to it.
    /// </summary>
    public sealed class gen_data : FsStructural<gen_data>
    {
        public string gd_description { get; }
        public int gd_usage_count { get; }
        public FSharpOption<DateTime> gd_last_usage_time { get; }
        /// <summary>
        /// These are tabble names as read through the name function; importTagsOfItem turns each
        /// one into a phTag for the current user.
        /// </summary>
        public FSharpList<string> gd_tabbles { get; }
        public FSharpOption<DateTime> gd_date_added_latest_tabble { get; }

        public gen_data(string gd_description, int gd_usage_count, FSharpOption<DateTime> gd_last_usage_time, FSharpList<string> gd_tabbles, FSharpOption<DateTime> gd_date_added_latest_tabble) : base(0)
        {
            this.gd_description = gd_description;
            this.gd_usage_count = gd_usage_count;
            this.gd_last_usage_time = gd_last_usage_time;
            this.gd_tabbles = gd_tabbles;
            this.gd_date_added_latest_tabble = gd_date_added_latest_tabble;
        }
    }

    /// <summary>
    /// A disk id of an export and the path on this machine that stands for it.
    /// </summary>
    public sealed class translatedDiskId
    {
        public string DiskId { get; }
        public string Path { get; }

        public translatedDiskId(string DiskId, string Path)
        {
            this.DiskId = DiskId;
            this.Path = Path;
        }
    }

    /// <summary>
    /// A tabble as an export describes it.
    /// </summary>
    public sealed class xml_tabble
    {
        public string Name { get; }
        /// <summary>
        /// This is filled by categoryOf, so it is 0 when the element names neither a category name
        /// nor a category id.
        /// </summary>
        public int CategoryId { get; }
        public FSharpOption<string> ColorName { get; }
        /// <summary>
        /// This holds both translatable and untranslatable files; TabbleImporter keeps only the
        /// translatable ones.
        /// </summary>
        public FSharpList<xctMaybeUntranslatable> TaggedFiles { get; }
        public FSharpOption<DateTime> LastUsedInCombo { get; }
        public FSharpList<xTabble> Tabbles { get; }
        public FSharpList<string> Parents { get; }
        public FSharpOption<DateTime> LastUsageTime { get; }
        /// <summary>
        /// XmlTabbleReader sets this from the element's color attribute or, when that attribute is
        /// missing, from the export-wide generic colour, which may itself be None.
        /// </summary>
        public FSharpOption<int> Color { get; }
        /// <summary>
        /// This is None when the element has no common_data child; TabbleImporter then builds
        /// common data from Parents and LastUsageTime.
        /// </summary>
        public FSharpOption<common_data> CommonData { get; }

        public xml_tabble(string Name, int CategoryId, FSharpOption<string> ColorName, FSharpList<xctMaybeUntranslatable> TaggedFiles, FSharpOption<DateTime> LastUsedInCombo, FSharpList<xTabble> Tabbles, FSharpList<string> Parents, FSharpOption<DateTime> LastUsageTime, FSharpOption<int> Color, FSharpOption<common_data> CommonData)
        {
            this.Name = Name;
            this.CategoryId = CategoryId;
            this.ColorName = ColorName;
            this.TaggedFiles = TaggedFiles;
            this.LastUsedInCombo = LastUsedInCombo;
            this.Tabbles = Tabbles;
            this.Parents = Parents;
            this.LastUsageTime = LastUsageTime;
            this.Color = Color;
            this.CommonData = CommonData;
        }
    }

    /// <summary>
    /// A favourite folder as an export describes it.
    /// </summary>
    public sealed class xml_favorite_folder
    {
        /// <summary>
        /// XmlFavoriteFolderReader puts this machine's name here when the element has no disk_id
        /// attribute.
        /// </summary>
        public string DiskId { get; }
        public int CategoryId { get; }
        public FSharpOption<DateTime> LastUsageTime { get; }
        public string Name { get; }
        /// <summary>
        /// This path has its placeholders already expanded; it is not joined with any disk prefix.
        /// </summary>
        public string Path { get; }
        public FSharpOption<common_data> CommonData { get; }

        public xml_favorite_folder(string DiskId, int CategoryId, FSharpOption<DateTime> LastUsageTime, string Name, string Path, FSharpOption<common_data> CommonData)
        {
            this.DiskId = DiskId;
            this.CategoryId = CategoryId;
            this.LastUsageTime = LastUsageTime;
            this.Name = Name;
            this.Path = Path;
            this.CommonData = CommonData;
        }
    }

    /// <summary>
    /// The rest of the record of what an export holds about a file: its use count, last use,
    /// tabbles, whether it is a folder, and the last time a tabble was added to it. The equality
    /// members stand in dbBackup.cs.
    /// </summary>
    public sealed partial class file_data
    {
        /// <summary>
        /// These fields are internal and are read by the equality members; of them, only Tabbles is
        /// exposed publicly, through fid_tabbles.
        /// </summary>
        internal int UsageCount;
        internal FSharpOption<DateTime> LastUsageTime;
        internal FSharpList<string> Tabbles;
        internal bool IsDir;
        internal FSharpOption<DateTime> DateAddedLatestTabble;

        public FSharpList<string> fid_tabbles => Tabbles;

        public file_data(int fid_usage_count, FSharpOption<DateTime> fid_last_usage_time, FSharpList<string> fid_tabbles, bool fid_is_dir, FSharpOption<DateTime> fid_date_added_latest_tabble)
        {
            UsageCount = fid_usage_count;
            LastUsageTime = fid_last_usage_time;
            Tabbles = fid_tabbles;
            IsDir = fid_is_dir;
            DateAddedLatestTabble = fid_date_added_latest_tabble;
        }

        // The ordering and hashing of the interfaces that the other half of the class declares,
        // field by field in declaration order.
        public int CompareTo(file_data obj) => StructuralUnion.CompareTo(this, obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// An argument of any other type throws InvalidCastException from the cast before any
        /// comparison happens.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((file_data)obj);
        public int CompareTo(object obj, IComparer comp) => StructuralUnion.CompareTo(this, obj, comp);
        public int GetHashCode(IEqualityComparer comp) => StructuralUnion.GetHashCode(this, comp);
    }

    // ------------------------------------------------------------------------------------------
    // Reading an export: the steps that no file holds. An element or attribute of the export is
    // named as the field it fills.
    // ------------------------------------------------------------------------------------------

    internal static FSharpAsync<T> retI<T>(T value)
    {
        // Wraps a value in an async that completes at once with it; no work is deferred.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(value);
    }

    internal static FSharpAsync<R> bindI<T, R>(FSharpAsync<T> computation, Func<T, FSharpAsync<R>> f)
    {
        // Adapts a C# delegate to the F# bind, so f runs only after computation has finished and
        // receives its result; this is how the steps below are chained in order.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, FSharpFunc<T, FSharpAsync<R>>.FromConverter(x => f(x)));
    }

    /// <summary>
    /// Returns None when the attribute is missing. A present but malformed value throws
    /// FormatException; parsing with date_culture_invariant reads the same text the same way on any
    /// machine culture.
    /// </summary>
    internal static FSharpOption<DateTime> dateAttr(XElement t, string name)
    {
        XAttribute a = t.Attribute(XName.Get(name));
        return a == null ? null : FSharpOption<DateTime>.Some(DateTime.Parse(a.Value, date_culture_invariant));
    }

    internal static FSharpOption<int> intAttr(XElement t, string name)
    {
        XAttribute a = t.Attribute(XName.Get(name));
        // Returns None when the attribute is missing; a present value that is not an integer
        // throws from int.Parse instead of giving None.
        return a == null ? null : FSharpOption<int>.Some(int.Parse(a.Value));
    }

    internal static FSharpOption<string> stringAttr(XElement t, string name)
    {
        XAttribute a = t.Attribute(XName.Get(name));
        // The raw attribute text is returned; callers apply the name function themselves where the
        // value is a name.
        return a == null ? null : FSharpOption<string>.Some(a.Value);
    }

    /// <summary>The stored path with the folders it names by placeholder put back.</summary>
    internal static string expandPlaceholders(string storedPath)
    {
        // Each Replace is ordinal and replaces every occurrence; for example "{DOCS_DIR}\a.txt"
        // becomes the documents folder followed by "\a.txt". A path with no placeholder comes back
        // unchanged.
        return storedPath.Replace("{PICS_DIR}", Misc.g_tabbles_img_dir).Replace("{DOCS_DIR}", Misc.g_tabbles_docs_dir).Replace("{TABBLES_ROOT_DIR}", Misc.g_tabbles_root_dir_common);
    }

    /// <summary>The category an element names: by its name (looked up among those read) or by its id; 0 when neither is given.</summary>
    internal static int categoryOf(XElement t, FSharpFunc<string, string> un, Dictionary<string, int> transition_catid_of_catname)
    {
        // The cat attribute wins over cat_id when an element carries both.
        XAttribute name = t.Attribute(XName.Get("cat"));
        if (name != null)
        {
            // The name goes through the name function and then NormalizeCategoryName before the
            // lookup. A name that was not registered while the categories were read throws
            // KeyNotFoundException, so categories must be read before any element that names one.
            return transition_catid_of_catname[NormalizeCategoryName(un.Invoke(name.Value))];
        }
        FSharpOption<int> id = intAttr(t, "cat_id");
        // An element with neither attribute falls into category 0.
        return id == null ? 0 : id.Value;
    }

    /// <summary>The common data of an element: parents, whether in the workspace, last use, use count and creation date.</summary>
    internal static common_data cd_of_xel_cd(XElement xel_cd)
    {
        // The parents are read first because IsInWorkspace is told whether that list is non-empty.
        FSharpList<string> parents = parentsOfXelCd(xel_cd);
        FSharpOption<int> usageCount = intAttr(xel_cd, "cd_usage_count");
        FSharpOption<DateTime> created = dateAttr(xel_cd, "cd_creation_date");
        // A missing usage count becomes 0, and a missing creation date becomes DateTime.Now at the
        // moment this element is read, so two elements without dates can get slightly different
        // times.
        return new common_data(parents, IsInWorkspace(xel_cd, !parents.IsEmpty), dateAttr(xel_cd, "cd_last_usage_time"),
            usageCount == null ? 0 : usageCount.Value, created == null ? DateTime.Now : created.Value);
    }

    /// <summary>
    /// Without a common_data child the element gets default data: no parents, not in the workspace,
    /// no last use, count 0, and the caller's now as creation date.
    /// </summary>
    internal static common_data commonDataOf(XElement t, DateTime now)
    {
        XElement cd = t.Element(XName.Get("common_data"));
        return cd == null ? new common_data(FSharpList<string>.Empty, false, null, 0, now) : cd_of_xel_cd(cd);
    }

    /// <summary>The name of a parent tag, as the parent element holds it.</summary>
    internal sealed class ParentPathMapper : FSharpFunc<XElement, string>
    {
        public override string Invoke(XElement x)
        {
            XAttribute name = x.Attribute(XName.Get("name"));
            // A parent element may hold its name either as a name attribute or as its text; the
            // attribute is preferred when both exist.
            return name == null ? x.Value : name.Value;
        }

        /// <summary>
        /// The mapper holds no state, so a single shared instance serves every caller.
        /// </summary>
        internal static readonly ParentPathMapper Instance = new ParentPathMapper();
    }

    /// <summary>
    /// Gives the name of a tabble element, passed through the name function; the element must carry
    /// a name attribute.
    /// </summary>
    internal sealed class TabbleNameMapper : FSharpFunc<XElement, string>
    {
        /// <summary>
        /// This name function is applied to every tabble name this mapper returns.
        /// </summary>
        public FSharpFunc<string, string> un;

        internal TabbleNameMapper(FSharpFunc<string, string> un)
        {
            this.un = un;
        }

        public override string Invoke(XElement x)
        {
            return un.Invoke(x.Attribute(XName.Get("name")).Value);
        }
    }

    /// <summary>The names of an export stand as written: it is not scrambled.</summary>
    internal sealed class EncodingPickerPlain : FSharpFunc<string, string>
    {
        /// <summary>
        /// Each name is returned exactly as written.
        /// </summary>
        public override string Invoke(string s)
        {
            return s;
        }

        internal static readonly EncodingPickerPlain Instance = new EncodingPickerPlain();
    }

    /// <summary>
    /// This picker also returns each name unchanged, just as EncodingPickerPlain does.
    /// </summary>
    internal sealed class EncodingPickerNoAttr : FSharpFunc<string, string>
    {
        public override string Invoke(string s)
        {
            return s;
        }

        internal static readonly EncodingPickerNoAttr Instance = new EncodingPickerNoAttr();
    }

    /// <summary>
    /// The names of a scrambled export would be read back through StringScramble, whose decoder
    /// this program does not hold (README), so such an export cannot be read.
    /// </summary>
    internal static string scrambledName(string s)
    {
        // Every call throws, so a read that uses this path fails at its first name; that exception
        // reaches the TryWith that AsyncStart sets up.
        throw new FormatException("the names of this export are scrambled, and this program cannot read them back");
    }

    internal sealed class EncodingPickerEncrypted : FSharpFunc<string, string>
    {
        public override string Invoke(string s)
        {
            // Throws through scrambledName on the first name it is given.
            return scrambledName(s);
        }

        internal static readonly EncodingPickerEncrypted Instance = new EncodingPickerEncrypted();
    }

    internal sealed class EncodingPickerAssumed : FSharpFunc<string, string>
    {
        public override string Invoke(string s)
        {
            // Throws in the same way as EncodingPickerEncrypted, so an export that is only assumed
            // encrypted cannot be read either.
            return scrambledName(s);
        }

        internal static readonly EncodingPickerAssumed Instance = new EncodingPickerAssumed();
    }

    /// <summary>A category name is its own unique name.</summary>
    internal sealed class IdentityStringMapper : FSharpFunc<string, string>
    {
        /// <summary>
        /// Each category name is returned unchanged.
        /// </summary>
        public override string Invoke(string s)
        {
            return s;
        }

        internal static readonly IdentityStringMapper Instance = new IdentityStringMapper();
    }

    /// <summary>Reads the category at the position, registering its name.</summary>
    internal sealed class CategoryParser : OptimizedClosures.FSharpFunc<int, XElement, Tuple<int, category_data>>
    {
        public FSharpFunc<string, string> nameTransform;
        public FSharpFunc<string, string> nome_unico_cat;
        public Dictionary<string, int> transition_catid_of_catname;

        internal CategoryParser(FSharpFunc<string, string> nameTransform, FSharpFunc<string, string> nome_unico_cat, Dictionary<string, int> transition_catid_of_catname)
        {
            this.nameTransform = nameTransform;
            this.nome_unico_cat = nome_unico_cat;
            this.transition_catid_of_catname = transition_catid_of_catname;
        }

        /// <summary>
        /// The element's position is passed on together with the element; the pair that comes back
        /// is what CategoryIndexer stores.
        /// </summary>
        public override Tuple<int, category_data> Invoke(int indice, XElement t)
        {
            return coppia_of_xelement(transition_catid_of_catname, nameTransform, nome_unico_cat, indice, t);
        }
    }

    /// <summary>
    /// Stores each parsed category in categoriesById under its id.
    /// </summary>
    internal sealed class CategoryIndexer : FSharpFunc<Tuple<int, category_data>, Unit>
    {
        public Dictionary<int, category_data> categoriesById;

        internal CategoryIndexer(Dictionary<int, category_data> categoriesById)
        {
            this.categoriesById = categoriesById;
        }

        public override Unit Invoke(Tuple<int, category_data> c)
        {
            // The indexer assignment means a repeated id replaces the earlier category instead of
            // throwing, so the last one read wins.
            categoriesById[c.Item1] = c.Item2;
            // null is the unit value that an F# function returning unit gives back.
            return null;
        }
    }

    /// <summary>
    /// A file of an old export, under its disk id. It is translated when the user said where that
    /// disk stands now; else it is kept aside as untranslatable.
    /// </summary>
    internal sealed class TabbleFileReader : FSharpFunc<Unit, FSharpAsync<xctMaybeUntranslatable>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public FSharpFunc<string, string> un;
        public userData ud;
        public XElement xelf;

        internal TabbleFileReader(Dictionary<string, string> pathOfDiskId, FSharpFunc<string, string> un, userData ud, XElement xelf)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.un = un;
            this.ud = ud;
            this.xelf = xelf;
        }

        /// <summary>
        /// Reads one file of a tabble as a translatable or untranslatable content item.
        /// </summary>
        public override FSharpAsync<xctMaybeUntranslatable> Invoke(Unit unitVar)
        {
            // The name function runs before placeholder expansion, so placeholders are matched in
            // the decoded path; the f_path attribute is required.
            string path = expandPlaceholders(un.Invoke(xelf.Attribute(XName.Get("f_path")).Value));
            // The f_is_dir attribute is required, and bool.Parse accepts only "true" or "false" in
            // any letter case.
            bool isDir = bool.Parse(xelf.Attribute(XName.Get("f_is_dir")).Value);
            FSharpOption<string> diskId = stringAttr(xelf, "disk_id");
            if (diskId != null)
            {
                string prefix;
                // When the disk id was not translated, the file is kept as untranslatable with its
                // path as read, without any prefix.
                if (!pathOfDiskId.TryGetValue(diskId.Value, out prefix))
                {
                    return retI(xctMaybeUntranslatable.NewXctmUntranslatable(new xFileOldVersionUntranslatable(path, isDir)));
                }
                // When the disk id was translated, the user's prefix for that disk is joined to
                // the stored path.
                path = combinePrefixAndPath(prefix, path);
            }
            // Both a translated file and a file with no disk id are placed on this machine, under
            // the current user's organization.
            return retI(xctMaybeUntranslatable.NewXctmTranslatable(ContentKind.NewXctFile(new xFile(path, isDir, Environment.MachineName, ud.udOrganization))));
        }
    }

    /// <summary>A tabble of an old export: its name, category, colour, files, child tabbles, parents and dates.</summary>
    internal sealed class XmlTabbleReader : FSharpFunc<Unit, FSharpAsync<xml_tabble>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public bool ignoreFolderTabbles;
        public FSharpFunc<string, string> un;
        public bool firstExec;
        public FSharpOption<int> color_generic;
        public FSharpFunc<string, string> nome_unico_cat;
        public Dictionary<string, int> transition_catid_of_catname;
        public XElement t;

        internal XmlTabbleReader(Dictionary<string, string> pathOfDiskId, bool ignoreFolderTabbles, FSharpFunc<string, string> un, bool firstExec, FSharpOption<int> color_generic,
            FSharpFunc<string, string> nome_unico_cat, Dictionary<string, int> transition_catid_of_catname, XElement t)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.ignoreFolderTabbles = ignoreFolderTabbles;
            this.un = un;
            this.firstExec = firstExec;
            this.color_generic = color_generic;
            this.nome_unico_cat = nome_unico_cat;
            this.transition_catid_of_catname = transition_catid_of_catname;
            this.t = t;
        }

        /// <summary>
        /// Reads one tabble: its files, child tabbles, colour, category, dates and common data.
        /// </summary>
        public override FSharpAsync<xml_tabble> Invoke(Unit unitVar)
        {
            // The user data is fetched once per tabble and shared by all of that tabble's file
            // reads.
            userData ud = Misc.getUid();
            XElement files = t.Element(XName.Get("files"));
            // A tabble with no files element has no files.
            IEnumerable<XElement> fileElements = files == null ? new XElement[0] : files.Elements(XName.Get("file"));
            // Each file read is built here with its index but only runs inside execTasks below.
            FSharpList<FSharpAsync<xctMaybeUntranslatable>> reads = ListModule.OfSeq(fileElements.Select((x, i) => ReadTabbleFileAsync(pathOfDiskId, un, ud, i, x)));
            XElement children = t.Element(XName.Get("tabbles"));
            // Child tabbles are kept as tag references by name only; their own data comes from
            // their own elements.
            FSharpList<xTabble> childTabbles = ListModule.OfSeq((children == null ? new XElement[0] : children.Elements(XName.Get("tabble")))
                .Select(x => xTabble.NewXtag(new xTag(new TabbleNameMapper(un).Invoke(x)))));
            XElement cd = t.Element(XName.Get("common_data"));
            FSharpOption<int> color = intAttr(t, "color");
            FSharpOption<string> colorName = stringAttr(t, "color_name");
            // The name attribute is required; the name function is applied to it.
            string name = un.Invoke(t.Attribute(XName.Get("name")).Value);
            int category = categoryOf(t, un, transition_catid_of_catname);
            // The record is built only after every file read has finished; the colour falls back
            // to the export-wide generic colour when the tabble has none.
            return bindI(Misc.execTasks(reads), taggedFiles => retI(new xml_tabble(name, category, colorName, taggedFiles, dateAttr(t, "last_used_in_combo"), childTabbles,
                parentsOfXelCd(t), dateAttr(t, "last_usage_time"), color == null ? color_generic : color, cd == null ? null : FSharpOption<common_data>.Some(cd_of_xel_cd(cd)))));
        }
    }

    /// <summary>
    /// Reads one favourite folder element into a folder record.
    /// </summary>
    internal sealed class XmlFavoriteFolderReader : FSharpFunc<Unit, FSharpAsync<FSharpOption<xml_favorite_folder>>>
    {
        public FSharpFunc<string, string> un;
        public Dictionary<string, int> transition_catid_of_catname;
        public XElement t;

        internal XmlFavoriteFolderReader(FSharpFunc<string, string> un, Dictionary<string, int> transition_catid_of_catname, XElement t)
        {
            this.un = un;
            this.transition_catid_of_catname = transition_catid_of_catname;
            this.t = t;
        }

        public override FSharpAsync<FSharpOption<xml_favorite_folder>> Invoke(Unit unitVar)
        {
            XElement cd = t.Element(XName.Get("common_data"));
            FSharpOption<string> diskId = stringAttr(t, "disk_id");
            // The result is always Some. A missing disk_id becomes this machine's name, and the
            // path is not translated through pathOfDiskId; the name and path attributes are
            // required.
            return retI(FSharpOption<xml_favorite_folder>.Some(new xml_favorite_folder(diskId == null ? Environment.MachineName : diskId.Value, categoryOf(t, un, transition_catid_of_catname),
                dateAttr(t, "last_usage_time"), un.Invoke(t.Attribute(XName.Get("name")).Value), expandPlaceholders(un.Invoke(t.Attribute(XName.Get("path")).Value)),
                cd == null ? null : FSharpOption<common_data>.Some(cd_of_xel_cd(cd)))));
        }
    }

    /// <summary>The favourite folders of an old export; none when folder tabbles are ignored.</summary>
    internal sealed class FavoriteFolderLoader : FSharpFunc<Unit, FSharpAsync<FSharpList<xml_favorite_folder>>>
    {
        public XElement root;
        public bool ignoreFolderTabbles;
        public FSharpFunc<string, string> nameTransform;
        public Dictionary<string, int> transition_catid_of_catname;

        internal FavoriteFolderLoader(XElement root, bool ignoreFolderTabbles, FSharpFunc<string, string> nameTransform, Dictionary<string, int> transition_catid_of_catname)
        {
            this.root = root;
            this.ignoreFolderTabbles = ignoreFolderTabbles;
            this.nameTransform = nameTransform;
            this.transition_catid_of_catname = transition_catid_of_catname;
        }

        public override FSharpAsync<FSharpList<xml_favorite_folder>> Invoke(Unit unitVar)
        {
            XElement folders = root.Element(XName.Get("favorite_folders"));
            // When folder tabbles are ignored, nothing is read even if the element exists, so
            // later steps see no favourite folders.
            if (ignoreFolderTabbles || folders == null)
            {
                return retI(FSharpList<xml_favorite_folder>.Empty);
            }
            // Every favourite_folder child gets its own read; XmlFavoriteFolderReader always
            // answers Some, and selsomAsync receives the list of those options from execTasks.
            FSharpList<FSharpAsync<FSharpOption<xml_favorite_folder>>> reads = ListModule.OfSeq(folders.Elements(XName.Get("favorite_folder"))
                .Select(t => ReadXmlFavoriteFolderAsync(nameTransform, transition_catid_of_catname, t)));
            return Misc.selsomAsync(Misc.execTasks(reads));
        }
    }

    /// <summary>
    /// Reads the top-level tabbles of the export.
    /// </summary>
    internal sealed class FavoriteTabbleLoader : FSharpFunc<Unit, FSharpAsync<FSharpList<xml_tabble>>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public XElement root;
        public bool ignoreFolderTabbles;
        public FSharpFunc<string, string> NameTransform;
        public FSharpFunc<string, string> nome_unico_cat;
        public FSharpOption<int> color_generic;
        public Dictionary<string, int> transition_catid_of_catname;
        /// <summary>
        /// These are the favourite folders already read, so FavoriteFolderLoader has to finish
        /// before this loader is built.
        /// </summary>
        public FSharpList<xml_favorite_folder> xml_fav_folders;

        internal FavoriteTabbleLoader(Dictionary<string, string> pathOfDiskId, XElement root, bool ignoreFolderTabbles, FSharpFunc<string, string> un, FSharpFunc<string, string> nome_unico_cat,
            FSharpOption<int> color_generic, Dictionary<string, int> transition_catid_of_catname, FSharpList<xml_favorite_folder> xml_fav_folders)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.root = root;
            this.ignoreFolderTabbles = ignoreFolderTabbles;
            this.NameTransform = un;
            this.nome_unico_cat = nome_unico_cat;
            this.color_generic = color_generic;
            this.transition_catid_of_catname = transition_catid_of_catname;
            this.xml_fav_folders = xml_fav_folders;
        }

        public override FSharpAsync<FSharpList<xml_tabble>> Invoke(Unit unitVar)
        {
            XElement tabbles = root.Element(XName.Get("tabbles"));
            if (tabbles == null)
            {
                // An export with no tabbles element yields no tabbles.
                return retI(FSharpList<xml_tabble>.Empty);
            }
            // Every tabble element is read through xmlTabbleOfXel with the same shared settings,
            // and the reads run through execTasks.
            return Misc.execTasks(ListModule.OfSeq(tabbles.Elements(XName.Get("tabble")).Select(t =>
                xmlTabbleOfXel(pathOfDiskId, "", xml_fav_folders, ignoreFolderTabbles, NameTransform, true, color_generic, nome_unico_cat, transition_catid_of_catname, t))));
        }
    }

    /// <summary>
    /// Reads an extension tabble as the extension paired with its usage record.
    /// </summary>
    internal sealed class TabbleExtensionParser : FSharpFunc<XElement, FSharpOption<Tuple<string, ComboUsageRecord>>>
    {
        public Dictionary<string, int> transition_catid_of_catname;

        internal TabbleExtensionParser(Dictionary<string, int> transition_catid_of_catname)
        {
            this.transition_catid_of_catname = transition_catid_of_catname;
        }

        public override FSharpOption<Tuple<string, ComboUsageRecord>> Invoke(XElement t)
        {
            FSharpOption<string> ext = stringAttr(t, "ext");
            if (ext == null)
            {
                // An element without an ext attribute is skipped by answering None.
                return null;
            }
            // The usage record is read with the current time as the default time.
            return FSharpOption<Tuple<string, ComboUsageRecord>>.Some(Tuple.Create(ext.Value, ReadComboUsageRecord(DateTime.Now, transition_catid_of_catname, t, null).Value));
        }
    }

    internal static FSharpList<string> tabbleNamesOf(XElement t, FSharpFunc<string, string> un)
    {
        XElement tabbles = t.Element(XName.Get("tabbles"));
        // An element without a tabbles child has an empty tag list.
        return ListModule.OfSeq((tabbles == null ? new XElement[0] : tabbles.Elements(XName.Get("tabble"))).Select(new TabbleNameMapper(un).Invoke));
    }

    /// <summary>
    /// Reads a URL element as the URL paired with its data.
    /// </summary>
    internal sealed class UrlParser : FSharpFunc<XElement, Tuple<string, url_data>>
    {
        public FSharpFunc<string, string> un;

        internal UrlParser(FSharpFunc<string, string> un)
        {
            this.un = un;
        }

        public override Tuple<string, url_data> Invoke(XElement t)
        {
            FSharpOption<int> count = intAttr(t, "ud_usage_count");
            FSharpOption<DateTime> modified = dateAttr(t, "ud_last_modification_date");
            FSharpOption<string> desc = stringAttr(t, "ud_description");
            // The path attribute is required. A missing description becomes "", a missing count 0,
            // and a missing modification date the current time; the path and description pass
            // through the name function.
            return Tuple.Create(un.Invoke(t.Attribute(XName.Get("path")).Value), new url_data(desc == null ? "" : un.Invoke(desc.Value), count == null ? 0 : count.Value,
                dateAttr(t, "ud_last_usage_time"), tabbleNamesOf(t, un), modified == null ? DateTime.Now : modified.Value, dateAttr(t, "ud_date_added_latest_tabble")));
        }
    }

    /// <summary>
    /// Reads a generic item element as its command line paired with its data.
    /// </summary>
    internal sealed class GenParser : FSharpFunc<XElement, Tuple<string, gen_data>>
    {
        public FSharpFunc<string, string> un;

        internal GenParser(FSharpFunc<string, string> un)
        {
            this.un = un;
        }

        public override Tuple<string, gen_data> Invoke(XElement t)
        {
            FSharpOption<int> count = intAttr(t, "gd_usage_count");
            FSharpOption<string> desc = stringAttr(t, "gd_description");
            // The item is keyed by its cmd_line attribute, which is required; the description and
            // count get the same defaults as for URLs.
            return Tuple.Create(un.Invoke(t.Attribute(XName.Get("cmd_line")).Value), new gen_data(desc == null ? "" : un.Invoke(desc.Value), count == null ? 0 : count.Value,
                dateAttr(t, "gd_last_usage_time"), tabbleNamesOf(t, un), dateAttr(t, "gd_date_added_latest_tabble")));
        }
    }

    /// <summary>
    /// Turns a tabble of an old export into the tag it stands for: its common data (in the
    /// workspace when the workspace is among its parents), child tabbles, files and category.
    /// </summary>
    internal sealed class TabbleImporter : FSharpFunc<xml_tabble, FSharpAsync<Unit>>
    {
        public DateTime now;
        public FSharpOption<string> tabbleWs;
        public userData uid;
        public Dictionary<xTabble, atom_data> atomsByTabble;

        internal TabbleImporter(DateTime now, FSharpOption<string> tabbleWs, userData uid, Dictionary<xTabble, atom_data> atomsByTabble)
        {
            this.now = now;
            this.tabbleWs = tabbleWs;
            this.uid = uid;
            this.atomsByTabble = atomsByTabble;
        }

        public override FSharpAsync<Unit> Invoke(xml_tabble t)
        {
            // Without stored common data, a tabble counts as in the workspace only when the
            // workspace name is known and is among its parents. For example, parents ["Work"] with
            // workspace "Work" gives true, and no workspace name gives false.
            common_data cd = t.CommonData != null
                ? t.CommonData.Value
                : new common_data(t.Parents, tabbleWs != null && t.Parents.Contains(tabbleWs.Value), t.LastUsageTime, 0, now);
            // Untranslatable files are dropped here, so only files with a usable path are tagged.
            FSharpList<ContentKind> cts = ListModule.OfSeq(t.TaggedFiles.OfType<xctMaybeUntranslatable.XctmTranslatable>().Select(x => x.Item));
            // Atoms are keyed by tabble name, so a second tabble with the same name replaces the
            // first.
            atomsByTabble[xTabble.NewXtag(new xTag(t.Name))] = atom_data.NewAdLabel(new ImportFlags(cd, t.Tabbles, FSharpList<string>.Empty, null, t.LastUsedInCombo, cts, t.CategoryId, null, null));
            // Zero is an async that does nothing, and it completes at once.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// After the tabbles: the extension tabbles, the folder-type and web-link tabbles go in, then
    /// the rest of the export is read.
    /// </summary>
    internal sealed class FolderImportStep : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
    {
        private readonly Func<FSharpAsync<xml_import_result>> step;

        internal FolderImportStep(Dictionary<string, string> pathOfDiskId, XElement root, FSharpFunc<string, string> NameTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic,
            FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, FSharpList<xml_favorite_folder> xml_fav_folders, FSharpOption<ComboUsageRecord> extensionFolder,
            FSharpOption<UsageRecord> tabbleUsed, FSharpOption<UsageRecordWithParents> tabbleUrl, FSharpList<Tuple<string, ComboUsageRecord>> extensions, FSharpList<Tuple<string, url_data>> urls,
            FSharpList<Tuple<string, gen_data>> gens, Dictionary<int, category_data> categoriesById, userData uid, Dictionary<xTabble, atom_data> atomsByTabble)
        {
            // The dictionary writes happen only when Invoke runs, which places them after the
            // tabbles in the chain, not when the step is built.
            step = () =>
            {
                if (extensionFolder != null)
                {
                    // The folder-type atom is added only when the export had that record.
                    atomsByTabble[xTabble.XisAFolder] = atom_data.NewAdExtension(extensionFolder.Value);
                }
                if (tabbleUrl != null)
                {
                    atomsByTabble[xTabble.XisUrl] = atom_data.NewAd_url(tabbleUrl.Value);
                }
                foreach (var ext in extensions)
                {
                    // There is one atom per extension; a repeated extension keeps its last record.
                    atomsByTabble[xTabble.NewXext(ext.Item1)] = atom_data.NewAdExtension(ext.Item2);
                }
                // The rest of the read is wrapped in Delay, so it starts only after these writes.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ApplyUserAdu(pathOfDiskId, root, NameTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs,
                    xml_fav_folders, tabbleUsed, urls, gens, categoriesById, uid, atomsByTabble));
            };
        }

        public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
        {
            return step();
        }
    }

    /// <summary>
    /// Returns the same stored computation each time it is invoked.
    /// </summary>
    internal sealed class DelayedImport : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
    {
        public FSharpAsync<xml_import_result> importFolders;

        internal DelayedImport(FSharpAsync<xml_import_result> importFolders)
        {
            this.importFolders = importFolders;
        }

        public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
        {
            return importFolders;
        }
    }

    internal sealed class BindNextStep : FSharpFunc<AsyncActivation<xml_import_result>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<xml_import_result>> binder;

        internal BindNextStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<xml_import_result>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
        {
            // Runs computation and then passes its unit result on to binder, within the same async
            // context.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed partial class CategoryImportState
    {
        public Dictionary<string, string> pathOfDiskId;
        public XElement root;
        public FSharpFunc<string, string> NameTransform;
        public DateTime now;
        public FSharpOption<int> color_comp;
        public FSharpOption<int> color_generic;
        public FSharpOption<string> tabbleComp;
        public FSharpOption<string> tabbleFav;
        public FSharpOption<string> tabbleWs;
        public Dictionary<string, int> transition_catid_of_catname;
        public FSharpList<Tuple<int, category_data>> cat_cad_list;
        public FSharpList<xml_favorite_folder> xml_fav_folders;

        internal CategoryImportState(Dictionary<string, string> pathOfDiskId, XElement root, FSharpFunc<string, string> un, DateTime now, FSharpOption<int> color_comp, FSharpOption<int> color_generic,
            FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, Dictionary<string, int> transition_catid_of_catname,
            FSharpList<Tuple<int, category_data>> cat_cad_list, FSharpList<xml_favorite_folder> xml_fav_folders)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.root = root;
            this.NameTransform = un;
            this.now = now;
            this.color_comp = color_comp;
            this.color_generic = color_generic;
            this.tabbleComp = tabbleComp;
            this.tabbleFav = tabbleFav;
            this.tabbleWs = tabbleWs;
            this.transition_catid_of_catname = transition_catid_of_catname;
            this.cat_cad_list = cat_cad_list;
            this.xml_fav_folders = xml_fav_folders;
        }
    }

    /// <summary>Each favourite folder becomes the folder tabble it stands for.</summary>
    internal sealed class StoreFavoriteFolder : FSharpFunc<xml_favorite_folder, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Folder atoms are written into this dictionary.
        /// </summary>
        public Dictionary<xTabble, atom_data> lDataOfFk;

        internal StoreFavoriteFolder(Dictionary<xTabble, atom_data> lDataOfFk)
        {
            this.lDataOfFk = lDataOfFk;
        }

        public override FSharpAsync<Unit> Invoke(xml_favorite_folder f)
        {
            // A folder without common data is not in the workspace, has count 0, keeps its own
            // last use time, and gets the current time as creation date.
            common_data cd = f.CommonData != null ? f.CommonData.Value : new common_data(FSharpList<string>.Empty, false, f.LastUsageTime, 0, DateTime.Now);
            // The key is the path together with the disk id, so two folders with the same path and
            // disk id keep only the last one.
            lDataOfFk[xTabble.NewXfolder(new xFolder(f.Path, f.DiskId))] = atom_data.NewAdFolder(new FolderData(null, cd, f.Name, f.CategoryId));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>The items added straight to the desktop: files, then web links.</summary>
    internal sealed class AddTabblesDelayed : FSharpFunc<Unit, FSharpAsync<FSharpList<ContentKind>>>
    {
        public FSharpFunc<string, string> un;
        public XElement t;

        internal AddTabblesDelayed(FSharpFunc<string, string> un, XElement t)
        {
            this.un = un;
            this.t = t;
        }

        public override FSharpAsync<FSharpList<ContentKind>> Invoke(Unit unitVar)
        {
            // The desktop's files are read first, and the web links are appended after them.
            return AsyncPrimitives.MakeAsync(new BindXctListAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadAddFilesAsync(un, t)), new AppendUrlsAsync(un, t)));
        }
    }

    internal sealed partial class BindXctListAsync
    {
        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ContentKind>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>The desktop entry with its items, category and dates.</summary>
    internal sealed class AddContinuation : FSharpFunc<FSharpList<ContentKind>, FSharpAsync<AddEntry>>
    {
        public XElement t;
        public int ty;
        public FSharpOption<DateTime> add_last_added_to_file;

        internal AddContinuation(XElement t, int ty, FSharpOption<DateTime> add_last_added_to_file)
        {
            this.t = t;
            this.ty = ty;
            this.add_last_added_to_file = add_last_added_to_file;
        }

        public override FSharpAsync<AddEntry> Invoke(FSharpList<ContentKind> cts)
        {
            // The common data uses the current time as its default; the ty value and the
            // last-added date are passed through unchanged.
            return AsyncPrimitives.MakeAsync(new AsyncAddValue(new AddEntry(commonDataOf(t, DateTime.Now), add_last_added_to_file, dateAttr(t, "add_last_used_in_combo"), cts, ty)));
        }
    }

    /// <summary>The desktop entry of the export; an empty one when the export has none.</summary>
    internal sealed class BuildAddEntry : FSharpFunc<Unit, FSharpAsync<AddEntry>>
    {
        public XElement root;
        public FSharpFunc<string, string> PathTransform;
        public FSharpOption<int> color_comp;
        public Dictionary<int, category_data> lDataOfColor;

        internal BuildAddEntry(XElement root, FSharpFunc<string, string> pathTransform, FSharpOption<int> color_comp, Dictionary<int, category_data> lDataOfColor)
        {
            this.root = root;
            this.PathTransform = pathTransform;
            this.color_comp = color_comp;
            this.lDataOfColor = lDataOfColor;
        }

        public override FSharpAsync<AddEntry> Invoke(Unit unitVar)
        {
            XElement add = root.Element(XName.Get("tabble_add"));
            if (add == null)
            {
                // An export without a tabble_add element gets an empty desktop entry that is in
                // the workspace, with count 0 and type 0.
                return retI(new AddEntry(new common_data(FSharpList<string>.Empty, true, null, 0, DateTime.Now), null, null, FSharpList<ContentKind>.Empty, 0));
            }
            // Otherwise the element is read by ParseAddXml.
            return ParseAddXml(PathTransform, add, null);
        }
    }

    /// <summary>The last step of reading an export: the desktop entry and the rules join what was read.</summary>
    internal sealed class ImportAfterAdd : FSharpFunc<AddEntry, FSharpAsync<xml_import_result>>
    {
        private readonly Func<AddEntry, FSharpAsync<xml_import_result>> step;

        internal ImportAfterAdd(Dictionary<string, string> pathOfDiskId, XElement root, FSharpFunc<string, string> PathTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic,
            FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, Dictionary<int, category_data> lDataOfColor, Dictionary<xTabble, atom_data> lDataOfFk,
            Dictionary<ContentKind, ct_data> D)
        {
            step = add =>
            {
                // The desktop atom goes under the workspace key and replaces any earlier value
                // there.
                lDataOfFk[xTabble.Xworkspace] = atom_data.NewAdDesktop(add);
                XElement rules = root.Element(XName.Get("rules"));
                // A missing rules element means no rules; each rule read can answer None, and
                // those rules are left out.
                FSharpList<FSharpAsync<FSharpOption<xmlRule>>> reads = ListModule.OfSeq((rules == null ? new XElement[0] : rules.Elements(XName.Get("rule")))
                    .Select(x => ParseRuleXml(pathOfDiskId, PathTransform, x)));
                // The xmlDb is assembled only once every rule read has finished, from the
                // dictionaries that earlier steps filled.
                return bindI(Misc.selsomAsync(Misc.execTasks(reads)), xmlRules =>
                    retI(xml_import_result.NewXirOk(new xmlDb(lDataOfColor, lDataOfFk, D, color_comp, color_generic, tabbleComp, tabbleWs, tabbleFav, xmlRules))));
            };
        }

        public override FSharpAsync<xml_import_result> Invoke(AddEntry add)
        {
            return step(add);
        }
    }

    /// <summary>
    /// A rule of the export. A rule whose folder stands on a disk the user did not translate is
    /// dropped (None).
    /// </summary>
    internal sealed class RuleParser : FSharpFunc<Unit, FSharpAsync<FSharpOption<xmlRule>>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public FSharpFunc<string, string> un;
        public XElement xelRule;

        internal RuleParser(Dictionary<string, string> pathOfDiskId, FSharpFunc<string, string> un, XElement xelRule)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.un = un;
            this.xelRule = xelRule;
        }

        private static bool flag(XElement t, string name)
        {
            XAttribute a = t.Attribute(XName.Get(name));
            // A missing attribute counts as false; a present one must parse as a boolean.
            return a != null && bool.Parse(a.Value);
        }

        private ruPattern patterns(bool neg)
        {
            // The attribute names are built from this prefix; for example, the negative whole-word
            // flag is read from xruPatternsNegWholeWord.
            string prefix = neg ? "xruPatternsNeg" : "xruPatterns";
            // Pattern elements are split by their own neg flag, so a pattern without neg belongs
            // to the positive set.
            return new ruPattern(ListModule.OfSeq(xelRule.Elements(XName.Get("pattern")).Where(p => flag(p, "neg") == neg).Select(p => un.Invoke(p.Value))),
                flag(xelRule, prefix + "WholeWord"), flag(xelRule, prefix + "SearchInPath"), flag(xelRule, prefix + "SearchInName"), flag(xelRule, prefix + "SearchInContent"));
        }

        public override FSharpAsync<FSharpOption<xmlRule>> Invoke(Unit unitVar)
        {
            FSharpOption<rulePath> path = null;
            XElement xelPath = xelRule.Element(XName.Get("xruPath"));
            if (xelPath != null)
            {
                // The path attribute of xruPath is required; it passes through the name function
                // and then placeholder expansion.
                string p = expandPlaceholders(un.Invoke(xelPath.Attribute(XName.Get("path")).Value));
                string machineName = Environment.MachineName;
                FSharpOption<string> diskId = stringAttr(xelPath, "disk_id");
                if (diskId != null)
                {
                    string prefix;
                    // When the disk id was not translated, the whole rule is dropped rather than
                    // kept without a folder.
                    if (!pathOfDiskId.TryGetValue(diskId.Value, out prefix))
                    {
                        return retI<FSharpOption<xmlRule>>(null);
                    }
                    // With a translated disk, the path gets the user's prefix and the machine
                    // stays this machine.
                    p = combinePrefixAndPath(prefix, p);
                }
                else
                {
                    FSharpOption<string> m = stringAttr(xelPath, "machine_name");
                    // Without a disk id, the rule keeps the machine named in the export, or this
                    // machine when none is named.
                    machineName = m == null ? machineName : un.Invoke(m.Value);
                }
                // The subfolders flag is false when it is absent.
                path = FSharpOption<rulePath>.Some(new rulePath(p, machineName, flag(xelPath, "subfolders")));
            }
            FSharpOption<string> name = stringAttr(xelRule, "xruName");
            FSharpOption<string> regexp = stringAttr(xelRule, "xruRegExp");
            FSharpOption<string> patternEnd = stringAttr(xelRule, "xruPatternEnd");
            // This stays None when the attribute is missing, which differs from an explicit false.
            XAttribute inContent = xelRule.Attribute(XName.Get("xruRegexpInContent"));
            FSharpList<string> tags = ListModule.OfSeq(xelRule.Elements(XName.Get("tag")).Select(new TabbleNameMapper(un).Invoke));
            // Each start and end date part is an optional integer, so a rule may give any subset
            // of them; the regexp and patternEnd values are not passed through the name function.
            return retI(FSharpOption<xmlRule>.Some(new xmlRule(name == null ? null : FSharpOption<string>.Some(un.Invoke(name.Value)),
                inContent == null ? null : FSharpOption<bool>.Some(bool.Parse(inContent.Value)), path, regexp, tags, patterns(false), patterns(true), patternEnd, flag(xelRule, "xruShowPopup"),
                intAttr(xelRule, "xruStartMonth"), intAttr(xelRule, "xruStartDay"), intAttr(xelRule, "xruStartYear"),
                intAttr(xelRule, "xruEndMonth"), intAttr(xelRule, "xruEndDay"), intAttr(xelRule, "xruEndYear"))));
        }
    }

    internal sealed partial class AsyncStepHolder
    {
        public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
        {
            // Returns the stored computation unchanged.
            return computation2;
        }
    }

    /// <summary>Reading an export; a failure is mapped to a result by MapParseException.</summary>
    internal sealed partial class AsyncStart
    {
        public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
        {
            // Any exception from the parse goes to ExceptionToAsyncOption instead of escaping the
            // async.
            return AsyncPrimitives.TryWith(ctxt, computation, ExceptionToAsyncOption.Instance);
        }
    }

    internal sealed class ParseXmlWorker : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public XElement root;
        public assumeEnc assu;
        public bool ignoreFolderTabbles;

        internal ParseXmlWorker(Dictionary<string, string> pathOfDiskId, XElement root, assumeEnc assu, bool ignoreFolderTabbles)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.root = root;
            this.assu = assu;
            this.ignoreFolderTabbles = ignoreFolderTabbles;
        }

        public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
        {
            // Delay makes DbParseXmlStep run only once started, and so inside the TryWith; an
            // exception it throws while building its steps is caught as well.
            return AsyncPrimitives.MakeAsync(new AsyncStart(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DbParseXmlStep(pathOfDiskId, root, assu, ignoreFolderTabbles))));
        }
    }

    /// <summary>
    /// Reads the export file, zipped or not. A corrupt archive and a file that cannot be read are
    /// answers; any other read failure counts as missing access rights.
    /// </summary>
    internal sealed class ParseZippedXmlWorker : FSharpFunc<Unit, FSharpAsync<xml_import_result>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public string filePath;
        public assumeEnc assu;
        public bool ignoreFolderTabbles;

        internal ParseZippedXmlWorker(Dictionary<string, string> pathOfDiskId, string filePath, assumeEnc assu, bool ignoreFolderTabbles)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.filePath = filePath;
            this.assu = assu;
            this.ignoreFolderTabbles = ignoreFolderTabbles;
        }

        public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
        {
            // The file is read synchronously, at the moment this step is invoked.
            Misc.xmlReadSuccessFailure read = MiscBeforeDb.readXmlMaybeZipped(filePath);
            if (read is Misc.xmlReadSuccessFailure.XSuccess success)
            {
                // Only a successful read reaches the parse, with the file's root element.
                return dbParseXml(pathOfDiskId, success.Item, assu, ignoreFolderTabbles);
            }
            if (read is Misc.xmlReadSuccessFailure._XFailureCorruptDb)
            {
                // A corrupt archive ends the read with XirErrorCorruptZip.
                return AsyncPrimitives.MakeAsync(new CorruptZipHandler(xml_import_result.XirErrorCorruptZip));
            }
            // Any other failed read ends the read with XirErrorNoAccessRights.
            return retI(xml_import_result.XirErrorNoAccessRights);
        }
    }

    // ---- files of an export (newer format) ----

    internal sealed class ReturnFileListValue : FSharpFunc<AsyncActivation<FSharpList<xfileMaybeUntranslatable>>, AsyncReturn>
    {
        public FSharpList<xfileMaybeUntranslatable> value;

        internal ReturnFileListValue(FSharpList<xfileMaybeUntranslatable> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<xfileMaybeUntranslatable>> ctxt)
        {
            // Completes the async at once with the stored list.
            return AsyncActivation<FSharpList<xfileMaybeUntranslatable>>.Success(ctxt, value);
        }
    }

    internal sealed class ReturnFileList : FSharpFunc<FSharpList<xfileMaybeUntranslatable>, FSharpAsync<FSharpList<xfileMaybeUntranslatable>>>
    {
        public override FSharpAsync<FSharpList<xfileMaybeUntranslatable>> Invoke(FSharpList<xfileMaybeUntranslatable> files)
        {
            // Wraps a list in an async that returns it unchanged.
            return AsyncPrimitives.MakeAsync(new ReturnFileListValue(files));
        }

        internal static readonly ReturnFileList Instance = new ReturnFileList();
    }

    /// <summary>
    /// A file of the export with its data. A file under a disk id stands where the user said that
    /// disk stands now, or is kept aside as untranslatable; any other stands on its own machine.
    /// </summary>
    internal sealed class ParseFileElement : FSharpFunc<XElement, FSharpAsync<xfileMaybeUntranslatable>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public FSharpFunc<string, string> PathResolver;
        public userData uid;

        internal ParseFileElement(Dictionary<string, string> pathOfDiskId, FSharpFunc<string, string> un, userData uid)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.PathResolver = un;
            this.uid = uid;
        }

        public override FSharpAsync<xfileMaybeUntranslatable> Invoke(XElement xel)
        {
            // Delay defers all attribute reading until the async is started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<xfileMaybeUntranslatable>>.FromConverter(unitVar =>
            {
                // Both f_is_dir and f_path are required attributes.
                bool isDir = bool.Parse(xel.Attribute(XName.Get("f_is_dir")).Value);
                string path = expandPlaceholders(PathResolver.Invoke(xel.Attribute(XName.Get("f_path")).Value));
                FSharpOption<string> diskId = stringAttr(xel, "disk_id");
                string machineName;
                int org;
                if (diskId != null)
                {
                    string prefix;
                    if (!pathOfDiskId.TryGetValue(diskId.Value, out prefix))
                    {
                        // A disk id with no prefix given keeps the file aside as untranslatable,
                        // with its path as read.
                        return retI(xfileMaybeUntranslatable.NewXfimUntranslatable(new xFileOldVersionUntranslatable(path, isDir)));
                    }
                    path = combinePrefixAndPath(prefix, path);
                    machineName = Environment.MachineName;
                    // A translated file is placed on this machine under the current user's
                    // organization, whatever the export says.
                    org = uid.udOrganization;
                }
                else
                {
                    FSharpOption<string> m = stringAttr(xel, "f_machineName");
                    FSharpOption<int> o = intAttr(xel, "f_org");
                    machineName = m == null ? Environment.MachineName : PathResolver.Invoke(m.Value);
                    // Without a disk id, the export's machine name (through PathResolver) and
                    // organization are used, each falling back to this machine or the user's
                    // organization.
                    org = o == null ? uid.udOrganization : o.Value;
                }
                // ParseFileXml builds the file record from the values worked out above.
                return retI(ParseFileXml(PathResolver, xel, isDir, path, machineName, org));
            }));
        }
    }

    internal sealed partial class FileTreeSource
    {
        public XElement root;
        public FSharpFunc<string, string> FileNameTransform;

        internal FileTreeSource(XElement root, FSharpFunc<string, string> un)
        {
            this.root = root;
            this.FileNameTransform = un;
        }
    }

    /// <summary>A file of an old export under its disk id; None for a file without one.</summary>
    internal sealed class ParseFileEntryFunc : FSharpFunc<XElement, FSharpAsync<FSharpOption<fileDaXmlTabbles3>>>
    {
        public FSharpFunc<string, string> un;

        internal ParseFileEntryFunc(FSharpFunc<string, string> un)
        {
            this.un = un;
        }

        public override FSharpAsync<FSharpOption<fileDaXmlTabbles3>> Invoke(XElement xel)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<fileDaXmlTabbles3>>>.FromConverter(unitVar =>
            {
                FSharpOption<string> diskId = stringAttr(xel, "disk_id");
                if (diskId == null)
                {
                    // A file without a disk id needs no translation, so it gives None.
                    return retI<FSharpOption<fileDaXmlTabbles3>>(null);
                }
                string path = expandPlaceholders(un.Invoke(xel.Attribute(XName.Get("f_path")).Value));
                // The path is kept relative, since the prefix is not known yet; f_is_dir is
                // required.
                return retI(FSharpOption<fileDaXmlTabbles3>.Some(new fileDaXmlTabbles3(path, diskId.Value, bool.Parse(xel.Attribute(XName.Get("f_is_dir")).Value))));
            }));
        }
    }

    // ---- translating the disk ids of an old export ----

    /// <summary>"Disk with size 1.5 GB , serial number 1234" for the disk id "...§1234§1610612736".</summary>
    internal static string describeDiskId(string diskId)
    {
        // Field 1 is the serial number and field 2 the size in bytes; an id with fewer than three
        // fields throws, and a size that does not parse as a long throws too.
        string[] split = diskId.Split('§');
        double size = long.Parse(split[2]);
        string[] units = { "bytes", "KB", "MB", "GB", "TB", "PB" };
        int unit = 0;
        // Divides by 1024 until the size is below 1024 or the largest unit is reached. For
        // example, 1610612736 goes to 1572864 KB, then 1536 MB, then 1.5 GB.
        while (size >= 1024 && unit < units.Length - 1)
        {
            size /= 1024;
            unit++;
        }
        // The format "0.#" keeps at most one decimal, and the invariant culture makes the
        // separator a dot.
        return "Disk with size " + size.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit] + " , serial number " + split[1];
    }

    /// <summary>One row of the dialog for each disk id of the export.</summary>
    internal sealed partial class DiskIdEntryMapper
    {
        public override FSharpAsync<Unit> Invoke(KeyValuePair<string, IEnumerable<fileDaXmlTabbles3>> pair)
        {
            string diskId = pair.Key;
            var uc = new TaggerLibCSharp.ucDiskIdTranslationItem();
            // Preview stays disabled until a non-blank prefix is typed.
            uc.btnPreview.IsEnabled = false;
            uc.lblDiskId.Text = describeDiskId(diskId);
            uc.DiskId = diskId;
            System.Windows.Controls.DockPanel.SetDock(uc, System.Windows.Controls.Dock.Top);
            uc.txtPrefix.TextChanged += (sender, e) => uc.btnPreview.IsEnabled = uc.txtPrefix.Text.Trim() != "";
            // The preview handler receives the shared filePathsGenerated cell, which it fills and
            // the check-files window reads.
            uc.btnPreview.Click += new DiskIdTranslationClickHandler(filesOfDiskId, filePathsGenerated, Window, diskId, uc).Invoke;
            uc.lblTheseFiles.MouseDown += new DiskIdMouseClickHandler(filesOfDiskId, Window, diskId).Invoke;
            // Rows are docked to the top, so they stack in the order the disk ids are enumerated.
            Window.dpDiskIds.Children.Add(uc);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>The files of the disk where the prefix the user gave puts them, shown for checking.</summary>
    internal sealed partial class DiskIdTranslationWorkflow
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The prefix is trimmed before it is joined, as it is when the dialog's answer is
            // collected.
            string prefix = TranslationItem.txtPrefix.Text.Trim();
            FSharpList<Tuple<string, bool>> fullPaths = ListModule.OfSeq(filesOfDiskId[DiskId].Select(f => Tuple.Create(combinePrefixAndPath(prefix, f.fix3PartialPath), f.fix3IsDir)));
            // The generated paths are stored in the shared cell so that the check-files button
            // works on exactly the list shown.
            filePathsGenerated.contents = FSharpOption<FSharpList<Tuple<string, bool>>>.Some(fullPaths);
            var wndPrev = new TaggerLibCSharp.wndFilesWithGivenDiskId { Owner = wnd };
            wndPrev.btnCheckIfFilesExist.Click += new ResolvePathsClickHandler(filePathsGenerated, wnd, wndPrev).Invoke;
            wndPrev.btnClose.Click += new CloseWindowHandler(wndPrev).Invoke;
            // The preview dialog itself is shown by PreviewDialogAction, which Delay defers until
            // this async runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PreviewDialogAction(wndPrev, fullPaths));
        }
    }

    /// <summary>The files the export holds for the disk.</summary>
    internal sealed partial class DiskIdResolveWorkflow
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each row shows the file name and the stored partial path; no prefix is applied here.
            var files = filesOfDiskId[DiskId].Select(f => (object)new { nomeFile = System.IO.Path.GetFileName(f.fix3PartialPath), path = f.fix3PartialPath });
            // Shown modally, owned by the resolve dialog.
            new TaggerLibCSharp.wndTabbles3DriveFiles(DiskId, files) { Owner = Window }.ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Shows the dialog; on Ok, each disk id with a prefix stands where the prefix says (None when
    /// the user cancels). The progress window steps aside while the dialog is open.
    /// </summary>
    internal sealed class ShowResolveDialogAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<Dictionary<string, string>>>>
    {
        public Dictionary<string, string> pathOfDiskId;
        public TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 dlg;

        internal ShowResolveDialogAsync(Dictionary<string, string> pathOfDiskId, TaggerLibCSharp.wndResolveDiskIdsFromTabbles3 dlg)
        {
            this.pathOfDiskId = pathOfDiskId;
            this.dlg = dlg;
        }

        public override FSharpAsync<FSharpOption<Dictionary<string, string>>> Invoke(Unit unitVar)
        {
            // Only the Ok handler sets this, so Cancel or closing the window leaves it false.
            bool userPressedOk = false;
            if (Misc.wndCatProgress.win != null)
            {
                // The progress window is hidden while the modal dialog is open and is shown again
                // once it closes.
                Misc.wndCatProgress.win.Hide();
            }
            dlg.btnCancel.Click += (sender, e) => dlg.Close();
            dlg.btnOk.Click += (sender, e) =>
            {
                userPressedOk = true;
                dlg.Close();
            };
            dlg.ShowDialog();
            Misc.wndCatProgress.posizionaEMostra();
            if (!userPressedOk)
            {
                return retI<FSharpOption<Dictionary<string, string>>>(null);
            }
            // Rows with a blank prefix are skipped, so files on those disks stay untranslatable
            // and rules on them are dropped.
            foreach (var uc in dlg.dpDiskIds.Children.OfType<TaggerLibCSharp.ucDiskIdTranslationItem>())
            {
                string prefix = uc.txtPrefix.Text.Trim();
                if (prefix != "")
                {
                    // The dictionary passed in is filled in place and returned; an id already
                    // present is overwritten.
                    pathOfDiskId[uc.DiskId] = prefix;
                }
            }
            return retI(FSharpOption<Dictionary<string, string>>.Some(pathOfDiskId));
        }
    }

    public static FSharpAsync<FSharpOption<Dictionary<string, string>>> showDialogAndReturnPathOfDiskId(FSharpFunc<Unit, FSharpAsync<Unit>> abortIfUserAskedTo, FSharpMap<string, IEnumerable<fileDaXmlTabbles3>> filesOfDiskId)
    {
        // Delay means no dialog work happens until the returned async is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ResolveDiskPathsAsync(abortIfUserAskedTo, filesOfDiskId));
    }

    // ---- structural comparison and equality of the records, the fields after those compared first ----

    internal static int compareRest(IComparer comp, params Tuple<object, object>[] fields)
    {
        // Compares field pairs in the order given, and the first non-zero result decides; for
        // example, equal first fields and differing second fields return the second pair's result.
        foreach (var f in fields)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, f.Item1, f.Item2);
            if (c != 0)
            {
                return c;
            }
        }
        // Every pair compared equal.
        return 0;
    }

    internal static int compareImportFlagsRest(ImportFlags a, ImportFlags b, Unit unitVar)
    {
        // null is passed as the unit argument.
        return compareImportFlagsRestWith(LanguagePrimitives.GenericComparer, a, b, null);
    }

    internal static int compareImportFlagsRestWith(IComparer comp, ImportFlags a, ImportFlags b, Unit unitVar)
    {
        // The fields are compared in the order LastUsedInCombo, Cts, Cat, ShortName, ConfidLevel.
        return compareRest(comp, Tuple.Create<object, object>(a.LastUsedInCombo, b.LastUsedInCombo), Tuple.Create<object, object>(a.Cts, b.Cts),
            Tuple.Create<object, object>(a.Cat, b.Cat), Tuple.Create<object, object>(a.ShortName, b.ShortName), Tuple.Create<object, object>(a.ConfidLevel, b.ConfidLevel));
    }

    internal static bool importFlagsRestEqual(ImportFlags a, ImportFlags b, IEqualityComparer comp, Unit unitVar)
    {
        // Equality also checks Children, Shared and LastAddedToFile, which the comparison above
        // does not look at.
        return a.Children.Equals(b.Children, comp) && a.Shared.Equals(b.Shared, comp)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.LastAddedToFile, b.LastAddedToFile)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.LastUsedInCombo, b.LastUsedInCombo)
            && a.Cts.Equals(b.Cts, comp) && a.Cat == b.Cat
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.ShortName, b.ShortName)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.ConfidLevel, b.ConfidLevel);
    }

    internal static int compareUsageRecordRest(UsageRecord a, UsageRecord b, int num, Unit unitVar)
    {
        // A positive num from the fields compared first is returned as is; zero or a negative num
        // goes on to compare the remaining fields.
        return num > 0 ? num : compareUsageRecordRestWith(LanguagePrimitives.GenericComparer, a, b, null);
    }

    internal static int compareUsageRecordRestWith(IComparer comp, UsageRecord a, UsageRecord b, Unit unitVar)
    {
        // The fields are compared in the order workspace flag, last usage time, usage count,
        // category, last used in combo.
        return compareRest(comp, Tuple.Create<object, object>(a.aduInWorkspace, b.aduInWorkspace), Tuple.Create<object, object>(a.adu_last_usage_time, b.adu_last_usage_time),
            Tuple.Create<object, object>(a.adu_usage_count, b.adu_usage_count), Tuple.Create<object, object>(a.Category, b.Category),
            Tuple.Create<object, object>(a.adu_last_used_in_combo, b.adu_last_used_in_combo));
    }

    internal static int compareUsageRecordWithParentsRest(UsageRecordWithParents a, UsageRecordWithParents b, int num, Unit unitVar)
    {
        // Treats num the same way as compareUsageRecordRest.
        return num > 0 ? num : compareUsageRecordWithParentsRestWith(LanguagePrimitives.GenericComparer, a, b, null);
    }

    internal static int compareUsageRecordWithParentsRestWith(IComparer comp, UsageRecordWithParents a, UsageRecordWithParents b, Unit unitVar)
    {
        // The fields are compared in the order workspace flag, last used in combo, last usage
        // time, usage count, category.
        return compareRest(comp, Tuple.Create<object, object>(a.adurInWorkspace, b.adurInWorkspace), Tuple.Create<object, object>(a.adur_last_used_in_combo, b.adur_last_used_in_combo),
            Tuple.Create<object, object>(a.adur_last_usage_time, b.adur_last_usage_time), Tuple.Create<object, object>(a.adur_usage_count, b.adur_usage_count),
            Tuple.Create<object, object>(a.adur_cat, b.adur_cat));
    }

    internal static bool XmlDbEqualsWithComparer(xmlDb a, xmlDb b, IEqualityComparer comp, Unit unitVar)
    {
        // Every field except dbtDataOfColor is compared with the given comparer; XmlDbEquals
        // checks that field itself.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbtDataOfFk, b.dbtDataOfFk)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbtDataOfCt, b.dbtDataOfCt)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbt_color_mycomputer, b.dbt_color_mycomputer)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbt_color_generic, b.dbt_color_generic)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbtTabbleMyComputer, b.dbtTabbleMyComputer)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbtTabbleWorkspace, b.dbtTabbleWorkspace)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.dbtTabbleFavorites, b.dbtTabbleFavorites)
            && a.dbtRules.Equals(b.dbtRules, comp);
    }

    internal static bool XmlDbEquals(xmlDb a, xmlDb b, Unit unitVar)
    {
        // A null b gives false; a must not be null, since its fields are read directly.
        return b != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.dbtDataOfColor, b.dbtDataOfColor)
            && XmlDbEqualsWithComparer(a, b, LanguagePrimitives.GenericEqualityERComparer, null);
    }

    public abstract partial class xmlExtractDiskIdResult
    {
        /// <summary>
        /// Holds a no-access-rights case for display in the debugger.
        /// </summary>
        internal class NoAccessRightsDebugView
        {
            internal _Xir3ErrorNoAccessRights _obj;

            public NoAccessRightsDebugView(_Xir3ErrorNoAccessRights obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Holds a corrupt-zip case for display in the debugger.
        /// </summary>
        internal class CorruptZipDebugView
        {
            internal _Xir3ErrorCorruptZip _obj;

            public CorruptZipDebugView(_Xir3ErrorCorruptZip obj)
            {
                _obj = obj;
            }
        }
    }

    // ---- writing an export into the database ----

    /// <summary>
    /// The parents of the tabble an atom stands for go in, and a tabble not in the workspace is
    /// taken out of it.
    /// </summary>
    internal static FSharpAsync<Unit> importParentsOfAtom(ImportContext dat2, userData uid, KeyValuePair<xTabble, atom_data> atom)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        if (atom.Key is xTabble.Xtag xtag && atom.Value is atom_data.AdLabel label)
        {
            // The tag is identified by its name and the current user's id.
            phTabble ak = phTabble.NewPts(physicalTabbleSet.NewPtsTag(new phTag(xtag.Item.xtaName, uid.udUid)));
            // The parents are added one at a time in list order, and only then is the tabble
            // removed from the workspace, so the removal sees the finished parent set.
            FSharpAsync<Unit> parents = builder.For(label.Item.adlCd.cdParents, new AddParentByName(dat2, uid, uid, ak));
            return bindI(parents, unitVar => builder.Delay(new RemoveFromWorkspaceAsync(uid, uid, label.Item, ak)));
        }
        if (atom.Key is xTabble.Xfolder xfolder && atom.Value is atom_data.AdFolder folder)
        {
            // The folder is identified by machine name, path, user id and readable name.
            phTabble ak = phTabble.NewPts(physicalTabbleSet.NewPtsFolder(new logicalFolderShortcut(xfolder.Item.xfoMachineName, xfolder.Item.xfoPath, uid.udUid, folder.Item.adfReadableName)));
            FSharpAsync<Unit> parents = builder.For(folder.Item.CommonData.cdParents, new AddTagFromStringHandler(dat2, uid, uid, ak));
            return bindI(parents, unitVar => builder.Delay(new RemoveTabbleFromParentAsync(uid, uid, folder.Item, ak)));
        }
        if (atom.Key is xTabble.Xext xext && atom.Value is atom_data.AdExtension ext)
        {
            // The extension tabble is identified by the extension and the current user's id.
            phTabble ak = phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIs(logicalFileType.NewLftFile(new logicalExt(xext.Item, uid.udUid))));
            FSharpAsync<Unit> parents = builder.For(ext.Item.adeCd.cdParents, new AddTagFromStringWithFavoritesHandler(dat2, uid, uid, ak));
            return bindI(parents, unitVar => builder.Delay(new RemoveTabbleFromParentSecondAsync(uid, uid, ext.Item, ak)));
        }
        // Any other atom, such as the desktop, the URL or the folder-type atom, gets no parent
        // links here.
        return builder.Zero();
    }

    /// <summary>The tags an item of the export has, given to it.</summary>
    internal static FSharpAsync<Unit> importTagsOfItem(userData uid, KeyValuePair<ContentKind, ct_data> item)
    {
        ctInDbFormat ct;
        FSharpList<string> names;
        switch (item.Value)
        {
            case ct_data.Cd_file file:
                // The key is cast to match the data case; a key of another kind throws
                // InvalidCastException.
                xFile f = ((ContentKind.XctFile)item.Key).Item;
                ct = ctInDbFormat.NewCtFile(new fileInDbFormat(f.xfiPath, f.xfiMachineName, f.xfiOrganization, f.xfiIsDir));
                names = file.Item.fid_tabbles;
                break;
            case ct_data.Cd_url url:
                ct = ctInDbFormat.NewCtUrl(new logicalUrl(((ContentKind.XctUrl)item.Key).Item, uid.udUid, url.Item.ud_description));
                names = url.Item.ud_tabbles;
                break;
            // Every case other than file and URL is taken to be a generic item; a value of another
            // case throws from the cast.
            default:
                gen_data gen = ((ct_data.Cd_gen)item.Value).Item;
                ct = ctInDbFormat.NewCtGen(new logicalGeneric(((ContentKind.XctGen)item.Key).Item, uid.udUid, gen.gd_description));
                names = gen.gd_tabbles;
                break;
        }
        if (names.IsEmpty)
        {
            // An item with no tags makes no database call at all.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        FSharpList<phTag> tags = ListModule.OfSeq(names.Select(n => new phTag(n, uid.udUid)));
        // Each item is tagged in its own call; tags the user has no permission for are skipped
        // instead of failing the call.
        FSharpAsync<dbFunctionsWithTransactions.tagResult> tagging = dbFunctionsWithTransactions.dbTagCtsWithoutDescendants("importXmlIntoSqlServer",
            dbFunctionsWithTransactions.skipTags.SkipTagsForWhichYouDontHavePermission, uid, FSharpList<ctInDbFormat>.Cons(ct, FSharpList<ctInDbFormat>.Empty), tags);
        // The tagging result is ignored, and the step simply completes.
        return bindI(tagging, res => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }

    /// <summary>
    /// Reads the export at filePath and writes it into the database: the categories, the tabbles
    /// with their parents, then the tags of the items; afterImport then gets what was read. An
    /// export that cannot be read calls onErrorNoAccessRights or onErrorCorruptZip instead.
    /// mustAbort is asked before each category and each tabble.
    /// </summary>
    public static FSharpAsync<Unit> importXmlIntoSqlServer(FSharpFunc<Unit, Unit> onErrorNoAccessRights, FSharpFunc<Unit, Unit> onErrorCorruptZip,
        FSharpFunc<xmlDb, FSharpAsync<Unit>> afterImport, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, string filePath, System.Windows.Controls.ProgressBar progressBar)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // An empty dictionary is passed, so no disk id is translated: files under a disk id become
        // untranslatable, and rules on a disk are dropped.
        return bindI(dbParseXmlMaybeZippedMaybeEncrypted(new Dictionary<string, string>(), filePath, false), res =>
        {
            if (res.IsXirErrorNoAccessRights)
            {
                onErrorNoAccessRights.Invoke(null);
                // After an error callback, the import ends without calling afterImport.
                return builder.Zero();
            }
            if (res.IsXirErrorCorruptZip)
            {
                onErrorCorruptZip.Invoke(null);
                return builder.Zero();
            }
            // Both error cases were handled above, so the result is a success here.
            xmlDb db = ((xml_import_result.XirOk)res).Item;
            userData uid = Misc.getUid();
            // The category step fills this map from old to new category indexes, and the tabble
            // step reads it.
            var colIndexOfOldIndex = new Dictionary<int, int>();
            var dat2 = new ImportContext(db);
            // iTag is a shared counter that the tabble step advances, and countTagsF is the total
            // used to work out the progress fraction.
            var iTag = new FSharpRef<int>(0);
            double countTagsF = db.dbtDataOfFk.Count;
            // The categories are written first, so the tabble step can map every old category
            // index.
            FSharpAsync<Unit> categories = builder.For(db.dbtDataOfColor, new ProcessCategoryStep(mustAbort, colIndexOfOldIndex));
            // The tabbles are all written before any parent link is added, and the item tags come
            // last; afterImport receives the xmlDb only after every step has finished.
            return bindI(categories, u1 =>
                bindI(builder.For(db.dbtDataOfFk, new CheckAbortThenImport(mustAbort, progressBar, dat2, uid, colIndexOfOldIndex, iTag, countTagsF)), u2 =>
                    bindI(builder.For(db.dbtDataOfFk, FSharpFunc<KeyValuePair<xTabble, atom_data>, FSharpAsync<Unit>>.FromConverter(atom => importParentsOfAtom(dat2, uid, atom))), u3 =>
                        bindI(builder.For(db.dbtDataOfCt, FSharpFunc<KeyValuePair<ContentKind, ct_data>, FSharpAsync<Unit>>.FromConverter(item => importTagsOfItem(uid, item))), u4 =>
                            afterImport.Invoke(db)))));
        });
    }
}

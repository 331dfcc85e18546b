/*
 * Reads an XML export of the tag database and turns it into F# async values: file entries, add
 * entries, rules, disk ids and imported tabble items. Most public entry points only wrap a worker
 * object in DefaultAsyncBuilder.Delay, so no XML is read until the returned async is started. The
 * "maybe encrypted" variants first read the export as encrypted. On an XmlException or
 * FormatException they run again, reading it as unencrypted. The import half maps each (xTabble,
 * atom_data) pair to one set of insert arguments. It skips folder shortcuts and the tags named in
 * the database's MyComputer and Workspace options.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Db;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using TabbleFields = System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpOption<int>, string, Microsoft.FSharp.Core.FSharpOption<int>, string, System.Tuple<string, string, Microsoft.FSharp.Core.FSharpOption<int>>>;

public static partial class dbImportExport {

    /// <summary>
    /// Holds nothing beyond Exception; the protected constructor taking SerializationInfo is the
    /// one the runtime calls to rebuild the exception during serialization.
    /// </summary>
    [Serializable]
    public class UserAskedToAbortImportXml : Exception
    {
        public UserAskedToAbortImportXml() : base() { }
        protected UserAskedToAbortImportXml(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Same shape as UserAskedToAbortImportXml: no extra state, plus the serialization constructor.
    /// </summary>
    [Serializable]
    public class UserAskedToAbortImportTabbles3Or4 : Exception
    {
        public UserAskedToAbortImportTabbles3Or4() : base() { }
        protected UserAskedToAbortImportTabbles3Or4(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        { }
    }
    /// <summary>
    /// Builds one translatable file entry from a file XML element. The path, directory flag,
    /// machine name and org come from the caller; only usage data and tag names come from the
    /// element.
    /// </summary>
    internal static xfileMaybeUntranslatable ParseFileXml(Microsoft.FSharp.Core.FSharpFunc<string, string> un, System.Xml.Linq.XElement xel, bool fiIsDir, string pathFull, string fiMachineName, int fiOrg) {
        // fid_usage_count is read without a null check, so an element without it throws here
        // instead of defaulting to zero.
        int usageCount = int.Parse(xel.Attribute(XName.Get("fid_usage_count")).Value);
        XAttribute dateAddedAttr = xel.Attribute(XName.Get("fid_date_added_latest_tabble"));
        Microsoft.FSharp.Core.FSharpOption<DateTime> dateAddedLatest;
        // A missing attribute becomes F# None, which is represented as null. Present values are
        // parsed with the invariant date culture, so the text does not depend on the machine's
        // locale.
        if (object.Equals(dateAddedAttr, null)) {
            dateAddedLatest = null;
        } else {
            var dateAddedText = dateAddedAttr.Value.ToString();
            dateAddedLatest = Microsoft.FSharp.Core.FSharpOption<DateTime>.Some(DateTime.Parse(dateAddedText, Tabbles_decl.date_culture_invariant));
        }

        XAttribute lastUsageAttr = xel.Attribute(XName.Get("fid_last_usage_time"));
        Microsoft.FSharp.Core.FSharpOption<DateTime> lastUsageTime;
        if (object.Equals(lastUsageAttr, null)) {
            lastUsageTime = null;
        } else {
            var lastUsageText = lastUsageAttr.Value.ToString();
            lastUsageTime = Microsoft.FSharp.Core.FSharpOption<DateTime>.Some(DateTime.Parse(lastUsageText, Tabbles_decl.date_culture_invariant));
        }

        XElement tabblesElement = xel.Element(XName.Get("fid_tabbles"));

        // Every tabble child of fid_tabbles is mapped through TabbleNameMapper in document order.
        // An empty fid_tabbles gives an empty list; a missing one throws.
        FSharpList<string> tabbleNames = ListModule.Map<XElement, string>(new TabbleNameMapper(un), SeqModule.ToList<XElement>(tabblesElement.Elements(XName.Get("tabble"))));

        var fileData = new file_data(usageCount, lastUsageTime, tabbleNames, fiIsDir, dateAddedLatest);

        return xfileMaybeUntranslatable.NewXfimTranslatable(new xFile(pathFull, fiIsDir, fiMachineName, fiOrg), fileData);
    }

    /// <summary>
    /// Reads the optional attributes of an add element eagerly, with fallbacks: category 0, no
    /// date, no positions, placed false. The tag list inside it is built lazily in the returned
    /// async.
    /// </summary>
    internal static FSharpAsync<AddEntry> ParseAddXml(Microsoft.FSharp.Core.FSharpFunc<string, string> un, XElement t, Microsoft.FSharp.Core.Unit unitVar) {
        int ty;
        // A present add_cat2 must be an integer string; int.Parse throws FormatException
        // otherwise.
        XAttribute v = t.Attribute(XName.Get("add_cat2"));
        if (object.Equals(v, null)) {
            ty = 0;
        } else {
            string vv = v.Value;
            ty = int.Parse(vv.ToString());
        }

        XAttribute v2 = t.Attribute(XName.Get("add_last_added_to_file"));
        Microsoft.FSharp.Core.FSharpOption<DateTime> add_last_added_to_file;
        if (object.Equals(v2, null)) {
            add_last_added_to_file = null;
        } else {
            add_last_added_to_file = Microsoft.FSharp.Core.FSharpOption<DateTime>.Some(DateTime.Parse(v2.Value.ToString(), Tabbles_decl.date_culture_invariant));
        }

        XAttribute v3 = t.Attribute(XName.Get("add_pos")); // Converting nullable X,Y coordinates
        Microsoft.FSharp.Core.FSharpOption<System.Windows.Point> add_pos;
        if (object.Equals(v3, null)) {
            add_pos = null;
        } else {
            string vv3 = v3.Value;
            add_pos = Microsoft.FSharp.Core.FSharpOption<System.Windows.Point>.Some(Misc.point_of_string(vv3.ToString()));
        }

        XAttribute v4 = t.Attribute(XName.Get("add_pos_spat"));
        Microsoft.FSharp.Core.FSharpOption<System.Windows.Point> add_pos_spat;
        if (object.Equals(v4, null)) {
            add_pos_spat = null;
        } else {
            string vv4 = v4.Value;
            add_pos_spat = Microsoft.FSharp.Core.FSharpOption<System.Windows.Point>.Some(Misc.point_of_string(vv4.ToString()));
        }

        // bool.Parse accepts only "True" or "False", in any case and with surrounding spaces. Any
        // other text throws FormatException.
        XAttribute v5 = t.Attribute(XName.Get("add_placed"));
        bool add_placed;
        if (object.Equals(v5, null)) {
            add_placed = false;
        } else {
            string vv5 = v5.Value;
            add_placed = bool.Parse(vv5.ToString());
        }

        // Delay defers AddTabblesDelayed until the async runs. Its resulting list then reaches
        // AddContinuation through Bind, together with the category and date read above.
        FSharpAsync<FSharpList<ContentKind>> addTabbles = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<ContentKind>>(new AddTabblesDelayed(un, t));
        FSharpFunc<FSharpList<ContentKind>, FSharpAsync<AddEntry>> continuation = new AddContinuation(t, ty, add_last_added_to_file);
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<FSharpList<ContentKind>, AddEntry>(addTabbles, continuation);
    }

    /// <summary>
    /// Returns a delayed async, so RuleParser does no work and reads no disk-id mapping until it is
    /// started. It can yield None instead of a rule.
    /// </summary>
    internal static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<xmlRule>> ParseRuleXml(Dictionary<string, string> pathOfDiskId, Microsoft.FSharp.Core.FSharpFunc<string, string> un, XElement xelRule) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpOption<xmlRule>>(new RuleParser(pathOfDiskId, un, xelRule));
    }

    /// <summary>
    /// Delayed wrapper around ParseXmlAsyncWorker; the root and options are captured now and used
    /// only when the async runs.
    /// </summary>
    public static FSharpAsync<xml_import_result> dbParseXmlAux(Dictionary<string, string> pathOfDiskId, XElement root, assumeEnc assu, bool ignoreFolderTabbles) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xml_import_result>(new ParseXmlAsyncWorker(pathOfDiskId, root, assu, ignoreFolderTabbles));
    }

    /// <summary>
    /// Exception handler for a parse: a NullReferenceException, such as a read of a required
    /// attribute or element that is absent, becomes the XirErrorCorruptZip result.
    /// </summary>
    internal static FSharpAsync<xml_import_result> MapParseException(System.Exception _arg1) {
        System.NullReferenceException v = _arg1 as System.NullReferenceException;
        if (!(v == null)) {
            xml_import_result xir = xml_import_result.XirErrorCorruptZip;
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Return<xml_import_result>(xir);
        }

        // Any other exception is rethrown with its original stack trace. Throw never returns, so
        // the null below is never reached.
        ExceptionDispatchInfo.Capture(_arg1).Throw();
        return null;
    }

    public static FSharpAsync<xml_import_result> dbParseXml(Dictionary<string, string> pathOfDiskId, XElement root, assumeEnc assu, bool ignoreFolderTabbles) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xml_import_result>(new ParseXmlWorker(pathOfDiskId, root, assu, ignoreFolderTabbles));
    }

    /// <summary>
    /// Takes a file path instead of an XElement. Opening the file and choosing zipped or plain
    /// reading happen inside ParseZippedXmlWorker when the async runs.
    /// </summary>
    public static FSharpAsync<xml_import_result> dbParseXmlMaybeZipped(Dictionary<string, string> pathOfDiskId, string filePath, assumeEnc assu, bool ignoreFolderTabbles) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xml_import_result>(new ParseZippedXmlWorker(pathOfDiskId, filePath, assu, ignoreFolderTabbles));
    }

    public static FSharpAsync<xml_import_result> dbParseXmlMaybeZippedMaybeEncrypted(Dictionary<string, string> pathOfDiskId, string file_name, bool ignoreFolderTabbles) {
        // An XmlException or FormatException met while the export is read as scrambled gets the unscrambled retry.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith<xml_import_result>(
            dbParseXmlMaybeZipped(pathOfDiskId, file_name, assumeEnc.AssumeEncryptedIfNotSpecified, ignoreFolderTabbles),
            FSharpFunc<Exception, FSharpAsync<xml_import_result>>.FromConverter(ex => {
                // Only the two format errors lead to a retry; anything else, including user
                // aborts, is rethrown unchanged with its stack trace.
                if (!(ex is XmlException || ex is FormatException)) {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                // The retry is a fresh async. An exception it raises reaches the caller, so the
                // file is read at most twice.
                myLog.logPrint("dbParseXmlMaybeZippedMaybeEncrypted: Format exception:  " + file_name, null, false);
                return dbParseXmlMaybeZipped(pathOfDiskId, file_name, assumeEnc.AssumeUnencryptedIfNotSpecified, ignoreFolderTabbles);
            }));
    }

    /// <summary>
    /// Delayed: ExtractDiskIdsWorker reads the root only when the async is started.
    /// </summary>
    public static FSharpAsync<FSharpList<fileDaXmlTabbles3>> extractDiskIdsFromXml(XElement root, assumeEnc assu) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<fileDaXmlTabbles3>>(new ExtractDiskIdsWorker(root, assu));
    }

    public static FSharpAsync<xmlExtractDiskIdResult> extractDiskIdsFromXmlMaybeZipped(string filePath, assumeEnc assu) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<xmlExtractDiskIdResult>(new ExtractDiskIdsZippedWorker(filePath, assu));
    }

    public static FSharpAsync<xmlExtractDiskIdResult> extractDiskIdsFromXmlMaybeZippedMaybeEncrypted(string file_name) {
        // As in dbParseXmlMaybeZippedMaybeEncrypted, a format error raised while the async runs
        // gets the unencrypted retry.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith<xmlExtractDiskIdResult>(
            extractDiskIdsFromXmlMaybeZipped(file_name, assumeEnc.AssumeEncryptedIfNotSpecified),
            FSharpFunc<Exception, FSharpAsync<xmlExtractDiskIdResult>>.FromConverter(ex => {
                // Non-format exceptions propagate with their original stack; format errors lead to
                // one unencrypted attempt.
                if (!(ex is XmlException || ex is FormatException)) {
                    ExceptionDispatchInfo.Capture(ex).Throw();
                }
                myLog.logPrint("dbParseXmlMaybeZippedMaybeEncrypted: Format exception:  " + file_name, null, false);
                return extractDiskIdsFromXmlMaybeZipped(file_name, assumeEnc.AssumeUnencryptedIfNotSpecified);
            }));
    }

    /// <summary>
    /// Maps a matching (xTabble, atom_data) pair to an eight-field tuple. Unused slots are null,
    /// and the tuple becomes the insert arguments. For a tag "work" with adl_cat 3, where
    /// colIndexOfOldIndex maps 3 to 7, Item1 is "work" and Item4 is Some 7. The folder and
    /// extension slots stay null.
    /// </summary>
    internal static FSharpAsync<Unit> ImportTabbleItem(userData uid, Dictionary<int, int> colIndexOfOldIndex, xTabble fk, atom_data fd, Unit unitVar) {
        TabbleFields fields;
        // Each branch requires the data case to agree with the key case. A tag key paired with
        // folder data falls through to fail2.
        if (fk is xTabble.Xtag xtag && fd is atom_data.AdLabel label) {
            xTag tag = xtag.Item;
            ImportFlags flags = label.Item;
            myLog.logPrint("importing tag: " + tag.xtaName, null, false);
            int colorIndex = Misc.itemDic<int, int>(colIndexOfOldIndex, flags.adl_cat);
            fields = new TabbleFields(tag.xtaName, FSharpOption<int>.Some(uid.udUid), flags.adlConfidLevel, FSharpOption<int>.Some(colorIndex),
                null, null, null, new Tuple<string, string, FSharpOption<int>>(null, null, null));
        } else if (fk is xTabble.Xfolder xfolder && fd is atom_data.AdFolder folder) {
            xFolder folderShortcut = xfolder.Item;
            FolderData folderData = folder.Item;
            myLog.logPrint("importing folder shortcut: " + folderShortcut.xfoPath, null, false);
            fields = new TabbleFields(null, null, null, null,
                folderData.adfReadableName, FSharpOption<int>.Some(uid.udUid), folderShortcut.xfoPath, new Tuple<string, string, FSharpOption<int>>(folderShortcut.xfoMachineName, null, null));
        } else if (fk is xTabble.Xext xext && fd is atom_data.AdExtension extension) {
            string extensionName = xext.Item;
            ComboUsageRecord usage = extension.Item;
            myLog.logPrint("importing tabble ext: " + extensionName, null, false);
            int colorIndex = Misc.itemDic<int, int>(colIndexOfOldIndex, usage.ade_cat);
            fields = new TabbleFields(null, null, null, FSharpOption<int>.Some(colorIndex),
                null, null, null, new Tuple<string, string, FSharpOption<int>>(null, extensionName, FSharpOption<int>.Some(uid.udUid)));
        } else {
            // Reached only when the key and data cases disagree or the key is an unhandled case.
            fields = Tabbles_decl.fail2<TabbleFields>("bg95j58j4ji4j9jf");
        }

        // ImportTabbleArgs takes the fields in a different order from the tuple. It gets tag name,
        // color, folder path, readable name, machine name, extension name and confidence level, so
        // keep these positions aligned when changing either side.
        return sqlServerInterop.ccr_toDel<Unit>(new ImportTabbleArgs(uid, fields.Item1, fields.Item4, fields.Item7, fields.Item5, fields.Rest.Item1, fields.Rest.Item2, fields.Item3));
    }

    /// <summary>
    /// Decides whether a pair is imported. Folder shortcuts are always skipped, and extensions are
    /// always imported. A tag is skipped when it is one of the special MyComputer or Workspace
    /// tags, or when one of its parents matches the Workspace name.
    /// </summary>
    internal static FSharpAsync<Unit> ImportTabbleItemIfNeeded(ImportContext dat2, userData uid, Dictionary<int, int> colIndexOfOldIndex, KeyValuePair<xTabble, atom_data> fkp, xTabble fk, Unit unitVar) {
        atom_data fd = fkp.Value;
        bool skip;
        if (fk is xTabble.Xtag xtag) {
            xTag tag = xtag.Item;
            FSharpOption<string> firstTagName = dat2.Database.dbtTabbleMyComputer;
            FSharpOption<string> secondTagName = dat2.Database.dbtTabbleWorkspace;
            // The two special names must both be set or both be unset. A database with only one of
            // them set hits fail2 on the first tag.
            if (firstTagName != null && secondTagName != null) {
                if (string.Equals(tag.xtaName, firstTagName.Value) || string.Equals(tag.xtaName, secondTagName.Value)) {
                    skip = true;
                } else if (fd is atom_data.AdLabel label) {
                    // Parents are checked only against the Workspace name, not the MyComputer
                    // name.
                    skip = SeqModule.Exists<string>(new TagNameMatcher(secondTagName.Value), label.Item.adlCd.cdParents);
                } else {
                    skip = Tabbles_decl.fail2<bool>("cdsdfg95if95firnshnss");
                }
            } else if (firstTagName == null && secondTagName == null) {
                skip = false;
            } else {
                skip = Tabbles_decl.fail2<bool>("cd89ur8uf4iji45j45aa8");
            }
        } else if (fk is xTabble.Xfolder) {
            skip = true;
        } else {
            skip = false;
        }

        // A skipped item yields the builder's Zero, an async that completes with unit and touches
        // nothing.
        if (skip) {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        return ImportTabbleItem(uid, colIndexOfOldIndex, fk, fd, null);
    }

    /// <summary>
    /// Returns false when the database has no Workspace name. Otherwise it compares with the
    /// ordinal, case-sensitive string.Equals, so "workspace" does not match "Workspace".
    /// </summary>
    internal static bool MatchesSecondTagName(ImportContext dat2, string tagName) {
        var l = dat2.Database.dbtTabbleWorkspace;
        Microsoft.FSharp.Core.FSharpOption<string> r = null;
        if (object.Equals(l, r)) {
            return false;
        }

        var l2 = l.Value;
        return string.Equals(tagName, l2);
    }

    /// <summary>
    /// Same test against the MyComputer name: None gives false, otherwise an exact ordinal
    /// comparison.
    /// </summary>
    internal static bool MatchesFirstTagName(ImportContext dat2, string tagName) {
        var l = dat2.Database.dbtTabbleMyComputer;
        Microsoft.FSharp.Core.FSharpOption<string> r = null;
        if (object.Equals(l, r)) {
            return false;
        }

        var l2 = l.Value;
        return string.Equals(tagName, l2);
    }

    /// <summary>
    /// Same test against the Favorites name, which ImportTabbleItemIfNeeded does not consult.
    /// </summary>
    internal static bool MatchesThirdTagName(ImportContext dat2, string tagName) {
        var l = dat2.Database.dbtTabbleFavorites;
        Microsoft.FSharp.Core.FSharpOption<string> r = null;
        if (object.Equals(l, r)) {
            return false;
        }

        var l2 = l.Value;
        return string.Equals(tagName, l2);
    }
}

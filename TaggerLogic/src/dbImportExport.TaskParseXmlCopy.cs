/*
 * Turns an XML document into an xml_import_result. dbParseFileXml reads the document from a file
 * that may be zipped, maps read failures to error results, and passes the root element to
 * dbParseXml. dbParseXml runs DbParseXmlStep and converts exceptions into results where a handler
 * exists. _mk_load_file_from_xml builds an async converter from one XML element to a
 * fileDaXmlTabbles3, applying a caller-supplied string function to the path before expanding
 * directory placeholders.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.FSharp.Core;

using static Misc;
using static dbLib;
using static sqlPreprocess;
using Microsoft.FSharp.Data;
using Microsoft.FSharp.Collections;
using System.Windows;

public static partial class dbImportExport
{
    public static async Task<xml_import_result> dbParseXml(
        Dictionary<string, string> pathOfDiskId
      , XElement root
      , assumeEnc assu
      , bool ignoreFolderTabbles)
      {
        try
        {
            return await DbParseXmlStep(pathOfDiskId, root, assu, ignoreFolderTabbles);
        }
        catch (Exception e)
        {
            // A null handler means the exception has no mapping, so the bare throw rethrows it
            // with its original stack trace.
            var handler = ExceptionToAsyncOption(e);
            if (handler == null)
                throw;
            return await handler.Value;
        }
    }

    public static async Task<xml_import_result> dbParseFileXml(
          Dictionary<string, string> pathOfDiskId
        , string filePath
        , assumeEnc assu
        , bool ignoreFolderTabbles)
    {

        var readFileForXml = MiscBeforeDb.readXmlMaybeZipped(filePath);

        if (readFileForXml is Misc.xmlReadSuccessFailure.XSuccess suc)
        {
            return await dbParseXml(pathOfDiskId, suc.Item, assu, ignoreFolderTabbles);
        }
        else if (readFileForXml is Misc.xmlReadSuccessFailure._XFailureCorruptDb)
        {
            return xml_import_result.XirErrorCorruptZip;
        }

        // Any read outcome other than success or a corrupt archive is reported as missing access
        // rights.
        return xml_import_result.XirErrorNoAccessRights;
    }

    static Func<XElement, Task<FSharpOption<fileDaXmlTabbles3>>> _mk_load_file_from_xml(
            Func<string, string> un)
    {
        return
        async xel =>
        {
            string f_path;
            string @f_disk_id;
            bool f_is_dir;

            var f_disk_id_xa = xel.Attribute(XName.Get("disk_id"));

            if (f_disk_id_xa == null)
            {
                // Null is F#'s None, so an element without disk_id is skipped rather than treated
                // as an error.
                return null;
            }

            f_path = un(xel.Attribute(XName.Get("f_path")).Value.ToString());
                    // Placeholders are expanded after un runs, so un sees the raw tokens; for
                    // example, "{DOCS_DIR}\a.txt" becomes g_tabbles_docs_dir followed by "\a.txt".
                    f_path =
                        f_path
                            .Replace("{PICS_DIR}", g_tabbles_img_dir)
                            .Replace("{DOCS_DIR}", g_tabbles_docs_dir)
                            .Replace("{TABBLES_ROOT_DIR}", g_tabbles_root_dir_common);

            f_disk_id = f_disk_id_xa.Value;

            // bool.Parse accepts only "true" or "false", ignoring case, and throws on any other
            // text.
            f_is_dir = bool.Parse(xel.Attribute(XName.Get("f_is_dir")).Value);

            return FSharpOption<fileDaXmlTabbles3>.Some(
                new fileDaXmlTabbles3(f_path, f_disk_id, f_is_dir));
        };
    }
}

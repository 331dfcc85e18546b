/*
 * Converts between SQL Server row data and the F# domain types of Tabbles_decl: it reads typed
 * values out of DataRows, turns rows into phTabble and ctInDbFormat union cases, and turns
 * phTabble values back into positional object arrays. The datatableAddColumnsFor* methods fix the
 * column names, types and order of the DataTables those arrays and rows live in, so each converter
 * and its layout must change together. Stored-procedure execution and table conversion are exposed
 * as F# async values built with DefaultAsyncBuilder.Delay around closure classes. The last three
 * methods give ordering and hashing for pathUpdated records.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Control;
public static partial class sqlServerInterop
{
    /// <summary>
    /// Reads a column as a bool even when the database returns it as int or byte; any other stored
    /// type, a null cell or a bad column name goes to Tabbles_decl.fail2.
    /// </summary>
    public static bool boolOfObjIntOrByte(System.Data.DataRow r, string name)
    {
        try
        {
            // DBNull matches none of the type tests below, so the null case is handled first to
            // give its own message.
            if (r.IsNull(name))
            {
                return Tabbles_decl.fail2<bool>("column value is null: " + name);
            }
            object obj = r[name];
            if (obj is bool)
            {
                return (bool)obj;
            }
            else
            {
                // For int and byte only exactly 1 counts as true: 0, 2 or 255 all give false.
                if (obj is int)
                {
                    return ((int)obj) == 1;
                }
                else
                {
                    if (obj is byte)
                    {
                        return ((byte)obj) == 1;
                    }
                    else
                    {
                        // Any other runtime type, for example a long or the string "1", is not
                        // converted.
                        return Tabbles_decl.fail2<bool>("cannot convert column to bool: " + name + " - obj = " + obj.ToString());
                    }
                }
            }
        }
        catch (Exception e)
        {
            // DataRow.IsNull and the indexer throw on a missing column name; whatever exception
            // the try raises lands here with the no-such-column message.
            return Tabbles_decl.fail2<bool>("there is no such column: " + name);
        }
    }


    /// <summary>
    /// Builds the async without running anything: Delay calls the ExecStoredProcWithLinqAuxClosure
    /// only when the returned async is started, and again on every start. The flag, connection
    /// string and callback f are handed to that closure unchanged.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<a>
    execStoredProcWithLinqAux<a>(bool timeoutBreve, string conStringTimeoutLungo, FSharpFunc<Db.tabblesEntities, Microsoft.FSharp.Control.FSharpAsync<a>> f)
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<a>(new ExecStoredProcWithLinqAuxClosure<a>(timeoutBreve, conStringTimeoutLungo, f));
    }


    public static FSharpFunc<FSharpFunc<Db.tabblesEntities, Microsoft.FSharp.Control.FSharpAsync<a>>, Microsoft.FSharp.Control.FSharpAsync<a>>
    ccrIfServerDownStopRetryAfterTwoMins_toDel<a>()
    {
        // Returns the Instance member of the closure class, so callers get that object rather than
        // a newly built function.
        return CcrIfServerDownStopRetryClosure<a>.Instance;
    }

    // ************************************
    // CONVERTERS FOR PHYSICAL TABBLES
    // **********************************

    // easy converters (no errors thrown)
    // DataTable[0] = logicalFile
    public static void datatableAddColumnsForLogicalFile(System.Data.DataTable dt)
    {
        // Columns are indexed in the order they are added, so code that fills or reads rows by
        // position depends on this order as much as on the names.
        var c1 = dt.Columns.Add("fiPath", typeof(String));
        c1 = dt.Columns.Add("fiMachineName", typeof(String));
        c1 = dt.Columns.Add("fiIsDir", typeof(Boolean));
        c1 = dt.Columns.Add("fiOrg", typeof(int));
    }
    public static void datatableAddColumnsForString(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("string", typeof(String));
    }
    // DataTable[1] = addressBook, admThanFriend, friend, reqFriend
    public static void datatableAddColumnsForGroupAndSharing(System.Data.DataTable dt)
    {
        // The r and w flags are stored as Byte; when such values come back as bytes,
        // boolOfObjIntOrByte maps 1 to true.
        var c1 = dt.Columns.Add("idGroup", typeof(int));
        c1 = dt.Columns.Add("r", typeof(Byte));
        c1 = dt.Columns.Add("w", typeof(Byte));
    }
    
    //     datatable = letterAndUnc
    public static void datatableAddColumnsForLetterAndUnc(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("letterColon", typeof(String));
        c1 = dt.Columns.Add("uncPath", typeof(String));
    }
    
    //     datatable = physicalPathOnServerAndUnc
    public static void datatableAddColumnsForPhysicalPathOnServerAndUnc(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("physicalPathOnServer", typeof(String));
        c1 = dt.Columns.Add("uncPath", typeof(String));
    }
    

    // datatable = userAndPermission
    public static void datatableAddColumnsForUserAndPermission(System.Data.DataTable dt)
    {
        // Identifies the user by integer id; datatableAddColumnsForUserAndPermission2 below has
        // the same admin and is_member columns but keys the user by a string.
        var c1 = dt.Columns.Add("idUser", typeof(int));
        c1 = dt.Columns.Add("admin", typeof(Byte));
        c1 = dt.Columns.Add("is_member", typeof(Byte));
    }
    public static void datatableAddColumnsForUserAndPermission2(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("usernameEmail", typeof(String));    // this is the "id" of the user in the system
        c1 = dt.Columns.Add("admin", typeof(Byte));
        c1 = dt.Columns.Add("is_member", typeof(Byte));
    }    

    // DataTable[2] = compactTabbles (and also logicalTabbles)
    // columns in the order returned by stored procedure
    public static void datatableAddColumnsForCt(System.Data.DataTable dt)
    {
        // The first four columns repeat the logical-file layout; ctOfDataRow reads fiPath,
        // fiMachineName, fiIsDir and fiOrg by name from rows shaped like this, then falls back to
        // the url and generic columns.
        var c1 = dt.Columns.Add("fiPath", typeof(String));
        c1 = dt.Columns.Add("fiMachineName", typeof(String));
        c1 = dt.Columns.Add("fiIsDir", typeof(Boolean));
        c1 = dt.Columns.Add("fiOrg", typeof(int));
        c1 = dt.Columns.Add("uUrl", typeof(String));
        c1 = dt.Columns.Add("uOwner", typeof(int));
        c1 = dt.Columns.Add("gCmdLine", typeof(String));
        c1 = dt.Columns.Add("gOwner", typeof(int));
        c1 = dt.Columns.Add("idLocal", typeof(int));
        c1 = dt.Columns.Add("uUrlDesc", typeof(String));
        c1 = dt.Columns.Add("gDesc", typeof(String));
        c1 = dt.Columns.Add("gIcon", typeof(int));
    }
    // DataTable[3] = atrulesOfUser4
    public static void datatableAddColumnsForAtrule4(System.Data.DataTable dt)
    {
        // Start and end dates are held as separate int columns for month, day and year rather than
        // a single date column.
        var c1 = dt.Columns.Add("id", typeof(int));
        c1 = dt.Columns.Add("regexp", typeof(String));
        c1 = dt.Columns.Add("pattern_end", typeof(String));
        c1 = dt.Columns.Add("show_popup", typeof(Boolean));
        c1 = dt.Columns.Add("id_user_owner", typeof(int));
        c1 = dt.Columns.Add("pattern_match_whole_word", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_search_in_file_path", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_search_in_file_name", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_search_in_file_content", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_neg_match_whole_word", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_neg_search_in_file_path", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_neg_search_in_file_name", typeof(Boolean));
        c1 = dt.Columns.Add("pattern_neg_search_in_file_content", typeof(Boolean));
        c1 = dt.Columns.Add("name", typeof(String));
        c1 = dt.Columns.Add("regexp_in_content", typeof(Boolean));
        c1 = dt.Columns.Add("startMonth", typeof(int));
        c1 = dt.Columns.Add("startDay", typeof(int));
        c1 = dt.Columns.Add("startYear", typeof(int));
        c1 = dt.Columns.Add("endMonth", typeof(int));
        c1 = dt.Columns.Add("endDay", typeof(int));
        c1 = dt.Columns.Add("endYear", typeof(int));
    }
    // DataTable[4] = atruleOfUsersPaths
    public static void datatableAddColumnsForAtrulePath(System.Data.DataTable dt)
    {
        // This and the next two layouts share id_atrule as their first column, next to the id
        // column of the rule layout above.
        var c1 = dt.Columns.Add("id_atrule", typeof(int));
        c1 = dt.Columns.Add("diskId", typeof(String));
        c1 = dt.Columns.Add("path", typeof(String));
        c1 = dt.Columns.Add("match_subfolders", typeof(Boolean));
    }
    // DataTable[5] = atruleOfUsersPatterns
    public static void datatableAddColumnsForAtrulePattern(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("id_atrule", typeof(int));
        c1 = dt.Columns.Add("neg", typeof(Boolean));
        c1 = dt.Columns.Add("pattern", typeof(String));
    }
    // DataTable[6] = atruleOfUsersTags
    public static void datatableAddColumnsForAtruleTag(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("id_atrule", typeof(int));
        c1 = dt.Columns.Add("tagName", typeof(String));
        c1 = dt.Columns.Add("tagIdOwner", typeof(int));
    }
    

    // DataTable[7] = serverTabble
    // Note: the column order is different from stored procedure, but retaining the older order for compatibility with older code/stored procedures...
    public static void datatableAddColumnsForServerTabble(System.Data.DataTable dt)
    {
        // Seven columns, and objArrOfServerTabble emits 7-slot arrays in exactly this order: tag,
        // negated tag, isTagged owner, isNotTagged owner, then idLocal last.
        var c1 = dt.Columns.Add("tagName", typeof(String));
        c1 = dt.Columns.Add("tagIdOwner", typeof(int));
        c1 = dt.Columns.Add("notTagName", typeof(String));
        c1 = dt.Columns.Add("notTagIdOwner", typeof(int));
        c1 = dt.Columns.Add("isTaggedIdOwner", typeof(int));
        c1 = dt.Columns.Add("isNotTaggedIdOwner", typeof(int));
        c1 = dt.Columns.Add("idLocal", typeof(int));
    }



    // DataTable[8] = logicalTabble
    // Note: "justTaggersOfSameFileAsFileOfServerTabble" can have rows where tagName and tagOwnerId are both null.
    // keep in synch with stored procedure usp_userEditCerca3
    // Note: the column order is different from stored procedure, but retaining the older order for compatibility with older code/stored procedures...
    public static void datatableAddColumnsForLogicalTabble(System.Data.DataTable dt)
    {
        // Eleven columns, matching slot for slot the 11-element arrays built by objArrOfAk;
        // PhTabbleFromDataRow reads such rows back by column name.
        var c1 = dt.Columns.Add("tagName", typeof(String));
        c1 = dt.Columns.Add("tagIdOwner", typeof(int));
        c1 = dt.Columns.Add("fshIdOwner", typeof(int));
        c1 = dt.Columns.Add("fshPath", typeof(String));
        c1 = dt.Columns.Add("fshDiskId", typeof(String));
        c1 = dt.Columns.Add("extIdOwner", typeof(int));
        c1 = dt.Columns.Add("extExt", typeof(String));
        c1 = dt.Columns.Add("isAFolderIdOwner", typeof(int));
        c1 = dt.Columns.Add("isTaggedIdOwner", typeof(int));    // both this key (of server tabble) and "tagName" (of server tabble) are null for logical tabble
        c1 = dt.Columns.Add("isUrlIdOwner", typeof(int));
        c1 = dt.Columns.Add("idLocal", typeof(int));
    }



    // DataTable[9] = tagWithColor
    public static void datatableAddColumnsForTagWithColor(System.Data.DataTable dt)
    {
        var c1 = dt.Columns.Add("tagName", typeof(String));
        c1 = dt.Columns.Add("tagIdOwner", typeof(int));
        // Colour channels are Byte columns, so each component must fit 0 to 255.
        c1 = dt.Columns.Add("r", typeof(Byte));
        c1 = dt.Columns.Add("g", typeof(Byte));
        c1 = dt.Columns.Add("b", typeof(Byte));
        c1 = dt.Columns.Add("colorName", typeof(String));
    }


    public static Microsoft.FSharp.Control.FSharpAsync<sqlServerInterop.storedProcResult>
    executeStoredProcLowLevel(bool abbassaTimeout, Microsoft.FSharp.Core.FSharpOption<int> fakeSqlException, string procName, System.Collections.Generic.IEnumerable<sqlServerInterop.param> parameters, string debugInfoCaller)
    {
        // Delay defers the StoredProcWithConnection closure until the async runs; fakeSqlException
        // and debugInfoCaller are passed through to it unchanged.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<sqlServerInterop.storedProcResult>(new StoredProcWithConnection(abbassaTimeout, fakeSqlException, procName, parameters, debugInfoCaller));
    }

    public static Microsoft.FSharp.Control.FSharpAsync<sqlServerInterop.storedProcResult>
    execStoredProcWithRetryDebugInfo(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<System.Exception, bool>> mMustNotRetryOnException, Microsoft.FSharp.Core.FSharpOption<int> mFakeSqlExc, string debugInfoCaller, string procName, System.Collections.Generic.IEnumerable<param> parameters)
    {
        // Same deferral as executeStoredProcLowLevel, wrapping RetryingStoredProc; the optional
        // predicate and fake-exception option are forwarded as given.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<sqlServerInterop.storedProcResult>(new RetryingStoredProc(mMustNotRetryOnException, mFakeSqlExc, debugInfoCaller, procName, parameters));
    }

    // ************* tabbles physique

    // convert a tabble physique (of the address-book) to an array suitable to be sent to the database
    public static object[] objArrOfAk(int idLocal, Tabbles_decl.phTabble ak)
    {
        // Builds one logical-tabble row: every slot is null except those for the single case
        // present, and idLocal always goes in the last slot (index 10). Example: PtsTag with name
        // "work", owner 5 and idLocal 3 gives { "work", 5, null x8, 3 }.
        if (ak is Tabbles_decl.phTabble.PhysicalWhereCase)
        {
            Tabbles_decl.phTabble.PhysicalWhereCase a = (Tabbles_decl.phTabble.PhysicalWhereCase)ak;
            // Only the where case with tag 1 (extension or folder) has a column here; every other
            // where case falls through to the row at the end that holds idLocal alone.
            if (a.Item.Tag == 1)
            {
                Tabbles_decl.physicalTabbleWhere.PtwExtensionIs b = (Tabbles_decl.physicalTabbleWhere.PtwExtensionIs)(object)a.Item;
                if (b.Item is Tabbles_decl.logicalFileType.LftFolder)
                {
                    int folderIdOwner = ((Tabbles_decl.logicalFileType.LftFolder)b.Item).Item;
                    // Index 7 is isAFolderIdOwner.
                    return new object[11] { null, null, null, null, null, null, null, folderIdOwner, null, null, idLocal };
                }
                else    // LftFile
                {
                    Tabbles_decl.logicalExt lo = ((Tabbles_decl.logicalFileType.LftFile)b.Item).Item;
                    // Indexes 5 and 6 are extIdOwner and extExt.
                    return new object[11] { null, null, null, null, null, lo.lfeIdUserOwner, lo.lfeExt, null, null, null, idLocal };
                }                
            }
        }
        else
        {
            Tabbles_decl.phTabble.PhysicalSetCase a = (Tabbles_decl.phTabble.PhysicalSetCase)ak;
            // Case 0 and any unlisted tag both take the PtsTag branch.
            switch (a.Item.Tag)
            {
                case 0:
                default:
                    {
                        Tabbles_decl.phTag ta = ((Tabbles_decl.physicalTabbleSet.PtsTag)a.Item).Item;
                        return new object[11] { ta.pgName, ta.pgIdOwner, null, null, null, null, null, null, null, null, idLocal };
                    }
                case 1:
                    {
                        Tabbles_decl.logicalFolderShortcut fo = ((Tabbles_decl.physicalTabbleSet.PtsFolder)a.Item).Item;
                        // The folder's machine name is placed at index 4, the fshDiskId column of
                        // the logical-tabble layout.
                        return new object[11] { null, null, fo.lfIdUserOwner, fo.lfPath, fo.lfMachineName, null, null, null, null, null, idLocal };
                    }
                case 2:
                    {
                        int idU = ((Tabbles_decl.physicalTabbleSet.PtsIsUrl)a.Item).Item;
                        // Index 9 is isUrlIdOwner.
                        return new object[11] { null, null, null, null, null, null, null, null, null, idU, idLocal };
                    }
                case 3:
                    {
                        int isTg = ((Tabbles_decl.physicalTabbleSet.PtsIsTagged)a.Item).Item;
                        // Index 8 is isTaggedIdOwner.
                        return new object[11] { null, null, null, null, null, null, null, null, isTg, null, idLocal };
                    }
            }
        }
        // Reached only by where cases other than tag 1: a row that carries idLocal and nothing
        // else.
        return new object[11] { null, null, null, null, null, null, null, null, null, null, idLocal };
    }
    // convert a tabble physique (of the address-book) to an array suitable to be sent to the database
    // this is the copy of objArrOfAk to take care of the fact that server tabble has 7 columns, as opposed to 10 of logical tabble
    public static object[] objArrOfServerTabble(int idLocal, Tabbles_decl.phTabble ak)
    {
        // Same idea as objArrOfAk but for the 7-column server-tabble layout; only a plain tag, a
        // negated tag, isTagged and isNotTagged have columns, and every other case goes to fail2.
        if (ak is Tabbles_decl.phTabble.PhysicalWhereCase)
        {
            Tabbles_decl.phTabble.PhysicalWhereCase a = (Tabbles_decl.phTabble.PhysicalWhereCase)ak;
            switch (a.Item.Tag)
            {
                case 3:
                    {
                        Tabbles_decl.physicalTabbleWhere.PtwDoesNotHaveTag negTag = (Tabbles_decl.physicalTabbleWhere.PtwDoesNotHaveTag)(object)a.Item;
                        Tabbles_decl.phTag ta = negTag.Item1;
                        int idU = negTag.Item2;
                        // The negated tag fills indexes 2 and 3 (notTagName, notTagIdOwner); the
                        // int second item of the case is not written.
                        return new object[7] { null, null, ta.pgName, ta.pgIdOwner, null, null, idLocal };
                    }
                case 5:
                    {
                        int isNotTg = ((Tabbles_decl.physicalTabbleWhere.PtwIsNotTagged)(object)a.Item).Item;
                        // Index 5 is isNotTaggedIdOwner.
                        return new object[7] { null, null, null, null, null, isNotTg, idLocal };
                    }
                case 1:
                    {
                        Tabbles_decl.physicalTabbleWhere.PtwExtensionIs b = (Tabbles_decl.physicalTabbleWhere.PtwExtensionIs)(object)a.Item;
                        if (b.Item is Tabbles_decl.logicalFileType.LftFolder)
                        {
                            int folderIdOwner = ((Tabbles_decl.logicalFileType.LftFolder)b.Item).Item;
                            // Extension and folder conditions have no column in the server layout,
                            // so both branches go to fail2 instead of building a row.
                            return Tabbles_decl.fail2<object[]>("this is not a server tabble 23234sds");
                        }
                        else    // LftFile
                        {
                            Tabbles_decl.logicalExt lo = ((Tabbles_decl.logicalFileType.LftFile)b.Item).Item;
                            return Tabbles_decl.fail2<object[]>("this is not a server tabble 232342s");
                        }
                    }
                default:
                    {
                        return Tabbles_decl.fail2<object[]>("this is not a server tabble t55g");
                    }
            }
        }
        else
        {
            Tabbles_decl.phTabble.PhysicalSetCase a = (Tabbles_decl.phTabble.PhysicalSetCase)ak;
            switch (a.Item.Tag)
            {
                case 0:
                default:
                    {
                        Tabbles_decl.phTag ta = ((Tabbles_decl.physicalTabbleSet.PtsTag)a.Item).Item;
                        // As in objArrOfAk, case 0 and any unlisted tag are read as PtsTag; name
                        // and owner fill indexes 0 and 1.
                        return new object[7] { ta.pgName, ta.pgIdOwner, null, null, null, null, idLocal };
                    }
                case 1:
                    {
                        Tabbles_decl.logicalFolderShortcut fo = ((Tabbles_decl.physicalTabbleSet.PtsFolder)a.Item).Item;
                        return Tabbles_decl.fail2<object[]>("this is not a server tabble 23234");
                    }
                case 2:
                    {
                        int idU = ((Tabbles_decl.physicalTabbleSet.PtsIsUrl)a.Item).Item;
                        return Tabbles_decl.fail2<object[]>("this is not a server tabble feergr");
                    }
                case 3:
                    {
                        int isTg = ((Tabbles_decl.physicalTabbleSet.PtsIsTagged)a.Item).Item;
                        // Index 4 is isTaggedIdOwner.
                        return new object[7] { null, null, null, null, isTg, null, idLocal };
                    }
            }
        }
    }

    /// convert dataRow to phTabble
    internal static Tabbles_decl.phTabble
    PhTabbleFromDataRow(System.Data.DataRow r, Microsoft.FSharp.Core.Unit unitVar)
    {
        // The owner columns are tested in a fixed priority (tag, folder shortcut, extension,
        // folder flag, isTagged, isUrl) and the first non-null one decides the case, so a row with
        // several of them set yields only the earliest.
        if (!r.IsNull("tagIdOwner"))
        {   return
                Tabbles_decl.phTabble.NewPts(
                Tabbles_decl.physicalTabbleSet.NewPtsTag(
                new Tabbles_decl.phTag((string)(r["tagName"]), (int)(r["tagIdOwner"]))));
        }
        else if (!r.IsNull("fshIdOwner"))
        {   var addr1 = (string)(r["fshPath"]);
            // Tests whether the fshPath value read above is null and, if so, reports it through
            // fail2.
            if (string.Equals(((string)(Microsoft.FSharp.Core.LanguagePrimitives.PhysicalEquality<string>(addr1, (string)null) ? ((object)(null))            : ((object)(addr1)))), null))
            {
                Tabbles_decl.fail2<Unit>("pathInDbFormat = null  kdjkfdjkfdj44");
            }
            var addr2 = (string)(r["fshMachineName"]);
            string name;
            // The display name is fshName when that cell is not null, otherwise the last segment
            // of fshPath: "C:\docs\work" gives "work".
            if (r.IsNull("fshName"))
            {
                name = System.IO.Path.GetFileName((string)(r["fshPath"]));
            }
            else
            {
                name = (string)(r["fshName"]);
            }
            return
               Tabbles_decl.phTabble.NewPts(
               Tabbles_decl.physicalTabbleSet.NewPtsFolder(
               new Tabbles_decl.logicalFolderShortcut(addr2,(string)(r["fshPath"]), (int)(r["fshIdOwner"]), name)));
        }
        else if (!r.IsNull("extIdOwner"))
        {   return
                Tabbles_decl.phTabble.NewPtw(
                Tabbles_decl.physicalTabbleWhere.NewPtwExtensionIs(
                Tabbles_decl.logicalFileType.NewLftFile(
                new Tabbles_decl.logicalExt((string)(r["extExt"]), (int)(r["extIdOwner"])))));
        }
        else if (!r.IsNull("isAFolderIdOwner"))
        {   return
                Tabbles_decl.phTabble.NewPtw(
                Tabbles_decl.physicalTabbleWhere.NewPtwExtensionIs(
                Tabbles_decl.logicalFileType.NewLftFolder((int)(r["isAFolderIdOwner"]))));
        }
        else if (!r.IsNull("isTaggedIdOwner"))
        {   return
                Tabbles_decl.phTabble.NewPts(
                Tabbles_decl.physicalTabbleSet.NewPtsIsTagged((int)(r["isTaggedIdOwner"])));
        }
        else if (!r.IsNull("isUrlIdOwner"))
        {   return
                Tabbles_decl.phTabble.NewPts(
                Tabbles_decl.physicalTabbleSet.NewPtsIsUrl((int)(r["isUrlIdOwner"])));
        }
        else
        {
            // Every owner column was null, so the row matches no tabble case.
            return Tabbles_decl.fail2<Tabbles_decl.phTabble>("cannot convert datarow into tabble. vmf8vrr49f494.");
        }
    }


    public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>>
    phTabbleOfDataTables(System.Data.DataTable[] dts)
    {
        // Delay calls the DataTableArrayHolder closure only when the returned async is started;
        // the array reference is passed to it as given.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>>(new DataTableArrayHolder(dts));
    }

    public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileAndTags>>    
    filesAndTagsOfDataTables(System.Data.DataTable[] dts)
    {
        // Deferred the same way, wrapping LoadFileTagsAsync around the given tables.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileAndTags>>(new LoadFileTagsAsync(dts));
    }


    public static Tabbles_decl.ctInDbFormat ctOfDataRow(Microsoft.FSharp.Core.FSharpOption<string> forceThisMachineName, System.Data.DataRow r)
    {
        // Picks the content type by priority: a non-null fiPath means a file, then a non-null
        // uOwner means a url, then a string gCmdLine means a generic command.
        if (!r.IsNull("fiPath"))
        {
            string fiPath = (string)(r["fiPath"]);
            try
            {
                var c1 = ((Microsoft.FSharp.Core.FSharpOption<string>)forceThisMachineName);
                // An F# option None is a null reference, so without a forced name the row's
                // fiMachineName is used; Some "PC1" replaces it with "PC1" for every row.
                string machineName = c1 == null ? ((string)(r["fiMachineName"])) : c1.Value;
                int org = (int)(r["fiOrg"]);
                bool isDir = (bool)(r["fiIsDir"]);
                return Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(fiPath, machineName, org, isDir));
            }
            catch (Exception e)
            {
                // Any exception in the file branch, such as an invalid cast when fiOrg or fiIsDir
                // is DBNull, is reported through fail2.
                return Tabbles_decl.fail2<Tabbles_decl.ctInDbFormat>("vfjivg");
            }
        }
        else if (!r.IsNull("uOwner"))
        {   string urlInDbFormat = (string)(r["uUrl"]);
            // Reads the description from a column named uDesc.
            string desc = (string)(r["uDesc"]);
            return Tabbles_decl.ctInDbFormat.NewCtUrl(new Tabbles_decl.logicalUrl(urlInDbFormat, (int)(r["uOwner"]), desc));
        }
        else if (r["gCmdLine"] is string)
        {
            // Reached only when the cell holds a string; a DBNull value fails the is test above
            // and goes to the final branch.
            string cmdLine = (string)(r["gCmdLine"]);
            string desc = (string)(r["gDesc"]);
            return Tabbles_decl.ctInDbFormat.NewCtGen(new Tabbles_decl.logicalGeneric(cmdLine, (int)(r["gOwner"]), desc));
        }
        else
        {
            Tabbles_decl.fail2<Unit>("ctOfDataRow: ct is all null: idct = " + r["idCt"].ToString() + ". maybe there is a ct without file, gen, or url. Or maybe I was deleting a ct and I called getCtsOfCtIds too late");
            string cmdLine = (string)(r["gCmdLine"]);
            string desc = (string)(r["gDesc"]);
            return Tabbles_decl.ctInDbFormat.NewCtGen(new Tabbles_decl.logicalGeneric(cmdLine, (int)(r["gOwner"]), desc));
        }
    }

    public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>>    
    ctsOfDataTables(Microsoft.FSharp.Core.FSharpOption<string> fo, System.Data.DataTable[] dts)
    {        
        // Deferred like the two converters above; the optional machine name fo and the tables go
        // to LoadCtInDbFormatAsync.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>>(new LoadCtInDbFormatAsync(fo, dts));
    }





    /// <summary>
    /// Breaks the tie left by OldPath and OldMachineName: orders by OldOrg, then NewPath, then
    /// NewMachineName (both ordinal), then NewOrg, then IsDir, where false sorts before true.
    /// </summary>
    internal static int
    ComparePathUpdated(sqlServerInterop.pathUpdated x, sqlServerInterop.pathUpdated obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        // (a > b) - (a < b) gives -1, 0 or 1 without subtracting, so extreme ints cannot overflow:
        // OldOrg 3 against 7 gives 0 - 1 = -1.
        int num = 0;
        int num2 = x.OldOrg;
        int num3 = obj.OldOrg;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        // Ordinal comparison is culture-independent and may return any negative or positive int,
        // not only -1 or 1; callers should test only the sign.
        num = String.CompareOrdinal(x.NewPath, obj.NewPath);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        num = String.CompareOrdinal(x.NewMachineName, obj.NewMachineName);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        int num4 = x.NewOrg;
        int num5 = obj.NewOrg;
        num = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        bool isDir = x.IsDir;
        bool isDir2 = obj.IsDir;
        // Last key: false minus true gives -1, so a file sorts before a directory when all earlier
        // fields are equal.
        return (isDir ? 1 : 0) - (isDir2 ? 1 : 0);
    }


    internal static int
    ComparePathUpdatedFast(sqlServerInterop.pathUpdated x, sqlServerInterop.pathUpdated objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        // Compares the same fields in the same order as ComparePathUpdated (OldOrg, NewPath,
        // NewMachineName, NewOrg, IsDir), with the same results; OldPath and OldMachineName are
        // not read.
        int num = 0;
        int num2 = x.OldOrg;
        int num3 = objTemp.OldOrg;
        num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        num = String.CompareOrdinal(x.NewPath, objTemp.NewPath);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        num = String.CompareOrdinal(x.NewMachineName, objTemp.NewMachineName);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        int num4 = x.NewOrg;
        int num5 = objTemp.NewOrg;
        num = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }

        bool isDir = x.IsDir;
        bool isDir2 = objTemp.IsDir;
        return (isDir ? 1 : 0) - (isDir2 ? 1 : 0);
    }

    /// <summary>
    /// Combines IsDir, NewOrg, NewMachineName, NewPath, OldOrg, OldMachineName and OldPath in this
    /// order. The
    /// formula is num = C + (field + (num&lt;&lt;6) + (num&gt;&gt;2)). Changing the order changes
    /// every hash. Int arithmetic wraps around unless the build checks overflow.
    /// </summary>
    internal static int
    HashPathUpdated(sqlServerInterop.pathUpdated x, Microsoft.FSharp.Core.Unit unitVar)
    {
        // Each field is mixed into the running value with the same constant and shifts; null
        // strings contribute 0. Worked start: num is 0, so IsDir true gives -1640531527 + 1 + 0 =
        // -1640531526. Unlike the two compare methods, the hash also reads OldMachineName and
        // OldPath.
        int num = 0;
        int num2 = -1640531527;
        bool isDir = x.IsDir;
        num = num2 + ((isDir ? 1 : 0) + ((num << 6) + (num >> 2)));
        int num3 = -1640531527;
        int newOrg = x.NewOrg;
        num = num3 + (newOrg + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        string newMachineName = x.NewMachineName;
        int num5;
        // A null string contributes 0, the same as a string whose GetHashCode happens to be 0.
        if (newMachineName == null)
        {
            num5 = 0;
        }
        else
        {
            // String.GetHashCode values are not guaranteed stable across processes or runtimes, so
            // these hashes should not be stored or compared between runs.
            num5 = newMachineName.GetHashCode();
        }
        num = num4 + (num5 + ((num << 6) + (num >> 2)));
        int num6 = -1640531527;
        string newPath = x.NewPath;
        int num7;
        if (newPath == null)
        {
            num7 = 0;
        }
        else
        {
            num7 = newPath.GetHashCode();
        }

        num = num6 + (num7 + ((num << 6) + (num >> 2)));
        int num8 = -1640531527;
        int oldOrg = x.OldOrg;
        num = num8 + (oldOrg + ((num << 6) + (num >> 2)));
        int num9 = -1640531527;
        string oldMachineName = x.OldMachineName;
        int num10;
        if (oldMachineName == null)
        {
            num10 = 0;
        }
        else
        {
            num10 = oldMachineName.GetHashCode();
        }
        num = num9 + (num10 + ((num << 6) + (num >> 2)));
        int num11 = -1640531527;
        string oldPath = x.OldPath;
        int num12;
        if (oldPath == null)
        {
            num12 = 0;
        }
        else
        {
            num12 = oldPath.GetHashCode();
        }
        num = num11 + (num12 + ((num << 6) + (num >> 2)));
        // The result depends on every field, so two records that differ only in OldPath usually
        // hash differently.
        return num;
    }
}

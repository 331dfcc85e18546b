using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Members of dbFunctionsWithTransactions that only the main modules use and no file held.
/// </summary>
public static partial class dbFunctionsWithTransactions
{
    public abstract partial class ctsFromFolders
    {
        /// <summary>
        /// No folder is open in the panel.
        /// </summary>
        public static ctsFromFolders NonCiSonoCartelleAperte { get; } = new _NonCiSonoCartelleAperte();
    }

    /// <summary>
    /// Whether the colour is one of the two that every user has and that cannot be deleted: the
    /// generic colour of new tags and the colour of the Computer tag.
    /// </summary>
    public static bool colorIsSpecial(int idColor, Tabbles_decl.userData uid) =>
        idColor == uid.udIdColorGeneric || idColor == uid.udIdColorComputer;

    /// <summary>
    /// All the files of the user's organisation with their tags, through the stored procedure
    /// getAllFilesInOrg, with the procedure's error code: 1 when the user is not a supervisor
    /// (the list is then empty).
    /// </summary>
    public static FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> dbGetAllFilesInOrg() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(GetFilesInOrgAsync.Instance);
}

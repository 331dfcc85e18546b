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
}

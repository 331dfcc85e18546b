using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Asks the Windows Search index for the files whose name holds a text, and optionally whose
    /// path or content holds it.
    /// </summary>
    public static class WindowsSearchClient
    {
        private const string ConnectionString = "Provider=Search.CollatorDSO;Extended Properties='Application=Windows';";

        /// <summary>
        /// Gives the local paths found. Folders come too when includeFolders is set; scope, when not
        /// null, keeps the search under that folder.
        /// </summary>
        public static IEnumerable<string> Search(string text, bool searchInFileContent, bool searchInFilePaths, bool includeFolders, string scope)
        {
            // The index's query language takes no parameters, so the text goes in as an escaped literal.
            string literal = (text ?? "").Replace("'", "''");
            string where = "System.FileName LIKE '%" + literal + "%'";
            if (searchInFilePaths)
                where += " OR System.ItemPathDisplay LIKE '%" + literal + "%'";
            if (searchInFileContent && literal.Trim() != "")
                where += " OR CONTAINS(*, '\"" + literal.Replace("\"", "") + "\"')";
            string query = "SELECT System.ItemUrl FROM SystemIndex WHERE (" + where + ")";
            if (!includeFolders)
                query += " AND System.ItemType <> 'Directory'";
            if (scope != null)
                query += " AND SCOPE='file:" + scope.Replace("'", "''") + "'";
            List<string> paths = new List<string>();
            using (OleDbConnection connection = new OleDbConnection(ConnectionString))
            using (OleDbCommand command = new OleDbCommand(query, connection))
            {
                connection.Open();
                using (OleDbDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        string url = reader.GetValue(0) as string;
                        if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                            paths.Add(url.Substring(5).Replace('/', '\\'));
                    }
            }
            return paths;
        }
    }
}

// Strings that are not translated: the scripts that create the database. createDb and createDbLocal
// hold the CREATE DATABASE alone; createDbPart2 is the schema, the file createDbPart2.sql (see README).
// Written by hand in the shape of a generated resource accessor, because dotnet build does not run
// the resx code generator. ResourcesNotToLocalize.resx is embedded as TaggerLibCSharp.ResourcesNotToLocalize.resources,
// createDbPart2.sql as TaggerLibCSharp.createDbPart2.sql (see the .csproj).
using System.Resources;

namespace TaggerLibCSharp
{
    public class ResourcesNotToLocalize
    {
        private static ResourceManager resourceMan;

        internal ResourcesNotToLocalize()
        {
        }

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("TaggerLibCSharp.ResourcesNotToLocalize", typeof(ResourcesNotToLocalize).Assembly);
                return resourceMan;
            }
        }

        public static string createDb => ResourceManager.GetString("createDb");
        public static string createDbLocal => ResourceManager.GetString("createDbLocal");
        /// <summary>The schema script, createDbPart2.sql, embedded as it stands; null when it is missing.</summary>
        public static string createDbPart2
        {
            get
            {
                using (System.IO.Stream s = typeof(ResourcesNotToLocalize).Assembly.GetManifestResourceStream("TaggerLibCSharp.createDbPart2.sql"))
                    return s == null ? null : new System.IO.StreamReader(s).ReadToEnd();
            }
        }
    }
}

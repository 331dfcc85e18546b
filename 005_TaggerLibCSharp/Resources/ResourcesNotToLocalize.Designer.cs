// Strings that are not translated. createDb and createDbLocal are the database's own creation scripts:
// that SQL belongs to the database host, so the .resx leaves them out and both read null (see README).
// Written by hand in the shape of a generated resource accessor, because dotnet build does not run
// the resx code generator. ResourcesNotToLocalize.resx is embedded as TaggerLibCSharp.ResourcesNotToLocalize.resources (see the .csproj).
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
    }
}

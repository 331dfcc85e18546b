using Microsoft.FSharp.Core;

// Members of Tabbles_decl that TaggerLogic calls and no other file holds.
public static partial class Tabbles_decl
{
    public sealed partial class taskTagFolder
    {
        /// <summary>
        /// True when the task tags the folder's files, false when it untags them.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public bool taIsTagging { get { return this.isTagging; } }
    }
}

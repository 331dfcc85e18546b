using Microsoft.FSharp.Collections;

namespace TaggerLibCSharp
{
    /// <summary>
    /// What a drag of tags carries: each dragged tag with the parent it is dragged from.
    /// </summary>
    public sealed class AkDataObject
    {
        public AkDataObject(FSharpList<Tabbles_decl.akAndParent> aks)
        {
            this.aks = aks;
        }

        public FSharpList<Tabbles_decl.akAndParent> aks { get; }
    }
}

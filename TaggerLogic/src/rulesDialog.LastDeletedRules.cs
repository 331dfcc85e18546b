using Microsoft.FSharp.Collections;
using static Tabbles_decl;

public static partial class rulesDialog
{
    /// <summary>
    /// The rules removed by the last deletion in the rules window, kept so that the deletion can
    /// be undone; emptied once they are added back.
    /// </summary>
    public static FSharpList<logicalRule> gLastDeletedRules { get; set; } = FSharpList<logicalRule>.Empty;
}

/*
 * Holds shared mutable state as static F# reference cells, each starting as an empty list or None;
 * code elsewhere reads and replaces a value by assigning that cell's contents.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Caching
{
    static class RuleState
    {
        /// <summary>
        /// A null FSharpOption is how F# represents None, so this cell and CurrentText start with
        /// no value.
        /// </summary>
        internal static readonly FSharpRef<FSharpOption<Tabbles_decl.fileInDbFormat>> DbFileFormat = new FSharpRef<FSharpOption<Tabbles_decl.fileInDbFormat>>((FSharpOption<Tabbles_decl.fileInDbFormat>) null);
        internal static readonly FSharpRef<FSharpList<Tabbles_decl.phTag>> PendingTags = new FSharpRef<FSharpList<Tabbles_decl.phTag>>(FSharpList<Tabbles_decl.phTag>.Empty);
        internal static readonly FSharpRef<FSharpList<string>> PathList = new FSharpRef<FSharpList<string>>(FSharpList<string>.Empty);
        internal static readonly FSharpRef<FSharpList<string>> TagNames = new FSharpRef<FSharpList<string>>(FSharpList<string>.Empty);
        internal static readonly FSharpRef<FSharpOption<string>> CurrentText = new FSharpRef<FSharpOption<string>>((FSharpOption<string>) null);
        /// <summary>
        /// A plain static field with no initializer, so it starts at zero.
        /// </summary>
        internal static int Counter;
    }
}

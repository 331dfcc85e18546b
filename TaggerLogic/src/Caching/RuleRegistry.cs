/*
 * Keeps shared static state for logical rules: the current rule list, an optional last loaded id
 * and a revision number.
 */
namespace Caching {
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System.Diagnostics;

  internal static class RuleRegistry {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static FSharpList<Tabbles_decl.logicalRule> Rules;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static FSharpOption<long> LastLoadedId;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Revision;
    
    static RuleRegistry() {
      RuleRegistry.Rules = FSharpList<Tabbles_decl.logicalRule>.Empty;
      // Null is how F# represents None for an option.
      RuleRegistry.LastLoadedId = null;
    }
  }
}

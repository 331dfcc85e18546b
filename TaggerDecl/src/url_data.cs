/*
 * Supplies structural equality for url_data over its six fields: description, usageCount,
 * lastUsageTime, tabbles, lastModificationDate and dateAddedLatestTabble. The comparer overload
 * passes the caller's IEqualityComparer into the option, list and date comparisons, the typed
 * overload uses F#'s generic equality with no comparer, and the object overload forwards to the
 * typed one.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Tabbles_decl
{
  public sealed partial class url_data
  {
    
    /// <summary>
    /// Fields are compared in declaration order, stopping at the first difference; all six must
    /// match.
    /// </summary>
    public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      // url_data is sealed, so this only filters out null and objects of other types.
      if (!(null != obj && this.GetType() == obj.GetType()))
        return false;
      
      Tabbles_decl.url_data other = obj as Tabbles_decl.url_data;
      // The description uses the static string.Equals, which is ordinal, treats two nulls as equal
      // and ignores comp; usageCount is compared with == directly.
      if (other == null)
        return false;
      else
        if (!string.Equals(this.description, other.description))
          return false;
        else
          if (!(this.usageCount == other.usageCount))
            return false;
          else
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.lastUsageTime, other.lastUsageTime))
              return false;
            else
            {
              // The string list is checked through its own comparer-aware Equals, so each element
              // is compared with comp; an empty list equals only another empty list.
              var thisList = this.tabbles; var otherList = other.tabbles;
              if (!thisList.Equals(otherList, comp))
                return false;
              else
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime>(comp, this.lastModificationDate, other.lastModificationDate))
                  return false;
                else
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.dateAddedLatestTabble, other.dateAddedLatestTabble);
            }
    }

    /// <summary>
    /// Same six checks in the same order, but through F#'s ER generic equality with no comparer;
    /// two None options compare equal, and None never equals Some.
    /// </summary>
    public bool Equals(Tabbles_decl.url_data obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      else
        if (!string.Equals(this.description, obj.description))
          return false;
        else
          if (!(this.usageCount == obj.usageCount))
            return false;
          else
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.lastUsageTime, obj.lastUsageTime))
              return false;
            else
              if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.tabbles, obj.tabbles))
                return false;
              else
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime>(this.lastModificationDate, obj.lastModificationDate))
                  return false;
                else
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
    }

    /// <summary>
    /// The as-cast sends null or any non-url_data object to false without reaching the field
    /// checks.
    /// </summary>
    public sealed override bool Equals(Object obj)
    {
      Tabbles_decl.url_data other = obj as Tabbles_decl.url_data;
      if (other != null)
        return Equals(other);
      return false;
    }
  }
}

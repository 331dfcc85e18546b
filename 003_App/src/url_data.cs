using System;
using System.Collections.Generic;
using System.Windows;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Sytador_decl
{
  public sealed partial class url_data
  {
    
    /// <summary>
    /// Fields are compared in order lr, ls, lt, lu, lv, lw, stopping at the first difference; all
    /// six must match.
    /// </summary>
    public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      if (!(null != obj && this.GetType() == obj.GetType()))
        return false;
      
      Sytador_decl.url_data other = obj as Sytador_decl.url_data;
      if (other == null)
        return false;
      else
        if (!string.Equals(this.lr, other.lr))
          return false;
        else
          if (!(this.ls == other.ls))
            return false;
          else
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.lt, other.lt))
              return false;
            else
            {
              var thisList = this.lu; var otherList = other.lu;
              // Structural list comparison: same strings in the same order, so tag lists with
              // reordered or duplicate entries are unequal.
              if (!thisList.Equals(otherList, comp))
                return false;
              else
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime>(comp, this.lv, other.lv))
                  return false;
                else
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.lw, other.lw);
            }
    }

    /// <summary>
    /// Same field order as the comparer overload but with default ER equality, used by IEquatable
    /// and the object override.
    /// </summary>
    public bool Equals(Sytador_decl.url_data obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      else
        if (!string.Equals(this.lr, obj.lr))
          return false;
        else
          if (!(this.ls == obj.ls))
            return false;
          else
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.lt, obj.lt))
              return false;
            else
              if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.lu, obj.lu))
                return false;
              else
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime>(this.lv, obj.lv))
                  return false;
                else
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.lw, obj.lw);
    }

    /// <summary>
    /// Null and values of other types return false without reaching the field checks.
    /// </summary>
    public sealed override bool Equals(Object obj)
    {
      Sytador_decl.url_data other = obj as Sytador_decl.url_data;
      if (other != null)
        return Equals(other);
      return false;
    }
  }
}

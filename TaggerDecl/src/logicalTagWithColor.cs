/*
 * Pairs a phTag with a WPF Color as a record with structural equality and hashing over both
 * fields. Both Equals overloads compare the tag first and the colour only if the tags match, while
 * the hash mixes the colour first and the tag second, so each field affects both results.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Tabbles_decl
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class logicalTagWithColor : IEquatable<Tabbles_decl.logicalTagWithColor>, System.Collections.IStructuralEquatable
  {
    /// <summary>
    /// Internal and not readonly, so code in this assembly can change them; the hash is taken from
    /// their current values, so changing one while the object is held in a hash-based collection
    /// leaves it stored under the old hash.
    /// </summary>
    internal phTag _ltcLt;
    internal Color _ltcCol;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public phTag ltcLt { get { return _ltcLt; } }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Color ltcCol { get { return _ltcCol; } }

    public logicalTagWithColor(phTag ltcLt, Color ltcCol)
    {
      this._ltcLt = ltcLt;
      this._ltcCol = ltcCol;
    }

    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalTagWithColor, string>>(
        new PrintfFormat<FSharpFunc<logicalTagWithColor, string>, Unit, string, string, logicalTagWithColor>("%+A")).Invoke(this);

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      else
      {
        var hash = 0;
        // Since hash starts at 0, this step reduces to -1640531527 plus the colour hash; a colour
        // hash of 10 gives -1640531517, which the next step shifts left 6 and right 2 and adds to
        // the tag hash.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Color>(comp, this._ltcCol) + ((hash <<  6) + (hash >>  2)));
        var tagHash = this._ltcLt.GetHashCode(comp);
        return -1640531527 + (tagHash + ((hash <<  6) + (hash >>  2)));
      }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(Object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      // The class is sealed, so this only rejects null and objects of other types.
      if (!(null != obj && this.GetType() == obj.GetType()))
        return false;
      
      Tabbles_decl.logicalTagWithColor other = obj as Tabbles_decl.logicalTagWithColor;
      if (other == null)
        return false;
      else
        if (!this._ltcLt.Equals(other._ltcLt, comp))
          return false;
        else
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Color>(comp, this._ltcCol, other._ltcCol);
    }


    /// <summary>
    /// Compares without a comparer, using the ER form of F# generic equality for the colour, while
    /// the overload above threads comp into both fields.
    /// </summary>
    public bool Equals(Tabbles_decl.logicalTagWithColor obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      else
        if (!this._ltcLt.Equals(obj._ltcLt))
          return false;
        else
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Color>(this._ltcCol, obj._ltcCol);
    }

    public sealed override bool Equals(Object obj)
    {
      Tabbles_decl.logicalTagWithColor other = obj as Tabbles_decl.logicalTagWithColor;
      if (other != null)
        return Equals(other);
      return false;
    }
  }
}

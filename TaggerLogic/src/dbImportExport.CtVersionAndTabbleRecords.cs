/*
 * Defines two sum-type records for dbImportExport. xctMaybeUntranslatable holds either an
 * xFileOldVersionUntranslatable value or a ContentKind, and xTabble is a seven-case union
 * identified by an integer tag. Equality, hashing and ordering of xctMaybeUntranslatable first
 * split values by case, ranking the untranslatable case 0 and the translatable case 1. Only then
 * do they defer to the wrapped item's own structural methods, with either the default comparer or
 * one the caller supplies. xTabble keeps its case in a readonly tag: its four cases with no
 * payload come from static fields, and its three payload cases are built by factory methods. Text
 * and debugger views of both types come from FSharp.Core structural printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
  public abstract partial class xctMaybeUntranslatable : IEquatable<xctMaybeUntranslatable>, IStructuralEquatable, IComparable<xctMaybeUntranslatable>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backs the DebuggerDisplay attribute on the case classes and prints with the "%+0.8A" format,
    /// a different format string from ToString's; the nq flag in that attribute drops the
    /// surrounding quotes.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xctMaybeUntranslatable, string>>((PrintfFormat<FSharpFunc<xctMaybeUntranslatable, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<xctMaybeUntranslatable, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Builds an FSharp.Core formatter from the "%+A" format and invokes it on this instance, so
    /// the text comes from structural printing of the case and its item.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xctMaybeUntranslatable, string>>((PrintfFormat<FSharpFunc<xctMaybeUntranslatable, string>, Unit, string, string>)new PrintfFormat<FSharpFunc<xctMaybeUntranslatable, string>, Unit, string, string, xctMaybeUntranslatable>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders values first by case rank and then by item, using LanguagePrimitives.GenericComparer
    /// for the item step. A null argument ranks below any instance, so x.CompareTo(null) returns 1.
    /// </summary>
    public int CompareTo(xctMaybeUntranslatable obj)
    {
      if (this == null)
        return obj == null ? 0 : -1;
      if (obj == null)
        return 1;
      xctMaybeUntranslatable untranslatable1 = this;
      int n;
      // Case rank: anything that is not XctmTranslatable counts as 0. So XctmUntranslatable ranks
      // 0 and XctmTranslatable ranks 1, and the same ranking recurs in every comparison and
      // equality method below.
      if (!(untranslatable1 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n = 0;
      }
      else
      {
        n = 1;
      }
      int thisTag = n;
      xctMaybeUntranslatable untranslatable2 = obj;
      int num;
      if (!(untranslatable2 is xctMaybeUntranslatable.XctmTranslatable))
      {
        num = 0;
      }
      else
      {
        num = 1;
      }
      int objTag = num;
      // Different cases settle the order alone. Untranslatable against translatable gives 0 - 1 =
      // -1, so every untranslatable value sorts before every translatable one, whatever their
      // items hold.
      if (thisTag != objTag)
        return thisTag - objTag;
      // Both ranks match at this point, so casting obj to the same case as this cannot fail.
      if (this is xctMaybeUntranslatable.XctmUntranslatable)
      {
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable1 = (xctMaybeUntranslatable.XctmUntranslatable) this;
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable2 = (xctMaybeUntranslatable.XctmUntranslatable) obj;
        // The item comparison goes through the structural overload with the generic comparer, so
        // nested values are ordered by FSharp.Core's structural rules.
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        xFileOldVersionUntranslatable untranslatable1_1 = xctmUntranslatable1.item;
        xFileOldVersionUntranslatable otherT1 = xctmUntranslatable2.item;
        return untranslatable1_1.CompareTo((object) otherT1, genericComparer);
      }
      // Reached only when both values are XctmTranslatable; their ContentKind items decide the
      // result.
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable1_1 = (xctMaybeUntranslatable.XctmTranslatable) this;
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable2_1 = (xctMaybeUntranslatable.XctmTranslatable) obj;
      IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
      ContentKind xct1 = xctmTranslatable1_1.item;
      ContentKind xct2 = xctmTranslatable2_1.item;
      return xct1.CompareTo((object) xct2, genericComparer1);
    }

    /// <summary>
    /// Non-generic IComparable entry that casts obj and reuses the typed comparison. A null obj
    /// casts to null and yields 1, while an object of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((xctMaybeUntranslatable) obj);
    }

    /// <summary>
    /// Same ordering as CompareTo(xctMaybeUntranslatable), except that the caller's comparer is
    /// passed down to the item comparison instead of the generic one, so a custom comparer reaches
    /// nested values.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before the null checks, so an argument of another type throws
      // InvalidCastException rather than returning a rank.
      xctMaybeUntranslatable untranslatable = (xctMaybeUntranslatable) obj;
      if (this == null)
        return (object) ((xctMaybeUntranslatable) obj) == null ? 0 : -1;
      if ((object) ((xctMaybeUntranslatable) obj) == null)
        return 1;
      xctMaybeUntranslatable untranslatable1 = this;
      int n1;
      if (!(untranslatable1 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n1 = 0;
      }
      else
      {
        n1 = 1;
      }
      int n2 = n1;
      xctMaybeUntranslatable untranslatable2 = untranslatable;
      int n3;
      if (!(untranslatable2 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n3 = 0;
      }
      else
      {
        n3 = 1;
      }
      int n4 = n3;
      if (n2 != n4)
        return n2 - n4;
      if (this is xctMaybeUntranslatable.XctmUntranslatable)
      {
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable1 = (xctMaybeUntranslatable.XctmUntranslatable) this;
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable2 = (xctMaybeUntranslatable.XctmUntranslatable) untranslatable;
        xFileOldVersionUntranslatable untranslatable1_1 = xctmUntranslatable1.item;
        xFileOldVersionUntranslatable otherT1 = xctmUntranslatable2.item;
        return untranslatable1_1.CompareTo((object) otherT1, comp);
      }
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable1_1 = (xctMaybeUntranslatable.XctmTranslatable) this;
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable2_1 = (xctMaybeUntranslatable.XctmTranslatable) untranslatable;
      ContentKind xct1 = xctmTranslatable1_1.item;
      ContentKind xct2 = xctmTranslatable2_1.item;
      return xct1.CompareTo((object) xct2, comp);
    }

    /// <summary>
    /// Mixes the case rank into the item hash: result = -1640531527 + itemHash + (rank &lt;&lt; 6)
    /// + (rank &gt;&gt; 2). For the translatable case, rank 1 adds 64 + 0 = 64; for the
    /// untranslatable case, rank 0 adds nothing. Items with equal hashes in different cases
    /// therefore give hashes 64 apart.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      // The test here is the reverse of the one in CompareTo, but the rank assigned agrees:
      // translatable 1, untranslatable 0.
      if (!(this is xctMaybeUntranslatable.XctmUntranslatable))
      {
        ContentKind content = ((xctMaybeUntranslatable.XctmTranslatable) this).item;
        num = 1;
        return -1640531527 + (content.GetHashCode(comp) + (num << 6) + (num >> 2));
      }
      xFileOldVersionUntranslatable untranslatable1 = ((xctMaybeUntranslatable.XctmUntranslatable) this).item;
      num = 0;
      return -1640531527 + (untranslatable1.GetHashCode(comp) + (num << 6) + (num >> 2));
    }

    /// <summary>
    /// Passes the generic equality comparer so that this hash matches the one Equals(object,
    /// IEqualityComparer) pairs with under that comparer. Being sealed, it cannot be replaced by
    /// the case classes.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality: returns false for null or for an argument that is not an
    /// xctMaybeUntranslatable, and false when the cases differ. Otherwise the items are compared
    /// with the caller's IEqualityComparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      if (!(obj is xctMaybeUntranslatable untranslatable))
        return false;
      xctMaybeUntranslatable untranslatable1 = this;
      int n1;
      if (!(untranslatable1 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n1 = 0;
      }
      else
      {
        n1 = 1;
      }
      int n2 = n1;
      xctMaybeUntranslatable untranslatable2 = untranslatable;
      int n3;
      if (!(untranslatable2 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n3 = 0;
      }
      else
      {
        n3 = 1;
      }
      int n4 = n3;
      if (n2 != n4)
        return false;
      if (this is xctMaybeUntranslatable.XctmUntranslatable)
      {
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable1 = (xctMaybeUntranslatable.XctmUntranslatable) this;
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable2 = (xctMaybeUntranslatable.XctmUntranslatable) untranslatable;
        xFileOldVersionUntranslatable untranslatable1_1 = xctmUntranslatable1.item;
        xFileOldVersionUntranslatable otherT1 = xctmUntranslatable2.item;
        return untranslatable1_1.Equals((object) otherT1, comp);
      }
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable1 = (xctMaybeUntranslatable.XctmTranslatable) this;
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable2 = (xctMaybeUntranslatable.XctmTranslatable) untranslatable;
      ContentKind xct1 = xctmTranslatable1.item;
      ContentKind xct2 = xctmTranslatable2.item;
      return xct1.Equals((object) xct2, comp);
    }

    /// <summary>
    /// Typed equality used by Equals(object) and IEquatable. Unlike the comparer overload, it calls
    /// the items' own Equals(item) directly, so no outside comparer takes part.
    /// </summary>
    public bool Equals(xctMaybeUntranslatable obj)
    {
      if (this == null)
        return obj == null;
      if (obj == null)
        return false;
      xctMaybeUntranslatable untranslatable1 = this;
      int n1;
      if (!(untranslatable1 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n1 = 0;
      }
      else
      {
        n1 = 1;
      }
      int n2 = n1;
      xctMaybeUntranslatable untranslatable2 = obj;
      int n3;
      if (!(untranslatable2 is xctMaybeUntranslatable.XctmTranslatable))
      {
        n3 = 0;
      }
      else
      {
        n3 = 1;
      }
      int n4 = n3;
      if (n2 != n4)
        return false;
      if (this is xctMaybeUntranslatable.XctmUntranslatable)
      {
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable1 = (xctMaybeUntranslatable.XctmUntranslatable) this;
        xctMaybeUntranslatable.XctmUntranslatable xctmUntranslatable2 = (xctMaybeUntranslatable.XctmUntranslatable) obj;
        return xctmUntranslatable1.item.Equals(xctmUntranslatable2.item);
      }
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable1 = (xctMaybeUntranslatable.XctmTranslatable) this;
      xctMaybeUntranslatable.XctmTranslatable xctmTranslatable2 = (xctMaybeUntranslatable.XctmTranslatable) obj;
      return xctmTranslatable1.item.Equals(xctmTranslatable2.item);
    }

    /// <summary>
    /// Any argument that is not an xctMaybeUntranslatable, null included, gives false before the
    /// typed Equals runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      if (obj is xctMaybeUntranslatable untranslatable)
        return this.Equals(untranslatable);
      return false;
    }

    /// <summary>
    /// Case of rank 0, wrapping an xFileOldVersionUntranslatable. The debugger shows it through
    /// UntranslatableDebugView, which exposes only Item.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (xctMaybeUntranslatable.UntranslatableDebugView))]
    public class XctmUntranslatable : xctMaybeUntranslatable
    {
      /// <summary>
      /// Hidden from the debugger so that only the proxy's Item appears; being readonly, the
      /// payload cannot change after construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly xFileOldVersionUntranslatable item;

      /// <summary>
      /// The constructor is internal, so other assemblies cannot create this case directly.
      /// </summary>
      [DebuggerNonUserCode]
      internal XctmUntranslatable(xFileOldVersionUntranslatable item)
      {
        this.item = item;
      }

      /// <summary>
      /// Public read-only access to the payload; CompilationMapping marks it as field 0 of case 0.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public xFileOldVersionUntranslatable Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case of rank 1, wrapping a ContentKind. Its Item is mapped as field 0 of case 1, and
    /// TranslatableDebugView shows it in the debugger.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof (xctMaybeUntranslatable.TranslatableDebugView))]
    public class XctmTranslatable : xctMaybeUntranslatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ContentKind item;

      [DebuggerNonUserCode]
      internal XctmTranslatable(ContentKind item)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public ContentKind Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for XctmUntranslatable that keeps the instance and surfaces its hidden item
    /// as Item.
    /// </summary>
    [SpecialName]
    internal class UntranslatableDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal xctMaybeUntranslatable.XctmUntranslatable _obj;

      [DebuggerNonUserCode]
      public UntranslatableDebugView(xctMaybeUntranslatable.XctmUntranslatable obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public xFileOldVersionUntranslatable Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Same proxy shape for XctmTranslatable, reading its ContentKind item.
    /// </summary>
    [SpecialName]
    internal class TranslatableDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal xctMaybeUntranslatable.XctmTranslatable _obj;

      [DebuggerNonUserCode]
      public TranslatableDebugView(xctMaybeUntranslatable.XctmTranslatable obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public ContentKind Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public partial class xTabble : IEquatable<xTabble>, IStructuralEquatable, IComparable<xTabble>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number in the range 0 to 6, read by Tag and through it by every Is... property, so it
    /// must match the case an instance stands for.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Cases 3 to 6 carry no data, so each is built once here with its tag. The static properties
    /// always return this same instance, so two reads of XisAFolder give one reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly dbImportExport.xTabble _unique_XisAFolder = new dbImportExport.xTabble(3);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly dbImportExport.xTabble _unique_XisUrl = new dbImportExport.xTabble(4);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly dbImportExport.xTabble _unique_XisTagged = new dbImportExport.xTabble(5);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly dbImportExport.xTabble _unique_Xworkspace = new dbImportExport.xTabble(6);

    /// <summary>
    /// Stores the tag exactly as given; no range check is done.
    /// </summary>
    [DebuggerNonUserCode]
    internal xTabble(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Allocates a new Xtag around item on each call; CompilationMapping marks it as case 0, the
    /// tag IsXtag tests for.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static dbImportExport.xTabble NewXtag(dbImportExport.xTag item)
    {
      return new dbImportExport.xTabble.Xtag(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXtag
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 0;
      }
    }

    /// <summary>
    /// Case 1 factory; IsXfolder tests for Tag == 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static dbImportExport.xTabble NewXfolder(dbImportExport.xFolder item)
    {
      return new dbImportExport.xTabble.Xfolder(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXfolder
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Case 2 factory for a string payload. Each call allocates a new Xext, so, unlike cases 3 to
    /// 6, two equal values need not share a reference.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static dbImportExport.xTabble NewXext(string item)
    {
      return new dbImportExport.xTabble.Xext(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXext
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// Returns the stored case-3 instance rather than allocating; the three properties below do the
    /// same for cases 4, 5 and 6.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static dbImportExport.xTabble XisAFolder
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get
      {
        return dbImportExport.xTabble._unique_XisAFolder;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXisAFolder
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 3;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static dbImportExport.xTabble XisUrl
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get
      {
        return dbImportExport.xTabble._unique_XisUrl;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXisUrl
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 4;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static dbImportExport.xTabble XisTagged
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get
      {
        return dbImportExport.xTabble._unique_XisTagged;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXisTagged
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 5;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static dbImportExport.xTabble Xworkspace
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get
      {
        return dbImportExport.xTabble._unique_Xworkspace;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXworkspace
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 6;
      }
    }

    /// <summary>
    /// Case number read by every Is... property: 0 to 2 are the payload cases, and 3 to 6 are the
    /// cases served from static fields.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode] get
      {
        return this._tag;
      }
    }

    /// <summary>
    /// Debugger text for xTabble, named in the class's DebuggerDisplay attribute, using the same
    /// "%+0.8A" format as the other type.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<dbImportExport.xTabble, string>>((PrintfFormat<FSharpFunc<dbImportExport.xTabble, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<dbImportExport.xTabble, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Structural text through FSharp.Core's "%+A" printer, invoked on this instance.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<dbImportExport.xTabble, string>>((PrintfFormat<FSharpFunc<dbImportExport.xTabble, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<dbImportExport.xTabble, string>, Unit, string, string, dbImportExport.xTabble>("%+A")).Invoke(this);
    }
  }
}

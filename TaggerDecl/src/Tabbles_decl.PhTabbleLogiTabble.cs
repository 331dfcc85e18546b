/*
 * Defines a physical tabble type and a logical tabble type, each with a set case and a where case,
 * plus a record of per-URL usage data. Each type supplies the structural equality, ordering,
 * hashing and debugger display it needs. Each case is a subclass holding one readonly item, built
 * through static factories such as NewLts and NewLtw; callers branch on IsLogicalSet,
 * IsLogicalWhere or Tag. Ordering and equality first compare Tag, then defer to the wrapped items,
 * so values of different cases never compare equal. The url_data record orders by description
 * first and hashes all six of its fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
  public abstract partial class phTabble
  {
    /// <summary>
    /// Any object that is not a phTabble, including null, yields false; a phTabble is handed to the
    /// typed Equals(phTabble) overload.
    /// </summary>
    public override sealed bool Equals(object obj) {
      Tabbles_decl.phTabble _this = (obj as Tabbles_decl.phTabble);
      bool res;
      if ((_this != null))
      {
        res = this.Equals(_this);
      }
      else
      {
        res = false;
      }
      return res;
    }
    /// <summary>
    /// Case 0 of phTabble, wrapping one physicalTabbleSet fixed at construction; the internal
    /// constructor means only code in this assembly creates instances.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(PhysicalSetDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PhysicalSetCase : phTabble
    {
      /// <summary>
      /// Hidden in the debugger; PhysicalSetDebugView exposes the same value as Item instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.physicalTabbleSet item;
      [DebuggerNonUserCode]
      internal PhysicalSetCase(Tabbles_decl.physicalTabbleSet item) {
        this.item = item;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public Tabbles_decl.physicalTabbleSet Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    
    /// <summary>
    /// Case 1 of phTabble, the same shape as PhysicalSetCase but carrying a physicalTabbleWhere.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(PhysicalWhereDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PhysicalWhereCase : phTabble
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.physicalTabbleWhere item;
      [DebuggerNonUserCode]
      internal PhysicalWhereCase(Tabbles_decl.physicalTabbleWhere item) {
        this.item = item;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tabbles_decl.physicalTabbleWhere Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy named by PhysicalSetCase's DebuggerTypeProxy attribute; the watch window
    /// shows only the wrapped item through Item.
    /// </summary>
    [SpecialName]
    internal class PhysicalSetDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.phTabble.PhysicalSetCase _obj;
      [DebuggerNonUserCode]
      public PhysicalSetDebugView(Tabbles_decl.phTabble.PhysicalSetCase obj) {
        _obj = obj;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public Tabbles_decl.physicalTabbleSet Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for PhysicalWhereCase, exposing its wrapped physicalTabbleWhere as Item.
    /// </summary>
    [SpecialName]
    internal class PhysicalWhereDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.phTabble.PhysicalWhereCase _obj;
      [DebuggerNonUserCode]
      public PhysicalWhereDebugView(Tabbles_decl.phTabble.PhysicalWhereCase obj) {
        _obj = obj;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tabbles_decl.physicalTabbleWhere Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
  }
  
  /// <summary>
  /// Two-case logical tabble: Tag 0 is LogicalSetCase and Tag 1 is LogicalWhereCase. The internal
  /// constructor keeps other assemblies from adding cases. The Tag, comparison, equality and hash
  /// members below treat anything that is not a set case as a where case and cast it so.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class logiTabble : IEquatable<Tabbles_decl.logiTabble>, IStructuralEquatable, IComparable<Tabbles_decl.logiTabble>, IComparable, IStructuralComparable
  {
    [DebuggerNonUserCode]
    internal logiTabble() { }
    /// <summary>
    /// Factory for case 0; because the case constructors are internal, this is how callers outside
    /// the assembly build a set case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Tabbles_decl.logiTabble NewLts(Tabbles_decl.logicalTabbleSet item)
    {
      return new logiTabble.LogicalSetCase(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLogicalSet
    {
      [DebuggerNonUserCode]
      get{ return this is logiTabble.LogicalSetCase; }
    }
    /// <summary>
    /// Factory for case 1, wrapping a logicalTabbleWhere in a LogicalWhereCase.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Tabbles_decl.logiTabble NewLtw(Tabbles_decl.logicalTabbleWhere item)
    {
      return new logiTabble.LogicalWhereCase(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLogicalWhere
    {
      [DebuggerNonUserCode]
      get{ return this is logiTabble.LogicalWhereCase; }
    }
    /// <summary>
    /// Derived from the runtime type: 1 for a where case, 0 otherwise. The ordering subtracts these
    /// numbers, so a set case always sorts before a where case.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return this is logiTabble.LogicalWhereCase? (1) : (0);
      }
    }
    /// <summary>
    /// Backs the DebuggerDisplay attributes on this type and its cases by running the F# structured
    /// printer with the format string shown.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.logiTabble, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.logiTabble, string>, Unit, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Uses the F# %+A structured printer, so the text shows the case name together with its item.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.logiTabble, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.logiTabble, string>, Unit, string, string, Tabbles_decl.logiTabble>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by Tag, then, within one case, by the items' CompareTo using the F# generic
    /// comparer. Example: a set case against a where case gives 0 - 1 = -1, so it sorts first
    /// whatever the items hold. A null argument gives 1.
    /// </summary>
    public int CompareTo(Tabbles_decl.logiTabble obj)
    {
      if (this == null)
      {
        return (obj == null)? (0) : (-1);
      }
      else
      {
        if (obj == null)
        {
          return 1;
        }
        else
        {
          int tagDiff = this.Tag - obj.Tag;
          // Casting obj to this value's case holds here because a tagDiff of 0 means both values
          // share a case.
          return (tagDiff == 0)? ((this is logiTabble.LogicalSetCase)? (((logiTabble.LogicalSetCase)this).item.CompareTo(((logiTabble.LogicalSetCase)obj).item, LanguagePrimitives.GenericComparer)) : (((logiTabble.LogicalWhereCase)this).item.CompareTo(((logiTabble.LogicalWhereCase)obj).item, LanguagePrimitives.GenericComparer))) : (tagDiff);
        }
      }
    }
    /// <summary>
    /// Casts directly, so an object of another type throws InvalidCastException; null casts to null
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((Tabbles_decl.logiTabble)obj);
    }
    /// <summary>
    /// Same ordering as CompareTo(logiTabble), but the supplied comparer is passed down to the
    /// items instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Tabbles_decl.logiTabble _mobj_ = (Tabbles_decl.logiTabble)obj;
      if (this == null)
      {
        return (((object)_mobj_ == null))? (0) : (-1);
      }
      else
      {
        if ((object)_mobj_ == null)
        {
          return 1;
        }
        else
        {
          int tagDiff = this.Tag - _mobj_.Tag;
          return (tagDiff == 0)? ((this is logiTabble.LogicalSetCase)? (((logiTabble.LogicalSetCase)this).item.CompareTo(((logiTabble.LogicalSetCase)_mobj_).item, comp)) : (((logiTabble.LogicalWhereCase)this).item.CompareTo(((logiTabble.LogicalWhereCase)_mobj_).item, comp))) : (tagDiff);
        }
      }
    }
    /// <summary>
    /// Seeds the hash with the case's Tag value, then mixes in the item's structural hash, so equal
    /// items in different cases hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }
      else
      {
        int hashCode = 0;
        if (this is logiTabble.LogicalSetCase)
        {
          logiTabble.LogicalSetCase _unionEx_ = (logiTabble.LogicalSetCase)this;
          hashCode = 0;
          // With a seed of 0 the shift terms vanish, so a set case hashes to itemHash -
          // 1640531527, wrapping on overflow in the default unchecked context.
          hashCode = -1640531527 + (_unionEx_.item.GetHashCode(comp) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
          return hashCode;
        }
        else
        {
          logiTabble.LogicalWhereCase _unionEx_ = (logiTabble.LogicalWhereCase)this;
          hashCode = 1;
          // A seed of 1 adds 1<<6 = 64 and 1>>2 = 0, so a where case hashes to itemHash + 64 -
          // 1640531527.
          hashCode = -1640531527 + (_unionEx_.item.GetHashCode(comp) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
          return hashCode;
        }
      }
    }
    /// <summary>
    /// Routes through the structural overload with the F# generic equality comparer, keeping the
    /// hash consistent with structural equality.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Uses as rather than a cast, so a foreign type or null yields false instead of throwing;
    /// otherwise the Tags must match and the items must be equal under comp.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return (obj == null);
      }
      else
      {
        Tabbles_decl.logiTabble _mobj_ = (obj as Tabbles_decl.logiTabble);
        bool res;
        if ((_mobj_ != null))
        {
          int tagDiff = this.Tag - _mobj_.Tag;
          bool res_delayed;
          if (tagDiff == 0)
          {
            if (this is logiTabble.LogicalSetCase)
            {
              res_delayed = ((logiTabble.LogicalSetCase)this).item.Equals(((logiTabble.LogicalSetCase)_mobj_).item, comp);
            }
            else
            {
              res_delayed = ((logiTabble.LogicalWhereCase)this).item.Equals(((logiTabble.LogicalWhereCase)_mobj_).item, comp);
            }
          }
          else
          {
            res_delayed = false;
          }
          res = res_delayed;
        }
        else
        {
          res = false;
        }
        return res;
      }
    }
    /// <summary>
    /// A null argument gives false; otherwise both values must share a case and the items' own
    /// Equals decides.
    /// </summary>
    public bool Equals(Tabbles_decl.logiTabble obj)
    {
      if (this == null)
      {
        return (obj == null);
      }
      else
      {
        if (obj == null)
        {
          return false;
        }
        else
        {
          int tagDiff = this.Tag - obj.Tag;
          return ((tagDiff == 0)? ((this is logiTabble.LogicalSetCase)? (((logiTabble.LogicalSetCase)this).item.Equals(((logiTabble.LogicalSetCase)obj).item)) : (((logiTabble.LogicalWhereCase)this).item.Equals(((logiTabble.LogicalWhereCase)obj).item))) : (false));
        }
      }
    }
    /// <summary>
    /// Any object that is not a logiTabble gives false; otherwise the typed Equals above decides.
    /// </summary>
    public override sealed bool Equals(object obj) {
      Tabbles_decl.logiTabble _this = (obj as Tabbles_decl.logiTabble);
      if (_this != null)
      {
        return this.Equals(_this);
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Case 0 of logiTabble, wrapping one logicalTabbleSet set at construction and readable through
    /// Item.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LogicalSetDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LogicalSetCase : logiTabble
    {
      /// <summary>
      /// Hidden in the debugger; LogicalSetDebugView shows it as Item.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.logicalTabbleSet item;
      [DebuggerNonUserCode]
      internal LogicalSetCase(Tabbles_decl.logicalTabbleSet item) {
        this.item = item;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public Tabbles_decl.logicalTabbleSet Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    
    /// <summary>
    /// Case 1 of logiTabble, wrapping one logicalTabbleWhere set at construction.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(LogicalWhereDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LogicalWhereCase : logiTabble
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.logicalTabbleWhere item;
      [DebuggerNonUserCode]
      internal LogicalWhereCase(Tabbles_decl.logicalTabbleWhere item) {
        this.item = item;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tabbles_decl.logicalTabbleWhere Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy named by LogicalSetCase's DebuggerTypeProxy attribute, exposing only the
    /// wrapped item.
    /// </summary>
    [SpecialName]
    internal class LogicalSetDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.logiTabble.LogicalSetCase _obj;
      [DebuggerNonUserCode]
      public LogicalSetDebugView(Tabbles_decl.logiTabble.LogicalSetCase obj) {
        _obj = obj;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public Tabbles_decl.logicalTabbleSet Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    
    /// <summary>
    /// Debugger proxy for LogicalWhereCase, exposing its wrapped logicalTabbleWhere as Item.
    /// </summary>
    [SpecialName]
    internal class LogicalWhereDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.logiTabble.LogicalWhereCase _obj;
      [DebuggerNonUserCode]
      public LogicalWhereDebugView(Tabbles_decl.logiTabble.LogicalWhereCase obj) {
        _obj = obj;
      }
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tabbles_decl.logicalTabbleWhere Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
  }
  
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class url_data : IEquatable<Tabbles_decl.url_data>, IStructuralEquatable, IComparable<Tabbles_decl.url_data>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing store for ud_description; it is the first key in CompareTo and the last value folded
    /// into the hash.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string description;
    
    /// <summary>
    /// Mixed into the hash as its raw int value, with no separate hashing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int usageCount;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> lastUsageTime;
    
    /// <summary>
    /// Hashed through the list's structural GetHashCode(comp), so both the contents and the order
    /// of its elements count.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> tabbles;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime lastModificationDate;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> dateAddedLatestTabble;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string ud_description { get { return this.description; } }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int ud_usage_count { get { return this.usageCount; } }
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<DateTime> ud_last_usage_time { get { return this.lastUsageTime; } }
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpList<string> ud_tabbles { get { return this.tabbles; } }
    
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public DateTime ud_last_modification_date { get { return this.lastModificationDate; } }
    
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<DateTime> ud_date_added_latest_tabble { get { return this.dateAddedLatestTabble; } }
    
    /// <summary>
    /// Stores each argument as given, with no checks on any of them.
    /// </summary>
    public url_data(string ud_description, int ud_usage_count, FSharpOption<DateTime> ud_last_usage_time, FSharpList<string> ud_tabbles, DateTime ud_last_modification_date, FSharpOption<DateTime> ud_date_added_latest_tabble)
    {
      this.description = ud_description;
      this.usageCount = ud_usage_count;
      this.lastUsageTime = ud_last_usage_time;
      this.tabbles = ud_tabbles;
      this.lastModificationDate = ud_last_modification_date;
      this.dateAddedLatestTabble = ud_date_added_latest_tabble;
    }
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.url_data, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.url_data, string>, Unit, string, string, Tabbles_decl.url_data>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by description with ordinal, character-code comparison, where string.CompareOrdinal
    /// puts null before any string; a tie is settled by CompareUrlDataRest. A nonzero result is
    /// returned as is, so callers should test its sign rather than expect -1 or 1.
    /// </summary>
    public int CompareTo(Tabbles_decl.url_data obj)
    {
      if (this == null)
      {
        return (obj == null)? (0) : (-1);
      }
      else
      {
        if (obj == null)
        {
          return 1;
        }
        else
        {
          int index1 = string.CompareOrdinal(this.description, obj.description);
          if (index1 < 0)
          {
            return index1;
          }
          else
          {
            if (index1 > 0)
            {
              return index1;
            }
            else
            {
              return Tabbles_decl.CompareUrlDataRest(this, obj, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Casts directly, so an object of another type throws InvalidCastException; null yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((Tabbles_decl.url_data)obj);
    }
    /// <summary>
    /// Same description-first ordering, but ties go to CompareUrlDataRestWithComparer with the
    /// supplied comparer; the null checks recast obj, which gives the same reference as _mobj_.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Tabbles_decl.url_data _mobj_ = (Tabbles_decl.url_data)obj;
      if (this == null)
      {
        return (((Tabbles_decl.url_data)obj == null))? (0) : (-1);
      }
      else
      {
        if ((Tabbles_decl.url_data)obj == null)
        {
          return 1;
        }
        else
        {
          int index1 = string.CompareOrdinal(this.description, _mobj_.description);
          if (index1 < 0)
          {
            return index1;
          }
          else
          {
            if (index1 > 0)
            {
              return index1;
            }
            else
            {
              return Tabbles_decl.CompareUrlDataRestWithComparer(comp, this, _mobj_, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Folds the six fields in reverse declaration order, from dateAddedLatestTabble to
    /// description, each step computing h = -1640531527 + (fieldHash + (h&lt;&lt;6) +
    /// (h&gt;&gt;2)). Example: the first step starts from h = 0, so it yields optionHash -
    /// 1640531527.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }
      else
      {
        int hashCode = 0;
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.dateAddedLatestTabble) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.lastModificationDate) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        hashCode = -1640531527 + (this.tabbles.GetHashCode(comp) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.lastUsageTime) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        hashCode = -1640531527 + (this.usageCount + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        // A null description contributes 0 here instead of calling GetHashCode on null.
        hashCode = -1640531527 + ((((object)this.description == (object)null)? (0) : (this.description.GetHashCode())) + ((int)(hashCode << 6) + (int)(hashCode >> 2)));
        return hashCode;
      }
    }
    /// <summary>
    /// Uses the F# generic equality comparer, so records that are structurally equal hash alike.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
  }
}

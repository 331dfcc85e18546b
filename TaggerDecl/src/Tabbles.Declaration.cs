/*
 * Defines two records and a two-case union that pair tabbles with init data, each with structural
 * equality, ordering and hashing. logicalTabbleWithInitData joins a tabble to its init data.
 * logicalTabbleWithInitDataAndWhoAssignedIt adds optional values for who made the assignment and
 * when. formulaWithData is either one such pair (FkdTabble) or a list of them (FkdCombo).
 * Comparisons walk the fields in a fixed order and return the first nonzero result; object
 * overloads cast and forward to typed ones, and comparer overloads pass the caller's comparer down
 * to each field. Hashes mix the fields with one repeated shift-and-add step, so values that are
 * equal hash alike.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
  public sealed partial class logicalTabbleWithInitData : 
    IEquatable<Tabbles_decl.logicalTabbleWithInitData>, 
    System.Collections.IStructuralEquatable, 
    IComparable<Tabbles_decl.logicalTabbleWithInitData>, 
    IComparable, 
    System.Collections.IStructuralComparable
  {
    /// <summary>
    /// comp is passed down to both fields, so a caller's comparer also governs nested values. A
    /// non-null obj of another type makes the cast on the next line throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Tabbles_decl.logicalTabbleWithInitData logicalTabbleWithInitData = (Tabbles_decl.logicalTabbleWithInitData) obj;
      if (this != null)
      {
        if ((Tabbles_decl.logicalTabbleWithInitData) obj != null)
        {
          // tabble is compared first, and initData only breaks a tie. Any change to this ordering
          // should stay in step with Equals and the hash.
          int num = this.tabble.CompareTo((object) logicalTabbleWithInitData.tabble, comp);
          // A nonzero result from tabble is returned unchanged, so its sign decides the order and
          // initData is not consulted.
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          return this.initData.CompareTo((object) logicalTabbleWithInitData.initData, comp);
        }
        // obj is null here, and a non-null instance sorts after null.
        return 1;
      }
      if ((Tabbles_decl.logicalTabbleWithInitData) obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// Both fields are hashed with the supplied comparer, so two values that are equal under comp
    /// hash alike; the parameterless override below supplies F#'s generic equality comparer.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // The running value starts at 0. initData is mixed first, and that single result is used
        // in both the <<6 and >>2 terms. Then tabble is added and the constant is applied once
        // more. For example, with both hashes equal to 0, the initData step gives h = -1640531527,
        // and the result is -1640531527 + (h<<6) + (h>>2). Equal tabble and initData always give
        // equal hashes, as Equals requires.
        return -1640531527 + (((System.Collections.IStructuralEquatable) this.tabble).GetHashCode(comp) + ((-1640531527 + (((System.Collections.IStructuralEquatable) this.initData).GetHashCode(comp) + (num << 6) + (num >> 2)) << 6) + (-1640531527 + (((System.Collections.IStructuralEquatable) this.initData).GetHashCode(comp) + (num << 6) + (num >> 2)) >> 2)));
      }
      return 0;
    }

    /// <summary>
    /// Delegates with F#'s generic equality comparer, which keeps this hash in step with the
    /// comparer-taking Equals when it is given that same comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode((System.Collections.IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// True only when obj is this type and both fields are equal under comp; tabble is tested
    /// first, and initData is tested only if tabble passes. A null or differently typed obj gives
    /// false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        Tabbles_decl.logicalTabbleWithInitData logicalTabbleWithInitData = obj as Tabbles_decl.logicalTabbleWithInitData;
        if (logicalTabbleWithInitData != null && this.tabble.Equals((object) logicalTabbleWithInitData.tabble, comp))
          return this.initData.Equals((object) logicalTabbleWithInitData.initData, comp);
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Same test without a comparer, so each field's own Equals decides; a null obj gives false.
    /// </summary>
    public bool Equals(Tabbles_decl.logicalTabbleWithInitData obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.tabble.Equals(obj.tabble))
            return this.initData.Equals(obj.initData);
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Any obj that is not this type, null included, gives false; everything else goes to the typed
    /// Equals, which keeps Equals paired with the GetHashCode override for dictionaries and sets.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Tabbles_decl.logicalTabbleWithInitData logicalTabbleWithInitData = obj as Tabbles_decl.logicalTabbleWithInitData;
      if (logicalTabbleWithInitData != null)
        return this.Equals(logicalTabbleWithInitData);
      return false;
    }
  }

  /// <summary>
  /// Record holding a phTabble, its init data and optional who and when values; all four fields
  /// take part in equality, ordering and hashing, and callers read them through the ltia
  /// properties.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class logicalTabbleWithInitDataAndWhoAssignedIt : 
    IEquatable<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>, 
    System.Collections.IStructuralEquatable, 
    IComparable<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>, 
    IComparable, 
    System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.phTabble lt;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Tabbles_decl.initTabbleElementData dat;
    /// <summary>
    /// None stands for no recorded value; FSharpOption represents None as null, and the option
    /// fields are compared, hashed and tested through F# generic helpers that accept it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> whoAssignedIt;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> whenAssigned;

    /// <summary>
    /// The field indices 0 to 3 give the record's declared order, which is the order CompareTo and
    /// Equals walk.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Tabbles_decl.phTabble ltiaLt
    {
      get
      {
        return this.lt;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Tabbles_decl.initTabbleElementData ltiaDat
    {
      get
      {
        return this.dat;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> ltiaWhoAssignedIt
    {
      get
      {
        return this.whoAssignedIt;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<DateTime> ltiaWhenAssigned
    {
      get
      {
        return this.whenAssigned;
      }
    }

    /// <summary>
    /// Stores the four arguments as given, without checks.
    /// </summary>
    public logicalTabbleWithInitDataAndWhoAssignedIt(Tabbles_decl.phTabble ltiaLt, Tabbles_decl.initTabbleElementData ltiaDat, FSharpOption<string> ltiaWhoAssignedIt, FSharpOption<DateTime> ltiaWhenAssigned)
    {
      this.lt = ltiaLt;
      this.dat = ltiaDat;
      this.whoAssignedIt = ltiaWhoAssignedIt;
      this.whenAssigned = ltiaWhenAssigned;
    }

    /// <summary>
    /// Formats with F# structured printing (%+A), so the output lists the record's fields and their
    /// nested values.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt, string>, Unit, string, string, Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Lexicographic order over lt, dat, whoAssignedIt and whenAssigned under F#'s generic
    /// comparer. For example, two values with equal lt and dat but who values Some "a" and Some "b"
    /// return a negative result without looking at the dates.
    /// </summary>
    public int CompareTo(Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num = this.lt.CompareTo((object) obj.lt, LanguagePrimitives.GenericComparer);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          int comp1 = this.dat.CompareTo((object) obj.dat, LanguagePrimitives.GenericComparer);
          if (comp1 < 0)
            return comp1;
          if (comp1 > 0)
            return comp1;
          // The generic helper compares options even when one side is None (null); under F#
          // comparison None sorts before any Some.
          int comp2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.whoAssignedIt, obj.whoAssignedIt);
          if (comp2 < 0)
            return comp2;
          if (comp2 > 0)
            return comp2;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, this.whenAssigned, obj.whenAssigned);
        }
        // obj is null here, and a non-null instance sorts after null.
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// Casts and forwards to the typed overload; a non-null obj of another type throws
    /// InvalidCastException, and a null obj sorts below this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt) obj);
    }

    /// <summary>
    /// Same field order as the typed overload, but comp replaces the generic comparer at every
    /// step, so a caller's comparer reaches the nested values as well.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt obj1 = (Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt) obj;
      if (this != null)
      {
        if ((Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt) obj != null)
        {
          int num = this.lt.CompareTo((object) obj1.lt, comp);
          if (num < 0)
            return num;
          if (num > 0)
            return num;
          int comp1 = this.dat.CompareTo((object) obj1.dat, comp);
          if (comp1 < 0)
            return comp1;
          if (comp1 > 0)
            return comp1;
          int comp2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.whoAssignedIt, obj1.whoAssignedIt);
          if (comp2 < 0)
            return comp2;
          if (comp2 > 0)
            return comp2;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.whenAssigned, obj1.whenAssigned);
        }
        return 1;
      }
      if ((Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt) obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// Fields are mixed in the reverse of the comparison order: whenAssigned first, then
    /// whoAssignedIt, dat, and lt last, each step being h = -1640531527 + fieldHash + (h&lt;&lt;6)
    /// + (h&gt;&gt;2). With whenAssigned hashing to 0, the first step gives h = -1640531527, and
    /// that value is shifted into the whoAssignedIt step; in C#'s default unchecked context, sums
    /// past the int range wrap.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.whenAssigned) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.whoAssignedIt) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.dat.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        // lt is mixed last and gets no further shifting. Reordering these steps changes the hash
        // values, but the hash still agrees with Equals as long as every field stays in.
        num = -1640531527 + (this.lt.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }

    /// <summary>
    /// Delegates with F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode((System.Collections.IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Short-circuits in field order (lt, dat, whoAssignedIt, whenAssigned), each tested under
    /// comp; a null or differently typed obj gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt andWhoAssignedIt = obj as Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt;
        if (andWhoAssignedIt != null && this.lt.Equals((object) andWhoAssignedIt.lt, comp) && this.dat.Equals((object) andWhoAssignedIt.dat, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.whoAssignedIt, andWhoAssignedIt.whoAssignedIt))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, this.whenAssigned, andWhoAssignedIt.whenAssigned);
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Without a comparer, lt and dat use their own Equals and the options use F#'s
    /// equivalence-relation equality; a null obj gives false.
    /// </summary>
    public bool Equals(Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.lt.Equals(obj.lt) && this.dat.Equals(obj.dat) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.whoAssignedIt, obj.whoAssignedIt))
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(this.whenAssigned, obj.whenAssigned);
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Non-record or null objects give false; the rest go to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt andWhoAssignedIt = obj as Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt;
      if (andWhoAssignedIt != null)
        return this.Equals(andWhoAssignedIt);
      return false;
    }
  }

  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  public abstract partial class formulaWithData : IEquatable<Tabbles_decl.formulaWithData>, System.Collections.IStructuralEquatable, IComparable<Tabbles_decl.formulaWithData>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The internal constructor keeps subclasses inside this assembly, so FkdTabble and FkdCombo
    /// stay the cases that Tag, CompareTo and Equals test for.
    /// </summary>
    [DebuggerNonUserCode]
    internal formulaWithData()
    {
    }

    /// <summary>
    /// Builds the single-tabble case; FkdTabble's constructor is internal, so code outside the
    /// assembly must use this factory.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Tabbles_decl.formulaWithData NewFkdTabble(Tabbles_decl.logicalTabbleWithInitData item)
    {
      return new Tabbles_decl.formulaWithData.FkdTabble(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsFkdTabble
    {
      [DebuggerNonUserCode] get
      {
        return this is Tabbles_decl.formulaWithData.FkdTabble;
      }
    }

    /// <summary>
    /// Builds the combo case from a list of tabbles; the list is stored as given, and an empty list
    /// is accepted.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Tabbles_decl.formulaWithData NewFkdCombo(FSharpList<Tabbles_decl.logicalTabbleWithInitData> item)
    {
      return new Tabbles_decl.formulaWithData.FkdCombo(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsFkdCombo
    {
      [DebuggerNonUserCode] get
      {
        return this is Tabbles_decl.formulaWithData.FkdCombo;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      [DebuggerNonUserCode] get
      {
        int num;
        // 1 for FkdCombo and 0 for anything else, matching the case indices in the
        // CompilationMapping attributes; CompareTo and Equals compute the same numbers to tell
        // cases apart.
        if (this is Tabbles_decl.formulaWithData.FkdCombo)
        {
          num = 1;
        }
        else
        {
          num = 0;
        }
        return num;
      }
    }

    /// <summary>
    /// Backs the DebuggerDisplay attribute on the union and its cases; nq in that attribute drops
    /// the quotes around the returned string.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.formulaWithData, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.formulaWithData, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_decl.formulaWithData, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.formulaWithData, string>>((PrintfFormat<FSharpFunc<Tabbles_decl.formulaWithData, string>, Unit, string, string>) new PrintfFormat<FSharpFunc<Tabbles_decl.formulaWithData, string>, Unit, string, string, Tabbles_decl.formulaWithData>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by case first, FkdTabble (0) before FkdCombo (1), then by payload under F#'s generic
    /// comparer. For example, FkdTabble x against FkdCombo y gives 0 - 1 = -1 whatever the
    /// payloads, while two FkdCombo values compare their lists element by element.
    /// </summary>
    public int CompareTo(Tabbles_decl.formulaWithData obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1;
          if (this is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num1 = 1;
          }
          else
          {
            num1 = 0;
          }
          int num2;
          if (obj is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          if (num1 == num2)
          {
            // Equal tags mean both sides are the same case, so the casts of obj below cannot fail.
            if (this is Tabbles_decl.formulaWithData.FkdTabble)
            {
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble1 = (Tabbles_decl.formulaWithData.FkdTabble) this;
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble2 = (Tabbles_decl.formulaWithData.FkdTabble) obj;
              return fkdTabble1.item.CompareTo((object) fkdTabble2.item, LanguagePrimitives.GenericComparer);
            }
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo1 = (Tabbles_decl.formulaWithData.FkdCombo) this;
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo2 = (Tabbles_decl.formulaWithData.FkdCombo) obj;
            return fkdCombo1.item.CompareTo((object) fkdCombo2.item, LanguagePrimitives.GenericComparer);
          }
          // The tags are 0 or 1 and differ here, so the result is only -1 or 1.
          return num1 - num2;
        }
        return 1;
      }
      if (obj != null)
        return -1;
      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((Tabbles_decl.formulaWithData) obj);
    }

    /// <summary>
    /// Same case-then-payload order, with comp passed to the payload comparison; a non-null obj of
    /// another type throws InvalidCastException at the cast.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Tabbles_decl.formulaWithData obj1 = (Tabbles_decl.formulaWithData) obj;
      if (this != null)
      {
        if ((Tabbles_decl.formulaWithData) obj != null)
        {
          int num1;
          if (this is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num1 = 1;
          }
          else
          {
            num1 = 0;
          }
          int num2;
          if (obj1 is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          if (num1 == num2)
          {
            if (this is Tabbles_decl.formulaWithData.FkdTabble)
            {
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble1 = (Tabbles_decl.formulaWithData.FkdTabble) this;
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble2 = (Tabbles_decl.formulaWithData.FkdTabble) obj1;
              return fkdTabble1.item.CompareTo((object) fkdTabble2.item, comp);
            }
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo1 = (Tabbles_decl.formulaWithData.FkdCombo) this;
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo2 = (Tabbles_decl.formulaWithData.FkdCombo) obj1;
            return fkdCombo1.item.CompareTo((object) fkdCombo2.item, comp);
          }
          return num1 - num2;
        }
        return 1;
      }
      if ((Tabbles_decl.formulaWithData) obj != null)
        return -1;
      return 0;
    }

    /// <summary>
    /// The case tag is the starting value: 0 for FkdTabble and 1 for FkdCombo, and for a combo
    /// num&lt;&lt;6 adds 64. With a payload hash of 0, FkdTabble hashes to -1640531527 and FkdCombo
    /// to -1640531463, so the two cases differ even when their payload hashes match.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        if (this is Tabbles_decl.formulaWithData.FkdTabble)
        {
          Tabbles_decl.formulaWithData.FkdTabble fkdTabble = (Tabbles_decl.formulaWithData.FkdTabble) this;
          return 0 + (-1640531527 + (((System.Collections.IStructuralEquatable) fkdTabble.item).GetHashCode(comp) + (num << 6) + (num >> 2)));
        }
        // Anything that is not FkdTabble is taken as FkdCombo; any other subclass would make this
        // cast throw.
        Tabbles_decl.formulaWithData.FkdCombo fkdCombo = (Tabbles_decl.formulaWithData.FkdCombo) this;
        num = 1;
        return -1640531527 + (((System.Collections.IStructuralEquatable) fkdCombo.item).GetHashCode(comp) + (num << 6) + (num >> 2));
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode((System.Collections.IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when obj is the same case and the payloads are equal under comp; a different
    /// case, or a null or foreign obj, gives false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        Tabbles_decl.formulaWithData formulaWithData = obj as Tabbles_decl.formulaWithData;
        if (formulaWithData != null)
        {
          int num1;
          if (this is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num1 = 1;
          }
          else
          {
            num1 = 0;
          }
          int num2;
          if (formulaWithData is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          if (num1 == num2)
          {
            if (this is Tabbles_decl.formulaWithData.FkdTabble)
            {
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble1 = (Tabbles_decl.formulaWithData.FkdTabble) this;
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble2 = (Tabbles_decl.formulaWithData.FkdTabble) formulaWithData;
              return ((System.Collections.IStructuralEquatable) fkdTabble1.item).Equals((object) fkdTabble2.item, comp);
            }
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo1 = (Tabbles_decl.formulaWithData.FkdCombo) this;
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo2 = (Tabbles_decl.formulaWithData.FkdCombo) formulaWithData;
            return ((System.Collections.IStructuralEquatable) fkdCombo1.item).Equals((object) fkdCombo2.item, comp);
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// FkdTabble payloads use their typed Equals, while FkdCombo lists use F#'s
    /// equivalence-relation equality, which compares the lists element by element.
    /// </summary>
    public bool Equals(Tabbles_decl.formulaWithData obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1;
          if (this is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num1 = 1;
          }
          else
          {
            num1 = 0;
          }
          int num2;
          if (obj is Tabbles_decl.formulaWithData.FkdCombo)
          {
            num2 = 1;
          }
          else
          {
            num2 = 0;
          }
          if (num1 == num2)
          {
            if (this is Tabbles_decl.formulaWithData.FkdTabble)
            {
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble1 = (Tabbles_decl.formulaWithData.FkdTabble) this;
              Tabbles_decl.formulaWithData.FkdTabble fkdTabble2 = (Tabbles_decl.formulaWithData.FkdTabble) obj;
              return fkdTabble1.item.Equals(fkdTabble2.item);
            }
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo1 = (Tabbles_decl.formulaWithData.FkdCombo) this;
            Tabbles_decl.formulaWithData.FkdCombo fkdCombo2 = (Tabbles_decl.formulaWithData.FkdCombo) obj;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tabbles_decl.logicalTabbleWithInitData>>(fkdCombo1.item, fkdCombo2.item);
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Null or non-union objects give false; the rest go to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Tabbles_decl.formulaWithData formulaWithData = obj as Tabbles_decl.formulaWithData;
      if (formulaWithData != null)
        return this.Equals(formulaWithData);
      return false;
    }

    /// <summary>
    /// Case holding one logicalTabbleWithInitData; the debugger shows it through the eb proxy.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (Tabbles_decl.formulaWithData.eb))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FkdTabble : Tabbles_decl.formulaWithData
    {
      /// <summary>
      /// readonly, so the payload cannot be replaced after construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.logicalTabbleWithInitData item;

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public Tabbles_decl.logicalTabbleWithInitData Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }

      [DebuggerNonUserCode]
      internal FkdTabble(Tabbles_decl.logicalTabbleWithInitData item)
      {
        this.item = item;
      }
    }

    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.formulaWithData.ec))]
    public partial class FkdCombo : Tabbles_decl.formulaWithData
    {
      /// <summary>
      /// Payload list of the combo case; it is readonly and set once by the internal constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tabbles_decl.logicalTabbleWithInitData> item;

      [DebuggerNonUserCode]
      internal FkdCombo(FSharpList<Tabbles_decl.logicalTabbleWithInitData> item)
      {
        this.item = item;
      }
    }

    /// <summary>
    /// Debugger proxy for FkdTabble that shows the payload as Item, while DebuggerBrowsable(Never)
    /// hides the raw field.
    /// </summary>
    [SpecialName]
    internal class eb
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.formulaWithData.FkdTabble _obj;

      [DebuggerNonUserCode]
      public eb(Tabbles_decl.formulaWithData.FkdTabble obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public Tabbles_decl.logicalTabbleWithInitData Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for FkdCombo that shows its list as Item; CompilationMapping marks this as
    /// field 0 of case 1.
    /// </summary>
    [SpecialName]
    internal class ec
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.formulaWithData.FkdCombo _obj;

      [DebuggerNonUserCode]
      public ec(Tabbles_decl.formulaWithData.FkdCombo obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpList<Tabbles_decl.logicalTabbleWithInitData> Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }
  }
}

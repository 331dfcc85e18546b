/*
 * Gives the records and unions of Tabbles_decl their F# equality, hashing and ordering by reading
 * every instance field through reflection. It also holds the field-by-field helpers, the steps
 * that split a serial and the sequence state machine that other parts of the class call.
 * structFieldsOf reads a type's fields once and caches them. structEquals, structHash and
 * structCompare each walk that list, and the Equals, GetHashCode and CompareTo members of the
 * records and unions below delegate to them. seqNext and seqClose drive
 * PhTabblesOfTabblesWithInitData, sharing its enumerator, state and current item through ref
 * parameters.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

// The members that the other parts of Tabbles_decl call or declare and that no copy holds: the
// structural equality and comparison of records and unions (field by field, in declaration order),
// the helpers that those members hand their remaining fields to, and the closures and steps of the
// serial check.
public static partial class Tabbles_decl
{
  /// <summary>
  /// Caches the field list of each type, so the reflection walk runs at most a few times per type
  /// even when equality, hashing and ordering are called often and from several threads.
  /// </summary>
  private static readonly ConcurrentDictionary<Type, FieldInfo[]> structFields = new ConcurrentDictionary<Type, FieldInfo[]>();

  /// <summary>
  /// The instance fields of a value's class and of its bases, base fields first, in declaration
  /// order: the fields that F# equality, hashing and ordering of a record or union case walk.
  /// </summary>
  private static FieldInfo[] structFieldsOf(Type t)
  {
    return structFields.GetOrAdd(t, ty =>
    {
      List<FieldInfo> all = new List<FieldInfo>();
      // Walks from the value's own class up to object, which is excluded, and puts each class's
      // fields in front of those gathered so far. If A declares a and B deriving from A declares
      // b, the list for B is [a, b]. DeclaredOnly keeps an inherited field from being gathered
      // again for each class that inherits it.
      for (Type c = ty; c != typeof(object); c = c.BaseType)
        all.InsertRange(0, c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
      return all.ToArray();
    });
  }

  /// <summary>
  /// The structural equality of a record or union written here: values of one class whose fields
  /// are equal through comp.
  /// </summary>
  internal static bool structEquals(object x, object y, IEqualityComparer comp)
  {
    // Two nulls are equal and one null is not. Values of different runtime classes, such as two
    // cases of one union, are never equal, because the return expression is true only in the
    // two-null case.
    if (x == null || y == null || x.GetType() != y.GetType())
      return x == null && y == null;
    // Both values are of one class here, so they share one field list. The loop stops at the first
    // field that comp finds unequal.
    foreach (FieldInfo f in structFieldsOf(x.GetType()))
      if (!GenericEqualityWithComparerIntrinsic(comp, f.GetValue(x), f.GetValue(y)))
        return false;
    return true;
  }

  /// <summary>
  /// Folds the hashes of all fields, in field order, into one int. At each step the field's hash is
  /// added to h shifted left by 6 plus h shifted right by 2, and then the constant is added. With
  /// one field hashing to 5, h becomes -1640531527 + (5 + 0) = -1640531522. A value with no
  /// instance fields hashes to 0.
  /// </summary>
  internal static int structHash(object x, IEqualityComparer comp)
  {
    int h = 0;
    foreach (FieldInfo f in structFieldsOf(x.GetType()))
      h = -1640531527 + (GenericHashWithComparerIntrinsic(comp, f.GetValue(x)) + ((h << 6) + (h >> 2)));
    return h;
  }

  /// <summary>
  /// The F# order of a record or union written here: a null sorts first, cases by their Tag, then
  /// the fields in declaration order.
  /// </summary>
  internal static int structCompare(object x, object y, IComparer comp)
  {
    // x is the instance whose CompareTo was called and must not be null, since its class is read
    // next. Only y is tested, and any value sorts after null.
    if (y == null)
      return 1;
    // Unions expose a public int Tag property and records have none, so for a record the case
    // difference c starts at 0. LpNotAvailable (Tag 0) against LpSingleLab (Tag 2) gives c = -2.
    // That value is returned on the first loop pass or, if the class has no fields, after the
    // loop.
    PropertyInfo tag = x.GetType().GetProperty("Tag", typeof(int));
    int c = tag == null ? 0 : (int) tag.GetValue(x, null) - (int) tag.GetValue(y, null);
    foreach (FieldInfo f in structFieldsOf(x.GetType()))
    {
      // The result of the previous step is checked before the next field is compared. So a case
      // difference, or any field difference, ends the walk as soon as it is nonzero.
      if (c != 0)
        return c;
      // For unions, unequal Tags have already returned, so y holds the same fields that are read
      // from x's class.
      c = GenericComparisonWithComparerIntrinsic(comp, f.GetValue(x), f.GetValue(y));
    }
    return c;
  }

  /// <summary>
  /// Orders false before true. compareBool(false, true) is -1, (true, false) is 1, and equal values
  /// give 0.
  /// </summary>
  private static int compareBool(bool x, bool y)
  {
    return (x ? 1 : 0) < (y ? 1 : 0) ? -1 : ((x ? 1 : 0) > (y ? 1 : 0) ? 1 : 0);
  }

  #region helpers for the remaining fields

  /// <summary>
  /// Compares the four flags in a fixed order: whole word, search in path, search in name, search
  /// in content. The first flag that differs decides, and the pattern whose flag is false sorts
  /// first.
  /// </summary>
  internal static int CompareRuPatternFlags(ruPattern @this, ruPattern obj, Unit unitVar)
  {
    int c;
    if ((c = compareBool(@this._rpnWholeWord, obj._rpnWholeWord)) != 0) return c;
    if ((c = compareBool(@this._rpnSearchInPath, obj._rpnSearchInPath)) != 0) return c;
    if ((c = compareBool(@this._rpnSearchInName, obj._rpnSearchInName)) != 0) return c;
    return compareBool(@this._rpnSearchInContent, obj._rpnSearchInContent);
  }

  /// <summary>
  /// Takes no comparer, so its result is the same as that of CompareRuPatternFlags whatever
  /// comparer the caller is using.
  /// </summary>
  internal static int CompareRuPatternFlagsStructural(ruPattern @this, ruPattern obj, Unit unitVar)
  {
    return CompareRuPatternFlags(@this, obj, unitVar);
  }

  /// <summary>
  /// Compares the name, the content expression and then the start and end date parts through comp.
  /// The &amp;&amp; chain stops at the first pair that differs.
  /// </summary>
  internal static bool EqualsLogicalRuleRestWithComparer(logicalRule @this, logicalRule obj, IEqualityComparer comp, Unit unitVar)
  {
    return GenericEqualityWithComparerIntrinsic(comp, @this.name, obj.name)
      && GenericEqualityWithComparerIntrinsic(comp, @this.regExpInContent, obj.regExpInContent)
      && GenericEqualityWithComparerIntrinsic(comp, @this.startYear, obj.startYear)
      && GenericEqualityWithComparerIntrinsic(comp, @this.startMonth, obj.startMonth)
      && GenericEqualityWithComparerIntrinsic(comp, @this.startDay, obj.startDay)
      && GenericEqualityWithComparerIntrinsic(comp, @this.endYear, obj.endYear)
      && GenericEqualityWithComparerIntrinsic(comp, @this.endMonth, obj.endMonth)
      && GenericEqualityWithComparerIntrinsic(comp, @this.endDay, obj.endDay);
  }

  /// <summary>
  /// Uses the ER equality, under which a NaN equals itself. It checks patternEnd and showPopup
  /// first, then the same fields in the same order as the comparer version.
  /// </summary>
  internal static bool EqualsLogicalRuleRest(logicalRule @this, logicalRule obj, Unit unitVar)
  {
    return GenericEqualityERIntrinsic(@this.patternEnd, obj.patternEnd)
      && @this.showPopup == obj.showPopup
      && GenericEqualityERIntrinsic(@this.name, obj.name)
      && GenericEqualityERIntrinsic(@this.regExpInContent, obj.regExpInContent)
      && GenericEqualityERIntrinsic(@this.startYear, obj.startYear)
      && GenericEqualityERIntrinsic(@this.startMonth, obj.startMonth)
      && GenericEqualityERIntrinsic(@this.startDay, obj.startDay)
      && GenericEqualityERIntrinsic(@this.endYear, obj.endYear)
      && GenericEqualityERIntrinsic(@this.endMonth, obj.endMonth)
      && GenericEqualityERIntrinsic(@this.endDay, obj.endDay);
  }

  /// <summary>
  /// Hands LanguagePrimitives.GenericComparer to the comparer version.
  /// </summary>
  internal static int CompareXmlRuleRest(xmlRule @this, xmlRule obj, Unit unitVar)
  {
    return CompareXmlRuleRestWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  /// <summary>
  /// Compares end line, then start column, end column, start offset and end offset. Each one
  /// decides only when all the fields before it are equal.
  /// </summary>
  internal static int CompareXmlRuleRestWithComparer(IComparer comp, xmlRule @this, xmlRule obj, Unit unitVar)
  {
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.EndLine, obj.EndLine)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.StartColumn, obj.StartColumn)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.EndColumn, obj.EndColumn)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.StartOffset, obj.StartOffset)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.EndOffset, obj.EndOffset);
  }

  /// <summary>
  /// Hands LanguagePrimitives.GenericComparer to the comparer version.
  /// </summary>
  internal static int CompareColorFields(color @this, color obj, Unit unitVar)
  {
    return CompareColorFieldsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  /// <summary>
  /// Orders colours by red, then green, blue and alpha. (10, 0, 0, 255) against (10, 5, 0, 0) ties
  /// on red and is decided by green, 0 below 5, so the result is negative and alpha is never read.
  /// </summary>
  internal static int CompareColorFieldsWithComparer(IComparer comp, color @this, color obj, Unit unitVar)
  {
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.red, obj.red)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.green, obj.green)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.blue, obj.blue)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.alpha, obj.alpha);
  }

  internal static int CompareUrlDataRest(url_data @this, url_data obj, Unit unitVar)
  {
    return CompareUrlDataRestWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  /// <summary>
  /// Usage count decides first, then last usage time, the tabbles field, the last modification date
  /// and the date the latest tabble was added.
  /// </summary>
  internal static int CompareUrlDataRestWithComparer(IComparer comp, url_data @this, url_data obj, Unit unitVar)
  {
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.usageCount, obj.usageCount)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.lastUsageTime, obj.lastUsageTime)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.tabbles, obj.tabbles)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.lastModificationDate, obj.lastModificationDate)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
  }

  /// <summary>
  /// Passes num through unchanged, along with the generic comparer.
  /// </summary>
  internal static int CompareCommentRest(ctComment @this, ctComment obj, int num, Unit unitVar)
  {
    return CompareCommentRestWith(LanguagePrimitives.GenericComparer, @this, obj, num, unitVar);
  }

  /// <summary>
  /// num is the username comparison, already known not to be negative.
  /// </summary>
  internal static int CompareCommentRestWith(IComparer comp, ctComment @this, ctComment obj, int num, Unit unitVar)
  {
    // A positive username comparison decides at once. Only a tie, num = 0, goes on to compare user
    // id, creation date, modification date and idCt, in that order.
    if (num > 0) return num;
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.idUser, obj.idUser)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.dateCreated, obj.dateCreated)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.dateModified, obj.dateModified)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.idCt, obj.idCt);
  }

  /// <summary>
  /// The fields after specialOverlayEnabled, in declaration order.
  /// </summary>
  internal static int CompareUserDataRest(userData @this, userData obj, Unit unitVar)
  {
    // Always uses the generic comparer, whatever comparer started the comparison. Booleans go
    // through compareBool, so false sorts before true.
    IComparer comp = LanguagePrimitives.GenericComparer;
    int c;
    if ((c = compareBool(@this.isSuperuser, obj.isSuperuser)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.dbVersion, obj.dbVersion)) != 0) return c;
    if ((c = compareBool(@this.thumbCacheEnabled, obj.thumbCacheEnabled)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.thumbCacheFolder, obj.thumbCacheFolder)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag0Name, obj.confidTag0Name)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag1Name, obj.confidTag1Name)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag2Name, obj.confidTag2Name)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag3Name, obj.confidTag3Name)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.sharedDataFolder, obj.sharedDataFolder)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag0OwnerId, obj.confidTag0OwnerId)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag1OwnerId, obj.confidTag1OwnerId)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.confidTag2OwnerId, obj.confidTag2OwnerId)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.confidTag3OwnerId, obj.confidTag3OwnerId);
  }

  /// <summary>
  /// Compares the eight result fields through comp in a fixed order and stops at the first pair
  /// that differs.
  /// </summary>
  internal static bool EqualsSuggestedTabblesResult(suggestedTabblesComputationResult @this, suggestedTabblesComputationResult obj, IEqualityComparer comp, Unit unitVar)
  {
    return GenericEqualityWithComparerIntrinsic(comp, @this._stcrChildrenOf, obj._stcrChildrenOf)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrParentsOfIncludingWs, obj._stcrParentsOfIncludingWs)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrAllSuggestedNodes, obj._stcrAllSuggestedNodes)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrParentsOfIncludingWs2, obj._stcrParentsOfIncludingWs2)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrAllSuggestedNodes2, obj._stcrAllSuggestedNodes2)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrChildrenOf2, obj._stcrChildrenOf2)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrInitDataOfTabble, obj._stcrInitDataOfTabble)
      && GenericEqualityWithComparerIntrinsic(comp, @this._stcrTabblesInWs, obj._stcrTabblesInWs);
  }

  /// <summary>
  /// Mirrors EqualsSuggestedTabblesResult field for field, over the serializable record's fields
  /// and in the same order.
  /// </summary>
  internal static bool EqualsSuggestedTabblesSerializable(suggestedTabblesComputationResultSerializable @this, suggestedTabblesComputationResultSerializable obj, IEqualityComparer comp, Unit unitVar)
  {
    return GenericEqualityWithComparerIntrinsic(comp, @this.childrenOf, obj.childrenOf)
      && GenericEqualityWithComparerIntrinsic(comp, @this.parentsOfIncludingWs, obj.parentsOfIncludingWs)
      && GenericEqualityWithComparerIntrinsic(comp, @this.allSuggestedNodes, obj.allSuggestedNodes)
      && GenericEqualityWithComparerIntrinsic(comp, @this.parentsOfIncludingWs2, obj.parentsOfIncludingWs2)
      && GenericEqualityWithComparerIntrinsic(comp, @this.allSuggestedNodes2, obj.allSuggestedNodes2)
      && GenericEqualityWithComparerIntrinsic(comp, @this.childrenOf2, obj.childrenOf2)
      && GenericEqualityWithComparerIntrinsic(comp, @this.initDataOfTabble, obj.initDataOfTabble)
      && GenericEqualityWithComparerIntrinsic(comp, @this.tabblesInWs, obj.tabblesInWs);
  }

  #endregion

  #region serial check

  /// <summary>
  /// Splits off the first field of a serial: Some(field, rest) at the first '-', None when there
  /// is none.
  /// </summary>
  public static FSharpOption<Tuple<string, string>> eat_next(string s)
  {
    // Only the first dash splits, so the first field holds no dash. "AB-CD-EF" gives Some("AB",
    // "CD-EF") and "ABC" gives None. s must not be null.
    int i = s.IndexOf('-');
    // None is represented by null, which is what kx and sp4 test for.
    if (i < 0)
      return null;
    return FSharpOption<Tuple<string, string>>.Some(new Tuple<string, string>(s.Substring(0, i), s.Substring(i + 1)));
  }

  /// <summary>
  /// rest is the serial after its format field; its first field is the edition code.
  /// </summary>
  internal static serial_parse_result kx(string ser, string ver_serial, string rest, FSharpFunc<string, FSharpFunc<tabbles_version_you_have_bought_partial, FSharpFunc<string, FSharpFunc<string, serial_parse_result>>>> contSp)
  {
    // Splits the edition code off rest, and a rest without any dash is ill formed. Otherwise ser,
    // ver_serial, rest itself (not its remainder) and the split are handed to kw.
    FSharpOption<Tuple<string, string>> m = eat_next(rest);
    if (m == null)
      return serial_parse_result.Spr_ill_formed;
    return kw(ser, ver_serial, rest, contSp, m, null);
  }

  /// <summary>
  /// rest is what follows the edition code: the company and expiry field comes next.
  /// </summary>
  internal static serial_parse_result sp4<a>(string rest, tabbles_version_you_have_bought_partial version_bought, string ser_minus_prefix, string serial_version)
  {
    // Makes the same test on the field after the edition code: if no dash is left the serial is
    // ill formed, otherwise version_bought, ser_minus_prefix and the split go to kv.
    FSharpOption<Tuple<string, string>> m = eat_next(rest);
    if (m == null)
      return serial_parse_result.Spr_ill_formed;
    return kv(version_bought, ser_minus_prefix, m, null);
  }

  /// <summary>
  /// The digest of one sub-logic of the serial checksum. Which digest each sub-logic uses is not
  /// part of this source and is not reproduced: every sub-logic fails, so no serial validates and
  /// the licence check stays in force.
  /// </summary>
  internal static byte[] coreLogicSerial(byte[] hash, int subLogic)
  {
    // hash is not read. The result is whatever fail2 gives for a message that names the sub-logic
    // number.
    return fail2<byte[]>("coreLogicSerial: sub-logic " + subLogic.ToString() + " is not part of this source");
  }

  /// <summary>
  /// Keeps the bytes at odd positions (inPosizDispari).
  /// </summary>
  [Serializable]
  internal sealed class IndexedOptionMapper : OptimizedClosures.FSharpFunc<int, byte, FSharpOption<byte>>
  {
    [DebuggerNonUserCode]
    internal IndexedOptionMapper()
    {
    }

    /// <summary>
    /// Keeps an element only when its index is odd. For indices 0 to 3 holding a, b, c, d, it gives
    /// None, Some b, None, Some d.
    /// </summary>
    public override FSharpOption<byte> Invoke(int i, byte x)
    {
      return i % 2 == 1 ? FSharpOption<byte>.Some(x) : null;
    }
  }

  [Serializable]
  internal sealed class ByteMapper : FSharpFunc<byte, byte>
  {
    [DebuggerNonUserCode]
    internal ByteMapper()
    {
    }

    /// <summary>
    /// Returns each byte as it is.
    /// </summary>
    public override byte Invoke(byte x)
    {
      return x;
    }
  }

  #endregion

  /// <summary>
  /// One step of a generated sequence that maps the items of src. The states are 0 (not started),
  /// 1 (enumerator made), 2 (an item given) and 3 (finished); a finished sequence gives no item.
  /// </summary>
  internal static int seqNext<T, U>(IEnumerable<T> src, ref IEnumerator<T> e, ref int state, ref U current, Func<T, U> map)
  {
    // A state of 1 or 3 on entry falls straight through to the close below and ends the sequence
    // with 0. Only states 0 and 2 try to advance.
    if (state != 3 && state != 1)
    {
      // Only the first step, in state 0, asks src for an enumerator. State 2 resumes the
      // enumerator that is already open.
      if (state != 2)
      {
        e = src.GetEnumerator();
        state = 1;
      }
      // An item sets state 2 and current and returns 1, so that the caller hands current out. Over
      // a two-item list, three calls return 1, 1 and then 0, and the third call also closes.
      if (e.MoveNext())
      {
        state = 2;
        current = map(e.Current);
        return 1;
      }
    }
    // Reached when the items run out or when the state may not advance. The enumerator is disposed
    // as soon as the last item has been read.
    seqClose(ref e, ref state, ref current);
    return 0;
  }

  /// <summary>
  /// Finishes a generated sequence: it drops and disposes its enumerator.
  /// </summary>
  internal static void seqClose<T, U>(ref IEnumerator<T> e, ref int state, ref U current)
  {
    // The enumerator is detached and the state set to 3 before Dispose runs. A later close, or a
    // next step after a Dispose that throws, then finds a finished sequence and not the old
    // enumerator.
    IEnumerator<T> en = e;
    e = null;
    state = 3;
    current = default(U);
    LanguagePrimitives.IntrinsicFunctions.Dispose(en);
  }

  /// <summary>
  /// The tabbles of a combo formula, in order.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class PhTabblesOfTabblesWithInitData : GeneratedSequenceBase<phTabble>
  {
    /// <summary>
    /// The list that the sequence walks; it is kept for every fresh enumeration.
    /// </summary>
    public FSharpList<logicalTabbleWithInitData> item;
    public IEnumerator<logicalTabbleWithInitData> @enum;
    /// <summary>
    /// Holds the 0 to 3 states that seqNext and seqClose use.
    /// </summary>
    public int State;
    public phTabble current;

    public PhTabblesOfTabblesWithInitData(FSharpList<logicalTabbleWithInitData> item, IEnumerator<logicalTabbleWithInitData> @enum, int pc, phTabble current)
    {
      this.item = item;
      this.@enum = @enum;
      this.State = pc;
      this.current = current;
    }

    /// <summary>
    /// Each item gives its ltiLt. next is never set, so the sequence yields only through current.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<phTabble> next) => seqNext(item, ref @enum, ref State, ref current, x => x.ltiLt);

    public override void Close() => seqClose(ref @enum, ref State, ref current);

    /// <summary>
    /// True while an enumerator may be open, in states 1 and 2, which are the only states that need
    /// a close.
    /// </summary>
    public override bool CheckClose => State != 0 && State != 3;

    public override phTabble LastGenerated => current;

    /// <summary>
    /// Each new enumeration starts in state 0 with no enumerator and shares only the list, so two
    /// enumerations of one sequence run independently.
    /// </summary>
    public override IEnumerator<phTabble> GetFreshEnumerator() => new PhTabblesOfTabblesWithInitData(item, null, 0, null);
  }

  public sealed partial class userData
  {
    /// <summary>
    /// Orders userData over all its instance fields through reflection. obj is passed without a
    /// cast, and a null obj makes this value sort after it.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => structCompare(this, obj, comp);

    public int GetHashCode(IEqualityComparer comp) => structHash(this, comp);

    public bool Equals(object obj, IEqualityComparer comp) => structEquals(this, obj, comp);

    /// <summary>
    /// Uses ER equality, under which NaN equals NaN.
    /// </summary>
    public bool Equals(userData obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
  }

  public sealed partial class initTabbleElementData
  {
    /// <summary>
    /// The arguments are stored in the order given. Equality, hashing and comparison follow the
    /// order in which the class declares these fields, not the order of the constructor's
    /// parameters.
    /// </summary>
    public initTabbleElementData(string uiuName, FSharpOption<string> optionalText1, bool uiuImgHandVisible, bool assume_is_already_tagged_if_has_atid, color uiuTextColor, bool uiuIsUnwatchedDir, FSharpOption<string> uiuOwnerName, bool assume_need_save, FSharpOption<int> optionalNumber)
    {
      this.uiuNameValue = uiuName;
      this.optionalText1 = optionalText1;
      this.flag1 = uiuImgHandVisible;
      this.flag2 = assume_is_already_tagged_if_has_atid;
      this.colorValue = uiuTextColor;
      this.flag3 = uiuIsUnwatchedDir;
      this.optionalText2 = uiuOwnerName;
      this.flag4 = assume_need_save;
      this.optionalNumber = optionalNumber;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool uiuImgHandVisible { get { return this.flag1; } }

    /// <summary>
    /// Gives back the constructor's assume_is_already_tagged_if_has_atid argument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool uiuIsInDb { get { return this.flag2; } }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public color uiuTextColor { get { return this.colorValue; } }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool uiuIsUnwatchedDir { get { return this.flag3; } }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<string> uiuOwnerName { get { return this.optionalText2; } }

    public int CompareTo(initTabbleElementData obj) => structCompare(this, obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// An obj of another class throws InvalidCastException. A null obj passes the cast, and the
    /// result is 1.
    /// </summary>
    public int CompareTo(object obj) => structCompare(this, (initTabbleElementData) obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => structCompare(this, (initTabbleElementData) obj, comp);

    public int GetHashCode(IEqualityComparer comp) => structHash(this, comp);

    public sealed override int GetHashCode() => structHash(this, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => structEquals(this, obj, comp);

    public bool Equals(initTabbleElementData obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
  }

  public abstract partial class labParentsForMoving
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly labParentsForMoving _unique_LpNotAvailable = new _LpNotAvailable();

    [DebuggerNonUserCode]
    internal labParentsForMoving()
    {
    }

    public static labParentsForMoving LpNotAvailable
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get { return _unique_LpNotAvailable; }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static labParentsForMoving NewLpSingleLab(phTag item)
    {
      return new LpSingleLab(item);
    }

    /// <summary>
    /// The case number that structCompare reads: LpSingleLab is 2, ListParent is 1 and any other
    /// case is 0. So LpNotAvailable sorts before a ListParent, which sorts before an LpSingleLab.
    /// </summary>
    public int Tag => this is LpSingleLab ? 2 : (this is ListParent ? 1 : 0);

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Formats the value with the %+0.8A pattern for the debugger's display.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<labParentsForMoving, string>>(new PrintfFormat<FSharpFunc<labParentsForMoving, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public int CompareTo(labParentsForMoving obj) => structCompare(this, obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => structCompare(this, (labParentsForMoving) obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => structCompare(this, (labParentsForMoving) obj, comp);

    public int GetHashCode(IEqualityComparer comp) => structHash(this, comp);

    public sealed override int GetHashCode() => structHash(this, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => structEquals(this, obj, comp);

    public bool Equals(labParentsForMoving obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class taskTagFolder
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<phTag> labels;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal fileInDbFormat folder;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime timeCreated;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ProgressBar pb;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isTagging;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string onlyFilesWithNameContains;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string onlyFileWithExt;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool fromFolderNames;

    /// <summary>
    /// Stores the eight arguments in the fields of the same order.
    /// </summary>
    public taskTagFolder(FSharpList<phTag> taLabels, fileInDbFormat taFolder, DateTime taTimeCreated, ProgressBar taPb, bool taIsTagging, string taOnlyFilesWithNameContains, string taOnlyFileWithExt, bool taFromFolderNames)
    {
      this.labels = taLabels;
      this.folder = taFolder;
      this.timeCreated = taTimeCreated;
      this.pb = taPb;
      this.isTagging = taIsTagging;
      this.onlyFilesWithNameContains = taOnlyFilesWithNameContains;
      this.onlyFileWithExt = taOnlyFileWithExt;
      this.fromFolderNames = taFromFolderNames;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public fileInDbFormat taFolder { get { return this.folder; } }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ProgressBar taPb { get { return this.pb; } }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string taOnlyFilesWithNameContains { get { return this.onlyFilesWithNameContains; } }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public string taOnlyFileWithExt { get { return this.onlyFileWithExt; } }

    /// <summary>
    /// Hashing and equality walk all eight fields, the creation time and the progress bar included.
    /// Two tasks are equal only when they also share the same time and the same ProgressBar object,
    /// and the record offers no ordering.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => structHash(this, comp);

    public sealed override int GetHashCode() => structHash(this, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => structEquals(this, obj, comp);

    public bool Equals(taskTagFolder obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
  }

  /// <summary>
  /// The record that the resync-files task carries: the progress bar it reports into and whether
  /// the user started it by applying a rule.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class taskResyncFiles
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ProgressBar pb;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool userPressedApplyRule;

    /// <summary>
    /// Stores the progress bar and the apply-rule flag as given.
    /// </summary>
    public taskResyncFiles(ProgressBar tarPb, bool tarUserPressedApplyRule)
    {
      this.pb = tarPb;
      this.userPressedApplyRule = tarUserPressedApplyRule;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ProgressBar tarPb { get { return this.pb; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool tarUserPressedApplyRule { get { return this.userPressedApplyRule; } }

    /// <summary>
    /// Hashing and equality cover both fields, so two tasks are equal only when they report into
    /// the same ProgressBar object and agree on the flag.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => structHash(this, comp);

    public override int GetHashCode() => structHash(this, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => structEquals(this, obj, comp);

    public override bool Equals(object obj) => structEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer);
  }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

// The members that the other parts of Tabbles_decl call or declare and that no copy holds: the
// structural equality and comparison of records and unions, written as F# generates them (field by
// field, in declaration order), the helpers that those members hand their remaining fields to, and
// the closures and steps of the serial check.
public static partial class Tabbles_decl
{
  // Folds one field hash into the running hash, the step every generated GetHashCode uses.
  private static int fold(int num, int h)
  {
    return -1640531527 + (h + ((num << 6) + (num >> 2)));
  }

  private static int compareBool(bool x, bool y)
  {
    // false sorts before true.
    return (x ? 1 : 0) < (y ? 1 : 0) ? -1 : ((x ? 1 : 0) > (y ? 1 : 0) ? 1 : 0);
  }

  #region helpers for the remaining fields

  internal static int jd(ruPattern @this, ruPattern obj, Unit unitVar)
  {
    int c;
    if ((c = compareBool(@this._rpnWholeWord, obj._rpnWholeWord)) != 0) return c;
    if ((c = compareBool(@this._rpnSearchInPath, obj._rpnSearchInPath)) != 0) return c;
    if ((c = compareBool(@this._rpnSearchInName, obj._rpnSearchInName)) != 0) return c;
    return compareBool(@this._rpnSearchInContent, obj._rpnSearchInContent);
  }

  internal static int je(ruPattern @this, ruPattern obj, Unit unitVar)
  {
    return jd(@this, obj, unitVar);
  }

  internal static bool jf(logicalRule @this, logicalRule obj, IEqualityComparer comp, Unit unitVar)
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

  internal static bool jg(logicalRule @this, logicalRule obj, Unit unitVar)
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

  internal static int jh(xmlRule @this, xmlRule obj, Unit unitVar)
  {
    return ji(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  internal static int ji(IComparer comp, xmlRule @this, xmlRule obj, Unit unitVar)
  {
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.EndLine, obj.EndLine)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.StartColumn, obj.StartColumn)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.EndColumn, obj.EndColumn)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.StartOffset, obj.StartOffset)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.EndOffset, obj.EndOffset);
  }

  internal static int jj(color @this, color obj, Unit unitVar)
  {
    return jk(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  internal static int jk(IComparer comp, color @this, color obj, Unit unitVar)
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

  internal static int CompareUrlDataRestWithComparer(IComparer comp, url_data @this, url_data obj, Unit unitVar)
  {
    int c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.usageCount, obj.usageCount)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.lastUsageTime, obj.lastUsageTime)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.tabbles, obj.tabbles)) != 0) return c;
    if ((c = GenericComparisonWithComparerIntrinsic(comp, @this.lastModificationDate, obj.lastModificationDate)) != 0) return c;
    return GenericComparisonWithComparerIntrinsic(comp, @this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
  }

  internal static int CompareCommentRest(ctComment @this, ctComment obj, int num, Unit unitVar)
  {
    return CompareCommentRestWith(LanguagePrimitives.GenericComparer, @this, obj, num, unitVar);
  }

  /// <summary>
  /// num is the username comparison, already known not to be negative.
  /// </summary>
  internal static int CompareCommentRestWith(IComparer comp, ctComment @this, ctComment obj, int num, Unit unitVar)
  {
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
  internal static int ju(userData @this, userData obj, Unit unitVar)
  {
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

  internal static bool kd(suggestedTabblesComputationResult @this, suggestedTabblesComputationResult obj, IEqualityComparer comp, Unit unitVar)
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

  internal static bool kf(suggestedTabblesComputationResultSerializable @this, suggestedTabblesComputationResultSerializable obj, IEqualityComparer comp, Unit unitVar)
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
    int i = s.IndexOf('-');
    if (i < 0)
      return null;
    return FSharpOption<Tuple<string, string>>.Some(new Tuple<string, string>(s.Substring(0, i), s.Substring(i + 1)));
  }

  /// <summary>
  /// rest is the serial after its format field; its first field is the edition code.
  /// </summary>
  internal static serial_parse_result kx(string ser, string ver_serial, string rest, FSharpFunc<string, FSharpFunc<tabbles_version_you_have_bought_partial, FSharpFunc<string, FSharpFunc<string, serial_parse_result>>>> contSp)
  {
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

    public override byte Invoke(byte x)
    {
      return x;
    }
  }

  #endregion

  /// <summary>
  /// The tabbles of a combo formula, in order.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ed : GeneratedSequenceBase<phTabble>
  {
    public FSharpList<logicalTabbleWithInitData> item;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<logicalTabbleWithInitData> @enum;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int State;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public phTabble current;

    public ed(FSharpList<logicalTabbleWithInitData> item, IEnumerator<logicalTabbleWithInitData> @enum, int pc, phTabble current)
    {
      this.item = item;
      this.@enum = @enum;
      this.State = pc;
      this.current = current;
    }

    public override int GenerateNext(ref IEnumerable<phTabble> next)
    {
      if (this.State == 3)
      {
        this.current = null;
        return 0;
      }
      if (this.State != 1)
      {
        if (this.State != 2)
        {
          this.@enum = ((IEnumerable<logicalTabbleWithInitData>) this.item).GetEnumerator();
          this.State = 1;
        }
        if (this.@enum.MoveNext())
        {
          this.State = 2;
          this.current = this.@enum.Current.ltiLt;
          return 1;
        }
      }
      LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<logicalTabbleWithInitData>>(this.@enum);
      this.@enum = null;
      this.State = 3;
      this.current = null;
      return 0;
    }

    public override void Close()
    {
      Exception exception = null;
      while (this.State != 3)
      {
        try
        {
          if (this.State != 0)
          {
            this.State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<logicalTabbleWithInitData>>(this.@enum);
          }
          this.State = 3;
          this.current = null;
        }
        catch (Exception exception2)
        {
          exception = exception2 is RuntimeWrappedException ? (Exception) ((RuntimeWrappedException) exception2).WrappedException : exception2;
        }
      }
      if (exception != null)
      {
        throw exception;
      }
    }

    public override bool CheckClose
    {
      get
      {
        return this.State != 0 && this.State != 3;
      }
    }

    public override phTabble LastGenerated
    {
      [DebuggerNonUserCode]
      get
      {
        return this.current;
      }
    }

    [DebuggerNonUserCode]
    public override IEnumerator<phTabble> GetFreshEnumerator()
    {
      return new ed(this.item, null, 0, null);
    }
  }

  public sealed partial class userData
  {
    public int CompareTo(object obj, IComparer comp)
    {
      userData that = (userData) obj;
      if (that == null)
        return 1;
      int c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.userId, that.userId)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.workspaceTabble, that.workspaceTabble)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.favoritesTabble, that.favoritesTabble)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.computerTabble, that.computerTabble)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.generalColor, that.generalColor)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.workspaceTag, that.workspaceTag)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.computerTag, that.computerTag)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.favoritesTag, that.favoritesTag)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.generalColorId, that.generalColorId)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.computerColorId, that.computerColorId)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.organizationId, that.organizationId)) != 0) return c;
      if ((c = string.CompareOrdinal(this.userName, that.userName)) != 0) return c;
      if ((c = string.CompareOrdinal(this.password, that.password)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.dto, that.dto)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.license, that.license)) != 0) return c;
      if ((c = compareBool(this.specialOverlayEnabled, that.specialOverlayEnabled)) != 0) return c;
      return ju(this, that, null);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag3OwnerId));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag2OwnerId));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag1OwnerId));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag0OwnerId));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.sharedDataFolder));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag3Name));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag2Name));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag1Name));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.confidTag0Name));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.thumbCacheFolder));
      num = fold(num, this.thumbCacheEnabled ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.dbVersion));
      num = fold(num, this.isSuperuser ? 1 : 0);
      num = fold(num, this.specialOverlayEnabled ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.license));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.dto));
      num = fold(num, this.password != null ? this.password.GetHashCode() : 0);
      num = fold(num, this.userName != null ? this.userName.GetHashCode() : 0);
      num = fold(num, this.organizationId);
      num = fold(num, this.computerColorId);
      num = fold(num, this.generalColorId);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.favoritesTag));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.computerTag));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.workspaceTag));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.generalColor));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.computerTabble));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.favoritesTabble));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.workspaceTabble));
      return fold(num, this.userId);
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      userData that = obj as userData;
      return that != null
        && this.userId == that.userId
        && GenericEqualityWithComparerIntrinsic(comp, this.workspaceTabble, that.workspaceTabble)
        && GenericEqualityWithComparerIntrinsic(comp, this.favoritesTabble, that.favoritesTabble)
        && GenericEqualityWithComparerIntrinsic(comp, this.computerTabble, that.computerTabble)
        && GenericEqualityWithComparerIntrinsic(comp, this.generalColor, that.generalColor)
        && GenericEqualityWithComparerIntrinsic(comp, this.workspaceTag, that.workspaceTag)
        && GenericEqualityWithComparerIntrinsic(comp, this.computerTag, that.computerTag)
        && GenericEqualityWithComparerIntrinsic(comp, this.favoritesTag, that.favoritesTag)
        && this.generalColorId == that.generalColorId
        && this.computerColorId == that.computerColorId
        && this.organizationId == that.organizationId
        && string.Equals(this.userName, that.userName)
        && string.Equals(this.password, that.password)
        && GenericEqualityWithComparerIntrinsic(comp, this.dto, that.dto)
        && GenericEqualityWithComparerIntrinsic(comp, this.license, that.license)
        && this.specialOverlayEnabled == that.specialOverlayEnabled
        && this.isSuperuser == that.isSuperuser
        && GenericEqualityWithComparerIntrinsic(comp, this.dbVersion, that.dbVersion)
        && this.thumbCacheEnabled == that.thumbCacheEnabled
        && GenericEqualityWithComparerIntrinsic(comp, this.thumbCacheFolder, that.thumbCacheFolder)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag0Name, that.confidTag0Name)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag1Name, that.confidTag1Name)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag2Name, that.confidTag2Name)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag3Name, that.confidTag3Name)
        && GenericEqualityWithComparerIntrinsic(comp, this.sharedDataFolder, that.sharedDataFolder)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag0OwnerId, that.confidTag0OwnerId)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag1OwnerId, that.confidTag1OwnerId)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag2OwnerId, that.confidTag2OwnerId)
        && GenericEqualityWithComparerIntrinsic(comp, this.confidTag3OwnerId, that.confidTag3OwnerId);
    }

    public bool Equals(userData obj)
    {
      return obj != null
        && this.userId == obj.userId
        && GenericEqualityERIntrinsic(this.workspaceTabble, obj.workspaceTabble)
        && GenericEqualityERIntrinsic(this.favoritesTabble, obj.favoritesTabble)
        && GenericEqualityERIntrinsic(this.computerTabble, obj.computerTabble)
        && GenericEqualityERIntrinsic(this.generalColor, obj.generalColor)
        && GenericEqualityERIntrinsic(this.workspaceTag, obj.workspaceTag)
        && GenericEqualityERIntrinsic(this.computerTag, obj.computerTag)
        && GenericEqualityERIntrinsic(this.favoritesTag, obj.favoritesTag)
        && this.generalColorId == obj.generalColorId
        && this.computerColorId == obj.computerColorId
        && this.organizationId == obj.organizationId
        && string.Equals(this.userName, obj.userName)
        && string.Equals(this.password, obj.password)
        && GenericEqualityERIntrinsic(this.dto, obj.dto)
        && GenericEqualityERIntrinsic(this.license, obj.license)
        && this.specialOverlayEnabled == obj.specialOverlayEnabled
        && this.isSuperuser == obj.isSuperuser
        && GenericEqualityERIntrinsic(this.dbVersion, obj.dbVersion)
        && this.thumbCacheEnabled == obj.thumbCacheEnabled
        && GenericEqualityERIntrinsic(this.thumbCacheFolder, obj.thumbCacheFolder)
        && GenericEqualityERIntrinsic(this.confidTag0Name, obj.confidTag0Name)
        && GenericEqualityERIntrinsic(this.confidTag1Name, obj.confidTag1Name)
        && GenericEqualityERIntrinsic(this.confidTag2Name, obj.confidTag2Name)
        && GenericEqualityERIntrinsic(this.confidTag3Name, obj.confidTag3Name)
        && GenericEqualityERIntrinsic(this.sharedDataFolder, obj.sharedDataFolder)
        && GenericEqualityERIntrinsic(this.confidTag0OwnerId, obj.confidTag0OwnerId)
        && GenericEqualityERIntrinsic(this.confidTag1OwnerId, obj.confidTag1OwnerId)
        && GenericEqualityERIntrinsic(this.confidTag2OwnerId, obj.confidTag2OwnerId)
        && GenericEqualityERIntrinsic(this.confidTag3OwnerId, obj.confidTag3OwnerId);
    }

    public sealed override bool Equals(object obj)
    {
      return this.Equals(obj as userData);
    }
  }

  public sealed partial class initTabbleElementData
  {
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

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool uiuIsInDb { get { return this.flag2; } }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public color uiuTextColor { get { return this.colorValue; } }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool uiuIsUnwatchedDir { get { return this.flag3; } }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<string> uiuOwnerName { get { return this.optionalText2; } }

    public int CompareTo(initTabbleElementData obj)
    {
      return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((initTabbleElementData) obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      initTabbleElementData that = (initTabbleElementData) obj;
      if (that == null)
        return 1;
      int c;
      if ((c = string.CompareOrdinal(this.uiuNameValue, that.uiuNameValue)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.optionalText1, that.optionalText1)) != 0) return c;
      if ((c = compareBool(this.flag1, that.flag1)) != 0) return c;
      if ((c = compareBool(this.flag2, that.flag2)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.colorValue, that.colorValue)) != 0) return c;
      if ((c = compareBool(this.flag3, that.flag3)) != 0) return c;
      if ((c = GenericComparisonWithComparerIntrinsic(comp, this.optionalText2, that.optionalText2)) != 0) return c;
      if ((c = compareBool(this.flag4, that.flag4)) != 0) return c;
      return GenericComparisonWithComparerIntrinsic(comp, this.optionalNumber, that.optionalNumber);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.optionalNumber));
      num = fold(num, this.flag4 ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.optionalText2));
      num = fold(num, this.flag3 ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.colorValue));
      num = fold(num, this.flag2 ? 1 : 0);
      num = fold(num, this.flag1 ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.optionalText1));
      return fold(num, this.uiuNameValue != null ? this.uiuNameValue.GetHashCode() : 0);
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      initTabbleElementData that = obj as initTabbleElementData;
      return that != null
        && string.Equals(this.uiuNameValue, that.uiuNameValue)
        && GenericEqualityWithComparerIntrinsic(comp, this.optionalText1, that.optionalText1)
        && this.flag1 == that.flag1
        && this.flag2 == that.flag2
        && GenericEqualityWithComparerIntrinsic(comp, this.colorValue, that.colorValue)
        && this.flag3 == that.flag3
        && GenericEqualityWithComparerIntrinsic(comp, this.optionalText2, that.optionalText2)
        && this.flag4 == that.flag4
        && GenericEqualityWithComparerIntrinsic(comp, this.optionalNumber, that.optionalNumber);
    }

    public bool Equals(initTabbleElementData obj)
    {
      return obj != null
        && string.Equals(this.uiuNameValue, obj.uiuNameValue)
        && GenericEqualityERIntrinsic(this.optionalText1, obj.optionalText1)
        && this.flag1 == obj.flag1
        && this.flag2 == obj.flag2
        && GenericEqualityERIntrinsic(this.colorValue, obj.colorValue)
        && this.flag3 == obj.flag3
        && GenericEqualityERIntrinsic(this.optionalText2, obj.optionalText2)
        && this.flag4 == obj.flag4
        && GenericEqualityERIntrinsic(this.optionalNumber, obj.optionalNumber);
    }

    public sealed override bool Equals(object obj)
    {
      return this.Equals(obj as initTabbleElementData);
    }
  }

  public abstract partial class labParentsForMoving
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly labParentsForMoving _unique_LpNotAvailable = new _LpNotAvailable();

    [DebuggerNonUserCode]
    internal labParentsForMoving()
    {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get { return this is LpSingleLab ? 2 : (this is ListParent ? 1 : 0); }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<labParentsForMoving, string>>(new PrintfFormat<FSharpFunc<labParentsForMoving, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public int CompareTo(labParentsForMoving obj)
    {
      return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((labParentsForMoving) obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      labParentsForMoving that = (labParentsForMoving) obj;
      if (that == null)
        return 1;
      if (this.Tag != that.Tag)
        return this.Tag - that.Tag;
      if (this is ListParent)
        return GenericComparisonWithComparerIntrinsic(comp, ((ListParent) this).item, ((ListParent) that).item);
      if (this is LpSingleLab)
        return GenericComparisonWithComparerIntrinsic(comp, ((LpSingleLab) this).item, ((LpSingleLab) that).item);
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is ListParent)
        return fold(1, GenericHashWithComparerIntrinsic(comp, ((ListParent) this).item));
      if (this is LpSingleLab)
        return fold(2, GenericHashWithComparerIntrinsic(comp, ((LpSingleLab) this).item));
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      labParentsForMoving that = obj as labParentsForMoving;
      if (that == null || this.Tag != that.Tag)
        return false;
      if (this is ListParent)
        return GenericEqualityWithComparerIntrinsic(comp, ((ListParent) this).item, ((ListParent) that).item);
      if (this is LpSingleLab)
        return GenericEqualityWithComparerIntrinsic(comp, ((LpSingleLab) this).item, ((LpSingleLab) that).item);
      return true;
    }

    public bool Equals(labParentsForMoving obj)
    {
      if (obj == null || this.Tag != obj.Tag)
        return false;
      if (this is ListParent)
        return GenericEqualityERIntrinsic(((ListParent) this).item, ((ListParent) obj).item);
      if (this is LpSingleLab)
        return GenericEqualityERIntrinsic(((LpSingleLab) this).item, ((LpSingleLab) obj).item);
      return true;
    }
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

    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = fold(num, this.fromFolderNames ? 1 : 0);
      num = fold(num, this.onlyFileWithExt != null ? this.onlyFileWithExt.GetHashCode() : 0);
      num = fold(num, this.onlyFilesWithNameContains != null ? this.onlyFilesWithNameContains.GetHashCode() : 0);
      num = fold(num, this.isTagging ? 1 : 0);
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.pb));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.timeCreated));
      num = fold(num, GenericHashWithComparerIntrinsic(comp, this.folder));
      return fold(num, GenericHashWithComparerIntrinsic(comp, this.labels));
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      taskTagFolder that = obj as taskTagFolder;
      return that != null
        && GenericEqualityWithComparerIntrinsic(comp, this.labels, that.labels)
        && GenericEqualityWithComparerIntrinsic(comp, this.folder, that.folder)
        && GenericEqualityWithComparerIntrinsic(comp, this.timeCreated, that.timeCreated)
        && GenericEqualityWithComparerIntrinsic(comp, this.pb, that.pb)
        && this.isTagging == that.isTagging
        && string.Equals(this.onlyFilesWithNameContains, that.onlyFilesWithNameContains)
        && string.Equals(this.onlyFileWithExt, that.onlyFileWithExt)
        && this.fromFolderNames == that.fromFolderNames;
    }

    public bool Equals(taskTagFolder obj)
    {
      return obj != null
        && GenericEqualityERIntrinsic(this.labels, obj.labels)
        && GenericEqualityERIntrinsic(this.folder, obj.folder)
        && GenericEqualityERIntrinsic(this.timeCreated, obj.timeCreated)
        && GenericEqualityERIntrinsic(this.pb, obj.pb)
        && this.isTagging == obj.isTagging
        && string.Equals(this.onlyFilesWithNameContains, obj.onlyFilesWithNameContains)
        && string.Equals(this.onlyFileWithExt, obj.onlyFileWithExt)
        && this.fromFolderNames == obj.fromFolderNames;
    }
  }

  /// <summary>
  /// The record that the resync-files task carries: the progress bar it reports into and whether
  /// the user started it by applying a rule.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class taskResyncFiles : IEquatable<taskResyncFiles>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ProgressBar pb;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool userPressedApplyRule;

    public taskResyncFiles(ProgressBar tarPb, bool tarUserPressedApplyRule)
    {
      this.pb = tarPb;
      this.userPressedApplyRule = tarUserPressedApplyRule;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ProgressBar tarPb { get { return this.pb; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool tarUserPressedApplyRule { get { return this.userPressedApplyRule; } }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<taskResyncFiles, string>>(new PrintfFormat<FSharpFunc<taskResyncFiles, string>, Unit, string, string, taskResyncFiles>("%+A")).Invoke(this);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = fold(num, this.userPressedApplyRule ? 1 : 0);
      return fold(num, GenericHashWithComparerIntrinsic(comp, this.pb));
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      taskResyncFiles that = obj as taskResyncFiles;
      return that != null
        && GenericEqualityWithComparerIntrinsic(comp, this.pb, that.pb)
        && this.userPressedApplyRule == that.userPressedApplyRule;
    }

    public bool Equals(taskResyncFiles obj)
    {
      return obj != null
        && GenericEqualityERIntrinsic(this.pb, obj.pb)
        && this.userPressedApplyRule == obj.userPressedApplyRule;
    }

    public sealed override bool Equals(object obj)
    {
      return this.Equals(obj as taskResyncFiles);
    }
  }
}

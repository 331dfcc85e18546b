/*
 * Supplies structural hash and equality routines for the purchased-version union, the taskRules
 * record and the suggested-tabbles result, plus a helper that hands a URL to the operating system.
 * Every hash uses one fold step, new = -1640531527 + (fieldHash + (old << 6) + (old >> 2)),
 * applied once per field in a fixed order from a seed. For the union, the seed is the case tag and
 * only the single payload is folded. This keeps the tag in the hash even when two cases carry the
 * same payload. The equality routines switch on the left operand's tag and cast the right operand
 * to that same case, so callers pair only values of matching tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
  /// <summary>
  /// Hashes a version value from its tag and its one payload. String payloads use
  /// string.GetHashCode, and a null string contributes 0. The two free cases hash their optional
  /// date through comp.
  /// </summary>
  internal static int GetVersionHashCode(IEqualityComparer comp, tabbles_version_you_have_bought_partial _this, Unit unitVar) {
    int a;
    // Each tag number selects one case class, and the branch casts _this to it. The cast is valid
    // only because the tag identifies the runtime class.
    switch (_this.Tag) {
    case 1: {
      var corporateV4 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v4)_this;
      // The tag seeds the fold. With a = 1, (a << 6) + (a >> 2) is 64 + 0 = 64, so the hash is
      // -1640531527 + serialHash + 64.
      a = 1;
      return -1640531527 + ((corporateV4._serial != null ? corporateV4._serial.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 2: {
      var businessV4 = (tabbles_version_you_have_bought_partial.Tvp_business_v4)_this;
      a = 2;
      return -1640531527 + ((businessV4._serial != null ? businessV4._serial.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 3: {
      var studentV4 = (tabbles_version_you_have_bought_partial.Tvp_student_v4)_this;
      a = 3;
      return -1640531527 + ((studentV4.item != null ? studentV4.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 4: {
      var homeV4 = (tabbles_version_you_have_bought_partial.Tvp_home_v4)_this;
      a = 4;
      return -1640531527 + ((homeV4.item != null ? homeV4.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 5: {
      var basicNewV4 = (tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)_this;
      a = 5;
      return -1640531527 + ((basicNewV4.item != null ? basicNewV4.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 6: {
      var corporateV5 = (tabbles_version_you_have_bought_partial.Tvp_corporate_v5)_this;
      a = 6;
      return -1640531527 + ((corporateV5.item != null ? corporateV5.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 7: {
      var proV5 = (tabbles_version_you_have_bought_partial.Tvp_pro_v5)_this;
      a = 7;
      return -1640531527 + ((proV5.item != null ? proV5.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 8: {
      var basicV5 = (tabbles_version_you_have_bought_partial.Tvp_basic_v5)_this;
      a = 8;
      return -1640531527 + ((basicV5.item != null ? basicV5.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 9: {
      var studentV5 = (tabbles_version_you_have_bought_partial.Tvp_student_v5)_this;
      a = 9;
      return -1640531527 + ((studentV5.item != null ? studentV5.item.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 10: {
      var corporate = (tabbles_version_you_have_bought_partial.Cvp_corporate)_this;
      a = 10;
      return -1640531527 + ((corporate._serial != null ? corporate._serial.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 11: {
      var business = (tabbles_version_you_have_bought_partial.Cvp_business)_this;
      a = 11;
      return -1640531527 + ((business._serial != null ? business._serial.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 12: {
      var basic = (tabbles_version_you_have_bought_partial.Cvp_basic)_this;
      a = 12;
      return -1640531527 + ((basic._serial != null ? basic._serial.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    }
    case 13: {
      var cvpFree = (tabbles_version_you_have_bought_partial.Cvp_free)_this;
      // With a = 13 the tag term is 832 + 3 = 835. The optional date is hashed through comp rather
      // than its own GetHashCode, so the caller's comparer decides how it is treated.
      a = 13;
      return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, cvpFree.item) + ((a << 6) + (a >> 2)));
    }
    // Tag 0 lands here and is cast to Tvp_free. With a = 0 the tag term is 0, so the hash reduces
    // to the constant plus the hash of the optional date.
    default: {
      var q = (tabbles_version_you_have_bought_partial.Tvp_free)_this;
      a = 0;
      return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, q.item) + ((a << 6) + (a >> 2)));
    }
    }
  }

  /// <summary>
  /// Compares two version values case by case. Only _this.Tag is examined, and that is then cast to
  /// the same case class, so both arguments must carry the same tag. A mismatched pair fails at the
  /// cast with InvalidCastException. String payloads use static string.Equals, which is ordinal and
  /// treats two nulls as equal. comp is consulted only for the two free cases.
  /// </summary>
  internal static bool VersionEqualsWithComparer(tabbles_version_you_have_bought_partial _this, tabbles_version_you_have_bought_partial that, IEqualityComparer comp, Unit unitVar) {
    switch (_this.Tag) {
    case 1:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_corporate_v4)_this)._serial, ((tabbles_version_you_have_bought_partial.Tvp_corporate_v4)that)._serial);
    case 2:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_business_v4)_this)._serial, ((tabbles_version_you_have_bought_partial.Tvp_business_v4)that)._serial);
    case 3:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_student_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_student_v4)that).item);
    case 4:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_home_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_home_v4)that).item);
    case 5:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)that).item);
    case 6:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_corporate_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_corporate_v5)that).item);
    case 7:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_pro_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_pro_v5)that).item);
    case 8:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_basic_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_basic_v5)that).item);
    case 9:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_student_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_student_v5)that).item);
    case 10:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_corporate)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_corporate)that)._serial);
    case 11:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_business)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_business)that)._serial);
    case 12:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_basic)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_basic)that)._serial);
    // The free cases hold an optional DateTime. F# generic equality compares the options through
    // comp, so two absent dates count as equal.
    case 13:
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, ((tabbles_version_you_have_bought_partial.Cvp_free)_this).item, ((tabbles_version_you_have_bought_partial.Cvp_free)that).item);
    default:
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, ((tabbles_version_you_have_bought_partial.Tvp_free)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_free)that).item);
    }
  }

  /// <summary>
  /// Uses the same per-case comparison and the same matching-tag precondition as
  /// VersionEqualsWithComparer, but takes no comparer. For the free cases it uses F#'s default
  /// equivalence-relation equality on the optional date. Both routines compare exactly the payload
  /// that GetVersionHashCode hashes, which keeps equal values hashing alike.
  /// </summary>
  internal static bool VersionEqualsDefault(tabbles_version_you_have_bought_partial _this, tabbles_version_you_have_bought_partial obj, Unit unitVar) {
    switch (_this.Tag) {
    case 1:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_corporate_v4)_this)._serial, ((tabbles_version_you_have_bought_partial.Tvp_corporate_v4)obj)._serial);
    case 2:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_business_v4)_this)._serial, ((tabbles_version_you_have_bought_partial.Tvp_business_v4)obj)._serial);
    case 3:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_student_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_student_v4)obj).item);
    case 4:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_home_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_home_v4)obj).item);
    case 5:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_basicNew_v4)obj).item);
    case 6:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_corporate_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_corporate_v5)obj).item);
    case 7:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_pro_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_pro_v5)obj).item);
    case 8:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_basic_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_basic_v5)obj).item);
    case 9:
      return string.Equals(((tabbles_version_you_have_bought_partial.Tvp_student_v5)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_student_v5)obj).item);
    case 10:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_corporate)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_corporate)obj)._serial);
    case 11:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_business)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_business)obj)._serial);
    case 12:
      return string.Equals(((tabbles_version_you_have_bought_partial.Cvp_basic)_this)._serial, ((tabbles_version_you_have_bought_partial.Cvp_basic)obj)._serial);
    case 13:
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(((tabbles_version_you_have_bought_partial.Cvp_free)_this).item, ((tabbles_version_you_have_bought_partial.Cvp_free)obj).item);
    default:
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTime>>(((tabbles_version_you_have_bought_partial.Tvp_free)_this).item, ((tabbles_version_you_have_bought_partial.Tvp_free)obj).item);
    }
  }

  /// <summary>
  /// Folds all eight taskRules fields into one hash, starting from 0. It takes them in the order
  /// rh, rg, … ra, the reverse of the order TaskRulesEquals checks them. Changing the step order
  /// changes every hash value produced.
  /// </summary>
  internal static int GetTaskRulesHashCode(IEqualityComparer comp, taskRules _this, Unit unitVar) {
    int a = 0;
    // From a = 0 the shift term is 0, so a becomes -1640531527 plus the comparer-based hash of rh.
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, _this.rh) + ((a << 6) + (a >> 2)));
    // Booleans contribute 1 for true and 0 for false.
    a = -1640531527 + ((_this.rg ? 1 : 0) + ((a << 6) + (a >> 2)));
    a = -1640531527 + ((_this.rf ? 1 : 0) + ((a << 6) + (a >> 2)));
    a = -1640531527 + ((_this.re != null ? _this.re.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, _this.rd) + ((a << 6) + (a >> 2)));
    // rc is an int and is added as its own value, with no separate hash call.
    a = -1640531527 + (_this.rc + ((a << 6) + (a >> 2)));
    a = -1640531527 + ((_this.rb != null ? _this.rb.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    a = -1640531527 + ((_this.ra != null ? _this.ra.GetHashCode() : 0) + ((a << 6) + (a >> 2)));
    return a;
  }

  /// <summary>
  /// Structural equality for taskRules. obj must itself be a taskRules, and null or any other type
  /// gives false. The fields ra, rb, rc, rd, re, rf, rg, rh are then compared in that order,
  /// stopping at the first difference. GetTaskRulesHashCode uses the same eight fields, so equal
  /// records hash alike when the same comp is used.
  /// </summary>
  internal static bool TaskRulesEquals(taskRules _this, object obj, IEqualityComparer comp, Unit unitVar) {
    bool res;
    taskRules _var = obj as taskRules;
    if (_var != null) {
      if (string.Equals(_this.ra, _var.ra)) {
        if (string.Equals(_this.rb, _var.rb)) {
          if (_this.rc == _var.rc) {
            // rd is a DateTime compared through comp, matching how GetTaskRulesHashCode hashes it
            // through comp.
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime>(comp, _this.rd, _var.rd)) {
              if (string.Equals(_this.re, _var.re)) {
                if (_this.rf == _var.rf) {
                  if (_this.rg == _var.rg) {
                    // rh is typed object, so generic comparison through comp decides its equality
                    // rather than a fixed type's Equals.
                    res = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, _this.rh, _var.rh);
                  } else {
                    res = false;
                  }
                } else {
                  res = false;
                }
              } else {
                res = false;
              }
            } else {
              res = false;
            }
          } else {
            res = false;
          }
        } else {
          res = false;
        }
      } else {
        res = false;
      }
    } else {
      res = false;
    }
    return res;
  }

  /// <summary>
  /// Asks the operating system to open url. The F# option result reports the outcome: None (null)
  /// when Process.Start returns without throwing, Some with the exception when it throws. The
  /// started Process object is discarded.
  /// </summary>
  public static FSharpOption<Exception> openUrlInBrowserSafe(string url) {
    try {
      Process process = Process.Start(url);
      return null;
    } catch (Exception e) {
      // A thrown object that is not an Exception arrives wrapped in RuntimeWrappedException. It is
      // unwrapped so the returned option holds what was actually thrown rather than the wrapper.
      Exception ex = e is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)e).WrappedException : e;
      return FSharpOption<Exception>.Some(ex);
    }
  }

  /// <summary>
  /// Folds the eight collection fields of the suggestion result into one hash, each hashed through
  /// comp, starting from 0. The order runs from _stcrTabblesInWs to _stcrChildrenOf, and changing
  /// it changes the hash values produced.
  /// </summary>
  internal static int GetSuggestedTabblesHashCode(IEqualityComparer comp, suggestedTabblesComputationResult _this, Unit unitVar) {
    int a = 0;
    // The seed is 0, so this first step yields -1640531527 plus the comparer hash of
    // _stcrTabblesInWs.
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<phTabble>>(comp, _this._stcrTabblesInWs) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<phTabble, initTabbleElementData>>(comp, _this._stcrInitDataOfTabble) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<phTabble, HashSet<phTabble>>>(comp, _this._stcrChildrenOf2) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<phTabble>>(comp, _this._stcrAllSuggestedNodes2) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<phTabble, HashSet<logicalTabbleWithInitData>>>(comp, _this._stcrParentsOfIncludingWs2) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HashSet<logicalTabbleWithInitData>>(comp, _this._stcrAllSuggestedNodes) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>(comp, _this._stcrParentsOfIncludingWs) + ((a << 6) + (a >> 2)));
    a = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>(comp, _this._stcrChildrenOf) + ((a << 6) + (a >> 2)));
    return a;
  }

}

/*
 * Implements three tagged-union types as plain C# classes: an optional integer (categOpt, with an
 * empty case and a Co_some case), a formula key that holds either one phTabble or an F# list of
 * them, and an enum-like type whose cases are fixed shared instances identified by an integer tag.
 * Each union derives a tag from its runtime subclass. Equality, ordering and hashing compare these
 * tags first and only then compare the carried values. Comparers passed in by the caller are
 * forwarded to the payloads, while the parameterless overloads fall back to the F# generic
 * comparer or equality comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


static public partial class Tabbles_decl
    {
    #region formula keys
    public abstract partial class categOpt : IEquatable<categOpt>, IStructuralEquatable, IComparable<categOpt>, IComparable, IStructuralComparable {
      /// <summary>
      /// Orders the empty case before Co_some, and orders two Co_some values by their integers, so
      /// 3 against 7 gives -1. The passed comparer goes unused because the payload is a plain int.
      /// The cast throws InvalidCastException when obj is not a categOpt.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        categOpt other = (categOpt)obj;
        if (this != null) {
          if (other != null) {
            int thisTag = this is Co_some ? 1 : 0;
            int otherTag = other is Co_some ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is Co_some) {
                int item1 = ((Co_some)this).item;
                int item2 = ((Co_some)other).item;
                if (item1 < item2) {
                  return -1;
                }
                return item1 > item2 ? 1 : 0;
              }
              return 0;
            }
            // With tags 0 and 1 this yields -1 or 1, so any empty value sorts before any Co_some.
            return thisTag - otherTag;
          }
          return 1;
        }
        if (other != null) {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// Mixes the case tag with the payload. For Co_some holding 5, hash starts at 1, (1 &lt;&lt;
      /// 6) + (1 &gt;&gt; 2) is 64, adding 5 gives 69, and adding the constant gives -1640531458.
      /// The empty case hashes to 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int hash = 0;
          Co_some some = this as Co_some;
          if (some != null) {
            hash = 1;
            hash = -1640531527 + (some.item + ((hash << 6) + (hash >> 2)));
            return hash;
          }
          return 0;
        }
        return 0;
      }
      /// <summary>
      /// Uses the F# generic equality comparer so this hash stays consistent with the typed Equals.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(object obj, IEqualityComparer comp) {
        if (this != null) {
          categOpt other = obj as categOpt;
          if (other != null) {
            int thisTag = this is Co_some ? 1 : 0;
            int otherTag = other is Co_some ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is Co_some) {
                return ((Co_some)this).item == ((Co_some)other).item;
              }
              return true;
            }
            return false;
          }
          return false;
        }
        // Reached only when this is null, in which case it is equal only to null.
        return !(obj != null);
      }
      public bool Equals(categOpt obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is Co_some ? 1 : 0;
            int otherTag = obj is Co_some ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is Co_some) {
                return ((Co_some)this).item == ((Co_some)obj).item;
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return !(obj != null);
      }
      /// <summary>
      /// Returns false for null or for an argument of another type; otherwise it defers to the
      /// typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj) {
        categOpt other = obj as categOpt;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
      /// <summary>
      /// Payload-free case; the tag checks treat every instance of it as equal to every other.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _Co_none : categOpt {
        internal _Co_none() {
        }
      }
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Co_some : categOpt {
        /// <summary>
        /// The integer carried by Co_some. It is read-only, so hash and comparison results stay
        /// stable for the object's lifetime.
        /// </summary>
        internal readonly int item;
        internal Co_some(int item) {
          this.item = item;
        }
        public int Item {
          get { return item; }
        }
      }
      }
    /// <summary>
    /// Key that is either a single phTabble (tag 0) or an F# list of phTabble (tag 1). The
    /// constructor is internal, so outside code builds keys through NewFkTabble or NewFkCombo.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class formula_key : IEquatable<formula_key>, IStructuralEquatable, IComparable<formula_key>, IComparable, IStructuralComparable {
      internal formula_key() {
      }
      public static formula_key NewFkTabble(phTabble item) {
        return new FkTabble(item);
      }
      public bool IsFkTabble {
        get { return this is FkTabble; }
      }
      public static formula_key NewFkCombo(FSharpList<phTabble> item) {
        return new FkCombo(item);
      }
      public bool IsFkCombo {
        get { return this is FkCombo; }
      }
      /// <summary>
      /// Returns 0 for FkTabble and 1 for FkCombo. The comparison and equality methods recompute
      /// the same mapping inline, so changing it here alone would make Tag disagree with them.
      /// </summary>
      public int Tag {
        get { return this is FkCombo ? 1 : 0; }
      }
      /// <summary>
      /// Called by the DebuggerDisplay attributes to render the value with F# structured
      /// formatting.
      /// </summary>
      internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<formula_key, string>>(
          new PrintfFormat<FSharpFunc<formula_key, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<formula_key, string>>(
          new PrintfFormat<FSharpFunc<formula_key, string>, Unit, string, string, formula_key>("%+A")).Invoke(this);
      }
      /// <summary>
      /// When the tags match, compares the payloads with the F# generic comparer: FkTabble by
      /// phTabble's structural comparison, and FkCombo by list comparison, which goes element by
      /// element. Different tags return thisTag - otherTag, so every FkTabble sorts before every
      /// FkCombo.
      /// </summary>
      public int CompareTo(formula_key obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is FkCombo ? 1 : 0;
            int otherTag = obj is FkCombo ? 1 : 0;
            if (thisTag == otherTag) {
              IComparer comparer = LanguagePrimitives.GenericComparer;
              if (this is FkTabble) {
                phTabble tabble1 = ((FkTabble)this).item;
                phTabble tabble2 = ((FkTabble)obj).item;
                return tabble1.CompareTo((object)tabble2, comparer);
              }
              FSharpList<phTabble> combo1 = ((FkCombo)this).item;
              FSharpList<phTabble> combo2 = ((FkCombo)obj).item;
              return combo1.CompareTo((object)combo2, comparer);
            }
            return thisTag - otherTag;
          }
          return 1;
        }
        if (obj != null) {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// Casts the argument, so a non-formula_key argument throws InvalidCastException instead of
      /// returning a result.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((formula_key)obj);
      }
      /// <summary>
      /// Gives the same ordering as CompareTo(formula_key), but forwards the caller's comparer to
      /// the payload instead of the generic one.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        formula_key other = (formula_key)obj;
        if (this != null) {
          if (other != null) {
            int thisTag = this is FkCombo ? 1 : 0;
            int otherTag = other is FkCombo ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is FkTabble) {
                phTabble tabble1 = ((FkTabble)this).item;
                phTabble tabble2 = ((FkTabble)other).item;
                return tabble1.CompareTo((object)tabble2, comp);
              }
              FSharpList<phTabble> combo1 = ((FkCombo)this).item;
              FSharpList<phTabble> combo2 = ((FkCombo)other).item;
              return combo1.CompareTo((object)combo2, comp);
            }
            return thisTag - otherTag;
          }
          return 1;
        }
        if (other != null) {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// FkTabble starts from hash 0, so the mixing terms add nothing and the result is the
      /// constant plus the tabble's hash. FkCombo starts from 1, which adds 64 to the list hash and
      /// separates the two cases when their payload hashes coincide.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int hash = 0;
          FkTabble tabble = this as FkTabble;
          if (tabble != null) {
            hash = 0;
            hash = -1640531527 + (tabble.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
          }
          FkCombo combo = (FkCombo)this;
          hash = 1;
          hash = -1640531527 + (combo.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        return 0;
      }
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Forwards comp to the payload's Equals, so a custom equality comparer reaches phTabble and
      /// the list items.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        if (this != null) {
          formula_key other = obj as formula_key;
          if (other != null) {
            int thisTag = this is FkCombo ? 1 : 0;
            int otherTag = other is FkCombo ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is FkTabble) {
                phTabble tabble1 = ((FkTabble)this).item;
                phTabble tabble2 = ((FkTabble)other).item;
                return tabble1.Equals((object)tabble2, comp);
              }
              FSharpList<phTabble> combo1 = ((FkCombo)this).item;
              FSharpList<phTabble> combo2 = ((FkCombo)other).item;
              return combo1.Equals((object)combo2, comp);
            }
            return false;
          }
          return false;
        }
        return !(obj != null);
      }
      public bool Equals(formula_key obj) {
        if (this != null) {
          if (obj != null) {
            int thisTag = this is FkCombo ? 1 : 0;
            int otherTag = obj is FkCombo ? 1 : 0;
            if (thisTag == otherTag) {
              if (this is FkTabble) {
                return ((FkTabble)this).item.Equals(((FkTabble)obj).item);
              }
              FkCombo combo1 = (FkCombo)this;
              FkCombo combo2 = (FkCombo)obj;
              // Compares the two lists with F# generic equality, which checks their lengths and
              // then each element pair in order.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<phTabble>>(combo1.item, combo2.item);
            }
            return false;
          }
          return false;
        }
        return !(obj != null);
      }
      /// <summary>
      /// Mirrors categOpt: null or an argument of another type gives false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        formula_key other = obj as formula_key;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
      /// <summary>
      /// Case holding a single tabble; its hash, equality and ordering come from that tabble.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class FkTabble : formula_key {
        internal readonly phTabble item;
        internal FkTabble(phTabble item) {
          this.item = item;
        }
        public phTabble Item {
          get { return item; }
        }
      }
      /// <summary>
      /// Case holding a list of tabbles. The list is compared element by element, so its order
      /// matters for equality, comparison and hashing.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class FkCombo : formula_key {
        internal readonly FSharpList<phTabble> item;
        internal FkCombo(FSharpList<phTabble> item) {
          this.item = item;
        }
        public FSharpList<phTabble> Item {
          get { return item; }
        }
      }
      }
    #endregion
    #region tabbleData
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public partial class what_canvas_to_put_tabble_into : IEquatable<what_canvas_to_put_tabble_into>, IStructuralEquatable, IComparable<what_canvas_to_put_tabble_into>, IComparable, IStructuralComparable {
      /// <summary>
      /// Identifies the case. The static fields below create one shared instance per tag, each
      /// built once.
      /// </summary>
      internal readonly int _tag;
      internal static readonly what_canvas_to_put_tabble_into _unique_WctptiDesktop = new what_canvas_to_put_tabble_into(0);
      internal static readonly what_canvas_to_put_tabble_into _unique_Wctpti_atb = new what_canvas_to_put_tabble_into(1);
      internal static readonly what_canvas_to_put_tabble_into _unique_WctChildOfOpenTabble = new what_canvas_to_put_tabble_into(2);
      internal static readonly what_canvas_to_put_tabble_into _unique_WctTreeCombinableChildren = new what_canvas_to_put_tabble_into(3);
      internal static readonly what_canvas_to_put_tabble_into _unique_WctTreeFp = new what_canvas_to_put_tabble_into(4);
      internal static readonly what_canvas_to_put_tabble_into _unique_Wctpti_dialog = new what_canvas_to_put_tabble_into(6);
      internal what_canvas_to_put_tabble_into(int _tag) {
        this._tag = _tag;
      }
      /// <summary>
      /// Returns the same shared instance on every call, so two WctptiDesktop values are also
      /// reference-equal.
      /// </summary>
      public static what_canvas_to_put_tabble_into WctptiDesktop {
        get { return _unique_WctptiDesktop; }
      }
      }
    #endregion
    }

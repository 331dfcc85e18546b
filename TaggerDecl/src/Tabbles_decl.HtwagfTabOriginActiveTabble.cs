/*
 * Defines small closed sets of values as tagged classes. htwagf is either an empty case or a case
 * holding a phTabble with a Point. TabOrigin records where an active tabble came from: two of its
 * cases carry an htwagf and two are shared instances with no payload. active_tabble pairs a
 * phTabble with its TabOrigin, and text_special_effect lists shared payload-free effect values.
 * Equality checks the case first and then the payload, and hashing mixes the case with the payload
 * hashes, so values that compare equal also hash alike.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
  public abstract partial class htwagf : IEquatable<htwagf>, IStructuralEquatable
  {
    /// <summary>
    /// Because this override is sealed, both htwagf cases share the same object-level entry point,
    /// and the typed comparison decides the result.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      // This accepts only htwagf and its subclasses. Anything else, including null, compares
      // unequal.
      var other = obj as htwagf;
      if (other != null) {
        return this.Equals(other);
      } else {
        return false;
      }
    }
    /// <summary>
    /// This is the empty case of htwagf and carries no data. Its constructor is internal, so only
    /// code in this assembly can create it.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(AbsentDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    internal class _Htwagf_none : htwagf
    {
      [DebuggerNonUserCode]
      internal _Htwagf_none() { }
    }
    /// <summary>
    /// This is the populated case of htwagf. It holds a pair made of a phTabble and a WPF Point.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(PresentDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Htwagf_some : htwagf
    {
      /// <summary>
      /// The field is hidden from the debugger so that the proxy's Item property is the only place
      /// the pair appears.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<phTabble, Point> item;
      /// <summary>
      /// The tuple is stored as given, with no null check, and the field is readonly, so the
      /// payload cannot be replaced after construction.
      /// </summary>
      [DebuggerNonUserCode]
      internal Htwagf_some(Tuple<phTabble, Point> item) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tuple<phTabble, Point> Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// This is the debugger proxy for the empty case. Its only field is hidden, so the debugger
    /// shows no members for this case.
    /// </summary>
    [SpecialName]
    internal class AbsentDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal htwagf._Htwagf_none _obj;
      [DebuggerNonUserCode]
      public AbsentDebugView(htwagf._Htwagf_none obj) { this._obj = obj; }
    }
    /// <summary>
    /// This is the debugger proxy for the populated case. It shows the stored pair through Item
    /// instead of the raw field.
    /// </summary>
    [SpecialName]
    internal class PresentDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal htwagf.Htwagf_some _obj;
      [DebuggerNonUserCode]
      public PresentDebugView(htwagf.Htwagf_some obj) { this._obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Tuple<phTabble, Point> Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
  }

  /// <summary>
  /// Each TabOrigin is one of four cases, chosen by Tag: 0 is ground floor, 1 is atb, 2 is file
  /// panel and 3 is dialog. Only tags 0 and 2 are subclasses with a payload.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class TabOrigin : IEquatable<TabOrigin>, IStructuralEquatable
  {
    /// <summary>
    /// This is the ground-floor origin. It records which htwagf, if any, the tag came from. Its
    /// tag is 0.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(GroundFloorDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Htwa_from_ground_floor : TabOrigin
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly htwagf item;
      /// <summary>
      /// Passing 0 to the base constructor fixes this subclass's tag. The casts in Equals and
      /// GetHashCode depend on tag 0 meaning this exact subclass.
      /// </summary>
      [DebuggerNonUserCode]
      internal Htwa_from_ground_floor(htwagf item) : base(0) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public htwagf Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>
    /// This tag is the only thing that tells the cases apart. The payload-free cases are plain
    /// TabOrigin instances, so a type test alone cannot identify them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The constructor is internal, so outside code must use the New* factory methods or the shared
    /// static instances.
    /// </summary>
    [DebuggerNonUserCode]
    internal TabOrigin(int _tag) { this._tag = _tag; }
    /// <summary>Creates a new value based on the Htwa_from_ground_floor case of the TabOrigin type.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static TabOrigin NewHtwa_from_ground_floor(htwagf item) { return new TabOrigin.Htwa_from_ground_floor(item); }
    /// <summary>Returns true if this value was created using the Htwa_from_ground_floor case of the TabOrigin type.</summary>
    public bool IsHtwa_from_ground_floor { [DebuggerNonUserCode] get { return this.Tag == 0; } }
    /// <summary>
    /// This is a single shared instance for the atb case. Every read of Htwa_from_atb returns the
    /// same object, although Equals still compares by tag.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TabOrigin _unique_Htwa_from_atb = new TabOrigin(1);
    /// <summary>Gets the only value of the TabOrigin type for the Htwa_from_atb case.</summary>
    public static TabOrigin Htwa_from_atb { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get { return TabOrigin._unique_Htwa_from_atb; } }
    /// <summary>Returns true if this value was created using the Htwa_from_atb case of the TabOrigin type.</summary>
    public bool IsHtwa_from_atb { [DebuggerNonUserCode] get { return this.Tag == 1; } }
    /// <summary>
    /// This is the file-panel origin, with tag 2. It carries a htwagf like the ground-floor
    /// case, and the two are told apart only by tag.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(FilePanelDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Htwa_from_file_panel : TabOrigin
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly htwagf item;
      /// <summary>
      /// Passing 2 to the base constructor fixes this subclass's tag. That value is the only thing
      /// that separates it from the ground-floor case.
      /// </summary>
      [DebuggerNonUserCode]
      internal Htwa_from_file_panel(htwagf item) : base(2) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public htwagf Item { [DebuggerNonUserCode] get { return this.item; } }
    }
    /// <summary>Creates a new value based on the Htwa_from_file_panel case of the TabOrigin type.</summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static TabOrigin NewHtwa_from_file_panel(htwagf item) { return new TabOrigin.Htwa_from_file_panel(item); }
    /// <summary>Returns true if this value was created using the Htwa_from_file_panel case of the TabOrigin type.</summary>
    public bool IsHtwa_from_file_panel { [DebuggerNonUserCode] get { return this.Tag == 2; } }
    /// <summary>
    /// This is a single shared instance for the dialog case. Tag 3 marks it, and it carries no
    /// payload.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TabOrigin _unique_Htwa_from_dialog = new TabOrigin(3);
    /// <summary>Gets the only value of the TabOrigin type for the Htwa_from_dialog case.</summary>
    public static TabOrigin Htwa_from_dialog { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get { return TabOrigin._unique_Htwa_from_dialog; } }
    /// <summary>Returns true if this value is the Htwa_from_dialog case of the TabOrigin type.</summary>
    public bool IsHtwa_from_dialog { [DebuggerNonUserCode] get { return this.Tag == 3; } }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get { return this._tag; } }
    /// <summary>
    /// The DebuggerDisplay attribute calls this, and its ",nq" option drops the surrounding quotes
    /// from the string it returns.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TabOrigin, string>>(new PrintfFormat<FSharpFunc<TabOrigin, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }
    /// <summary>
    /// Formats the value with F#'s structured "%+A" printer, which shows the case together with its
    /// payload.
    /// </summary>
    public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TabOrigin, string>>(new PrintfFormat<FSharpFunc<TabOrigin, string>, Unit, string, string, TabOrigin>("%+A")).Invoke(this); }
    /// <summary>
    /// Mixes the tag into the payload hash so that cases with the same htwagf still hash
    /// differently. Arithmetic wraps on overflow in an unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        {
          int hashAccumulator = 0;
          // Tag 0 and tag 2 carry a htwagf and mix its hash in. Tags 1 and 3 carry nothing, so
          // their hash is just the tag.
          switch (this.Tag) {
            case 0:
              {
                TabOrigin.Htwa_from_ground_floor groundFloor = (TabOrigin.Htwa_from_ground_floor)this;
                hashAccumulator = 0;
                // Here the accumulator is 0, and both shifts of 0 give 0, so the result is
                // -1640531527 plus the item hash. For an item hash of 10 the result is
                // -1640531517.
                hashAccumulator = -1640531527 + (groundFloor.item.GetHashCode(comp) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
                break;
              }
            case 2:
              {
                TabOrigin.Htwa_from_file_panel filePanel = (TabOrigin.Htwa_from_file_panel)this;
                hashAccumulator = 2;
                // Here the accumulator is 2, so 2 << 6 gives 128 and 2 >> 2 gives 0. With the same
                // item hash of 10 the result is -1640531389, which is 128 more than the
                // ground-floor case.
                hashAccumulator = -1640531527 + (filePanel.item.GetHashCode(comp) + ((hashAccumulator << 6) + (hashAccumulator >> 2)));
                break;
              }
            default:
              // The payload-free cases return their raw tag, so atb hashes to 1 and dialog hashes
              // to 3.
              return this._tag;
          }
          return hashAccumulator;
        }
      } else {
        return 0;
      }
    }
    /// <summary>
    /// This goes through the structural comparer so that the hash agrees with Equals(object,
    /// IEqualityComparer) for the htwagf payload.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// This is the structural path. The comparer is passed down to the htwagf payload, so a
    /// caller's custom equality applies inside it.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        {
          var other = obj as TabOrigin;
          if (other != null) {
            int tag1 = this._tag;
            int tag2 = other._tag;
            // A tag mismatch decides the result before any payload is read. A ground-floor origin
            // and a file-panel origin holding equal htwagf values are therefore unequal.
            if (tag1 == tag2) {
              switch (this.Tag) {
                case 0:
                  {
                    TabOrigin.Htwa_from_ground_floor self = (TabOrigin.Htwa_from_ground_floor)this;
                    TabOrigin.Htwa_from_ground_floor that = (TabOrigin.Htwa_from_ground_floor)other;
                    htwagf thisItem = self.item;
                    htwagf otherItem = that.item;
                    // The item is dereferenced without a null check, so an instance built with a
                    // null htwagf throws here.
                    return thisItem.Equals(otherItem, comp);
                  }
                case 2:
                  {
                    TabOrigin.Htwa_from_file_panel self = (TabOrigin.Htwa_from_file_panel)this;
                    TabOrigin.Htwa_from_file_panel that = (TabOrigin.Htwa_from_file_panel)other;
                    htwagf thisItem = self.item;
                    htwagf otherItem = that.item;
                    return thisItem.Equals(otherItem, comp);
                  }
                default:
                  // With equal tags, only tags 1 and 3 reach this point. They have no payload, so
                  // matching tags are enough.
                  return true;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// This typed overload uses htwagf's own Equals rather than a comparer. Two payloads may
    /// therefore compare differently here than through Equals(object, IEqualityComparer).
    /// </summary>
    public bool Equals(TabOrigin obj)
    {
      if (this != null) {
        if (obj != null) {
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2) {
            switch (this.Tag) {
              case 0:
                {
                  TabOrigin.Htwa_from_ground_floor self = (TabOrigin.Htwa_from_ground_floor)this;
                  TabOrigin.Htwa_from_ground_floor that = (TabOrigin.Htwa_from_ground_floor)obj;
                  // The item is dereferenced without a check, so a null htwagf payload throws here
                  // too.
                  return self.item.Equals(that.item);
                }
              case 2:
                {
                  TabOrigin.Htwa_from_file_panel self = (TabOrigin.Htwa_from_file_panel)this;
                  TabOrigin.Htwa_from_file_panel that = (TabOrigin.Htwa_from_file_panel)obj;
                  return self.item.Equals(that.item);
                }
              default:
                return true;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Anything that is not a TabOrigin, including null, is unequal. Everything else goes to the
    /// typed overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var other = obj as TabOrigin;
      if (other != null) {
        return this.Equals(other);
      } else {
        return false;
      }
    }
    /// <summary>
    /// Debugger proxy for the ground-floor case. It shows the htwagf payload as Item.
    /// </summary>
    [SpecialName]
    internal class GroundFloorDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TabOrigin.Htwa_from_ground_floor _obj;
      [DebuggerNonUserCode]
      public GroundFloorDebugView(TabOrigin.Htwa_from_ground_floor obj) { this._obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public htwagf Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
    /// <summary>
    /// Debugger proxy for the file-panel case. It shows the htwagf payload as Item.
    /// </summary>
    [SpecialName]
    internal class FilePanelDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TabOrigin.Htwa_from_file_panel _obj;
      [DebuggerNonUserCode]
      public FilePanelDebugView(TabOrigin.Htwa_from_file_panel obj) { this._obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public htwagf Item { [DebuggerNonUserCode] get { return this._obj.item; } }
    }
  }

  /// <summary>
  /// A record that pairs the current tabble with the TabOrigin saying where it came from. Equality
  /// and hashing use both fields.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class active_tabble : IEquatable<active_tabble>, IStructuralEquatable
  {
    /// <summary>
    /// Exposed as CurrentTab. Equality and hashing dereference this field, so it must not be null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal phTabble tab;
    /// <summary>
    /// Exposed as at_htwa. Like tab, it is dereferenced by Equals and GetHashCode.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal TabOrigin origin;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public phTabble CurrentTab { get { return this.tab; } }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public TabOrigin at_htwa { get { return this.origin; } }
    /// <summary>
    /// Stores both arguments as given, without null checks.
    /// </summary>
    public active_tabble(phTabble currentTab, TabOrigin at_htwa)
    {
      this.tab = currentTab;
      this.origin = at_htwa;
    }
    public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<active_tabble, string>>(new PrintfFormat<FSharpFunc<active_tabble, string>, Unit, string, string, active_tabble>("%+A")).Invoke(this); }
    /// <summary>
    /// Folds origin first and tab second. Swapping the order changes the hash, so both GetHashCode
    /// and Equals must keep covering the same two fields.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        {
          int idx = 0;
          // Starting from 0, this step leaves idx equal to -1640531527 plus the origin hash. For
          // example, an origin hashing to 1 gives -1640531526.
          idx = -1640531527 + (origin.GetHashCode(comp) + ((idx << 6) + (idx >> 2)));
          // This step adds the shifted previous value, so equal tabs paired with different origins
          // give different hashes.
          idx = -1640531527 + (tab.GetHashCode(comp) + ((idx << 6) + (idx >> 2)));
          return idx;
        }
      } else {
        return 0;
      }
    }
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Compares tab first and reads origin only when the tabs match. Both comparisons receive the
    /// caller's comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        {
          var other = obj as active_tabble;
          if (other != null) {
            phTabble thisTab = this.tab;
            phTabble otherTab = other.tab;
            if (thisTab.Equals(otherTab, comp)) {
              TabOrigin thisOrigin = this.origin;
              TabOrigin otherOrigin = other.origin;
              return thisOrigin.Equals(otherOrigin, comp);
            } else {
              return false;
            }
          } else {
            return false;
          }
        }
      } else {
        return obj == null;
      }
    }
    public bool Equals(active_tabble obj)
    {
      if (this != null) {
        if (obj != null) {
          // The conditional makes the comparison short-circuit: a tab mismatch returns false
          // without calling origin.Equals.
          if (this.tab.Equals(obj.tab) ? this.origin.Equals(obj.origin) : false) {
            return true;
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Anything that is not an active_tabble, including null, is unequal. Everything else goes to
    /// the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var other = obj as active_tabble;
      if (other != null) {
        return this.Equals(other);
      } else {
        return false;
      }
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed partial class text_special_effect : IEquatable<text_special_effect>, IComparable<text_special_effect>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    /// <summary>
    /// This tag is the only state an effect value holds. Every effect is a shared instance that
    /// differs from the others only by this number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The shared effect instances are built once in static fields with tags 0 through 4. Each
    /// property returns the same object on every read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly text_special_effect _unique_Tse_none = new text_special_effect(0);
    /// <summary>Gets the only value of the text_special_effect type for the Tse_none case.</summary>
    public static text_special_effect Tse_none { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get { return text_special_effect._unique_Tse_none; } }
    /// <summary>Returns true if this value is the Tse_none case of the text_special_effect type.</summary>
    public bool IsTse_none { [DebuggerNonUserCode] get { return this.Tag == 0; } }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly text_special_effect _unique_Tse_glow = new text_special_effect(1);
    /// <summary>Gets the only value of the text_special_effect type for the Tse_glow case.</summary>
    public static text_special_effect Tse_glow { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get { return text_special_effect._unique_Tse_glow; } }
    /// <summary>Returns true if this value is the Tse_glow case of the text_special_effect type.</summary>
    public bool IsTse_glow { [DebuggerNonUserCode] get { return this.Tag == 1; } }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly text_special_effect _unique_Tse_black_halo = new text_special_effect(2);
    /// <summary>Gets the only value of the text_special_effect type for the Tse_black_halo case.</summary>
    public static text_special_effect Tse_black_halo { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get { return text_special_effect._unique_Tse_black_halo; } }
    /// <summary>Returns true if this value is the Tse_black_halo case of the text_special_effect type.</summary>
    public bool IsTse_black_halo { [DebuggerNonUserCode] get { return this.Tag == 2; } }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly text_special_effect _unique_Tse_white_halo = new text_special_effect(3);
    /// <summary>Gets the only value of the text_special_effect type for the Tse_white_halo case.</summary>
    public static text_special_effect Tse_white_halo { [DebuggerNonUserCode] [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get { return text_special_effect._unique_Tse_white_halo; } }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly text_special_effect _unique_Tse_effect_dropshadow = new text_special_effect(4);

    /// <summary>
    /// The constructor is internal, so code outside this assembly obtains effects only through the
    /// shared static properties.
    /// </summary>
    [DebuggerNonUserCode]
    internal  text_special_effect(int _tag) { this._tag = _tag; }

  }
}

/*
 * Gives three union-shaped types nested in Misc their value equality, ordering, hashing and
 * debugger display. che_cosa_sto_digitando_da_tastiera is matched by integer tag, and only the tag
 * 3 case, CcsddtTabblesToRemoveFromFiles, also compares its list of ctInDbFormat.
 * quick_dialog_result has three payload-free cases, each a shared instance, so every equality,
 * order and hash result comes from the stored tag alone. cosa_devo_fare_dopo_aver_mostrato_quick
 * has no stored tag: it works out the case from the runtime subtype each time, and its
 * int-carrying case feeds that int into ordering and hashing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

public static partial class Misc
{
  public partial class che_cosa_sto_digitando_da_tastiera : global::System.IEquatable<Misc.che_cosa_sto_digitando_da_tastiera>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Misc.che_cosa_sto_digitando_da_tastiera>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Equality with a caller-supplied comparer. The `as` cast turns an argument of another type
    /// into null, which gives false. Differing tags give false. When tags match, only tag 3 goes on
    /// to compare a payload, so the comparer is used only there.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        Misc.che_cosa_sto_digitando_da_tastiera that = obj as Misc.che_cosa_sto_digitando_da_tastiera;
        if (that != null)
        {
          if (this._tag == that._tag)
          {
            // Any matching tag other than 3 counts as equal without looking further, so a payload
            // added to another case would be ignored here until a branch is added for it.
            if (this.Tag == 3)
            {
              // The cast holds because the CcsddtTabblesToRemoveFromFiles constructor passes 3 to
              // the base, and both tags are already known to be 3.
              Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles thisCase = (Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles)(object)this;
              Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles thatCase = (Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles)that;
              global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> thisItems = thisCase.item;
              global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> thatItems = thatCase.item;
              // The list's structural Equals hands comp down to each element. Two lists are equal
              // only if their lengths match and every pair of elements is equal under comp. For
              // example, [a; b] against [a] is false, and [a; b] against [a; b] is true when comp
              // says a equals a and b equals b.
              return thisItems.Equals(thatItems, comp);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Typed equality follows the same tag-then-payload path as the comparer overload. For tag 3 it
    /// compares the two lists with F# generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(Misc.che_cosa_sto_digitando_da_tastiera that)
    {
      if (this != null)
      {
        if (that != null)
        {
          if (this._tag == that._tag)
          {
            if (this.Tag == 3)
            {
              Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles thisCase = (Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles)(object)this;
              Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles thatCase = (Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles)(object)that;
              // Both objects were already checked to be tag 3, so this single intrinsic call is
              // the whole payload comparison.
              return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat>>(thisCase.item, thatCase.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return that == null;
    }
    /// <summary>
    /// Routes object equality through the typed overload. A null argument, or one of an unrelated
    /// type, returns false before that overload is reached.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
      Misc.che_cosa_sto_digitando_da_tastiera that = obj as Misc.che_cosa_sto_digitando_da_tastiera;
      if (that != null)
      {
        return this.Equals(that);
      }
      return false;
    }
    /// <summary>
    /// The tag 3 case. It carries one FSharpList of ctInDbFormat, and in the debugger
    /// TablesToRemoveDebugView displays it.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(Misc.che_cosa_sto_digitando_da_tastiera.TablesToRemoveDebugView))]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class CcsddtTabblesToRemoveFromFiles : Misc.che_cosa_sto_digitando_da_tastiera
    {
      /// <summary>
      /// The field is hidden from the debugger; the proxy's Item property shows the same list
      /// instead.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> item;
      /// <summary>
      /// The constructor is internal and always passes tag 3 to the base. Equals and the casts
      /// above depend on that tag.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.che_cosa_sto_digitando_da_tastiera))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CcsddtTabblesToRemoveFromFiles(global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> item)
        : base(3)
      {
        this.item = item;
      }
      /// <summary>
      /// This mapping marks Item as field 0 of union case 3, which is how F# reflection and
      /// printing find the payload.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.item;
        }
      }
    }
    /// <summary>
    /// The debugger proxy for CcsddtTabblesToRemoveFromFiles. It keeps the inspected instance and
    /// shows its list through Item.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class TablesToRemoveDebugView
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles _obj;
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.che_cosa_sto_digitando_da_tastiera))]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public TablesToRemoveDebugView(Misc.che_cosa_sto_digitando_da_tastiera.CcsddtTabblesToRemoveFromFiles obj)
      {
        this._obj = obj;
      }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public global::Microsoft.FSharp.Collections.FSharpList<global::Tabbles_decl.ctInDbFormat> Item
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          // Reads the case's internal field directly, so the debugger shows the same list the
          // instance holds.
          return this._obj.item;
        }
      }
    }
  }
  /// <summary>
  /// A sealed three-case union with no payloads. Tag 0 is Qdr_canceled, 1 is Qdr_menu and 2 is
  /// Qdr_main_action. Each case is served as one static instance.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public sealed class quick_dialog_result : global::System.IEquatable<Misc.quick_dialog_result>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Misc.quick_dialog_result>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The case number. The three shared instances hold 0, 1 and 2; ordering, equality and hashing
    /// read only this field.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The shared instances are created once when the type is initialised and returned by the
    /// static case properties.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Misc.quick_dialog_result _unique_Qdr_canceled = new Misc.quick_dialog_result(0);
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Misc.quick_dialog_result _unique_Qdr_menu = new Misc.quick_dialog_result(1);
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Misc.quick_dialog_result _unique_Qdr_main_action = new Misc.quick_dialog_result(2);
    /// <summary>
    /// The tag is stored without a range check, so the only instances carrying known tags are the
    /// three built in the static fields.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.quick_dialog_result))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal quick_dialog_result(int _tag)
    {
      this._tag = _tag;
    }
    /// <summary>
    /// Each read returns the same shared instance, so two reads of Qdr_canceled are also
    /// reference-equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Misc.quick_dialog_result Qdr_canceled
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Misc.quick_dialog_result._unique_Qdr_canceled;
      }
    }
    /// <summary>
    /// The Is properties compare Tag with the case number, so they agree with Equals and CompareTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsQdr_canceled
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Misc.quick_dialog_result Qdr_menu
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      get
      {
        return Misc.quick_dialog_result._unique_Qdr_menu;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsQdr_menu
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Misc.quick_dialog_result Qdr_main_action
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      get
      {
        return Misc.quick_dialog_result._unique_Qdr_main_action;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsQdr_main_action
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 2;
      }
    }
    /// <summary>
    /// Exposes _tag. The Is properties use it in place of the field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }
    /// <summary>
    /// Used by the DebuggerDisplay attribute. It formats the value with the F# "%+0.8A" specifier;
    /// ToString below uses "%+A".
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.quick_dialog_result, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Misc.quick_dialog_result, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.quick_dialog_result, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Misc.quick_dialog_result, string>, global::Microsoft.FSharp.Core.Unit, string, string, Misc.quick_dialog_result>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by tag: canceled &lt; menu &lt; main_action. The result is the tag difference, so
    /// main_action compared with canceled gives 2 - 0 = 2 rather than 1. Callers should test only
    /// the sign. A non-null value sorts after null.
    /// </summary>
    public int CompareTo(Misc.quick_dialog_result that)
    {
      if (this != null)
      {
        if (that != null)
        {
          if (this._tag == that._tag)
          {
            return 0;
          }
          // With tags 0 to 2 the subtraction stays between -2 and 2.
          return this._tag - that._tag;
        }
        return 1;
      }
      else
      {
        if (that != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// The direct cast throws InvalidCastException for an argument of another type. A null argument
    /// casts to null and gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Misc.quick_dialog_result)obj);
    }
    /// <summary>
    /// The comparer is never consulted, because no case has a payload; the result matches the typed
    /// CompareTo.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Misc.quick_dialog_result that = (Misc.quick_dialog_result)obj;
      if (this != null)
      {
        if ((Misc.quick_dialog_result)obj != null)
        {
          if (this._tag == that._tag)
          {
            return 0;
          }
          return this._tag - that._tag;
        }
        return 1;
      }
      else
      {
        if ((Misc.quick_dialog_result)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// The hash is the tag itself, so the three cases hash to 0, 1 and 2, which is consistent with
    /// tag-only Equals. The comparer is unused.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        return this._tag;
      }
      return 0;
    }
    /// <summary>
    /// Passes F#'s generic equality comparer to the overload above, so both hash methods return the
    /// tag.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equality with a comparer also comes down to the tags. An argument that is not a
    /// quick_dialog_result gives false.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        Misc.quick_dialog_result that = obj as Misc.quick_dialog_result;
        if (that != null)
        {
          return this._tag == that._tag;
        }
        return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Typed equality is true exactly when the tags match.
    /// </summary>
    public bool Equals(Misc.quick_dialog_result that)
    {
      if (this != null)
      {
        if (that != null)
        {
          return this._tag == that._tag;
        }
        return false;
      }
      return that == null;
    }
    /// <summary>
    /// A null argument, or one of another type, gives false before the typed overload is reached.
    /// </summary>
    public override sealed bool Equals(object obj)
    {
      Misc.quick_dialog_result that = obj as Misc.quick_dialog_result;
      if (that != null)
      {
        return this.Equals(that);
      }
      return false;
    }
  }
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public abstract partial class cosa_devo_fare_dopo_aver_mostrato_quick : global::System.IEquatable<Misc.cosa_devo_fare_dopo_aver_mostrato_quick>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Misc.cosa_devo_fare_dopo_aver_mostrato_quick>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The union has no stored tag: the case is set by which subclass an instance is. Cdf_nothing
    /// is one shared instance made here, and each Cdf_bring_explorer_on_top is a new object holding
    /// an int.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Misc.cosa_devo_fare_dopo_aver_mostrato_quick _unique_Cdf_nothing = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick) new Misc.cosa_devo_fare_dopo_aver_mostrato_quick._Cdf_nothing();
    /// <summary>
    /// The constructor is internal on an abstract class, so only the nested case classes can create
    /// instances.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.cosa_devo_fare_dopo_aver_mostrato_quick))]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal cosa_devo_fare_dopo_aver_mostrato_quick()
    {
    }
    /// <summary>
    /// Returns the single shared instance, so every Cdf_nothing value is the same reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static Misc.cosa_devo_fare_dopo_aver_mostrato_quick Cdf_nothing
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Misc.cosa_devo_fare_dopo_aver_mostrato_quick._unique_Cdf_nothing;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCdf_nothing
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // The case is found by a type test, not by comparing a tag number.
        return this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick._Cdf_nothing;
      }
    }
    /// <summary>
    /// Each call allocates a new case object. Any int is accepted, including zero and negatives.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static Misc.cosa_devo_fare_dopo_aver_mostrato_quick NewCdf_bring_explorer_on_top(int item)
    {
      return new Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top(item);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCdf_bring_explorer_on_top
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top;
      }
    }
    /// <summary>
    /// Works out the tag from the runtime type: 1 for Cdf_bring_explorer_on_top and 0 for anything
    /// else. A new subclass would read as 0 here unless this test is extended.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        int result;
        if (this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
        {
          result = 1;
        }
        else
        {
          result = 0;
        }
        return result;
      }
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.cosa_devo_fare_dopo_aver_mostrato_quick, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Misc.cosa_devo_fare_dopo_aver_mostrato_quick, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Misc.cosa_devo_fare_dopo_aver_mostrato_quick, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Misc.cosa_devo_fare_dopo_aver_mostrato_quick, string>, global::Microsoft.FSharp.Core.Unit, string, string, Misc.cosa_devo_fare_dopo_aver_mostrato_quick>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by case, so Cdf_nothing (0) sorts before every Cdf_bring_explorer_on_top (1).
    /// Two bring cases are then ordered by their ints. As with quick_dialog_result, a non-null
    /// value sorts after null.
    /// </summary>
    public int CompareTo(Misc.cosa_devo_fare_dopo_aver_mostrato_quick that)
    {
      if (this != null)
      {
        if (that != null)
        {
          // Repeats the Tag type test inline for both operands and gets the same 0 or 1.
          int thisTag = 0;
          Misc.cosa_devo_fare_dopo_aver_mostrato_quick _this = this;
          int thisCaseTag;
          if (_this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
          {
            thisCaseTag = 1;
          }
          else
          {
            thisCaseTag = 0;
          }
          thisTag = thisCaseTag;
          int thatTag = 0;
          Misc.cosa_devo_fare_dopo_aver_mostrato_quick other = that;
          int thatCaseTag;
          if (other is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
          {
            thatCaseTag = 1;
          }
          else
          {
            thatCaseTag = 0;
          }
          thatTag = thatCaseTag;
          // Equal tags with no bring case means both are Cdf_nothing, which always compares as 0.
          if (thisTag == thatTag)
          {
            if (this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
            {
              Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top thisBring = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)(object)this;
              Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top thatBring = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)(object)that;
              int thisItem = thisBring.item;
              int thatItem = thatBring.item;
              // Yields exactly -1, 0 or 1 and avoids the overflow a plain subtraction of ints
              // could cause. For items 5 and 9 this gives 0 - 1 = -1; for 9 and 5 it gives 1 - 0 =
              // 1.
              return (thisItem > thatItem ? 1 : 0) - (thisItem < thatItem ? 1 : 0);
            }
            return 0;
          }
          // Mixed cases return the tag difference: Cdf_nothing against a bring case gives 0 - 1 =
          // -1.
          return thisTag - thatTag;
        }
        return 1;
      }
      else
      {
        if (that != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    public int CompareTo(object obj)
    {
      return this.CompareTo((Misc.cosa_devo_fare_dopo_aver_mostrato_quick)obj);
    }
    /// <summary>
    /// Same logic as the typed CompareTo, with the comparer unused. The direct cast throws for an
    /// argument of another type.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      Misc.cosa_devo_fare_dopo_aver_mostrato_quick that = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick)obj;
      if (this != null)
      {
        if ((Misc.cosa_devo_fare_dopo_aver_mostrato_quick)obj != null)
        {
          int thisTag = 0;
          Misc.cosa_devo_fare_dopo_aver_mostrato_quick _this = this;
          int thisCaseTag;
          if (_this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
          {
            thisCaseTag = 1;
          }
          else
          {
            thisCaseTag = 0;
          }
          thisTag = thisCaseTag;
          int thatTag = 0;
          Misc.cosa_devo_fare_dopo_aver_mostrato_quick other = that;
          int thatCaseTag;
          if (other is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
          {
            thatCaseTag = 1;
          }
          else
          {
            thatCaseTag = 0;
          }
          thatTag = thatCaseTag;
          if (thisTag == thatTag)
          {
            if (this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
            {
              Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top thisBring = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)(object)this;
              Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top thatBring = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)(object)that;
              int thisItem = thisBring.item;
              int thatItem = thatBring.item;
              return (thisItem > thatItem ? 1 : 0) - (thisItem < thatItem ? 1 : 0);
            }
            return 0;
          }
          return thisTag - thatTag;
        }
        return 1;
      }
      else
      {
        if ((Misc.cosa_devo_fare_dopo_aver_mostrato_quick)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// Cdf_nothing hashes to 0. A bring case starts from its tag 1 and mixes in its item: (1
    /// &lt;&lt; 6) is 64 and (1 &gt;&gt; 2) is 0, so the hash is -1640531527 + item + 64. For item
    /// 0 that is -1640531463. Large items wrap around under C#'s default unchecked arithmetic.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top thisBring;
        if (this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
        {
          thisBring = (Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)(object)this;
          hash = 1;
          hash = -1640531527 + (thisBring.item + (hash << 6) + (hash >> 2));
        }
        else
        {
          // Reached only when the value is not a bring case, so this repeated type test always
          // yields 0.
          Misc.cosa_devo_fare_dopo_aver_mostrato_quick _this = this;
          int caseTag;
          if (_this is Misc.cosa_devo_fare_dopo_aver_mostrato_quick.Cdf_bring_explorer_on_top)
          {
            caseTag = 1;
          }
          else
          {
            caseTag = 0;
          }
          hash = caseTag;
        }
        return hash;
      }
      return 0;
    }
    /// <summary>
    /// Delegates to the comparer overload with F#'s generic equality comparer, so both hash methods
    /// give the same value.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
  }
}

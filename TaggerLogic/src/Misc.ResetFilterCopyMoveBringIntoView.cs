/*
 * Defines four closed sets of named options as immutable classes that each wrap one integer tag.
 * The first says whether a file filter is reset, the second whether an operation is a copy, a move
 * or unspecified, the third whether something is brought into view, and the fourth lists the
 * outcomes of an import. Each case is one shared static instance, created when the type is
 * initialized and handed out by a static property, and the Is properties test the tag. Equality,
 * hashing and ordering look only at the tag, so two objects with the same tag act as one value.
 * Ordering follows the tag numbers, which start at 0 and follow the order in which the cases are
 * declared.
 */
using System;

public static partial class Misc {
    /// <summary>
    /// A two-case option where tag 0 means reset the filter and tag 1 means leave it as it is.
    /// Outside the assembly, values come only from the static properties because the constructor is
    /// internal. Compare values with Equals or the Is properties rather than by object identity,
    /// because an instance made by deserialization or by the internal constructor is a separate
    /// object.
    /// </summary>
    [System.Serializable][System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class reset_file_filter : IEquatable<Misc.reset_file_filter>, System.Collections.IStructuralEquatable, IComparable<Misc.reset_file_filter>, IComparable, System.Collections.IStructuralComparable {
      /// <summary>
      /// The only state in the class. It is set once in the constructor and never changed, so
      /// instances can be shared freely, and equality, hashing, ordering and the Is properties all
      /// read it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly int _tag;
      /// <summary>
      /// Stores the tag without a range check, so a tag other than 0 or 1 would make both Is
      /// properties false. The DynamicDependency attribute keeps this type's fields, properties and
      /// nested types whenever the constructor survives trimming.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.reset_file_filter)), System.Diagnostics.DebuggerNonUserCode] internal reset_file_filter(int _tag) { this._tag = _tag;
      }
      /// <summary>
      /// Returns the shared tag-0 instance, so repeated calls give the same object and allocate
      /// nothing.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.reset_file_filter Rf_reset_filter {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]get {
            return Misc.reset_file_filter._unique_Rf_reset_filter;
            }}
      /// <summary>
      /// True for any instance whose tag is 0, including one that did not come from the static
      /// property.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsRf_reset_filter {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 0; }}
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.reset_file_filter Rf_do_not_reset_filter {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]get {
            return Misc.reset_file_filter._unique_Rf_do_not_reset_filter;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsRf_do_not_reset_filter {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 1; }}
      /// <summary>
      /// Both shared instances are built during static initialization, and the runtime sets static
      /// readonly fields before the properties that return them can be read.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.reset_file_filter _unique_Rf_reset_filter = new Misc.reset_file_filter(0);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.reset_file_filter _unique_Rf_do_not_reset_filter = new Misc.reset_file_filter(1);
      /// <summary>
      /// Exposes the raw tag, which suits switch statements, but any code that stores this number
      /// depends on the cases keeping their declared order.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public int Tag {[System.Diagnostics.DebuggerNonUserCode]get {
            return this._tag;
            }}
      /// <summary>
      /// Backs the DebuggerDisplay attribute, using F# %A structured formatting so the debugger
      /// shows the case rather than the type name.
      /// </summary>
      [System.Runtime.CompilerServices.SpecialName, System.Diagnostics.DebuggerNonUserCode] internal object __DebugDisplay() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.reset_file_filter, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.reset_file_filter, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this); return str; }
      /// <summary>
      /// Formats through F# printf with %+A, giving the case name such as Rf_reset_filter, and
      /// builds a new format object on each call.
      /// </summary>
      public override string ToString() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.reset_file_filter, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.reset_file_filter, string>, Microsoft.FSharp.Core.Unit, string, string, Misc.reset_file_filter>("%+A")).Invoke(this); return str; }
      /// <summary>
      /// Orders by tag. The same reference gives 0 and a null argument gives 1, so null sorts
      /// first; otherwise the result is this tag minus the other. For example,
      /// Rf_do_not_reset_filter against Rf_reset_filter gives 1 - 0 = 1.
      /// </summary>
      public int CompareTo(Misc.reset_file_filter obj) { int num; if(((object)this) == ((object)obj))
           num = 0;
         else if((object)this == null)
           num = -1;
         else if((object)obj == null)
           num = 1;
         else
         {
           // With tags 0 and 1 the difference can only be -1, 0 or 1, but callers should rely on
           // the sign alone.
           int a = this._tag; int b = obj._tag; if(a == b) num = 0; else
             num = a - b;
         }

         return num;
         }
      /// <summary>
      /// Casts directly, so an object of another type throws InvalidCastException instead of
      /// returning a result, while null becomes a null reference and gives 1.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((Misc.reset_file_filter)obj);
      }
      /// <summary>
      /// Orders the same way as the typed overload and ignores the comparer, because the tag alone
      /// decides the order. The cast here also throws for a non-null object of another type.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
         if(((object)this) == ((object)obj))
              return 0;
          else if((object)this == null)
            return -1;
          else if((object)((Misc.reset_file_filter)obj) == null)
            return 1;
          else
          {
            // Same tag subtraction as the typed CompareTo, so both paths agree on the sign for any
            // pair.
            int a = this._tag; int b = ((Misc.reset_file_filter)obj)._tag; if(a == b) return 0; else
              return a - b;
          }

      }
      /// <summary>
      /// The hash is the tag itself, 0 or 1, and the comparer is not used. This matches Equals,
      /// which also compares only tags.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        return ((this == null) ? 0 : this._tag);
      }
      /// <summary>
      /// Passes F#'s generic equality comparer to the structural overload, which ignores it, so
      /// both hashing paths return the same value.
      /// </summary>
      public override sealed int GetHashCode() {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// The as cast yields null for a null argument or one of another type, which gives false;
      /// otherwise only the tags are compared and the comparer goes unused.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        Misc.reset_file_filter other = obj as Misc.reset_file_filter;
        return this == null ? obj == null : (other != null && this._tag == other._tag);
      }
      /// <summary>
      /// The reference check settles the common case where both sides are the same shared instance,
      /// and a null argument gives false.
      /// </summary>
      public bool Equals(Misc.reset_file_filter obj) {
        if(((object)this) == ((object)obj))
          return true;
        else if((object)this == null)
          return false;
        else if((object)obj == null)
          return false;
        else
        {
          // Distinct objects, such as one made by deserialization, are equal when their tags
          // match.
          int a = this._tag; int b = obj._tag; return a == b;
        }

      }
      /// <summary>
      /// Returns false for null or another type before deferring to the typed Equals.
      /// </summary>
      public override sealed bool Equals(object obj) {
        Misc.reset_file_filter other = obj as Misc.reset_file_filter;
        return other != null && this.Equals(other);
      }
    }
    /// <summary>
    /// A three-case option for a file operation where tag 0 is unspecified, 1 is copy and 2 is
    /// move. Its members follow the same tag-only rules for equality, hashing and ordering as the
    /// type above.
    /// </summary>
    [System.Serializable][System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class copyOrMove : IEquatable<Misc.copyOrMove>, System.Collections.IStructuralEquatable, IComparable<Misc.copyOrMove>, IComparable, System.Collections.IStructuralComparable {
      /// <summary>
      /// Fixed at construction and holds 0, 1 or 2 in the shared instances.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly int _tag;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.copyOrMove)), System.Diagnostics.DebuggerNonUserCode] internal copyOrMove(int _tag) { this._tag = _tag;
      }
      /// <summary>
      /// Returns the shared tag-0 instance and, like the other two case properties, never
      /// allocates.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.copyOrMove CmUnspecified {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]get {
            return Misc.copyOrMove._unique_CmUnspecified;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsCmUnspecified {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 0; }}
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.copyOrMove CmCopy {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]get {
            return Misc.copyOrMove._unique_CmCopy;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsCmCopy {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 1; }}
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.copyOrMove CmMove {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]get {
            return Misc.copyOrMove._unique_CmMove;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsCmMove {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 2; }}
      /// <summary>
      /// Each of the three shared instances is created once at type initialization, and its tag
      /// matches the case index in the CompilationMapping attribute of the property that returns
      /// it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.copyOrMove _unique_CmUnspecified = new Misc.copyOrMove(0);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.copyOrMove _unique_CmCopy = new Misc.copyOrMove(1);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.copyOrMove _unique_CmMove = new Misc.copyOrMove(2);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public int Tag {[System.Diagnostics.DebuggerNonUserCode]get {
            return this._tag;
            }}
      [System.Runtime.CompilerServices.SpecialName, System.Diagnostics.DebuggerNonUserCode] internal object __DebugDisplay() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.copyOrMove, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.copyOrMove, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this); return str; }
      public override string ToString() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.copyOrMove, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.copyOrMove, string>, Microsoft.FSharp.Core.Unit, string, string, Misc.copyOrMove>("%+A")).Invoke(this); return str; }
      /// <summary>
      /// Ordering follows the tags, so CmUnspecified sorts before CmCopy, which sorts before
      /// CmMove. For example, CmMove against CmUnspecified returns 2 - 0 = 2 and the reverse
      /// returns -2, so callers must test the sign and not compare against 1 or -1.
      /// </summary>
      public int CompareTo(Misc.copyOrMove obj) { int num; if(((object)this) == ((object)obj))
           num = 0;
         else if((object)this == null)
           num = -1;
         else if((object)obj == null)
           num = 1;
         else
         {
           int a = this._tag; int b = obj._tag; if(a == b) num = 0; else
             num = a - b;
         }

         return num;
         }
      /// <summary>
      /// Throws InvalidCastException for an argument of another type, while null gives 1.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((Misc.copyOrMove)obj);
      }
      /// <summary>
      /// Ignores the comparer and orders by tag exactly as the typed overload does, also returning
      /// magnitudes up to 2.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
         if(((object)this) == ((object)obj))
              return 0;
          else if((object)this == null)
            return -1;
          else if((object)((Misc.copyOrMove)obj) == null)
            return 1;
          else
          {
            int a = this._tag; int b = ((Misc.copyOrMove)obj)._tag; if(a == b) return 0; else
              return a - b;
          }

      }
      /// <summary>
      /// The hash equals the tag, 0, 1 or 2, which keeps it consistent with the tag-only equality.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        return ((this == null) ? 0 : this._tag);
      }
      public override sealed int GetHashCode() {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// A null argument or one of another type gives false; otherwise only the tags decide the
      /// result, and the comparer is not used.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        Misc.copyOrMove other = obj as Misc.copyOrMove;
        return this == null ? obj == null : (other != null && this._tag == other._tag);
      }
      /// <summary>
      /// The same-reference check covers two uses of a shared instance, and distinct objects with
      /// equal tags are still reported equal.
      /// </summary>
      public bool Equals(Misc.copyOrMove obj) {
        if(((object)this) == ((object)obj))
          return true;
        else if((object)this == null)
          return false;
        else if((object)obj == null)
          return false;
        else
        {
          int a = this._tag; int b = obj._tag; return a == b;
        }

      }
      /// <summary>
      /// Returns false for null or another type before calling the typed Equals.
      /// </summary>
      public override sealed bool Equals(object obj) {
        Misc.copyOrMove other = obj as Misc.copyOrMove;
        return other != null && this.Equals(other);
      }
    }
    /// <summary>
    /// A two-case option where tag 0 means bring into view and tag 1 means do not. It uses the same
    /// tag-based equality, hashing and ordering as the types above.
    /// </summary>
    [System.Serializable][System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class bringIntoView : IEquatable<Misc.bringIntoView>, System.Collections.IStructuralEquatable, IComparable<Misc.bringIntoView>, IComparable, System.Collections.IStructuralComparable {
      /// <summary>
      /// Read by every comparison and holds 0 or 1 in the shared instances.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly int _tag;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.bringIntoView)), System.Diagnostics.DebuggerNonUserCode] internal bringIntoView(int _tag) { this._tag = _tag;
      }
      /// <summary>
      /// Returns the shared tag-0 instance, the same object on every call.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.bringIntoView BringIntoView {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]get {
            return Misc.bringIntoView._unique_BringIntoView;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsBringIntoView {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 0; }}
      [System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public static Misc.bringIntoView DoNotBringIntoView {[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]get {
            return Misc.bringIntoView._unique_DoNotBringIntoView;
            }}
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public bool IsDoNotBringIntoView {[System.Diagnostics.DebuggerNonUserCode]get { return this.Tag == 1; }}
      /// <summary>
      /// The two shared instances are created once at type initialization and returned by the case
      /// properties.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.bringIntoView _unique_BringIntoView = new Misc.bringIntoView(0);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.bringIntoView _unique_DoNotBringIntoView = new Misc.bringIntoView(1);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode] public int Tag {[System.Diagnostics.DebuggerNonUserCode]get {
            return this._tag;
            }}
      [System.Runtime.CompilerServices.SpecialName, System.Diagnostics.DebuggerNonUserCode] internal object __DebugDisplay() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.bringIntoView, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.bringIntoView, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this); return str; }
      public override string ToString() { string str = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Misc.bringIntoView, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Misc.bringIntoView, string>, Microsoft.FSharp.Core.Unit, string, string, Misc.bringIntoView>("%+A")).Invoke(this); return str; }
      /// <summary>
      /// BringIntoView sorts before DoNotBringIntoView: 0 - 1 gives -1, and the reverse gives 1.
      /// </summary>
      public int CompareTo(Misc.bringIntoView obj) { int num; if(((object)this) == ((object)obj))
           num = 0;
         else if((object)this == null)
           num = -1;
         else if((object)obj == null)
           num = 1;
         else
         {
           int a = this._tag; int b = obj._tag; if(a == b) num = 0; else
             num = a - b;
         }

         return num;
         }
      /// <summary>
      /// Throws InvalidCastException for an argument of another type, while null gives 1.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((Misc.bringIntoView)obj);
      }
      /// <summary>
      /// Ignores the comparer and orders by tag like the typed overload.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
         if(((object)this) == ((object)obj))
              return 0;
          else if((object)this == null)
            return -1;
          else if((object)((Misc.bringIntoView)obj) == null)
            return 1;
          else
          {
            int a = this._tag; int b = ((Misc.bringIntoView)obj)._tag; if(a == b) return 0; else
              return a - b;
          }

      }
      /// <summary>
      /// The hash is the tag, 0 or 1, and the comparer is ignored.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        return ((this == null) ? 0 : this._tag);
      }
      public override sealed int GetHashCode() {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        Misc.bringIntoView other = obj as Misc.bringIntoView;
        return this == null ? obj == null : (other != null && this._tag == other._tag);
      }
      /// <summary>
      /// Returns true for the same reference or equal tags, and false for a null argument.
      /// </summary>
      public bool Equals(Misc.bringIntoView obj) {
        if(((object)this) == ((object)obj))
          return true;
        else if((object)this == null)
          return false;
        else if((object)obj == null)
          return false;
        else
        {
          int a = this._tag; int b = obj._tag; return a == b;
        }

      }
      /// <summary>
      /// Returns false for null or another type; otherwise defers to the typed Equals.
      /// </summary>
      public override sealed bool Equals(object obj) {
        Misc.bringIntoView other = obj as Misc.bringIntoView;
        return other != null && this.Equals(other);
      }
    }
    [System.Serializable][System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public partial class import_result : IEquatable<Misc.import_result>, System.Collections.IStructuralEquatable {
      /// <summary>
      /// Holds the outcome number of an import, readonly like the tags above, and set to 0 through
      /// 4 in the shared instances below.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly int _tag;
      /// <summary>
      /// An internal constructor with no range check, so the five static fields are the only values
      /// created here.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Misc.import_result)), System.Diagnostics.DebuggerNonUserCode] internal import_result(int _tag) { this._tag = _tag;
      }
      /// <summary>
      /// One shared instance per import outcome, with tags 0 through 4 following the declaration
      /// order Ier_ok, Ier_archive_not_created_with_tabbles, Ier_aborted_by_user,
      /// Ier_generic_error, Ier_zip_is_newer.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.import_result _unique_Ier_ok = new Misc.import_result(0);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.import_result _unique_Ier_archive_not_created_with_tabbles = new Misc.import_result(1);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.import_result _unique_Ier_aborted_by_user = new Misc.import_result(2);
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.import_result _unique_Ier_generic_error = new Misc.import_result(3);
      /// <summary>
      /// Holds the highest tag, 4. Existing tags keep their numbers only as long as the cases are
      /// not reordered, since the tag is the case's position.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal static readonly Misc.import_result _unique_Ier_zip_is_newer = new Misc.import_result(4);
    }
}

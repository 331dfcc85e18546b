/*
 * Defines data types with value semantics: popupKind (a payload-free normal case, a payload-free
 * grouped case and a single case carrying an appliedRuleGrouped), the three-field records
 * logicalUrl and logicalGeneric, and the union ctInDbFormat, whose cases wrap a logicalUrl, a
 * fileInDbFormat or a logicalGeneric. Each type decides its case with type tests, and the numbers
 * those tests yield are shared by Tag, Equals and GetHashCode, so all three have to keep the same
 * numbering. Equality, hashing and ordering compare field values rather than references. ToString
 * and debugger display go through F# printf structured formatting, and CompilationMappingAttribute
 * marks which property is which union case or record field for F# reflection.
 */
using System;
using Microsoft.FSharp.Core;

  public static partial class Tabbles_decl {

    public abstract partial class popupKind : global::System.IEquatable<popupKind>, global::System.Collections.IStructuralEquatable {

      /// <summary>
      /// Case with no payload. Equals gives it tag 0, so any two instances are equal to each other,
      /// and GetHashCode returns 0 for every instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Tabbles_decl.popupKind.PkNormalDebugProxy))]
      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class _PkNormal : global::Tabbles_decl.popupKind {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal _PkNormal() {}
      }

      /// <summary>
      /// Case with no payload and tag 1: all instances are equal to each other, and their hash code
      /// is 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Tabbles_decl.popupKind.PkOneClickTaggingGroupedDebugProxy))]
      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class _PkOneClickTaggingGrouped : global::Tabbles_decl.popupKind {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal _PkOneClickTaggingGrouped() {}
      }

      /// <summary>
      /// The one popupKind case that carries data. With tag 2, its equality and hash code depend on
      /// the wrapped item as well as on the case.
      /// </summary>
      [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
      [global::System.Diagnostics.DebuggerTypeProxyAttribute(typeof(global::Tabbles_decl.popupKind.PkOneClickTaggingSingleDebugProxy))]
      [global::System.Serializable]
      [global::System.Runtime.CompilerServices.SpecialName]
      public class PkOneClickTaggingSingle : global::Tabbles_decl.popupKind {
        /// <summary>
        /// Set only by the internal constructor and never reassigned; Item, the debug proxy, Equals
        /// and GetHashCode all read it directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Tabbles_decl.appliedRuleGrouped item;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal PkOneClickTaggingSingle(global::Tabbles_decl.appliedRuleGrouped item) {
          this.item = item;
        }

        /// <summary>
        /// Field 2, 0 marks Item as the first field (index 0) of union case 2, which matches the
        /// tag that Equals and GetHashCode give this case.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Tabbles_decl.appliedRuleGrouped Item {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this.item;
          }
        }
      }

      /// <summary>
      /// The DebuggerTypeProxy attribute on _PkNormal points here, so the debugger shows this
      /// proxy's public members instead of the object. The hidden _obj leaves nothing visible,
      /// which suits a case with no data.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class PkNormalDebugProxy {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Tabbles_decl.popupKind._PkNormal _obj;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PkNormalDebugProxy(global::Tabbles_decl.popupKind._PkNormal obj) {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Proxy for the grouped case; like the normal one it exposes no members, because the case
      /// holds no fields.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class PkOneClickTaggingGroupedDebugProxy {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped _obj;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PkOneClickTaggingGroupedDebugProxy(global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped obj) {
          this._obj = obj;
        }
      }

      /// <summary>
      /// Proxy for the single case: the debugger shows its Item property, which reads the hidden
      /// item field of the wrapped object.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      internal class PkOneClickTaggingSingleDebugProxy {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Tabbles_decl.popupKind.PkOneClickTaggingSingle _obj;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public PkOneClickTaggingSingleDebugProxy(global::Tabbles_decl.popupKind.PkOneClickTaggingSingle obj) {
          this._obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Tabbles_decl.appliedRuleGrouped Item {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get {
            return this._obj.item;
          }
        }
      }
      
      /// <summary>
      /// Formats this value with the F# "%+A" structured printer, which shows the case and its
      /// fields.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.popupKind, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.popupKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Tabbles_decl.popupKind>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// Hashes by case. The single case mixes its item's hash with the seed 2, the grouped case
      /// returns 1, and anything else returns 0.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        global::Tabbles_decl.popupKind.PkOneClickTaggingSingle popupSingle = this as global::Tabbles_decl.popupKind.PkOneClickTaggingSingle;
        if (popupSingle != null) {
          int num = 2;
          // Fold step: seed + (itemHash + ((2 << 6) + (2 >> 2))) = seed + itemHash + 128 + 0. With
          // an item hash of 0 this gives -1640531527 + 128 = -1640531399.
          num = -1640531527 + (popupSingle.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        return
          this is global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped ?
          1 :
          0;
      }

      /// <summary>
      /// Passes in the F# GenericEqualityComparer, so a plain GetHashCode gives the same result as
      /// the structural overload. The method is sealed, so no case can break its agreement with
      /// Equals.
      /// </summary>
      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// Structural equality: obj must be a popupKind of the same case, and only the single case
      /// goes on to compare its payload. A null obj, or an object of another type, returns false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        global::Tabbles_decl.popupKind that = obj as global::Tabbles_decl.popupKind;
        if (that == null) {
          return false;
        }
        // Same tag numbering as GetHashCode: single 2, grouped 1, normal 0. For example, a grouped
        // value compared with a normal one gives 1 != 0, so the result is false.
        int thisTag =
          this is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle ?
          2 :
          this is global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped ?
          1 :
          0;
        int thatTag =
          that is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle ?
          2 :
          that is global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped ?
          1 :
          0;
        if (thisTag != thatTag) {
          return false;
        }
        // The tags are equal by this point, so the cast of that cannot fail. The comparer is
        // passed on to the item's own structural Equals.
        if (this is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) {
          return ((global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) this).item.Equals(((global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) that).item, comp);
        }
        return true;
      }
      
      /// <summary>
      /// IEquatable version, with the same tag check as the structural overload. The difference is
      /// that the single case's items are compared through their typed Equals and no comparer is
      /// passed.
      /// </summary>
      public bool Equals(global::Tabbles_decl.popupKind obj) {
        if (obj == null) {
          return false;
        }
        int thisTag =
          this is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle ?
          2 :
          this is global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped ?
          1 :
          0;
        int objTag =
          obj is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle ?
          2 :
          obj is global::Tabbles_decl.popupKind._PkOneClickTaggingGrouped ?
          1 :
          0;
        if (thisTag != objTag) {
          return false;
        }
        if (this is global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) {
          return ((global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) this).item.Equals(((global::Tabbles_decl.popupKind.PkOneClickTaggingSingle) obj).item);
        }
        return true;
      }
      
      /// <summary>
      /// Routes object equality through the typed Equals; null or a non-popupKind argument returns
      /// false. It is sealed so that it stays paired with the sealed GetHashCode.
      /// </summary>
      public sealed override bool Equals(object obj) {
        global::Tabbles_decl.popupKind that = obj as global::Tabbles_decl.popupKind;
        return that != null && this.Equals(that);
      }
      
    }
    
    /// <summary>
    /// Immutable record of a URL string, an owner id and a description. The backing fields are set
    /// only in the constructor and the properties have getters only. Equality, ordering and hashing
    /// all use all three fields.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class logicalUrl : global::System.IEquatable<logicalUrl>, global::System.Collections.IStructuralEquatable, global::System.IComparable<logicalUrl>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string _luUrl;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int _luIdUserOwner;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string _luDesc;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string luUrl {
        get {
          return this._luUrl;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int luIdUserOwner {
        get {
          return this._luIdUserOwner;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string luDesc {
        get {
          return this._luDesc;
        }
      }

      
      /// <summary>
      /// Stores the arguments exactly as given: null strings are accepted here, and the comparison
      /// and hashing code below handles them.
      /// </summary>
      public logicalUrl(string luUrl, int luIdUserOwner, string luDesc) {
        this._luUrl = luUrl;
        this._luIdUserOwner = luIdUserOwner;
        this._luDesc = luDesc;
      }

      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.logicalUrl, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.logicalUrl, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Tabbles_decl.logicalUrl>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// Orders first by luUrl, using an ordinal comparison, then by luIdUserOwner, then by luDesc.
      /// For example, ("a", 5, "x") against ("a", 3, "z") has equal URLs and 5 &gt; 3, so it
      /// returns 1 without looking at the descriptions. Any instance sorts after null.
      /// </summary>
      public int CompareTo(global::Tabbles_decl.logicalUrl obj) {
        if (obj == null) {
          return 1;
        }
        // string.CompareOrdinal compares character codes without culture rules and puts null
        // before any string. It returns 0 exactly when string.Equals is true, which keeps ordering
        // consistent with Equals.
        int result = string.CompareOrdinal(this._luUrl, obj._luUrl);
        if (result != 0) {
          return result;
        }
        result =
          this._luIdUserOwner < obj._luIdUserOwner ?
          -1 :
          this._luIdUserOwner > obj._luIdUserOwner ?
          1 :
          0;
        if (result != 0) {
          return result;
        }
        return string.CompareOrdinal(this._luDesc, obj._luDesc);
      }
      
      /// <summary>
      /// A null argument casts to null and returns 1. An argument of any other type throws
      /// InvalidCastException at the cast.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((global::Tabbles_decl.logicalUrl) obj);
      }
      
      /// <summary>
      /// Gives the same ordering as the typed CompareTo; the comparer passed in plays no part.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        global::Tabbles_decl.logicalUrl that = (global::Tabbles_decl.logicalUrl)obj;
        return this.CompareTo(that);
      }
      
      /// <summary>
      /// Folds the fields into the hash in reverse declaration order: luDesc, luIdUserOwner, luUrl.
      /// A null string adds 0. With num = 0, the first step is just -1640531527 + descHash, because
      /// 0 &lt;&lt; 6 and 0 &gt;&gt; 2 are both 0.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        int num = 0;
        // Only the string's own GetHashCode is used, not the comparer, which agrees with Equals
        // comparing strings ordinally.
        num = -1640531527 + ((this._luDesc != null ? this._luDesc.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._luIdUserOwner + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((this._luUrl != null ? this._luUrl.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
        return num;
      }

      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// All three fields must match: strings by ordinal string.Equals (two nulls are equal) and
      /// the owner id by value. The comparer is not consulted, so this matches the typed Equals.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        global::Tabbles_decl.logicalUrl that = obj as global::Tabbles_decl.logicalUrl;
        return
          that != null
          && string.Equals(this._luUrl, that._luUrl)
          && this._luIdUserOwner == that._luIdUserOwner
          && string.Equals(this._luDesc, that._luDesc);
      }
      
      /// <summary>
      /// Same field-by-field test as the structural overload. Equal values also compare to 0 under
      /// CompareTo and have equal hash codes.
      /// </summary>
      public bool Equals(global::Tabbles_decl.logicalUrl obj) {
        return
          obj != null
          && string.Equals(this._luUrl, obj._luUrl)
          && this._luIdUserOwner == obj._luIdUserOwner
          && string.Equals(this._luDesc, obj._luDesc);
      }

      /// <summary>
      /// Returns false for null or for a non-logicalUrl, and otherwise defers to the typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj) {
        global::Tabbles_decl.logicalUrl that = obj as global::Tabbles_decl.logicalUrl;
        return that != null && this.Equals(that);
      }
    }

    /// <summary>
    /// Immutable record with the same shape and rules as logicalUrl, except that lgCommandLine is
    /// the first key for ordering and equality in place of a URL.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class logicalGeneric : global::System.IEquatable<logicalGeneric>, global::System.Collections.IStructuralEquatable, global::System.IComparable<logicalGeneric>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string _lgCommandLine;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int _lgIdUserOwner;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string _lgDesc;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string lgCommandLine {
        get {
          return this._lgCommandLine;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int lgIdUserOwner {
        get {
          return this._lgIdUserOwner;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string lgDesc {
        get {
          return this._lgDesc;
        }
      }

      
      /// <summary>
      /// Stores the arguments as given; null strings are allowed and are handled by the comparison
      /// and hashing members.
      /// </summary>
      public logicalGeneric(string lgCommandLine, int lgIdUserOwner, string lgDesc) {
        this._lgCommandLine = lgCommandLine;
        this._lgIdUserOwner = lgIdUserOwner;
        this._lgDesc = lgDesc;
      }

      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.logicalGeneric, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.logicalGeneric, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Tabbles_decl.logicalGeneric>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// Orders by lgCommandLine (ordinal), then lgIdUserOwner, then lgDesc (ordinal). For example,
      /// ("b", 1, "x") against ("a", 9, "x") returns a positive value from the first field alone.
      /// Any instance sorts after null.
      /// </summary>
      public int CompareTo(global::Tabbles_decl.logicalGeneric obj) {
        if (obj == null) {
          return 1;
        }
        int result = string.CompareOrdinal(this._lgCommandLine, obj._lgCommandLine);
        if (result != 0) {
          return result;
        }
        result =
          this._lgIdUserOwner < obj._lgIdUserOwner ?
          -1 :
          this._lgIdUserOwner > obj._lgIdUserOwner ?
          1 :
          0;
        if (result != 0) {
          return result;
        }
        return string.CompareOrdinal(this._lgDesc, obj._lgDesc);
      }
      
      /// <summary>
      /// A null argument returns 1 through the typed CompareTo; an argument of another type throws
      /// InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((global::Tabbles_decl.logicalGeneric) obj);
      }
      
      /// <summary>
      /// Ignores the comparer and orders exactly as the typed CompareTo does.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        global::Tabbles_decl.logicalGeneric that = (global::Tabbles_decl.logicalGeneric)obj;
        return this.CompareTo(that);
      }
      
      /// <summary>
      /// Hashes lgDesc, then lgIdUserOwner, then lgCommandLine with the same fold as logicalUrl,
      /// counting a null string as 0. Two values that are Equal therefore always get the same hash.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        int num = 0;
        num = -1640531527 + ((this._lgDesc != null ? this._lgDesc.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this._lgIdUserOwner + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((this._lgCommandLine != null ? this._lgCommandLine.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
        return num;
      }

      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// Equal only when all three fields match: strings by ordinal comparison, where null equals
      /// null, and the owner id by value.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        global::Tabbles_decl.logicalGeneric that = obj as global::Tabbles_decl.logicalGeneric;
        return
          that != null
          && string.Equals(this._lgCommandLine, that._lgCommandLine)
          && this._lgIdUserOwner == that._lgIdUserOwner
          && string.Equals(this._lgDesc, that._lgDesc);
      }
      
      public bool Equals(global::Tabbles_decl.logicalGeneric obj) {
        return
          obj != null
          && string.Equals(this._lgCommandLine, obj._lgCommandLine)
          && this._lgIdUserOwner == obj._lgIdUserOwner
          && string.Equals(this._lgDesc, obj._lgDesc);
      }

      /// <summary>
      /// Returns false for null or for a non-logicalGeneric, and otherwise uses the typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj) {
        global::Tabbles_decl.logicalGeneric that = obj as global::Tabbles_decl.logicalGeneric;
        return that != null && this.Equals(that);
      }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public abstract partial class ctInDbFormat : global::System.IEquatable<ctInDbFormat>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ctInDbFormat>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// The internal constructor lets only types in this assembly derive from the union, so
      /// callers build values through the NewCt factory methods.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ctInDbFormat() { }

      /// <summary>
      /// Case 0: wraps the given logicalUrl in a CtUrl. Tag reports 0 for this case, because it
      /// falls through both type tests there.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      public static global::Tabbles_decl.ctInDbFormat NewCtUrl(global::Tabbles_decl.logicalUrl item) {
        return new global::Tabbles_decl.ctInDbFormat.CtUrl(item);
      }


      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsCtUrl {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this is global::Tabbles_decl.ctInDbFormat.CtUrl;
        }
      }


      /// <summary>
      /// Case 1: wraps the given fileInDbFormat in a CtFile, which Tag reports as 1.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      public static global::Tabbles_decl.ctInDbFormat NewCtFile(global::Tabbles_decl.fileInDbFormat item) {
        return new global::Tabbles_decl.ctInDbFormat.CtFile(item);
      }


      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsCtFile {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this is global::Tabbles_decl.ctInDbFormat.CtFile;
        }
      }


      /// <summary>
      /// Case 2: wraps the given logicalGeneric in a CtGen, which Tag reports as 2.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
      public static global::Tabbles_decl.ctInDbFormat NewCtGen(global::Tabbles_decl.logicalGeneric item) {
        return new global::Tabbles_decl.ctInDbFormat.CtGen(item);
      }


      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsCtGen {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return this is global::Tabbles_decl.ctInDbFormat.CtGen;
        }
      }



      /// <summary>
      /// Gives the case number by type tests: CtGen 2, CtFile 1, and any other case 0. These
      /// numbers match the UnionCase indexes on the factories, so code that switches on Tag agrees
      /// with the case that was built.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int Tag {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
          return
            this is global::Tabbles_decl.ctInDbFormat.CtGen ?
            2 :
            this is global::Tabbles_decl.ctInDbFormat.CtFile ?
            1 :
            0;
        }
      }
      
      /// <summary>
      /// Called by the type's DebuggerDisplay attribute, where nq shows the text without quotes.
      /// The "%+0.8A" format prints the value in F# structured form.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal object __DebugDisplay() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.ctInDbFormat, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.ctInDbFormat, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      
      /// <summary>
      /// Formats the union value with the F# "%+A" printer, so the output shows the case together
      /// with its wrapped record.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.ctInDbFormat, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.ctInDbFormat, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Tabbles_decl.ctInDbFormat>("%+A")).Invoke(this);
      }
    }
  }

/*
 * Represents the outcome of adding tags to a PDF as an F#-style tagged union, where the factories
 * and singletons below assign an integer Tag from 0 to 10 that selects the case. Cases with data
 * are built by the NewRat… factories, each creating an object that holds the path, a message, an
 * exception, or for case 5 a path and a version. The data-free cases 4, 6 and 8 are shared
 * singletons exposed as static properties. Equality and hashing check the tag and then hand the
 * case data to helpers on Tabbles_decl, and text output goes through F#'s %A formatter.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class Tabbles_decl
{
  #region resultAddTags
  [Serializable]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class resultAddTagsToPdf : IEquatable<Tabbles_decl.resultAddTagsToPdf>, System.Collections.IStructuralEquatable
  {
    /// <summary>
    /// Case number, fixed at construction; every IsRat… test and both equality paths compare this
    /// value, so instances with different tags are never equal.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Each case test only compares Tag with the number its factory or singleton assigns; a value
    /// from NewRatOk has Tag 0, so IsRatOk is the only one of these that returns true for it.
    /// </summary>
    public bool IsRatOk { get { return Tag == 0; } }
    public bool IsRatFailFileDoesNotExistAnymore { get { return Tag == 1; } }
    public bool IsRatFailPassword { get { return Tag == 2; } }
    public bool IsRatFailDocumentOpenInAnotherApplication { get { return Tag == 3; } }
    public bool IsRatFailAccessDeniedMaybeDiskDetached { get { return Tag == 4; } }
    public bool IsRatFailVersionTooNew { get { return Tag == 5; } }
    public bool IsRatFailDsoFileDllNotRegistered { get { return Tag == 6; } }
    public bool IsRatFailDocumentiInvalid { get { return Tag == 7; } }
    public bool IsRatFailUnauthorizedAccessException { get { return Tag == 8; } }
    public bool IsRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero { get { return Tag == 9; } }
    public bool IsRatOtherUnknownError { get { return Tag == 10; } }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static resultAddTagsToPdf NewRatOk(string _path) { return new RatOk(_path); }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static resultAddTagsToPdf NewRatFailFileDoesNotExistAnymore(string _path) { return new RatFailFileDoesNotExistAnymore(_path); }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static resultAddTagsToPdf NewRatFailPassword(string _path) { return new RatFailPassword(_path); }
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static resultAddTagsToPdf NewRatFailDocumentOpenInAnotherApplication(string _path) { return new RatFailDocumentOpenInAnotherApplication(_path); }
    /// <summary>
    /// Fieldless case: every read of this property returns the same shared object rather than a new
    /// one.
    /// </summary>
    public static resultAddTagsToPdf RatFailAccessDeniedMaybeDiskDetached { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get { return _unique_RatFailAccessDeniedMaybeDiskDetached; } }
    /// <summary>
    /// The only case carrying two values, the path and an integer version, which are read back
    /// through path and ver on RatFailVersionTooNew.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static resultAddTagsToPdf NewRatFailVersionTooNew(string _path, int _ver) { return new RatFailVersionTooNew(_path, _ver); }
    public static resultAddTagsToPdf RatFailDsoFileDllNotRegistered { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get { return _unique_RatFailDsoFileDllNotRegistered; } }
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static resultAddTagsToPdf NewRatFailDocumentiInvalid(string _path) { return new RatFailDocumentiInvalid(_path); }
    public static resultAddTagsToPdf RatFailUnauthorizedAccessException { [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get { return _unique_RatFailUnauthorizedAccessException; } }
    /// <summary>
    /// Case 9 stores a message string rather than a path.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static resultAddTagsToPdf NewRatFailPackageInvalidProbablyJustCreatedAndStillSizeZero(string _message) { return new RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero(_message); }
    /// <summary>
    /// Case 10 carries the caught exception itself instead of a path.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static resultAddTagsToPdf NewRatOtherUnknownError(Exception item) { return new RatOtherUnknownError(item); }

    /// <summary>
    /// Internal, so only this assembly can create cases; the tag given here must match the subclass
    /// or singleton, because the IsRat… tests and equality read only this number.
    /// </summary>
    internal resultAddTagsToPdf(int _tag) { this._tag = _tag; }
    public int Tag { get { return _tag; } }
    /// <summary>
    /// Debugger display text, produced by F#'s structured %A formatting with the options written in
    /// the format string.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultAddTagsToPdf, string>>(
        new PrintfFormat<FSharpFunc<resultAddTagsToPdf, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    /// <summary>
    /// Formats the whole value, case name and fields, through F#'s %A printer, so the text follows
    /// the case data without a hand-written format.
    /// </summary>
    public override String ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<resultAddTagsToPdf, string>>(
        new PrintfFormat<FSharpFunc<resultAddTagsToPdf, string>, Unit, string, string, resultAddTagsToPdf>("%+A")).Invoke(this);

    /// <summary>
    /// Comparer-aware hash for IStructuralEquatable; the comparer is passed on to
    /// hashResultAddTagsToPdf so nested values are hashed with the same comparer.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      else
        return Tabbles_decl.hashResultAddTagsToPdf(comp, this, null);
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so the plain hash matches the comparer overload when no
    /// custom comparer is given; sealed so every case shares it.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      
      // Requires identical runtime types, so a RatOk never equals a RatFailPassword even before
      // tags are compared; the three singletons are plain resultAddTagsToPdf objects and pass this
      // test against each other, leaving the tag check to separate them.
      if (!(null != obj && this.GetType() == obj.GetType()))
        return false;
      
      Tabbles_decl.resultAddTagsToPdf other = obj as Tabbles_decl.resultAddTagsToPdf;
      if (other == null)
        return false;
      
      else
        if (_tag == other._tag)
          return Tabbles_decl.equalsResultAddTagsToPdfWithComparer(this, other, comp, null);
        else
          return false;
    }

    /// <summary>
    /// Typed equality skips the runtime-type check, relying on the tag alone before passing both
    /// values to equalsResultAddTagsToPdf without a comparer.
    /// </summary>
    public bool Equals(resultAddTagsToPdf obj)
    {
      if (this == null)
        return obj == null;
      // A null argument is unequal to any existing instance.
      if (obj == null)
        return false;
      else
        if (_tag == obj._tag)
          return Tabbles_decl.equalsResultAddTagsToPdf(this, obj, null);
        else
          return false;
    }


    /// <summary>
    /// Casts and forwards to the typed Equals; null or any object that is not a resultAddTagsToPdf
    /// returns false.
    /// </summary>
    public sealed override bool Equals(Object obj)
    {
      Tabbles_decl.resultAddTagsToPdf other = obj as Tabbles_decl.resultAddTagsToPdf;
      if (other != null)
        return Equals(other);
      return false;
    }
    #region Each Part of the DU implemented as Sub classes
    /// <summary>
    /// Each case with data is a subclass that passes its fixed tag to the base constructor and
    /// keeps its fields read-only; none adds equality code, so all inherit the sealed overrides
    /// above.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatOk : resultAddTagsToPdf
    {
      internal readonly string _path;
      internal RatOk(string _path) : base(0) => this._path = _path;
      /// <summary>
      /// The field index (case 0, field 0) lets F# reflection and the %A printer find path as this
      /// case's single field.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public string path { [System.Diagnostics.DebuggerNonUserCode] get { return this._path; } }
    }

    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailFileDoesNotExistAnymore : resultAddTagsToPdf
    {
      internal readonly string _path;
      internal RatFailFileDoesNotExistAnymore(string _path) : base(1) => this._path = _path;
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public string path { [System.Diagnostics.DebuggerNonUserCode] get { return this._path; } }
    }
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailPassword : resultAddTagsToPdf
    {
      internal readonly string _path;
      internal RatFailPassword(string _path) : base(2) => this._path = _path;
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public string path { [System.Diagnostics.DebuggerNonUserCode] get { return this._path; } }
    }
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailDocumentOpenInAnotherApplication : resultAddTagsToPdf
    {
      internal readonly string _path;
      internal RatFailDocumentOpenInAnotherApplication(string _path) : base(3) => this._path = _path;
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public string path { [System.Diagnostics.DebuggerNonUserCode] get { return this._path; } }
    }
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailVersionTooNew : resultAddTagsToPdf
    {
      internal readonly string _path;
      internal readonly int _ver;
      /// <summary>
      /// Tag 5 matches IsRatFailVersionTooNew; both fields are set once here and cannot change
      /// afterwards.
      /// </summary>
      internal RatFailVersionTooNew(string _path, int _ver) : base(5) {
        this._path = _path;
        this._ver = _ver;
      }
      /// <summary>
      /// Indices 0 and 1 fix the order of path and ver within case 5 for F# reflection and
      /// printing.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public string path { [System.Diagnostics.DebuggerNonUserCode] get { return this._path; } }
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public int ver { [System.Diagnostics.DebuggerNonUserCode] get { return this._ver; } }
    }
    #endregion
    /// <summary>
    /// Built once when the class is initialized; tags 4, 6 and 8 match the static properties that
    /// return these objects and the corresponding IsRat… tests.
    /// </summary>
    internal static readonly resultAddTagsToPdf _unique_RatFailAccessDeniedMaybeDiskDetached = new resultAddTagsToPdf(4);
    internal static readonly resultAddTagsToPdf _unique_RatFailDsoFileDllNotRegistered = new resultAddTagsToPdf(6);
    internal static readonly resultAddTagsToPdf _unique_RatFailUnauthorizedAccessException = new resultAddTagsToPdf(8);
  }
  #endregion
}

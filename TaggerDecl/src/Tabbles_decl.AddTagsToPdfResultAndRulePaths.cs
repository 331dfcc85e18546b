/*
 * Declares three cases of the resultAddTagsToPdf result type and debugger proxy classes that show
 * each case's payload in the debugger. Each case is an immutable subclass that passes a fixed case
 * tag (7, 9 or 10) to the base constructor and keeps one payload value. The file also declares
 * three immutable record types: appliedRuleGrouped, rulePath and ruPattern. appliedRuleGrouped and
 * rulePath get structural equality and hashing. rulePath and ruPattern get an ordering that
 * compares fields in declaration order and stops at the first difference.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class Tabbles_decl
{
  public partial class resultAddTagsToPdf : IEquatable<resultAddTagsToPdf>, IStructuralEquatable
  {
    /// <summary>
    /// Failure case tagged 7 that carries the path of the document. The DebuggerDisplay attribute
    /// makes the debugger show the result of __DebugDisplay without quotes, and the proxy type
    /// replaces the raw field view.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(Tabbles_decl.resultAddTagsToPdf.RatFailDocumentiInvalidDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailDocumentiInvalid : Tabbles_decl.resultAddTagsToPdf
    {
      /// <summary>
      /// Hidden from the debugger so that only the path property appears, once, in watch windows.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _path;

      /// <summary>
      /// The constructor is internal, so code outside the assembly cannot create this case
      /// directly. The value 7 given to the base is the case tag, and it must match the tag in the
      /// CompilationMapping on the property below.
      /// </summary>
      [DebuggerNonUserCode]
      internal RatFailDocumentiInvalid(string _path) : base(7)
      {
        this._path = _path;
      }

      /// <summary>
      /// Maps this property to field 0 of case 7, so reflection over the union finds the payload at
      /// that position.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return _path; }
      }
    }

    /// <summary>
    /// Failure case tagged 9 that carries a text message instead of a path, unlike the
    /// path-carrying cases.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(Tabbles_decl.resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZeroDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero : Tabbles_decl.resultAddTagsToPdf
    {
      /// <summary>
      /// Stored once by the constructor and never reassigned.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _message;

      /// <summary>
      /// Tag 9 must stay in step with the CompilationMapping on the message property.
      /// </summary>
      [DebuggerNonUserCode]
      internal RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero(string _message) : base(9)
      {
        this._message = _message;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public string message
      {
        [DebuggerNonUserCode]
        get { return _message; }
      }
    }

    /// <summary>
    /// Failure case tagged 10 that wraps an Exception raised while tagging. Callers can read the
    /// exception through Item.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(Tabbles_decl.resultAddTagsToPdf.RatOtherUnknownErrorDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class RatOtherUnknownError : Tabbles_decl.resultAddTagsToPdf
    {
      /// <summary>
      /// Keeps the exception reference as given. A null exception is accepted, because the
      /// constructor does not check it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Exception item;

      /// <summary>
      /// Tag 10 goes to the base and must agree with the mapping on Item.
      /// </summary>
      [DebuggerNonUserCode]
      internal RatOtherUnknownError(Exception item) : base(10)
      {
        this.item = item;
      }

      /// <summary>
      /// Read-only access to the wrapped exception, mapped as field 0 of case 10.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public Exception Item
      {
        [DebuggerNonUserCode]
        get { return item; }
      }
    }

    /// <summary>
    /// Debugger view of the RatOk case, tag 0. It reads the case's _path field directly, so
    /// renaming that field requires changing this proxy too.
    /// </summary>
    internal class RatOkDebugProxy
    {
      /// <summary>
      /// The case being displayed. It is hidden so the debugger shows only the proxy's properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal resultAddTagsToPdf.RatOk _obj;

      [DebuggerNonUserCode]
      public RatOkDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatOk obj)
      {
        _obj = obj;
      }

      /// <summary>
      /// The mapping index 0 mirrors the case's own mapping, so the proxy presents the same field
      /// layout as the case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }
    }

    /// <summary>
    /// Debugger view for the case tagged 1, showing its path. Like the other proxies, it holds the
    /// case instance and forwards to its internal field.
    /// </summary>
    internal class RatFailFileDoesNotExistAnymoreDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailFileDoesNotExistAnymore _obj;

      [DebuggerNonUserCode]
      public RatFailFileDoesNotExistAnymoreDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailFileDoesNotExistAnymore obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }
    }

    internal class RatFailPasswordDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailPassword _obj;

      [DebuggerNonUserCode]
      public RatFailPasswordDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailPassword obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }
    }

    internal class RatFailDocumentOpenInAnotherApplicationDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication _obj;

      [DebuggerNonUserCode]
      public RatFailDocumentOpenInAnotherApplicationDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailDocumentOpenInAnotherApplication obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }
    }

    /// <summary>
    /// Debugger view for the case tagged 5. That is the only case here whose proxy shows two
    /// fields.
    /// </summary>
    internal class RatFailVersionTooNewDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailVersionTooNew _obj;

      [DebuggerNonUserCode]
      public RatFailVersionTooNewDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailVersionTooNew obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }

      /// <summary>
      /// Second field (index 1) of case 5, an int read from the case's _ver field.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [DebuggerNonUserCode]
      public int ver
      {
        [DebuggerNonUserCode]
        get { return this._obj._ver; }
      }
    }

    /// <summary>
    /// Debugger view for the tag 7 case declared at the top of this type.
    /// </summary>
    internal class RatFailDocumentiInvalidDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailDocumentiInvalid _obj;

      [DebuggerNonUserCode]
      public RatFailDocumentiInvalidDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailDocumentiInvalid obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public string path
      {
        [DebuggerNonUserCode]
        get { return this._obj._path; }
      }
    }

    internal class RatFailPackageInvalidProbablyJustCreatedAndStillSizeZeroDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero _obj;

      [DebuggerNonUserCode]
      public RatFailPackageInvalidProbablyJustCreatedAndStillSizeZeroDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatFailPackageInvalidProbablyJustCreatedAndStillSizeZero obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public string message
      {
        [DebuggerNonUserCode]
        get { return this._obj._message; }
      }
    }

    /// <summary>
    /// Debugger view for the tag 10 case. It exposes the wrapped exception under the same name,
    /// Item, as the case's own property.
    /// </summary>
    internal class RatOtherUnknownErrorDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Tabbles_decl.resultAddTagsToPdf.RatOtherUnknownError _obj;

      [DebuggerNonUserCode]
      public RatOtherUnknownErrorDebugProxy(Tabbles_decl.resultAddTagsToPdf.RatOtherUnknownError obj)
      {
        _obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public Exception Item
      {
        [DebuggerNonUserCode]
        get { return this._obj.item; }
      }
    }
  }
  /// <summary>
  /// Immutable record pairing one fileInDbFormat with the list of logicalTagWithColor values
  /// grouped for it. It supports equality and hashing but no ordering.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class appliedRuleGrouped : IEquatable<appliedRuleGrouped>, IStructuralEquatable
  {
    /// <summary>
    /// The file the grouped tags belong to. Equality and hashing call methods on it, so a null
    /// value would fail in those methods.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly fileInDbFormat _argFi;
    /// <summary>
    /// Immutable list of the tags attached to argFi. Its order matters, because list equality
    /// compares elements position by position.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<logicalTagWithColor> _argAddedSytador;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public fileInDbFormat argFi
    {
      get { return this._argFi; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<logicalTagWithColor> argAddedSytador
    {
      get { return this._argAddedSytador; }
    }

    /// <summary>
    /// Stores both values without checking them. Every later equality and hash depends on these two
    /// fields only.
    /// </summary>
    public appliedRuleGrouped(fileInDbFormat argFi, FSharpList<logicalTagWithColor> argAddedSytador)
    {
      this._argFi = argFi;
      this._argAddedSytador = argAddedSytador;
    }
    /// <summary>
    /// Formats the record with the F# "%+A" structured format, listing both fields by name.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<appliedRuleGrouped, string>>(new PrintfFormat<FSharpFunc<appliedRuleGrouped, string>, Unit, string, string, appliedRuleGrouped>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Mixes the field hashes in reverse declaration order, the list first and then the file,
    /// passing the comparer down to each. Starting from 0, the first step gives -1640531527 plus
    /// the list's hash, because both shift terms are 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      num = -1640531527 + this._argAddedSytador.GetHashCode(comp) + ((num << 6) + (num >> 2));
      // Folds the file's hash into the running value. The value from the previous step is shifted
      // left by 6 and right by 2 before being added, so swapping the two fields' hashes gives a
      // different result.
      num = -1640531527 + this._argFi.GetHashCode(comp) + ((num << 6) + (num >> 2));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality with a caller-supplied comparer. Any object that is not an
    /// appliedRuleGrouped, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      appliedRuleGrouped other = obj as appliedRuleGrouped;
      if (other == null)
        return false;
      // The file is compared first, and the list is compared only if the files match. The comparer
      // is passed to both.
      return this._argFi.Equals((object) other._argFi, comp) && this._argAddedSytador.Equals((object) other._argAddedSytador, comp);
    }

    /// <summary>
    /// Typed equality. The file uses its own Equals, and the tag lists use the F# generic equality
    /// that compares element by element, so two lists with the same tags in a different order are
    /// unequal.
    /// </summary>
    public bool Equals(appliedRuleGrouped obj)
    {
      if (this == null)
        return obj == null;
      if (obj != null)
        return this._argFi.Equals(obj._argFi) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<logicalTagWithColor>>(this._argAddedSytador, obj._argAddedSytador);
      else
        return false;
    }
    /// <summary>
    /// Object equality delegates to the typed overload after a type test, so null and foreign types
    /// give false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      appliedRuleGrouped other = obj as appliedRuleGrouped;
      if (other != null)
        return this.Equals(other);
      return false;
    }
  }

  /// <summary>
  /// Immutable record naming a rule location: a path, the machine it belongs to, and whether
  /// subfolders are included. It has full equality, hashing and ordering.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class rulePath : IEquatable<rulePath>, IStructuralEquatable, System.IComparable<rulePath>, System.IComparable, IStructuralComparable
  {
    /// <summary>
    /// Compared with ordinal rules in ordering and equality, so "C:\A" and "c:\a" are different
    /// paths.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _rpPath;
    /// <summary>
    /// Machine name. It affects ordering only when the two paths are equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _rpMachineName;
    /// <summary>
    /// Subfolders flag. In ordering, false sorts before true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _rpSubfolders;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string rpPath
    {
      get { return this._rpPath; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string rpMachineName
    {
      get { return this._rpMachineName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool rpSubfolders
    {
      get { return this._rpSubfolders; }
    }

    public rulePath(string rpPath, string rpMachineName, bool rpSubfolders)
    {
      this._rpPath = rpPath;
      this._rpMachineName = rpMachineName;
      this._rpSubfolders = rpSubfolders;
    }
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<rulePath, string>>(new PrintfFormat<FSharpFunc<rulePath, string>, Unit, string, string, rulePath>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by path, then machine name, then the subfolders flag, with ordinal string comparison.
    /// A null argument sorts before any instance, so a non-null this returns 1.
    /// </summary>
    public int CompareTo(rulePath obj)
    {
      if (this == null)
      {
        if (obj == null)
          return 0;
        else
          return -1;
      }
      else if (obj == null)
        return 1;
      int num1;
      IComparer comparer1 = LanguagePrimitives.GenericComparer;
      // The raw CompareOrdinal difference is returned as it is, so callers must test only its sign
      // and not expect -1 or 1.
      num1 = string.CompareOrdinal(this._rpPath, obj._rpPath);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      IComparer comparer2 = LanguagePrimitives.GenericComparer;
      // Reached only when the paths are equal. For example, ("D:\x","A",false) against
      // ("D:\x","B",false) returns a negative value here.
      int num2 = string.CompareOrdinal(this._rpMachineName, obj._rpMachineName);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      IComparer comparer3 = LanguagePrimitives.GenericComparer;
      bool x = this._rpSubfolders;
      bool y = obj._rpSubfolders;
      // Only (false, true) gives -1, equal flags give 0, and (true, false) falls through to 1. For
      // example, ("D:\x","A",true) against ("D:\x","A",false) returns 1.
      if (!x && y)
        return -1;
      if (x == y)
        return 0;
      else
        return 1;
    }

    /// <summary>
    /// A null argument casts to null and compares as greater. An object of another type throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((rulePath) obj);
    }

    /// <summary>
    /// The comparer argument is not used. Strings are still compared ordinally, so this overload
    /// orders exactly like the typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast runs before the null check, so a wrongly typed argument throws instead of
      // returning a value.
      rulePath other = (rulePath) obj;
      if (this == null)
      {
        if (obj == null)
          return 0;
        else
          return -1;
      }
      else if (obj == null)
        return 1;
      int num1 = string.CompareOrdinal(this._rpPath, other._rpPath);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      int num2 = string.CompareOrdinal(this._rpMachineName, other._rpMachineName);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      bool x = this._rpSubfolders;
      bool y = other._rpSubfolders;
      if (!x && y)
        return -1;
      if (x == y)
        return 0;
      else
        return 1;
    }

    /// <summary>
    /// Ignores the comparer and uses string.GetHashCode, which agrees with the ordinal
    /// string.Equals used by Equals. A null string adds 0. Fields are mixed in reverse order: flag,
    /// machine name, then path.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      int num = 0;
      // The flag adds 1 or 0. With a false flag, the first step gives exactly -1640531527.
      num = -1640531527 + (this._rpSubfolders ? 1 : 0) + ((num << 6) + (num >> 2));
      num = -1640531527 + (this._rpMachineName == null ? 0 : this._rpMachineName.GetHashCode()) + ((num << 6) + (num >> 2));
      num = -1640531527 + (this._rpPath == null ? 0 : this._rpPath.GetHashCode()) + ((num << 6) + (num >> 2));
      return num;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Same field tests as the typed Equals. The comparer is not used, so equality is always
    /// ordinal and case-sensitive.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
        return obj == null;
      rulePath other = obj as rulePath;
      if (other == null)
        return false;
      // The fields are tested in order, and the test stops at the first mismatch.
      return string.Equals(this._rpPath, other._rpPath) && string.Equals(this._rpMachineName, other._rpMachineName) && this._rpSubfolders == other._rpSubfolders;
    }

    public bool Equals(rulePath obj)
    {
      if (this == null)
        return obj == null;
      if (obj != null)
        return string.Equals(this._rpPath, obj._rpPath) && string.Equals(this._rpMachineName, obj._rpMachineName) && this._rpSubfolders == obj._rpSubfolders;
      else
        return false;
    }
    /// <summary>
    /// Returns false for null or for any object that is not a rulePath. Otherwise it uses the typed
    /// comparison.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      rulePath other = obj as rulePath;
      if (other != null)
        return this.Equals(other);
      return false;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class ruPattern : IEquatable<ruPattern>, IStructuralEquatable, System.IComparable<ruPattern>, System.IComparable, IStructuralComparable
  {
    /// <summary>
    /// Immutable list of search patterns. It is the first key in ordering, so two patterns
    /// differing only in flags sort next to each other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> _rpnPatterns;
    /// <summary>
    /// The four flags that follow are compared only after the pattern lists are found equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _rpnWholeWord;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _rpnSearchInPath;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _rpnSearchInName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool _rpnSearchInContent;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<string> rpnPatterns
    {
      get { return this._rpnPatterns; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool rpnWholeWord
    {
      get { return this._rpnWholeWord; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool rpnSearchInPath
    {
      get { return this._rpnSearchInPath; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool rpnSearchInName
    {
      get { return this._rpnSearchInName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool rpnSearchInContent
    {
      get { return this._rpnSearchInContent; }
    }

    public ruPattern(FSharpList<string> rpnPatterns, bool rpnWholeWord, bool rpnSearchInPath, bool rpnSearchInName, bool rpnSearchInContent)
    {
      this._rpnPatterns = rpnPatterns;
      this._rpnWholeWord = rpnWholeWord;
      this._rpnSearchInPath = rpnSearchInPath;
      this._rpnSearchInName = rpnSearchInName;
      this._rpnSearchInContent = rpnSearchInContent;
    }
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ruPattern, string>>(new PrintfFormat<FSharpFunc<ruPattern, string>, Unit, string, string, ruPattern>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts first, and two nulls are equal.
    /// </summary>
    public int CompareTo(ruPattern obj)
    {
      if (this == null)
      {
        if (obj == null)
          return 0;
        else
          return -1;
      }
      else if (obj == null)
        return 1;
      // The F# generic comparer is used for the string list, so its elements are compared with the
      // comparer's default string ordering.
      IComparer comparer = LanguagePrimitives.GenericComparer;
      // The pattern lists are compared element by element in lexical order, and a shorter list
      // that is a prefix of a longer one sorts first. Only when the lists are equal do the boolean
      // flags decide the order, and CompareRuPatternFlags does that.
      int num1 = this._rpnPatterns.CompareTo((object) obj._rpnPatterns, comparer);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      // The tie between equal pattern lists is broken by CompareRuPatternFlags, whose result is
      // returned unchanged.
      return Tabbles_decl.CompareRuPatternFlags(this, obj, null);
    }

    /// <summary>
    /// Casts and uses the typed comparison. Null compares as greater, and a non-ruPattern throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ruPattern) obj);
    }

    /// <summary>
    /// Structural comparison that passes the caller's comparer to the pattern list.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast comes before the null checks, so an argument of another type throws before any
      // comparison.
      ruPattern other = (ruPattern) obj;
      if (this == null)
      {
        if (obj == null)
          return 0;
        else
          return -1;
      }
      else if (obj == null)
        return 1;
      // This version uses the comparer it is given for the list and passes the rest to CompareRuPatternFlagsStructural. The two
      // CompareTo overloads are expected to agree for ordinary string lists.
      int num1 = this._rpnPatterns.CompareTo((object) other._rpnPatterns, comp);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      return Tabbles_decl.CompareRuPatternFlagsStructural(this, other, null);
    }
  }
}

/*
 * Defines the immutable-looking record data for files and URLs and a two-case key type whose cases
 * are a URL string or a file key, all with F#-style structural equality, ordering and hashing.
 * Every Equals overload checks the type first and then compares fields in a fixed order, stopping
 * at the first difference. The comparer-taking overloads pass the caller's IEqualityComparer or
 * IComparer down to nested values, while the typed overloads use the default F# equality or
 * comparer. GetHashCode folds every field that Equals compares, so records that are equal hash the
 * same.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

public static partial class mainSplit1 {
  /// <exclude/>
  public sealed partial class file_data_frozen1 : IEquatable<file_data_frozen1>, System.Collections.IStructuralEquatable, System.IComparable<file_data_frozen1>, IComparable, System.Collections.IStructuralComparable {
    
    /// <summary>
    /// Structural equality with a caller-supplied comparer: false for null or any other type;
    /// otherwise usageCount, createdTime, tabbles and dateAddedLatestTabble are compared in that
    /// order. The first mismatch returns false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)  {
      if (this != null) {
        {
          var candidate = (obj as file_data_frozen1);
          if (candidate != null) {
            file_data_frozen1 arg00 = candidate;
            // object.Equals boxes both ints and compares their values, so this is plain numeric
            // equality.
            if (object.Equals(this.usageCount, arg00.usageCount)) {
              if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.createdTime, arg00.createdTime)) {
                // The list comparison passes comp on, so each string in the list is compared under
                // the same comparer as the rest of the record.
                if (this.tabbles.Equals(arg00.tabbles, comp)) {
                  return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.dateAddedLatestTabble, arg00.dateAddedLatestTabble);
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Typed equality used by IEquatable and by Equals(object). It checks the same four fields in
    /// the same order as the comparer overload, but uses F# ER equality in place of an external
    /// comparer. A null argument gives false.
    /// </summary>
    public bool Equals(file_data_frozen1 obj)  {
      if (this != null) {
        if (obj != null) {
          if (object.Equals(this.usageCount, obj.usageCount)) {
            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>>(this.createdTime, obj.createdTime)) {
              if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<string>>(this.tabbles, obj.tabbles)) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>>(this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Any value that is not a file_data_frozen1, including null, is unequal; everything else goes
    /// to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)  {
      {
        var candidate = (obj as file_data_frozen1);
        if (candidate != null) {
          file_data_frozen1 arg00 = candidate;
          return this.Equals(arg00);
        }
        else {
          return false;
        }
      }
    }
  }
  
  /// <exclude/>
  [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class url_data_frozen1 : IEquatable<url_data_frozen1>, System.IComparable<url_data_frozen1>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Backing fields for the six record fields. The constructor sets them, and the properties
    /// below only read them; Equals, CompareTo and GetHashCode all read these fields directly.
    /// </summary>
    internal string description;
    internal int usageCount;
    internal FSharpOption<System.DateTime> lastUsageTime;
    internal Microsoft.FSharp.Collections.FSharpList<string> tables;
    internal System.DateTime lastModificationDate;
    internal FSharpOption<System.DateTime> dateAddedLatestTabble;
    
    /// <summary>
    /// The CompilationMapping index on each property gives the record field's position, 0 to 5,
    /// which F# reflection and the "%+A" printer use to list fields in declaration order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string udf1_description {
      get { return this.description; }
    }
  
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int udf1_usage_count {
      get { return this.usageCount; }
    }
  
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<System.DateTime> udf1_last_usage_time {
      get { return this.lastUsageTime; }
    }
  
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public Microsoft.FSharp.Collections.FSharpList<string> udf1_tabbles {
      get { return this.tables; }
    }
  
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public System.DateTime udf1_last_modification_date {
      get { return this.lastModificationDate; }
    }
  
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<System.DateTime> udf1_date_added_latest_tabble {
      get { return this.dateAddedLatestTabble; }
    }
    
    /// <summary>
    /// Stores each argument as given, with no null checks or validation. A null description or list
    /// is kept, and later code that calls a method on tables would fail on it.
    /// </summary>
    public url_data_frozen1(string udf1_description, int udf1_usage_count, FSharpOption<System.DateTime> udf1_last_usage_time, Microsoft.FSharp.Collections.FSharpList<string> udf1_tabbles, System.DateTime udf1_last_modification_date, FSharpOption<System.DateTime> udf1_date_added_latest_tabble)  {
      this.description = udf1_description;
      this.usageCount = udf1_usage_count;
      this.lastUsageTime = udf1_last_usage_time;
      this.tables = udf1_tabbles;
      this.lastModificationDate = udf1_last_modification_date;
      this.dateAddedLatestTabble = udf1_date_added_latest_tabble;
    }
    
    /// <summary>
    /// Renders the record with the F# "%+A" structured formatter, which prints field names and
    /// values.
    /// </summary>
    public override string ToString()  {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<url_data_frozen1, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<url_data_frozen1, string>, Microsoft.FSharp.Core.Unit, string, string, url_data_frozen1>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders records by description first, using an ordinal compare that is case-sensitive and
    /// culture-independent. A null record sorts before any non-null one, and two nulls compare
    /// equal.
    /// </summary>
    public int CompareTo(url_data_frozen1 obj)  {
      if (this != null) {
        if (obj != null) {
          // CompareOrdinal ranks a null string before any non-null string, so a null description
          // sorts first without throwing.
          var c = string.CompareOrdinal(this.description, obj.description);
          if (c < 0) { return c; }
          else {
            if (c > 0) { return c; }
            else {
              // When the descriptions tie, the order is decided by mainSplit1.aaou, called with
              // both records and null.
              return mainSplit1.aaou(this, obj, null);
            }
          }
        }
        else {
          // A non-null record compared with null is greater, so nulls collect at the start of a
          // sorted sequence.
          return 1;
        }
      }
      else {
        if (obj == null) {
          return 0;
        }
        else {
          return -1;
        }
      }
    }
    
    /// <summary>
    /// The cast throws InvalidCastException when obj is some other type; a null obj passes the cast
    /// and is handled as the null case.
    /// </summary>
    public int CompareTo(object obj)  {
      return this.CompareTo((url_data_frozen1)obj);
    }
    
    /// <summary>
    /// Same ordering as the typed CompareTo, but the caller's comparer is handed on for the
    /// tie-break. The explicit cast means a foreign type throws InvalidCastException here as well.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)  {
      url_data_frozen1 obj2 = (url_data_frozen1)obj;
      if (this != null) {
        if ((url_data_frozen1)obj != null) {
          int c = string.CompareOrdinal(this.description, obj2.description);
          if (c < 0) { return c; }
          else {
            if (c > 0) { return c; }
            else {
              // On an equal description, the result comes from mainSplit1.aaov, given comp and
              // both records.
              return mainSplit1.aaov(comp, this, obj2, null);
            }
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((url_data_frozen1)obj == null) {
          return 0;
        }
        else {
          return -1;
        }
      }
    }
    
    /// <summary>
    /// Folds the six fields into one int, starting from the last field and ending with description.
    /// Each step adds the field's hash, num shifted left by 6 and num shifted right by 2, then the
    /// constant -1640531527. Because the running value is shifted at every step, the same values in
    /// different fields usually give different hashes.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)  {
      if (this != null) {
        int num = 0;
        // Worked first step: num is 0, so both shifts are 0 and num becomes -1640531527 plus the
        // hash of dateAddedLatestTabble. Each later line feeds this result into its shifts.
        num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.dateAddedLatestTabble) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, this.lastModificationDate) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.tables.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.lastUsageTime) + ((num << 6) + (num >> 2)));
        // usageCount is its own hash: its value is added directly.
        num = -1640531527 + (this.usageCount + ((num << 6) + (num >> 2)));
        // A null description adds 0 in place of a string hash, so hashing never dereferences a
        // null description.
        num = -1640531527 + ((!object.ReferenceEquals(this.description, null)
          ? this.description.GetHashCode()
          : 0) + ((num << 6) + (num >> 2)));
        return num;
      }
      else {
        return 0;
      }
    }
    
    /// <summary>
    /// The parameterless hash uses F#'s generic equality comparer, which matches the typed Equals,
    /// so equal records give equal hash codes.
    /// </summary>
    public sealed override int GetHashCode()  {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Comparer-based equality over all six fields in declaration order. The optional dates and the
    /// list use comp, while description and lastModificationDate use fixed string and DateTime
    /// equality whatever comp is.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)  {
      if (this != null) {
        {
          var candidate = (obj as url_data_frozen1);
          if (candidate != null) {
            url_data_frozen1 arg00 = candidate;
            // The static String.Equals is ordinal and case-sensitive, and it treats two null
            // descriptions as equal.
            if (global::System.String.Equals(this.description, arg00.description)) {
              if (object.Equals(this.usageCount, arg00.usageCount)) {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.lastUsageTime, arg00.lastUsageTime)) {
                  // Calling Equals on tables assumes it is non-null; each element is compared
                  // through comp.
                  if (this.tables.Equals(arg00.tables, comp)) {
                    if (global::System.DateTime.Equals(this.lastModificationDate, arg00.lastModificationDate)) {
                      return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>>(comp, this.dateAddedLatestTabble, arg00.dateAddedLatestTabble);
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Typed equality over the same six fields, using F# ER equality for the optional dates and the
    /// string list. A null argument is unequal to any record.
    /// </summary>
    public bool Equals(url_data_frozen1 obj)  {
      if (this != null) {
        if (obj != null) {
          if (global::System.String.Equals(this.description, obj.description)) {
            if (object.Equals(this.usageCount, obj.usageCount)) {
              if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>>(this.lastUsageTime, obj.lastUsageTime)) {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<string>>(this.tables, obj.tables)) {
                  if (global::System.DateTime.Equals(this.lastModificationDate, obj.lastModificationDate)) {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>>(this.dateAddedLatestTabble, obj.dateAddedLatestTabble);
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Null and foreign types are unequal; a url_data_frozen1 goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)  {
      {
        var candidate = (obj as url_data_frozen1);
        if (candidate != null) {
          url_data_frozen1 arg00 = candidate;
          return this.Equals(arg00);
        }
        else {
          return false;
        }
      }
    }
  }
  
  /// <exclude/>
  [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), CompilationMapping(SourceConstructFlags.SumType), DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract partial class ct_key_frozen1 : IEquatable<ct_key_frozen1>, System.IComparable<ct_key_frozen1>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Internal constructor: the type cannot be created or derived from outside the assembly, so
    /// keys are built through the NewCtf1_ factory methods.
    /// </summary>
    internal ct_key_frozen1() { }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static mainSplit1.ct_key_frozen1 NewCtf1_url(string item) {
      return new mainSplit1.ct_key_frozen1.Ctf1_url(item);
    }
    
    public bool IsCtf1_url {
      get { return this is mainSplit1.ct_key_frozen1.Ctf1_url; }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static mainSplit1.ct_key_frozen1 NewCtf1_file(mainSplit1.file_key_frozen1 item) {
      return new mainSplit1.ct_key_frozen1.Ctf1_file(item);
    }
    
    public bool IsCtf1_file {
      get { return this is mainSplit1.ct_key_frozen1.Ctf1_file; }
    }
    
    /// <summary>
    /// Case number: 1 for the file case and 0 otherwise. CompareTo, Equals and GetHashCode use the
    /// same 0/1 split to tell the cases apart.
    /// </summary>
    public int Tag {
      get { return (this is mainSplit1.ct_key_frozen1.Ctf1_file) ? (1) : (0); }
    }
    
    [System.Runtime.CompilerServices.SpecialName, DebuggerNonUserCode]
    internal object __DebugDisplay()  {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ct_key_frozen1, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<global::mainSplit1.ct_key_frozen1, string>, Microsoft.FSharp.Core.Unit, string, string, global::mainSplit1.ct_key_frozen1>("%+0.8A")).Invoke(this);
    }
    
    public override string ToString()  {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ct_key_frozen1, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ct_key_frozen1, string>, Microsoft.FSharp.Core.Unit, string, string, ct_key_frozen1>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders keys first by case and then by payload. URL keys compare their strings ordinally, and
    /// file keys compare their file_key_frozen1 through F#'s generic comparer. Null sorts before
    /// any key.
    /// </summary>
    public int CompareTo(ct_key_frozen1 obj)  {
      if (this != null) {
        if (obj != null) {
          // c and cy are the case numbers of the two keys; matching numbers mean both keys are the
          // same case, so the casts below are valid.
          int c = this is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          int cy = obj is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          if (c == cy) {
            if (this is mainSplit1.ct_key_frozen1.Ctf1_url) {
              mainSplit1.ct_key_frozen1.Ctf1_url u1 = (mainSplit1.ct_key_frozen1.Ctf1_url)this;
              mainSplit1.ct_key_frozen1.Ctf1_url u2 = (mainSplit1.ct_key_frozen1.Ctf1_url)obj;
              return string.CompareOrdinal(u1.item, u2.item);
            }
            else {
              mainSplit1.ct_key_frozen1.Ctf1_file f1 = (mainSplit1.ct_key_frozen1.Ctf1_file)this;
              mainSplit1.ct_key_frozen1.Ctf1_file f2 = (mainSplit1.ct_key_frozen1.Ctf1_file)obj;
              // Both keys are file keys here, and their payloads are compared as objects through
              // LanguagePrimitives.GenericComparer.
              return f1.item.CompareTo((object)f2.item, LanguagePrimitives.GenericComparer);
            }
          }
          else {
            // Different cases: the URL key has 0 and the file key has 1, so 0 - 1 = -1 puts every
            // URL key before every file key whatever the payload.
            return c - cy;
          }
        }
        else {
          return 1;
        }
      }
      else {
        if (obj == null) {
          return 0;
        }
        else {
          return -1;
        }
      }
    }
    
    /// <summary>
    /// Casting throws InvalidCastException for a non-key object, and null goes to the null case.
    /// </summary>
    public int CompareTo(object obj)  {
      return this.CompareTo((ct_key_frozen1)obj);
    }
    
    /// <summary>
    /// Same ordering as the typed CompareTo, except that file payloads are compared with the
    /// caller's comparer.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)  {
      ct_key_frozen1 obj2 = (ct_key_frozen1)obj;
      if (this != null) {
        if ((ct_key_frozen1)obj != null) {
          int c = this is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          int cy = obj2 is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          if (c == cy) {
            if (this is mainSplit1.ct_key_frozen1.Ctf1_url) {
              mainSplit1.ct_key_frozen1.Ctf1_url u1 = (mainSplit1.ct_key_frozen1.Ctf1_url)this;
              mainSplit1.ct_key_frozen1.Ctf1_url u2 = (mainSplit1.ct_key_frozen1.Ctf1_url)obj2;
              return string.CompareOrdinal(u1.item, u2.item);
            }
            else {
              mainSplit1.ct_key_frozen1.Ctf1_file f1 = (mainSplit1.ct_key_frozen1.Ctf1_file)this;
              mainSplit1.ct_key_frozen1.Ctf1_file f2 = (mainSplit1.ct_key_frozen1.Ctf1_file)obj2;
              return f1.item.CompareTo((object)f2.item, comp);
            }
          }
          else {
            return c - cy;
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((ct_key_frozen1)obj == null) {
          return 0;
        }
        else {
          return -1;
        }
      }
    }
    
    /// <summary>
    /// Hashes the case number together with the payload. The URL case seeds num with 0 and the file
    /// case with 1, so the two cases mix in different starting values.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)  {
      if (this != null) {
        int num = 0;
        if (this is mainSplit1.ct_key_frozen1.Ctf1_url) {
          mainSplit1.ct_key_frozen1.Ctf1_url value = (mainSplit1.ct_key_frozen1.Ctf1_url)this;
          num = 0;
          // Worked example: with a null URL string, num is 0 and the string adds 0, so the hash is
          // exactly -1640531527.
          num = -1640531527 + ((!object.ReferenceEquals(value.item, null)
            ? value.item.GetHashCode()
            : 0) + ((num << 6) + (num >> 2)));
          return num;
        }
        else {
          mainSplit1.ct_key_frozen1.Ctf1_file f = (mainSplit1.ct_key_frozen1.Ctf1_file)this;
          // File case: (1 << 6) + (1 >> 2) = 64, so the result is -1640531527 + 64 + the payload
          // hash taken with comp.
          num = 1;
          num = -1640531527 + (f.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
      }
      else {
        return 0;
      }
    }
    
    public sealed override int GetHashCode()  {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Equal only when both values are keys of the same case with equal payloads. URL strings use
    /// ordinal equality, and file payloads use comp.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)  {
      if (this != null) {
        {
          var candidate = (obj as ct_key_frozen1);
          if (candidate != null) {
            ct_key_frozen1 arg00 = candidate;
            int c = this is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
            int cy = arg00 is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
            if (c == cy) {
              if (this is mainSplit1.ct_key_frozen1.Ctf1_url) {
                mainSplit1.ct_key_frozen1.Ctf1_url u1 = (mainSplit1.ct_key_frozen1.Ctf1_url)this;
                mainSplit1.ct_key_frozen1.Ctf1_url u2 = (mainSplit1.ct_key_frozen1.Ctf1_url)arg00;
                return global::System.String.Equals(u1.item, u2.item);
              }
              else {
                mainSplit1.ct_key_frozen1.Ctf1_file f1 = (mainSplit1.ct_key_frozen1.Ctf1_file)this;
                mainSplit1.ct_key_frozen1.Ctf1_file f2 = (mainSplit1.ct_key_frozen1.Ctf1_file)arg00;
                return f1.item.Equals((object)f2.item, comp);
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Typed equality with the same case check. File payloads are compared with their own Equals,
    /// with no comparer involved.
    /// </summary>
    public bool Equals(ct_key_frozen1 obj)  {
      if (this != null) {
        if (obj != null) {
          int c = this is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          int cy = obj is mainSplit1.ct_key_frozen1.Ctf1_file ? 1 : 0;
          if (c == cy) {
            if (this is mainSplit1.ct_key_frozen1.Ctf1_url) {
              mainSplit1.ct_key_frozen1.Ctf1_url u1 = (mainSplit1.ct_key_frozen1.Ctf1_url)this;
              mainSplit1.ct_key_frozen1.Ctf1_url u2 = (mainSplit1.ct_key_frozen1.Ctf1_url)obj;
              return global::System.String.Equals(u1.item, u2.item);
            }
            else {
              mainSplit1.ct_key_frozen1.Ctf1_file f1 = (mainSplit1.ct_key_frozen1.Ctf1_file)this;
              mainSplit1.ct_key_frozen1.Ctf1_file f2 = (mainSplit1.ct_key_frozen1.Ctf1_file)obj;
              return f1.item.Equals(f2.item);
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Returns false for null or non-key objects, and hands keys to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)  {
      {
        var candidate = (obj as ct_key_frozen1);
        if (candidate != null) {
          ct_key_frozen1 arg00 = candidate;
          return this.Equals(arg00);
        }
        else {
          return false;
        }
      }
    }
    
    /// <exclude/>
    [Serializable, DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(mainSplit1.ct_key_frozen1.CacheKeyDebugView))]
    public class Ctf1_url : mainSplit1.ct_key_frozen1 {
      /// <summary>
      /// The URL string is readonly and set only by the constructor, so a key's hash stays stable
      /// after it is built.
      /// </summary>
      internal readonly string item;
      
      /// <summary>
      /// The constructor is internal, so outside code creates URL keys through
      /// ct_key_frozen1.NewCtf1_url.
      /// </summary>
      internal Ctf1_url(string item)  {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public string Item {
        get { return this.item; }
      }
    }
  }
}

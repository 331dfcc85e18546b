/*
 * Defines four immutable record types for tag database import and export: shared item metadata, a
 * tag, a file entry, and an older file entry that holds a single full path. Each constructor
 * stores its values once, and read-only properties expose them. Equality, ordering and hashing are
 * structural over every field. Ordering compares fields one by one in declaration order. Hashing
 * folds the same fields through HashStep in reverse order. ToString renders each value with F#
 * structured "%+A" formatting.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class dbImportExport
{
   /// <summary>
   /// Shared hash mixer. It adds the value to the running hash shifted left by 6 and arithmetically
   /// right by 2, then adds a fixed constant. Overflow wraps silently in the default unchecked
   /// context. For example, hash 4 and value 10 give 256 + 1 + 10 = 267, so the result is
   /// -1640531527 + 267 = -1640531260.
   /// </summary>
   private static int HashStep(int hash, int value)
   {
      return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
   }

   /// <summary>
   /// Binary serialization records the internal field names, so renaming a field changes the
   /// serialized shape of existing data.
   /// </summary>
   [Serializable]
   public sealed class common_data : IEquatable<common_data>, IStructuralEquatable, IComparable<common_data>, IComparable, IStructuralComparable
   {
      /// <summary>
      /// The constructor stores the list reference as given and does not check it for null.
      /// </summary>
      internal FSharpList<System.String> parents;
      internal System.Boolean inWorkspace;
      /// <summary>
      /// An empty option means no usage time is recorded.
      /// </summary>
      internal FSharpOption<System.DateTime> lastUsageTime;
      internal System.Int32 usageCount;
      internal System.DateTime creationDate;

      public FSharpList<System.String> cdParents                        { get { return parents; } }
      public System.Boolean  cdInWorkspace                              { get { return inWorkspace; } }
      public FSharpOption<System.DateTime> cd_last_usage_time           { get { return lastUsageTime; } }
      public System.Int32    cd_usage_count                             { get { return usageCount; } }
      public System.DateTime cd_creation_date                           { get { return creationDate; } }

      public common_data(FSharpList<System.String> cdParents, System.Boolean cdInWorkspace, FSharpOption<System.DateTime> cd_last_usage_time, System.Int32 cd_usage_count, System.DateTime cd_creation_date)
      {
         parents = cdParents;
         inWorkspace = cdInWorkspace;
         lastUsageTime = cd_last_usage_time;
         usageCount = cd_usage_count;
         creationDate = cd_creation_date;
      }

      public override System.String ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<common_data, string>, Unit, string, string, common_data>("%+A")).Invoke(this);
      }

      public int CompareTo(common_data obj)
      {
         return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }

      public int CompareTo(object obj)
      {
         return CompareTo((common_data)obj);
      }

      /// <summary>
      /// Orders by parents, then inWorkspace, then lastUsageTime, then usageCount, then
      /// creationDate, stopping at the first field that differs. A null other sorts this instance
      /// after it. Passing an object of another type throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         // A null obj casts to null here without throwing. Only a non-null value of a different
         // type fails the cast.
         common_data other = (common_data)obj;
         if (other == null)
         {
            return 1;
         }
         // Generic comparison orders the string lists element by element, so the comparer passed
         // in affects how parents are ranked.
         int result = LanguagePrimitives.GenericComparisonWithComparer(comp, parents, other.parents);
         if (result != 0)
         {
            return result;
         }
         // Maps the flags to 0 or 1, so false sorts before true. For example, false against true
         // gives 0 - 1 = -1.
         result = (inWorkspace ? 1 : 0) - (other.inWorkspace ? 1 : 0);
         if (result != 0)
         {
            return result;
         }
         result = LanguagePrimitives.GenericComparisonWithComparer(comp, lastUsageTime, other.lastUsageTime);
         if (result != 0)
         {
            return result;
         }
         result = usageCount.CompareTo(other.usageCount);
         if (result != 0)
         {
            return result;
         }
         return creationDate.CompareTo(other.creationDate);
      }

      /// <summary>
      /// Uses the same five fields as Equals, so equal instances always hash alike. Changing the
      /// field set in one method without the other breaks dictionary and set lookups.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         int hash = 0;
         // Folding starts from creationDate and ends with parents, the reverse of comparison
         // order. Reordering these steps changes every hash value but not equality.
         hash = HashStep(hash, LanguagePrimitives.GenericHashWithComparer(comp, creationDate));
         hash = HashStep(hash, usageCount);
         hash = HashStep(hash, LanguagePrimitives.GenericHashWithComparer(comp, lastUsageTime));
         hash = HashStep(hash, inWorkspace ? 1 : 0);
         hash = HashStep(hash, LanguagePrimitives.GenericHashWithComparer(comp, parents));
         return hash;
      }

      public override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Uses the caller's equality comparer for the list and option fields. A non-common_data or
      /// null argument returns false rather than throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         common_data other = obj as common_data;
         if (other == null)
         {
            return false;
         }
         return LanguagePrimitives.GenericEqualityWithComparer(comp, parents, other.parents)
            && inWorkspace == other.inWorkspace
            && LanguagePrimitives.GenericEqualityWithComparer(comp, lastUsageTime, other.lastUsageTime)
            && usageCount == other.usageCount
            && System.DateTime.Equals(creationDate, other.creationDate);
      }

      /// <summary>
      /// Uses F# ER equality for the list and option fields instead of a caller-supplied comparer.
      /// The two scalar fields and the date compare directly.
      /// </summary>
      public bool Equals(common_data obj)
      {
         if (obj == null)
         {
            return false;
         }
         return LanguagePrimitives.GenericEqualityER(parents, obj.parents)
            && inWorkspace == obj.inWorkspace
            && LanguagePrimitives.GenericEqualityER(lastUsageTime, obj.lastUsageTime)
            && usageCount == obj.usageCount
            && System.DateTime.Equals(creationDate, obj.creationDate);
      }

      /// <summary>
      /// The "as" cast means a value of another type is simply unequal, unlike CompareTo(object),
      /// which throws.
      /// </summary>
      public override bool Equals(object obj)
      {
         common_data other = obj as common_data;
         return other != null && Equals(other);
      }
   }

   /// <summary>
   /// Serializable for the same reason as common_data: the internal field name tagName is part of
   /// the stored form.
   /// </summary>
   [Serializable]
   public sealed class xTag : IEquatable<xTag>, IStructuralEquatable, IComparable<xTag>, IComparable, IStructuralComparable
   {
      internal System.String tagName;

      public System.String      xtaName                                 { get { return tagName; } }

      public xTag(System.String xtaName)
      {
         tagName = xtaName;
      }

      public override System.String ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<xTag, string>, Unit, string, string, xTag>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Ordinal, case-sensitive ordering by name, so "B" sorts before "a". A null name sorts
      /// before any non-null name, and a null other sorts this instance after it.
      /// </summary>
      public int CompareTo(xTag obj)
      {
         if (obj == null)
         {
            return 1;
         }
         return string.CompareOrdinal(tagName, obj.tagName);
      }

      public int CompareTo(object obj)
      {
         return CompareTo((xTag)obj);
      }

      /// <summary>
      /// Ignores the supplied comparer and always uses ordinal string ordering.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         return CompareTo((xTag)obj);
      }

      /// <summary>
      /// The comparer is ignored. A null name contributes 0, so HashStep(0, 0) yields the bare
      /// constant. string.GetHashCode is not guaranteed to be stable across processes, so these
      /// hashes must not be persisted.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         return HashStep(0, tagName == null ? 0 : tagName.GetHashCode());
      }

      public override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// string.Equals is ordinal, which keeps equality consistent with the ordinal CompareTo.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         xTag other = obj as xTag;
         return other != null && string.Equals(tagName, other.tagName);
      }

      public bool Equals(xTag obj)
      {
         return obj != null && string.Equals(tagName, obj.tagName);
      }

      public override bool Equals(object obj)
      {
         xTag other = obj as xTag;
         return other != null && Equals(other);
      }
   }

   /// <summary>
   /// Serializable, so the names filePath2, isDir, machineName and organization are part of the
   /// stored form.
   /// </summary>
   [Serializable]
   public sealed class xFile : IEquatable<xFile>, IStructuralEquatable, IComparable<xFile>, IComparable, IStructuralComparable
   {
      /// <summary>
      /// Path as stored. The constructor applies no normalization, so paths that differ only in
      /// case or separators are treated as different files.
      /// </summary>
      internal System.String filePath2;
      internal System.Boolean isDir;
      internal System.String machineName;
      internal System.Int32 organization;

      public System.String      xfiPath                                 { get { return filePath2; } }
      public System.Boolean     xfiIsDir                                { get { return isDir; } }
      public System.String      xfiMachineName                          { get { return machineName; } }
      public System.Int32       xfiOrganization                         { get { return organization; } }

      public xFile(System.String xfiPath, System.Boolean xfiIsDir, System.String xfiMachineName, System.Int32 xfiOrganization)
      {
         filePath2 = xfiPath;
         isDir = xfiIsDir;
         machineName = xfiMachineName;
         organization = xfiOrganization;
      }

      public override System.String ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<xFile, string>, Unit, string, string, xFile>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders by path, then directory flag (files before directories), then machine name, then
      /// organization, using ordinal string comparison throughout. A null other sorts this instance
      /// after it.
      /// </summary>
      public int CompareTo(xFile obj)
      {
         if (obj == null)
         {
            return 1;
         }
         int result = string.CompareOrdinal(filePath2, obj.filePath2);
         if (result != 0)
         {
            return result;
         }
         result = (isDir ? 1 : 0) - (obj.isDir ? 1 : 0);
         if (result != 0)
         {
            return result;
         }
         result = string.CompareOrdinal(machineName, obj.machineName);
         if (result != 0)
         {
            return result;
         }
         return organization.CompareTo(obj.organization);
      }

      public int CompareTo(object obj)
      {
         return CompareTo((xFile)obj);
      }

      /// <summary>
      /// The comparer argument is ignored, and a value of a different type throws
      /// InvalidCastException.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         return CompareTo((xFile)obj);
      }

      /// <summary>
      /// Hashes the same four fields that Equals checks, folded in reverse order starting with
      /// organization. Null strings contribute 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         int hash = 0;
         hash = HashStep(hash, organization);
         hash = HashStep(hash, machineName == null ? 0 : machineName.GetHashCode());
         hash = HashStep(hash, isDir ? 1 : 0);
         hash = HashStep(hash, filePath2 == null ? 0 : filePath2.GetHashCode());
         return hash;
      }

      public override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The comparer is ignored, and the call delegates to the typed Equals, which compares all
      /// four fields ordinally.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         xFile other = obj as xFile;
         return other != null && Equals(other);
      }

      public bool Equals(xFile obj)
      {
         if (obj == null)
         {
            return false;
         }
         return string.Equals(filePath2, obj.filePath2)
            && isDir == obj.isDir
            && string.Equals(machineName, obj.machineName)
            && organization == obj.organization;
      }

      public override bool Equals(object obj)
      {
         xFile other = obj as xFile;
         return other != null && Equals(other);
      }
   }

   /// <summary>
   /// Holds only a full path and a directory flag, with no machine name or organization. The field
   /// names fullPathUntranslatable and isDirectory are part of its serialized form.
   /// </summary>
   [Serializable]
   public sealed class xFileOldVersionUntranslatable : IEquatable<xFileOldVersionUntranslatable>, IStructuralEquatable, IComparable<xFileOldVersionUntranslatable>, IComparable, IStructuralComparable
   {
      internal System.String fullPathUntranslatable;
      internal System.Boolean isDirectory;

      public System.String      xfioPathFullUntranslatable              { get { return fullPathUntranslatable; } }
      public System.Boolean     xfioIsDir                               { get { return isDirectory; } }

      public xFileOldVersionUntranslatable(System.String xfioPathFullUntranslatable, System.Boolean xfioIsDir)
      {
         fullPathUntranslatable = xfioPathFullUntranslatable;
         isDirectory = xfioIsDir;
      }

      public override System.String ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<xFileOldVersionUntranslatable, string>, Unit, string, string, xFileOldVersionUntranslatable>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders by ordinal path first and by the directory flag only when paths match. For the same
      /// path, the file (0) sorts before the directory (1).
      /// </summary>
      public int CompareTo(xFileOldVersionUntranslatable obj)
      {
         if (obj == null)
         {
            return 1;
         }
         int result = string.CompareOrdinal(fullPathUntranslatable, obj.fullPathUntranslatable);
         if (result != 0)
         {
            return result;
         }
         return (isDirectory ? 1 : 0) - (obj.isDirectory ? 1 : 0);
      }

      public int CompareTo(object obj)
      {
         return CompareTo((xFileOldVersionUntranslatable)obj);
      }

      public int CompareTo(object obj, IComparer comp)
      {
         return CompareTo((xFileOldVersionUntranslatable)obj);
      }

      /// <summary>
      /// Folds the directory flag first and then the path hash. Both fields also drive Equals,
      /// which keeps equal values hashing alike.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         int hash = 0;
         hash = HashStep(hash, isDirectory ? 1 : 0);
         hash = HashStep(hash, fullPathUntranslatable == null ? 0 : fullPathUntranslatable.GetHashCode());
         return hash;
      }

      public override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
         xFileOldVersionUntranslatable other = obj as xFileOldVersionUntranslatable;
         return other != null && Equals(other);
      }

      /// <summary>
      /// Both fields must match. The path comparison is ordinal and case-sensitive, and two null
      /// paths count as equal.
      /// </summary>
      public bool Equals(xFileOldVersionUntranslatable obj)
      {
         if (obj == null)
         {
            return false;
         }
         return string.Equals(fullPathUntranslatable, obj.fullPathUntranslatable)
            && isDirectory == obj.isDirectory;
      }

      public override bool Equals(object obj)
      {
         xFileOldVersionUntranslatable other = obj as xFileOldVersionUntranslatable;
         return other != null && Equals(other);
      }
   }
}

/*
 * Implements equality for the file_data record, and equality, ordering, hashing and printing for
 * the ct_data union, whose three cases wrap a url_data, file_data or gen_data item. Each ct_data
 * member first finds the case tag (url 0, file 1, gen 2). When tags differ it decides from them
 * alone. When they match it calls the wrapped item's own member of the same kind, so results rest
 * on those item types. Every constructor is internal, so other assemblies build values through the
 * NewCd_* factories. Each case keeps its item in a readonly field, and debugger proxies expose
 * that item as Item.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Tabbles_decl;


static
  public partial class dbImportExport {
  
  public sealed partial class file_data: System.IEquatable<file_data>, System.Collections.IStructuralEquatable, System.IComparable<file_data>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Structural equality that passes the caller's comparer into the option fields and into the
    /// list's own Equals, so a custom IEqualityComparer reaches the nested values.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        // as yields null for any obj that is not a file_data, which sends such input to the false
        // result below.
        file_data other = obj as file_data;
        if (other != null) {
          // Two records are equal only when UsageCount, LastUsageTime, Tabbles, IsDir and DateAddedLatestTabble all match. Any
          // field added to the record must be added here, in Equals(file_data) and in the hash, or
          // equal records could hash differently.
          return UsageCount == other.UsageCount
            && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>> (comp, LastUsageTime, other.LastUsageTime)
            && Tabbles.Equals ((object) other.Tabbles, comp)
            && IsDir == other.IsDir
            && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<System.DateTime>> (comp, DateAddedLatestTabble, other.DateAddedLatestTabble);
        }
        // Reached when obj is null or of another type.
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Typed equality compares the same five fields as the comparer overload, but uses the
    /// library's generic equality for the option and list fields instead of a supplied comparer; a
    /// null argument gives false.
    /// </summary>
    public bool Equals(file_data obj) {
      if (this != null) {
        if (obj != null) {
          return UsageCount == obj.UsageCount
            && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>> (LastUsageTime, obj.LastUsageTime)
            && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>> (Tabbles, obj.Tabbles)
            && IsDir == obj.IsDir
            && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<System.DateTime>> (DateAddedLatestTabble, obj.DateAddedLatestTabble);
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Routes object equality through the typed overload. A null obj or one of another type is
    /// unequal, so comparing this record to a ct_data that wraps it returns false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      file_data other = obj as file_data;
      if (other != null)
        return this.Equals(other);
      else
        return false;
    }
  }

  /// <summary>
  /// Base of a three-case union: every value is one of the nested Cd_url, Cd_file or Cd_gen
  /// classes, each wrapping one item. Serializable marks the type for .NET serialization, which
  /// succeeds only if the wrapped items serialize too.
  /// </summary>
  [System.Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping (SourceConstructFlags.SumType)]
  public abstract class ct_data: System.IEquatable<ct_data>, System.Collections.IStructuralEquatable, System.IComparable<ct_data>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// The internal constructor keeps other assemblies from deriving new cases, so from outside the
    /// three nested classes are the whole set the type tests below expect.
    /// </summary>
    [DebuggerNonUserCode]
    internal ct_data() {}

    /// <summary>
    /// Factory for the url case, tag 0; CompilationMapping records the case index that F#
    /// reflection and printing read.
    /// </summary>
    [CompilationMapping (SourceConstructFlags.UnionCase , 0)]
    public static ct_data NewCd_url(url_data item) { return new ct_data.Cd_url (item); }
    /// <summary>
    /// A plain type test, so only a Cd_url gives true.
    /// </summary>
    [DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCd_url {
      [DebuggerNonUserCode]
      get {
        return(object) this is ct_data.Cd_url;
      }
    }
    [CompilationMapping (SourceConstructFlags.UnionCase , 1)]
    public static ct_data NewCd_file(file_data item) { return new ct_data.Cd_file (item); }
    [DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCd_file {
      [DebuggerNonUserCode]
      get {
        return(object) this is ct_data.Cd_file;
      }
    }
    [CompilationMapping (SourceConstructFlags.UnionCase , 2)]
    public static ct_data NewCd_gen(gen_data item) { return new ct_data.Cd_gen (item); }
    [DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCd_gen {
      [DebuggerNonUserCode]
      get {
        return(object) this is ct_data.Cd_gen;
      }
    }
    /// <summary>
    /// Every comparison, hash and equality member below repeats this 0/1/2 mapping inline, so any
    /// change to the cases must change all of them together.
    /// </summary>
    [DebuggerNonUserCode]
    [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        // Url is the fall-through value, which is why gen and file are tested first; anything that
        // is neither gets 0.
        return ((object) this is ct_data.Cd_gen)? 2 : ((object) this is ct_data.Cd_file)? 1 : 0;
      }
    }
    /// <summary>
    /// Text for the DebuggerDisplay attributes on this type and its cases, produced by the F#
    /// structured %A printer with the flags shown.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string>> ((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string> , Microsoft.FSharp.Core.Unit , string , string>) new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string> , Microsoft.FSharp.Core.Unit , string , string , string> ("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// Uses the same structured printer with plain %+A, so the output shows the case name and the
    /// item contents as F# formats them.
    /// </summary>
    public override string ToString() {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string>> ((Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string> , Microsoft.FSharp.Core.Unit , string , string>) new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<dbImportExport.ct_data , string> , Microsoft.FSharp.Core.Unit , string , string , dbImportExport.ct_data> ("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders first by tag, then by wrapped item. Example: a Cd_gen compared with a Cd_url returns
    /// 2 - 0 = 2, and a Cd_file compared with a Cd_gen returns -1, whatever the items hold. Two
    /// Cd_file values return file_data.CompareTo of their items.
    /// </summary>
    public int CompareTo(ct_data obj) 
    {
      bool flag2 = this != null;
      // Proceeds only when both operands are non-null; otherwise the fallback below returns 1 for
      // a null obj.
      if ((flag2 ? obj != null : flag2))
      {
        // The F# generic comparer is handed to each item's structural CompareTo, so nested option,
        // list and string fields compare by content.
        IComparer gcomp = (IComparer)LanguagePrimitives.GenericComparer;
        int num = this is ct_data.Cd_gen ? 2 : (this is ct_data.Cd_file ? 1 : 0);
        int last1 = num;
        int num2 = obj is ct_data.Cd_gen ? 2 : (obj is ct_data.Cd_file ? 1 : 0);
        int last2 = num2;
        if (last1 == last2)
        {
          ct_data ct_data1 = this;
          int num3;
          // A value that is neither file nor gen is taken as url, matching tag 0; the casts of obj
          // succeed because the tags were found equal just above.
          if (!(ct_data1 is ct_data.Cd_file) && !(ct_data1 is ct_data.Cd_gen))
          {
            ct_data.Cd_url cdUrl1 = (ct_data.Cd_url)this;
            ct_data.Cd_url cdUrl2 = (ct_data.Cd_url)obj;
            IComparer comp = gcomp;
            Tabbles_decl.url_data data1 = cdUrl1.item;
            Tabbles_decl.url_data data2 = cdUrl2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          else if (ct_data1 is ct_data.Cd_file)
          {
            ct_data.Cd_file cdFile1 = (ct_data.Cd_file)this;
            ct_data.Cd_file cdFile2 = (ct_data.Cd_file)obj;
            IComparer comp = gcomp;
            file_data data1 = cdFile1.item;
            file_data data2 = cdFile2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          else
          {
            ct_data.Cd_gen cdGen1 = (ct_data.Cd_gen)this;
            ct_data.Cd_gen cdGen2 = (ct_data.Cd_gen)obj;
            IComparer comp = gcomp;
            gen_data data1 = cdGen1.item;
            gen_data data2 = cdGen2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          return num3;
        }
        // The tag difference lies in -2..2, so its size reflects how far apart the cases are
        // rather than being limited to -1 or 1.
        return last1 - last2;
      }
      else
        return flag2 ? 1 : (obj != null ? -1 : 0);
    }
    
    /// <summary>
    /// Casting to ct_data throws InvalidCastException for an obj of any other type. A null obj
    /// passes the cast and compares as less than this, giving 1.
    /// </summary>
    public int CompareTo(object obj) 
    {
      return this.CompareTo((ct_data) obj);
    }
    
    /// <summary>
    /// Same ordering as the typed overload, but the caller's comparer is passed down to the items
    /// instead of the generic comparer; a null obj gives 1 and a non-ct_data obj throws on the
    /// cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) 
    {
      ct_data objTyped = (ct_data) obj;
      bool flag2 = this != null;
      if ((flag2 ? (ct_data) obj != null : flag2))
      {
        // The tag of objTyped is computed after the cast, with the same 0/1/2 mapping.
        int num = this is ct_data.Cd_gen ? 2 : (this is ct_data.Cd_file ? 1 : 0);
        int last1 = num;
        int num2 = (object) objTyped is ct_data.Cd_gen ? 2 : ((object) objTyped is ct_data.Cd_file ? 1 : 0);
        int last2 = num2;
        if (last1 == last2)
        {
          ct_data ct_data1 = this;
          int num3;
          if (!(ct_data1 is ct_data.Cd_file) && !(ct_data1 is ct_data.Cd_gen))
          {
            ct_data.Cd_url cdUrl1 = (ct_data.Cd_url)this;
            ct_data.Cd_url cdUrl2 = (ct_data.Cd_url) objTyped;
            Tabbles_decl.url_data data1 = cdUrl1.item;
            Tabbles_decl.url_data data2 = cdUrl2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          else if (ct_data1 is ct_data.Cd_file)
          {
            ct_data.Cd_file cdFile1 = (ct_data.Cd_file)this;
            ct_data.Cd_file cdFile2 = (ct_data.Cd_file) objTyped;
            file_data data1 = cdFile1.item;
            file_data data2 = cdFile2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          else
          {
            ct_data.Cd_gen cdGen1 = (ct_data.Cd_gen)this;
            ct_data.Cd_gen cdGen2 = (ct_data.Cd_gen) objTyped;
            gen_data data1 = cdGen1.item;
            gen_data data2 = cdGen2.item;
            num3 = data1.CompareTo((object) data2, comp);
          }
          return num3;
        }
        return last1 - last2;
      }
      else
        return flag2 ? 1 : ((object) objTyped != null ? -1 : 0);
    }
    
    /// <summary>
    /// Seeds with the case tag and mixes in the item hash taken with the caller's comparer. Example
    /// for Cd_file: x = 1, (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64, so the result is
    /// -1640531527 + (h + 64), where h is the file_data hash. For Cd_url x = 0 adds nothing, and
    /// for Cd_gen it adds 128, so items with the same hash still give different results in
    /// different cases.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        int num = 0;
        ct_data ct_data1 = this;
        int num1;
        if (!(ct_data1 is ct_data.Cd_file) && !(ct_data1 is ct_data.Cd_gen))
        {
          ct_data.Cd_url cdUrl = (ct_data.Cd_url)this;
          num = 0;
          Tabbles_decl.url_data data = cdUrl.item;
          int x = num;
          int num2 = data.GetHashCode(comp);
          // With a seed of 0 to 2, x >> 2 is always 0, so only the x << 6 term changes the sum.
          num = -1640531527 + (num2 + ((x << 6) + (x >> 2)));
          num1 = num;
        }
        else if (ct_data1 is ct_data.Cd_file)
        {
          ct_data.Cd_file cdFile = (ct_data.Cd_file)this;
          num = 1;
          file_data data = cdFile.item;
          int x = num;
          int num2 = data.GetHashCode(comp);
          num = -1640531527 + (num2 + ((x << 6) + (x >> 2)));
          num1 = num;
        }
        else
        {
          ct_data.Cd_gen cdGen = (ct_data.Cd_gen)this;
          num = 2;
          gen_data data = cdGen.item;
          int x = num;
          int num2 = data.GetHashCode(comp);
          num = -1640531527 + (num2 + ((x << 6) + (x >> 2)));
          num1 = num;
        }
        return num1;
      }
      else
        return 0;
    }
    
    /// <summary>
    /// The default hash goes through the F# generic equality comparer, so it follows the items'
    /// structural hashing just as Equals follows their structural equality.
    /// </summary>
    public sealed override int GetHashCode() 
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when obj is a ct_data of the same case and the wrapped items are equal under
    /// comp. A different case returns false without looking at the items.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      if (this != null)
      {
        ct_data ct_data1 = obj as ct_data;
        if (ct_data1 != null)
        {
          int num1 = this is ct_data.Cd_gen ? 2 : (this is ct_data.Cd_file ? 1 : 0);
          int last1 = num1;
          int num2 = (object) ct_data1 is ct_data.Cd_gen ? 2 : ((object) ct_data1 is ct_data.Cd_file ? 1 : 0);
          int last2 = num2;
          // Differing tags settle the result before any cast, so the casts below never see a
          // mismatched case.
          if (last1 == last2)
          {
            ct_data ct_data2 = this;
            bool flag2;
            if (!(ct_data2 is ct_data.Cd_file) && !(ct_data2 is ct_data.Cd_gen))
            {
              ct_data.Cd_url cdUrl1 = (ct_data.Cd_url)this;
              ct_data.Cd_url cdUrl2 = (ct_data.Cd_url) ct_data1;
              Tabbles_decl.url_data data1 = cdUrl1.item;
              Tabbles_decl.url_data data2 = cdUrl2.item;
              flag2 = data1.Equals((object) data2, comp);
            }
            else if (ct_data2 is ct_data.Cd_file)
            {
              ct_data.Cd_file cdFile1 = (ct_data.Cd_file)this;
              ct_data.Cd_file cdFile2 = (ct_data.Cd_file) ct_data1;
              file_data data1 = cdFile1.item;
              file_data data2 = cdFile2.item;
              flag2 = data1.Equals((object) data2, comp);
            }
            else
            {
              ct_data.Cd_gen cdGen1 = (ct_data.Cd_gen)this;
              ct_data.Cd_gen cdGen2 = (ct_data.Cd_gen) ct_data1;
              gen_data data1 = cdGen1.item;
              gen_data data2 = cdGen2.item;
              flag2 = data1.Equals((object) data2, comp);
            }
            return flag2;
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }
    
    /// <summary>
    /// Typed equality: the same tag test, then the item's typed Equals. A null obj gives false,
    /// because the last expression also needs this to be null.
    /// </summary>
    public bool Equals(ct_data obj) 
    {
      bool flag2 = this != null;
      if ((flag2 ? obj != null : flag2))
      {
        int num = this is ct_data.Cd_gen ? 2 : (this is ct_data.Cd_file ? 1 : 0);
        int last1 = num;
        int num2 = obj is ct_data.Cd_gen ? 2 : (obj is ct_data.Cd_file ? 1 : 0);
        int last2 = num2;
        if (last1 == last2)
        {
          ct_data ct_data1 = this;
          bool flag3;
          if (!(ct_data1 is ct_data.Cd_file) && !(ct_data1 is ct_data.Cd_gen))
          {
            ct_data.Cd_url cdUrl1 = (ct_data.Cd_url)this;
            ct_data.Cd_url cdUrl2 = (ct_data.Cd_url)obj;
            Tabbles_decl.url_data data1 = cdUrl1.item;
            Tabbles_decl.url_data data2 = cdUrl2.item;
            flag3 = data1.Equals(data2);
          }
          else if (ct_data1 is ct_data.Cd_file)
          {
            ct_data.Cd_file cdFile1 = (ct_data.Cd_file)this;
            ct_data.Cd_file cdFile2 = (ct_data.Cd_file)obj;
            file_data data1 = cdFile1.item;
            file_data data2 = cdFile2.item;
            flag3 = data1.Equals(data2);
          }
          else
          {
            ct_data.Cd_gen cdGen1 = (ct_data.Cd_gen)this;
            ct_data.Cd_gen cdGen2 = (ct_data.Cd_gen)obj;
            gen_data data1 = cdGen1.item;
            gen_data data2 = cdGen2.item;
            flag3 = data1.Equals(data2);
          }
          return flag3;
        }
        return false;
      }
      else
        return !flag2 && obj == null;
    }
    
    /// <summary>
    /// Object equality defers to the typed overload, so any non-ct_data obj, including a bare
    /// file_data, is unequal.
    /// </summary>
    public sealed override bool Equals(object obj) 
    {
      ct_data ct_data = obj as ct_data;
      if (ct_data != null)
        return this.Equals(ct_data);
      else
        return false;
    }

    /// <summary>
    /// Url case. item is readonly and set only in the internal constructor, so the reference a
    /// value holds never changes. DebuggerTypeProxy swaps in CdUrlDebugView, so the debugger shows
    /// Item while the raw field stays hidden.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerTypeProxy (typeof (CdUrlDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cd_url: ct_data {
      /// <summary>
      /// Hidden from the debugger's field list; the proxy shows it as Item instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tabbles_decl.url_data item;
      [DebuggerNonUserCode]
      internal Cd_url(url_data item) {
        this.item = item;
      }
      /// <summary>
      /// Marks this as field 0 of case 0, which F# reflection uses to read the case contents.
      /// </summary>
      [CompilationMapping (SourceConstructFlags.Field , 0 , 0)]
      [DebuggerNonUserCode]
      public url_data Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// File case, tag 1. It wraps a file_data, whose equality members at the top of this file
    /// decide Cd_file equality.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerTypeProxy (typeof (CdFileDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cd_file: ct_data {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly file_data item;
      [DebuggerNonUserCode]
      internal Cd_file(file_data item) {
        this.item = item;
      }
      /// <summary>
      /// Field 0 of case 1 for F# reflection.
      /// </summary>
      [CompilationMapping (SourceConstructFlags.Field , 1 , 0)]
      [DebuggerNonUserCode]
      public file_data Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Gen case, tag 2; every tag computation tests for it first, since url is the fallback.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerTypeProxy (typeof (CdGenDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Cd_gen: ct_data {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly gen_data item;
      [DebuggerNonUserCode]
      internal Cd_gen(gen_data item) {
        this.item = item;
      }
      /// <summary>
      /// Field 0 of case 2 for F# reflection.
      /// </summary>
      [CompilationMapping (SourceConstructFlags.Field , 2 , 0)]
      [DebuggerNonUserCode]
      public gen_data Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Cd_url. The debugger builds it around the inspected value and lists its
    /// Item property, which reads the hidden item field directly.
    /// </summary>
    [SpecialName]
    internal class CdUrlDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ct_data.Cd_url _obj;
      [DebuggerNonUserCode]
      public CdUrlDebugView(ct_data.Cd_url obj) {
        this._obj = obj;
      }
      [CompilationMapping (SourceConstructFlags.Field , 0 , 0)]
      [DebuggerNonUserCode]
      public url_data Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Cd_file, showing the wrapped file_data as Item in the debugger.
    /// </summary>
    [SpecialName]
    internal class CdFileDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ct_data.Cd_file _obj;
      [DebuggerNonUserCode]
      public CdFileDebugView(ct_data.Cd_file obj) {
        this._obj = obj;
      }
      [CompilationMapping (SourceConstructFlags.Field , 1 , 0)]
      [DebuggerNonUserCode]
      public file_data Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Proxy for Cd_gen, showing the wrapped gen_data as Item in the debugger.
    /// </summary>
    [SpecialName]
    internal class CdGenDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ct_data.Cd_gen _obj;
      [DebuggerNonUserCode]
      public CdGenDebugView(ct_data.Cd_gen obj) {
        this._obj = obj;
      }
      [CompilationMapping (SourceConstructFlags.Field , 2 , 0)]
      [DebuggerNonUserCode]
      public gen_data Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
  }
}

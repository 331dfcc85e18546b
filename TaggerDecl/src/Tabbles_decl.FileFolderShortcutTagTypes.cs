/*
 * Defines immutable record types for a file entry, a logical folder shortcut, two name-and-owner
 * tag records and a tag paired with RGB bytes, plus three F# function objects that drive color
 * animations on WPF gradient stops. Each record exposes its fields through getters, formats itself
 * with F#'s %+A printer, and implements equality, ordering and hashing over its fields. Equality
 * checks fields one at a time and stops at the first mismatch. Ordering compares strings ordinally
 * and ints numerically in declaration order. Hashing folds the fields in reverse order with a
 * shift-and-add mix, so records that are equal hash alike.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using fsx = Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class Tabbles_decl
{
  /// <summary>
  /// Record of a file or folder entry holding a path, a machine name, an organization number and a
  /// directory flag. Equals and GetHashCode both use exactly these four fields, so the type can
  /// serve as a dictionary or set key; ordering is handed to compareFileInDbFormat.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class fileInDbFormat : IEquatable<fileInDbFormat>, IStructuralEquatable,
    IComparable<fileInDbFormat>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string path;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string machineName;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int organization;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isDir;
    
    /// <summary>
    /// The index in each CompilationMapping attribute is the field's position in the record. The
    /// backing fields above are hidden from the debugger view, so only these properties appear
    /// there.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string fiPath
    {
      get
      {
        return path;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string fiMachineName
    {
      get
      {
        return machineName;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int fiOrganization
    {
      get
      {
        return organization;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool fiIsDir
    {
      get
      {
        return isDir;
      }
    }
    
    /// <summary>
    /// Arguments are stored as given with no checks. A null path or machine name is accepted: it
    /// hashes as 0, and Equals treats it as equal to another null.
    /// </summary>
    public fileInDbFormat(string fiPath, string fiMachineName, int fiOrganization, bool fiIsDir)
    {
      this.path = fiPath;
      this.machineName = fiMachineName;
      this.organization = fiOrganization;
      this.isDir = fiIsDir;
    }
    
    public override string ToString()
    {
      // %+A prints the record structurally, listing each field name with its value, for example
      // fiPath, fiMachineName, fiOrganization and fiIsDir.
      return fsx.PrintFormatToString<FSharpFunc<fileInDbFormat, string>>(new PrintfFormat<FSharpFunc<fileInDbFormat, string>,Unit,string,string,fileInDbFormat>("%+A")).Invoke(this);
    }
    
    public int CompareTo(fileInDbFormat obj)
    {
      // Inside an instance method "this" is never null in C#, so only the first branch runs. The
      // actual ordering logic lives in compareFileInDbFormat.
      if ((object) this != null)
        return Tabbles_decl.compareFileInDbFormat(this, obj, null);
      else if ((object) obj != null)
        return -1;
      else
        return 0;
    }
    
    /// <summary>
    /// A non-null object of another type throws InvalidCastException. A null obj passes the cast
    /// and reaches the typed overload, so the result for null comes from compareFileInDbFormat.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((fileInDbFormat) obj);
    }
    
    /// <summary>
    /// The cast throws InvalidCastException when obj is not a fileInDbFormat. The comparer passed
    /// in is ignored, and null is forwarded to compareFileInDbFormatObject instead.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      fileInDbFormat i = (fileInDbFormat) obj;
      if ((object) this != null)
        return Tabbles_decl.compareFileInDbFormatObject(this, obj, i, null);
      else if ((object) (fileInDbFormat) obj != null)
        return -1;
      else
        return 0;
    }
    
    /// <summary>
    /// comp is not used. Fields are mixed in the order isDir, organization, machine name, path.
    /// Each step adds a fixed constant, the field's value and (hash &lt;&lt; 6) + (hash &gt;&gt; 2)
    /// of the running hash, so earlier fields spread across more bits.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        int hash = 0;
        // Worked example: starting from 0 with isDir true, this gives -1640531527 + (1 + 0 + 0) =
        // -1640531526; with isDir false it gives -1640531527.
        hash = -1640531527 + ((this.isDir ? 1 : 0) + (((hash << 6) + (hash >> 2))));
        // The organization is added as a raw int, so organizations 5 and 6 differ by exactly 1
        // after this step, before later shifts spread the difference.
        hash = -1640531527 + (this.organization + (((hash) << 6) + ((hash) >> 2)));
        int num3 = -1640531527;
        string machine = this.fiMachineName;
        int num4;
        // A null machine name contributes 0 instead of calling GetHashCode, so null fields never
        // throw here.
        if (machine != null)
        {
          num4 = machine.GetHashCode();
        }
        else
        {
          num4 = 0;
        }
        // hash is a signed int, so >> 2 is an arithmetic shift that keeps the sign of a negative
        // running value.
        hash = num3 + (num4 + (((hash) << 6) + ((hash) >> 2)));
        int num5 = -1640531527;
        string filePath = this.fiPath;
        int num6;
        if (filePath != null)
        {
          // string.GetHashCode values can differ between runtimes, and on .NET Core and later
          // between processes, so the final hash is only comparable within one run.
          num6 = filePath.GetHashCode();
        }
        else
        {
          num6 = 0;
        }
        hash = num5 + (num6 + (((hash) << 6) + ((hash) >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Passes F#'s generic equality comparer, which the overload above ignores, so both hash entry
    /// points give the same value.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// comp is not used. An obj of another type, or null, gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        fileInDbFormat dbff = obj as fileInDbFormat;
        if (dbff != null)
        {
          // The static string.Equals is ordinal and case-sensitive and treats two nulls as equal,
          // so paths such as Docs and docs make different records.
          if (string.Equals(this.fiPath, dbff.fiPath))
          {
            if (string.Equals(this.fiMachineName, dbff.fiMachineName))
            {
              if (this.fiOrganization == dbff.fiOrganization)
              {
                return this.fiIsDir == dbff.fiIsDir;
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// A null obj gives false. Otherwise this runs the same four-field check as the structural
    /// overload, so the two always agree.
    /// </summary>
    public bool Equals(fileInDbFormat obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          if (string.Equals(this.fiPath, obj.fiPath))
          {
            if (string.Equals(this.fiMachineName, obj.fiMachineName))
            {
              if (this.fiOrganization == obj.fiOrganization)
              {
                return this.fiIsDir == obj.fiIsDir;
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// Routes through the typed Equals. Null or another type returns false without reading any
    /// field. The result stays consistent with GetHashCode because both use the same four fields.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      fileInDbFormat dbff = obj as fileInDbFormat;
      if (dbff != null)
      {
        return this.Equals(dbff);
      }
      else
      {
        return false;
      }
    }
  }
  
  /// <summary>
  /// F# function object that pairs a gradient stop with the color fondi_colori returns for the
  /// stop's current color and mouse_over_color. c.Color is read at call time, so an animated value
  /// already applied affects the target. The stop itself is left unchanged, and the returned tuple
  /// has exactly the shape animateStopToColor takes.
  /// </summary>
  [Serializable]
  internal sealed class stopToMouseOverColor : FSharpFunc<GradientStop, Tuple<GradientStop, Color>>
  {
    [DebuggerNonUserCode]
    internal stopToMouseOverColor() { }
    
    public override Tuple<GradientStop, Color> Invoke(GradientStop c)
    {
      return new Tuple<GradientStop, Color>(c, Tabbles_decl.fondi_colori(c.Color, Tabbles_decl.mouse_over_color));
    }
  }
  
  /// <summary>
  /// Function object that animates a stop's Color to the paired color over dur. The ColorAnimation
  /// gets only a To value, so it starts from whatever color the stop shows at that moment.
  /// </summary>
  [Serializable]
  internal sealed class animateStopToColor : FSharpFunc<Tuple<GradientStop, Color>, Unit>
  {
    /// <summary>
    /// Public and mutable. It is read on each Invoke, so changing it only affects later calls.
    /// </summary>
    public Duration dur;
    
    [DebuggerNonUserCode]
    internal animateStopToColor(Duration dur)
    {
      this.dur = dur;
    }
    
    public override Unit Invoke(Tuple<GradientStop, Color> tupledArg)
    {
      GradientStop b = tupledArg.Item1;
      Color d = tupledArg.Item2;
      // With the default handoff, BeginAnimation replaces any animation already running on
      // ColorProperty, so a new call cuts off the previous one from its current value. Each call
      // builds a fresh ColorAnimation.
      b.BeginAnimation(GradientStop.ColorProperty, (AnimationTimeline) new ColorAnimation(d, this.dur));
      // F# represents the unit value as null at runtime, so this is the unit result callers
      // expect.
      return null;
    }
  }
  
  /// <summary>
  /// Function object that starts one stored ColorAnimation on every stop it is applied to. All
  /// those stops share the same instance, so they get the same target, duration and timing
  /// settings.
  /// </summary>
  [Serializable]
  internal sealed class animateStop : FSharpFunc<GradientStop, Unit>
  {
    public ColorAnimation anim;
    
    [DebuggerNonUserCode]
    internal animateStop(ColorAnimation anim)
    {
      this.anim = anim;
    }
    
    public override Unit Invoke(GradientStop c)
    {
      // A frozen stop, such as one inside a frozen brush, cannot be animated, and BeginAnimation
      // throws InvalidOperationException.
      c.BeginAnimation(GradientStop.ColorProperty, (AnimationTimeline) this.anim);
      return null;
    }
  }
  
  /// <summary>
  /// Record of a logical folder shortcut holding a machine name, a path, an owning user id and a
  /// name. Ordering and equality follow that declaration order, while hashing folds the fields in
  /// reverse.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class logicalFolderShortcut : IEquatable<logicalFolderShortcut>,
    IStructuralEquatable, IComparable<logicalFolderShortcut>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string machineName;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string path;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int idUserOwner;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string name;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string lfMachineName
    {
      get
      {
        return machineName;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string lfPath
    {
      get
      {
        return path;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int lfIdUserOwner
    {
      get
      {
        return idUserOwner;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string lfName
    {
      get
      {
        return name;
      }
    }
    
    /// <summary>
    /// Values are stored unchecked, and null strings are allowed throughout.
    /// </summary>
    public logicalFolderShortcut(string lfMachineName, string lfPath, int lfIdUserOwner, string lfName)
    {
      this.machineName = lfMachineName;
      this.path = lfPath;
      this.idUserOwner = lfIdUserOwner;
      this.name = lfName;
    }
    
    public override string ToString()
    {
      return fsx.PrintFormatToString<FSharpFunc<logicalFolderShortcut, string>>(new PrintfFormat<FSharpFunc<logicalFolderShortcut, string>,Unit,string,string,logicalFolderShortcut>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Lexicographic order: machine name, then path, then owner id, then name, and the first
    /// nonzero result wins. A null other record gives 1, so nulls sort first.
    /// </summary>
    public int CompareTo(logicalFolderShortcut obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          int num;
          // CompareOrdinal compares UTF-16 code units, so 'B' (66) sorts before 'a' (97). A null
          // string sorts before any non-null one. Only the sign of the result is meaningful; it
          // need not be -1 or 1.
          num = string.CompareOrdinal(this.machineName, obj.machineName);
          if (num < 0)
            return num;
          else if (num > 0)
            return num;
          else
          {
            num = string.CompareOrdinal(this.path, obj.path);
            if (num < 0)
              return num;
            else if (num > 0)
              return num;
            else
            {
              int i;
              int j = this.idUserOwner;
              int k = obj.idUserOwner;
              int num2;
              // The explicit three-way test yields -1, 0 or 1 with no overflow. A subtraction such
              // as int.MinValue - 1 would wrap to a positive value.
              if (j < k)
              {
                num2 = -1;
              }
              else
              {
                if (j > k)
                {
                  num2 = 1;
                }
                else
                {
                  num2 = 0;
                }
              }
              i = num2;
              if (i < 0)
                return i;
              else if (i > 0)
                return i;
              else
                return string.CompareOrdinal(this.name, obj.name);
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    public int CompareTo(object obj)
    {
      return this.CompareTo((logicalFolderShortcut) obj);
    }
    
    /// <summary>
    /// Same order as the typed CompareTo, and comp is not used. Another type throws at the cast;
    /// null passes the cast and returns 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      logicalFolderShortcut j = (logicalFolderShortcut) obj;
      if ((object) this != null)
      {
        if ((object) (logicalFolderShortcut) obj != null)
        {
          int i;
          i = string.CompareOrdinal(this.machineName, j.machineName);
          if (i < 0)
            return i;
          else if (i > 0)
            return i;
          else
          {
            i = string.CompareOrdinal(this.path, j.path);
            if (i < 0)
              return i;
            else if (i > 0)
              return i;
            else
            {
              int k;
              int m = this.idUserOwner;
              int n = j.idUserOwner;
              int num;
              if (m < n)
              {
                num = -1;
              }
              else
              {
                if (m > n)
                {
                  num = 1;
                }
                else
                {
                  num = 0;
                }
              }
              k = num;
              if (k < 0)
                return k;
              else if (k > 0)
                return k;
              else
                return string.CompareOrdinal(this.name, j.name);
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (logicalFolderShortcut) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    /// <summary>
    /// Folds name, owner id, path, then machine name, which is the reverse of the comparison order,
    /// using the same constant-plus-shift mix as fileInDbFormat.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        int hash = 0;
        int num = -1640531527;
        int num2;
        string shortcutName = this.name;
        if (shortcutName != null)
        {
          num2 = shortcutName.GetHashCode();
        }
        else
        {
          num2 = 0;
        }
        // Worked example: with a null name, this first step gives -1640531527 + (0 + 0 + 0) =
        // -1640531527.
        hash = num + (num2 + (((hash) << 6) + ((hash) >> 2)));
        hash = -1640531527 + (this.idUserOwner + (((hash) << 6) + ((hash) >> 2)));
        int num3 = -1640531527;
        string shortcutPath = this.path;
        int num4;
        if (shortcutPath != null)
        {
          num4 = shortcutPath.GetHashCode();
        }
        else
        {
          num4 = 0;
        }
        hash = num3 + (num4 + (((hash) << 6) + ((hash) >> 2)));
        int num5 = -1640531527;
        string machine = this.machineName;
        int num6;
        if (machine != null)
        {
          num6 = machine.GetHashCode();
        }
        else
        {
          num6 = 0;
        }
        hash = num5 + (num6 + (((hash) << 6) + ((hash) >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// comp is not used. A mismatch on machine name, path, owner id or name, or an obj of another
    /// type, gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        logicalFolderShortcut lfs = obj as logicalFolderShortcut;
        if (lfs != null)
        {
          if (string.Equals(this.machineName, lfs.machineName))
          {
            if (string.Equals(this.path, lfs.path))
            {
              if (this.idUserOwner == lfs.idUserOwner)
              {
                return string.Equals(this.name, lfs.name);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// A null obj gives false. String fields use ordinal, case-sensitive comparison, so names
    /// differing only in case are different shortcuts.
    /// </summary>
    public bool Equals(logicalFolderShortcut obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          if (string.Equals(this.machineName, obj.machineName))
          {
            if (string.Equals(this.path, obj.path))
            {
              if (this.idUserOwner == obj.idUserOwner)
              {
                return string.Equals(this.name, obj.name);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// Null or another type gives false, and everything else goes through the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      logicalFolderShortcut lfs = obj as logicalFolderShortcut;
      if (lfs != null)
      {
        return this.Equals(lfs);
      }
      else
      {
        return false;
      }
    }
  }
  
  /// <summary>
  /// Tag record of a name and an owner id. Tags with the same name but different owners are
  /// distinct and sort by owner, so ("x",1) comes before ("x",2).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class phTag : IEquatable<phTag>, IStructuralEquatable,
    IComparable<phTag>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string name;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int idOwner;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string pgName
    {
      get
      {
        return name;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int pgIdOwner
    {
      get
      {
        return idOwner;
      }
    }
    
    /// <summary>
    /// Neither value is checked, so a null name or any owner id is stored as is.
    /// </summary>
    public phTag(string pgName, int pgIdOwner)
    {
      this.name = pgName;
      this.idOwner = pgIdOwner;
    }
    
    public override string ToString()
    {
      return fsx.PrintFormatToString<FSharpFunc<phTag, string>>(new PrintfFormat<FSharpFunc<phTag, string>,Unit,string,string,phTag>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by name ordinally, then by owner id. A null other tag gives 1, and equal name and
    /// owner give 0.
    /// </summary>
    public int CompareTo(phTag obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          int num;
          num = string.CompareOrdinal(this.name, obj.name);
          if (num < 0)
            return num;
          else if (num > 0)
            return num;
          else
          {
            // Owner ids are compared with < and > rather than subtraction, so extreme ids cannot
            // overflow into a wrong sign.
            int j = this.idOwner;
            int k = obj.idOwner;
            if (j < k)
            {
              return -1;
            }
            else
            {
              if (j > k)
              {
                return 1;
              }
              else
              {
                return 0;
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    public int CompareTo(object obj)
    {
      return this.CompareTo((phTag) obj);
    }
    
    /// <summary>
    /// comp is not used. Another type throws at the cast; null returns 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      phTag j = (phTag) obj;
      if ((object) this != null)
      {
        if ((object) (phTag) obj != null)
        {
          int i;
          i = string.CompareOrdinal(this.name, j.name);
          if (i < 0)
            return i;
          else if (i > 0)
            return i;
          else
          {
            int k = this.idOwner;
            int l = j.idOwner;
            if (k < l)
            {
              return -1;
            }
            else
            {
              if (k > l)
              {
                return 1;
              }
              else
              {
                return 0;
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (phTag) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    public int GetHashCode(IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        int hash = 0;
        // Owner id goes in first. Worked example: idOwner 3 gives -1640531527 + (3 + 0 + 0) =
        // -1640531524 before the name is mixed in.
        hash = -1640531527 + (this.idOwner + (((hash) << 6) + ((hash) >> 2)));
        int num = -1640531527;
        int num2;
        string tagName = this.name;
        if (tagName != null)
        {
          num2 = tagName.GetHashCode();
        }
        else
        {
          num2 = 0;
        }
        hash = num + (num2 + (((hash) << 6) + ((hash) >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// comp is not used. Both name and owner id must match; null or another type gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        phTag pt = obj as phTag;
        if (pt != null)
        {
          if (string.Equals(this.name, pt.name))
          {
            return this.idOwner == pt.idOwner;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// A null obj gives false. Otherwise the ordinal name and the owner id must both match.
    /// </summary>
    public bool Equals(phTag obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          if (string.Equals(this.name, obj.name))
          {
            return this.idOwner == obj.idOwner;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// Null or another type gives false, and everything else uses the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      phTag pt = obj as phTag;
      if (pt != null)
      {
        return this.Equals(pt);
      }
      else
      {
        return false;
      }
    }
  }
  
  /// <summary>
  /// Same shape and rules as phTag: a name and an owner id, ordinal-then-numeric ordering, and
  /// field-by-field equality. Because Equals(object) requires a logiTag, it never equals a phTag
  /// with the same values.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class logiTag : IEquatable<logiTag>, IStructuralEquatable,
    IComparable<logiTag>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string name;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int idOwner;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string lgName
    {
      get
      {
        return name;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int lgIdOwner
    {
      get
      {
        return idOwner;
      }
    }
    
    /// <summary>
    /// Both values are stored unchecked.
    /// </summary>
    public logiTag(string lgName, int lgIdOwner)
    {
      this.name = lgName;
      this.idOwner = lgIdOwner;
    }
    
    public override string ToString()
    {
      return fsx.PrintFormatToString<FSharpFunc<logiTag, string>>(new PrintfFormat<FSharpFunc<logiTag, string>,Unit,string,string,logiTag>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Name first, ordinally, then owner id with a three-way test. A null other tag gives 1.
    /// </summary>
    public int CompareTo(logiTag obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          int num;
          num = string.CompareOrdinal(this.name, obj.name);
          if (num < 0)
            return num;
          else if (num > 0)
            return num;
          else
          {
            int j = this.idOwner;
            int k = obj.idOwner;
            if (j < k)
            {
              return -1;
            }
            else
            {
              if (j > k)
              {
                return 1;
              }
              else
              {
                return 0;
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    public int CompareTo(object obj)
    {
      return this.CompareTo((logiTag) obj);
    }
    
    /// <summary>
    /// comp is not used. Another type throws InvalidCastException at the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      logiTag j = (logiTag) obj;
      if ((object) this != null)
      {
        if ((object) (logiTag) obj != null)
        {
          int i;
          i = string.CompareOrdinal(this.name, j.name);
          if (i < 0)
            return i;
          else if (i > 0)
            return i;
          else
          {
            int k = this.idOwner;
            int l = j.idOwner;
            if (k < l)
            {
              return -1;
            }
            else
            {
              if (k > l)
              {
                return 1;
              }
              else
              {
                return 0;
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (logiTag) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
    
    /// <summary>
    /// Mixes the owner id, then the name hash; a null name contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        int hash = 0;
        hash = -1640531527 + (this.idOwner + (((hash) << 6) + ((hash) >> 2)));
        int num = -1640531527;
        int num2;
        string tagName = this.name;
        if (tagName != null)
        {
          num2 = tagName.GetHashCode();
        }
        else
        {
          num2 = 0;
        }
        hash = num + (num2 + (((hash) << 6) + ((hash) >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// comp is not used. Null or another type gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        logiTag lt = obj as logiTag;
        if (lt != null)
        {
          if (string.Equals(this.name, lt.name))
          {
            return this.idOwner == lt.idOwner;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// A null obj gives false; otherwise name and owner id must both match.
    /// </summary>
    public bool Equals(logiTag obj)
    {
      if ((object) this != null)
      {
        if ((object) obj != null)
        {
          if (string.Equals(this.name, obj.name))
          {
            return this.idOwner == obj.idOwner;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object) obj == null;
      }
    }
    
    /// <summary>
    /// Routes through the typed Equals, and null or another type gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      logiTag lt = obj as logiTag;
      if (lt != null)
      {
        return this.Equals(lt);
      }
      else
      {
        return false;
      }
    }
  }
  
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class tagWithColor : IEquatable<tagWithColor>, IStructuralEquatable,
    IComparable<tagWithColor>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Pairs a phTag with a color kept as three separate bytes, so each channel is limited to 0–255
    /// and no alpha value is stored.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal phTag tag;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte colorR;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte colorG;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte colorB;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public phTag tcTag
    {
      get
      {
        return tag;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public byte tcColorR
    {
      get
      {
        return colorR;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public byte tcColorG
    {
      get
      {
        return colorG;
      }
    }
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public byte tcColorB
    {
      get
      {
        return colorB;
      }
    }
    
    /// <summary>
    /// The tag may be null and is stored as given.
    /// </summary>
    public tagWithColor(phTag tcTag, byte tcColorR, byte tcColorG, byte tcColorB)
    {
      this.tag = tcTag;
      this.colorR = tcColorR;
      this.colorG = tcColorG;
      this.colorB = tcColorB;
    }
    
    public override string ToString()
    {
      // %+A prints the nested phTag structurally within the output, along with the three color
      // bytes.
      return fsx.PrintFormatToString<FSharpFunc<tagWithColor, string>>(new PrintfFormat<FSharpFunc<tagWithColor, string>,Unit,string,string,tagWithColor>("%+A")).Invoke(this);
    }
  }
}

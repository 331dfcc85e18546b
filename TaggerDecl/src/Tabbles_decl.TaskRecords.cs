/*
 * Defines immutable F# record classes holding the parameters of several kinds of task (rules,
 * batch tag creation, tagging folders, moving a folder tree), plus a pairing of a file with its
 * tags. Each record copies its constructor arguments into readonly fields and exposes them through
 * getters whose CompilationMapping indexes fix the record field order. Equality comes in three
 * overloads: Equals(object) casts and forwards to the typed Equals, and both typed and
 * comparer-based Equals check fields in declaration order and stop at the first mismatch.
 * GetHashCode() forwards to GetHashCode(IEqualityComparer) with the F# generic equality comparer,
 * and the inline hashes fold field hashes with a shift-and-add mix. Instances share no state, so
 * they can be passed between callers without coordination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl
{
  public sealed partial class taskTagFolder : IEquatable<Tabbles_decl.taskTagFolder>, IStructuralEquatable
  {

    /// <summary>
    /// The as-cast yields null both for a null argument and for an object of another type, so both
    /// cases return false; only a real taskTagFolder reaches the typed Equals overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var right = obj as Tabbles_decl.taskTagFolder;

      if (right == null)
      {
        return false;
      }
      return this.Equals(right);
    }
  }


  /// <summary>
  /// Record of eight task values; hashing and comparer-based equality are handed to module-level
  /// helpers, while typed equality is written out inline below.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class taskRules : IEquatable<Tabbles_decl.taskRules>, IStructuralEquatable
  {
    /// <summary>
    /// These eight fields back the properties below in constructor order; DebuggerBrowsable(Never)
    /// hides them from debugger variable windows so only the named properties show.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string ra;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string rb;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int rc;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly DateTime rd;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string re;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool rf;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool rg;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly object rh;

    /// <summary>
    /// Stores every argument unchanged with no validation, so null strings or a null trTaskListItem
    /// are accepted and later equality and hashing must cope with them.
    /// </summary>
    public taskRules(string trPath, string trMachineName, int trOrganization, DateTime trCreationTime, string trTaskName, bool trAlsoShowPopupsWhichDoNotAddAnyTabble, bool trGiveFeedbackWhenNoPopupIsShown, object trTaskListItem)
    {
      this.ra = trPath;
      this.rb = trMachineName;
      this.rc = trOrganization;
      this.rd = trCreationTime;
      this.re = trTaskName;
      this.rf = trAlsoShowPopupsWhichDoNotAddAnyTabble;
      this.rg = trGiveFeedbackWhenNoPopupIsShown;
      this.rh = trTaskListItem;
    }

    /// <summary>
    /// Builds an F# format object for "%+A" and applies it to this record, producing F# structured
    /// text of all fields; the format is rebuilt on every call, so avoid calling this in hot paths.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.taskRules, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.taskRules, string>, Unit, string, string, Tabbles_decl.taskRules>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Field indexes 0 to 7 tell F# tooling the record's field order, which matches the
    /// constructor's parameter order; reordering parameters without updating these indexes would
    /// desynchronise the two.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string trPath
    {
      get
      {
        return this.ra;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string trMachineName
    {
      get
      {
        return this.rb;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int trOrganization
    {
      get
      {
        return this.rc;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public DateTime trCreationTime
    {
      get
      {
        return this.rd;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public string trTaskName
    {
      get
      {
        return this.re;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool trAlsoShowPopupsWhichDoNotAddAnyTabble
    {
      get
      {
        return this.rf;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public bool trGiveFeedbackWhenNoPopupIsShown
    {
      get
      {
        return this.rg;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public object trTaskListItem
    {
      get
      {
        return this.rh;
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      // For an instance call, this can never be null, so this branch only matters for calls made
      // through other paths. The real work is delegated to GetTaskRulesHashCode.
      if (this == null)
      {
        return 0;
      }
      return Tabbles_decl.GetTaskRulesHashCode(comp, this, null);
    }

    /// <summary>
    /// Routes through the comparer overload with the F# generic equality comparer, so default
    /// hashing and explicit-comparer hashing with that comparer give the same value.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null)
      {
        return obj == null;
      }
      // Structural comparison with the supplied comparer is delegated to TaskRulesEquals. This
      // overload and Equals(taskRules) must stay consistent, or dictionary lookups will disagree
      // with ==-style checks.
      return Tabbles_decl.TaskRulesEquals(this, obj, comp, null);
    }

    /// <summary>
    /// Compares fields in declaration order: the three strings with string.Equals, which is ordinal
    /// and treats two nulls as equal, the int and bools with ==, and the DateTime and the object
    /// item through F# generic equality. Example: two records that differ only in trCreationTime
    /// pass the first three checks and fail at the fourth. A null argument gives false.
    /// </summary>
    public bool Equals(Tabbles_decl.taskRules obj)
    {
      if (this != null)
        if (obj != null)
          if (string.Equals(this.ra, obj.ra))
            if (string.Equals(this.rb, obj.rb))
              if (this.rc == obj.rc)
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime>(this.rd, obj.rd))
                  if (string.Equals(this.re, obj.re))
                    if (this.rf == obj.rf)
                      if (this.rg == obj.rg)
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(this.rh, obj.rh);
                      else
                        return false;
                    else
                      return false;
                  else
                    return false;
                else
                  return false;
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      else
        return obj == null;
    }

    /// <summary>
    /// A wrong type or null becomes null through the cast and returns false; the typed overload
    /// then does the field-by-field check.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var right = obj as Tabbles_decl.taskRules;
      if (right == null)
      {
        return false;
      }
      return this.Equals(right);
    }
  }


  /// <summary>
  /// Record of five values for a folder-based tagging task; unlike taskRules, its hashing and
  /// equality are written out inline.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class taskCreateTagsWithFolderNamesAndThenTagFolders : IEquatable<Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders>, IStructuralEquatable
  {
    /// <summary>
    /// The five fields back the tct-prefixed properties in constructor order and are hidden from
    /// the debugger the same way as in taskRules.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> ri;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tabbles_decl.phTag> rj;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int rk;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ProgressBar rl;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool rm;

    /// <summary>
    /// Copies the arguments as given; the two lists are later used directly by hashing and
    /// equality, so callers must pass non-null lists.
    /// </summary>
    public taskCreateTagsWithFolderNamesAndThenTagFolders(FSharpList<string> tctFolders, FSharpList<Tabbles_decl.phTag> tctParentTags, int tctIdColor, ProgressBar tctPb, bool tctCreateRulesForEachFolder)
    {
      this.ri = tctFolders;
      this.rj = tctParentTags;
      this.rk = tctIdColor;
      this.rl = tctPb;
      this.rm = tctCreateRulesForEachFolder;
    }

    /// <summary>
    /// Formats the record with the F# "%+A" structured printer, rebuilding the format on each call.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders, string>, Unit, string, string, Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders>("%+A")).Invoke(this);
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<string> tctFolders
    {
      get
      {
        return this.ri;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Tabbles_decl.phTag> tctParentTags
    {
      get
      {
        return this.rj;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int tctIdColor
    {
      get
      {
        return this.rk;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ProgressBar tctPb
    {
      get
      {
        return this.rl;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool tctCreateRulesForEachFolder
    {
      get
      {
        return this.rm;
      }
    }

    /// <summary>
    /// Hashes fields from last to first (rm, rl, rk, rj, ri). For each field it adds the constant
    /// to that field's hash, then adds (running &lt;&lt; 6) + (running &gt;&gt; 2) so that earlier
    /// values affect later ones.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }
      // The running value starts at 0, so the mix term for the first field is 0.
      int num = 0;
      bool flag = this.rm;
      // The bool contributes 1 or 0. Example: with rm true and running 0, num becomes -1640531527
      // + 1 + 0 = -1640531526.
      int num2 = -1640531527 + ((!flag) ? 0 : 1);
      int num3 = num;
      int num4 = num2 + ((num3 << 6) + (num3 >> 2));
      num = num4;
      // The progress bar is hashed through the supplied comparer, so the result depends on what
      // that comparer does for the control.
      num4 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, this.rl);
      num4 = -1640531527 + num4;
      // Mix step: for a running value of 4, the term is (4 << 6) + (4 >> 2) = 256 + 1 = 257. In
      // the default unchecked context these sums wrap on overflow instead of throwing.
      num4 = num4 + ((num << 6) + (num >> 2));
      num = num4;
      // The int is used directly as its own hash before the constant and mix are added.
      num4 = -1640531527 + this.rk;
      num4 = num4 + ((num << 6) + (num >> 2));
      num = num4;
      // The list is asked for its own structural hash with the same comparer; the call is made
      // directly on the field, so a null list throws NullReferenceException here.
      num4 = this.rj.GetHashCode(comp);
      num4 = -1640531527 + num4;
      num4 = num4 + ((num << 6) + (num >> 2));
      num = num4;
      // tctFolders is hashed last and so receives the final mix; the returned value is this last
      // step.
      num4 = this.ri.GetHashCode(comp);
      num4 = -1640531527 + num4;
      num4 = num4 + ((num << 6) + (num >> 2));
      return num4;
    }

    /// <summary>
    /// Default hashing uses the F# generic equality comparer, matching the parameterless path of
    /// the other records.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Comparer-based equality: both lists use their IStructuralEquatable Equals with comp, the
    /// progress bar is checked through comp, and the int and bool are compared with ==. If obj is
    /// not this record type, the result is false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        var right = obj as Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders;
        if (right != null)
          if (this.ri.Equals((object)right.ri, comp))
            if (this.rj.Equals((object)right.rj, comp))
              if (this.rk == right.rk)
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, this.rl, right.rl))
                  return this.rm == right.rm;
                else
                  return false;
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Typed equality checks the same fields in the same order but uses F# generic equality without
    /// a comparer for the lists and the progress bar.
    /// </summary>
    public bool Equals(Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders obj)
    {
      if (this != null)
        if (obj != null)
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.ri, obj.ri))
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tabbles_decl.phTag>>(this.rj, obj.rj))
              if (this.rk == obj.rk)
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(this.rl, obj.rl))
                  return this.rm == obj.rm;
                else
                  return false;
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      else
        return obj == null;
    }

    /// <summary>
    /// Null or another type returns false; otherwise the typed overload decides.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var right = obj as Tabbles_decl.taskCreateTagsWithFolderNamesAndThenTagFolders;
      if (right == null)
        return false;
      else
        return this.Equals(right);
    }
  }


  /// <summary>
  /// Record of four values for creating several tags at once; it has the same layout as
  /// taskCreateTagsWithFolderNamesAndThenTagFolders without the bool.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class taskCreateTagsInBatch : IEquatable<Tabbles_decl.taskCreateTagsInBatch>, IStructuralEquatable
  {
    /// <summary>
    /// The four fields back the tcb-prefixed properties in constructor order and are hidden from
    /// debugger views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> rn;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tabbles_decl.phTag> ro;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int rp;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ProgressBar rq;

    /// <summary>
    /// Stores the arguments without checks; tcbTagNames and tcbParentTags must be non-null, because
    /// hashing and comparer equality call methods on them directly.
    /// </summary>
    public taskCreateTagsInBatch(FSharpList<string> tcbTagNames, FSharpList<Tabbles_decl.phTag> tcbParentTags, int tcbIdColor, ProgressBar tcbPb)
    {
      this.rn = tcbTagNames;
      this.ro = tcbParentTags;
      this.rp = tcbIdColor;
      this.rq = tcbPb;
    }

    /// <summary>
    /// Produces F# "%+A" structured text for the record.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.taskCreateTagsInBatch, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.taskCreateTagsInBatch, string>, Unit, string, string, Tabbles_decl.taskCreateTagsInBatch>("%+A")).Invoke(this);
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<string> tcbTagNames
    {
      get
      {
        return this.rn;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Tabbles_decl.phTag> tcbParentTags
    {
      get
      {
        return this.ro;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int tcbIdColor
    {
      get
      {
        return this.rp;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ProgressBar tcbPb
    {
      get
      {
        return this.rq;
      }
    }

    /// <summary>
    /// Hashes fields in reverse order (rq, rp, ro, rn) with the same constant-plus-shift mix as the
    /// previous record, starting from 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }
      int num = 0;
      int num2 = num;
      // The progress bar's hash comes from the supplied comparer and, since the running value is
      // still 0, it is mixed with a zero term.
      int num3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, this.rq);
      num3 = -1640531527 + num3;
      num3 = num3 + ((num2 << 6) + (num2 >> 2));
      num2 = num3;
      // Example: if the running value after the progress bar were 4 and rp were 5, this step gives
      // -1640531527 + 5 + 257.
      num3 = -1640531527 + this.rp;
      num3 = num3 + ((num2 << 6) + (num2 >> 2));
      num2 = num3;
      num3 = this.ro.GetHashCode(comp);
      num3 = -1640531527 + num3;
      num3 = num3 + ((num2 << 6) + (num2 >> 2));
      num2 = num3;
      // The tag name list is hashed last, and its mixed value is the result.
      num3 = this.rn.GetHashCode(comp);
      num3 = -1640531527 + num3;
      num3 = num3 + ((num2 << 6) + (num2 >> 2));
      return num3;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// If obj is not a taskCreateTagsInBatch the result is false; otherwise the lists, the int and
    /// the progress bar are compared in order, with comp applied to the lists and the bar.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        var right = obj as Tabbles_decl.taskCreateTagsInBatch;
        if (right != null)
          if (this.rn.Equals((object)right.rn, comp))
            if (this.ro.Equals((object)right.ro, comp))
              if (this.rp == right.rp)
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, this.rq, right.rq);
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Same order as the comparer overload, using F# generic equality for lists and bar; a null
    /// argument gives false.
    /// </summary>
    public bool Equals(Tabbles_decl.taskCreateTagsInBatch obj)
    {
      if (this != null)
        if (obj != null)
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.rn, obj.rn))
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tabbles_decl.phTag>>(this.ro, obj.ro))
              if (this.rp == obj.rp)
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(this.rq, obj.rq);
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      else
        return obj == null;
    }

    /// <summary>
    /// Casts and forwards to the typed overload; null or another type returns false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var right = obj as Tabbles_decl.taskCreateTagsInBatch;
      if (right == null)
        return false;
      else
        return this.Equals(right);
    }
  }


  /// <summary>
  /// Record for a folder move: a list of files, old and new root paths, a progress bar and a flag,
  /// all fixed at construction.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class taskMoveFolderAndChildren2 : IEquatable<Tabbles_decl.taskMoveFolderAndChildren2>, IStructuralEquatable
  {
    /// <summary>
    /// The five fields back the tmc-prefixed properties in constructor order and are hidden from
    /// debugger views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tabbles_decl.fileInDbFormat> rr;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string rs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string rt;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ProgressBar ru;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool rv;

    /// <summary>
    /// Keeps the arguments as given; root strings may be null, since hashing maps null to 0 and
    /// string.Equals accepts null, but tmcSrcFiles is used directly and must be non-null.
    /// </summary>
    public taskMoveFolderAndChildren2(FSharpList<Tabbles_decl.fileInDbFormat> tmcSrcFiles, string tmcRootFolderOld, string tmcRootFolderNew, ProgressBar tmcPb, bool tmcWasRename)
    {
      this.rr = tmcSrcFiles;
      this.rs = tmcRootFolderOld;
      this.rt = tmcRootFolderNew;
      this.ru = tmcPb;
      this.rv = tmcWasRename;
    }

    /// <summary>
    /// Formats the record through the F# "%+A" printer on each call.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.taskMoveFolderAndChildren2, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.taskMoveFolderAndChildren2, string>, Unit, string, string, Tabbles_decl.taskMoveFolderAndChildren2>("%+A")).Invoke(this);
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<Tabbles_decl.fileInDbFormat> tmcSrcFiles
    {
      get
      {
        return this.rr;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string tmcRootFolderOld
    {
      get
      {
        return this.rs;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string tmcRootFolderNew
    {
      get
      {
        return this.rt;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ProgressBar tmcPb
    {
      get
      {
        return this.ru;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool tmcWasRename
    {
      get
      {
        return this.rv;
      }
    }

    /// <summary>
    /// Hashes rv, ru, rt, rs, then rr, with the same constant and shift mix and a running value
    /// starting at 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
      {
        return 0;
      }
      int num = 0;
      // The flag contributes 1 or 0. Example: with tmcWasRename true, the first step gives
      // -1640531527 + 1 + 0.
      int num2 = this.rv ? 1 : 0;
      num2 = -1640531527 + num2;
      num2 = num2 + ((num << 6) + (num >> 2));
      num = num2;
      num2 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, this.ru);
      num2 = -1640531527 + num2;
      num2 = num2 + ((num << 6) + (num >> 2));
      num = num2;
      // A null string contributes 0. Non-null strings use string.GetHashCode rather than the
      // comparer, so comp has no effect on the two path fields.
      num2 = this.rt != null ? this.rt.GetHashCode() : 0;
      num2 = -1640531527 + num2;
      num2 = num2 + ((num << 6) + (num >> 2));
      num = num2;
      num2 = this.rs != null ? this.rs.GetHashCode() : 0;
      num2 = -1640531527 + num2;
      num2 = num2 + ((num << 6) + (num >> 2));
      num = num2;
      // The file list is hashed with comp last, and its mixed value is returned.
      num2 = this.rr.GetHashCode(comp);
      num2 = -1640531527 + num2;
      num2 = num2 + ((num << 6) + (num >> 2));
      return num2;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The file list is compared with comp, but both path strings use ordinal string.Equals, which
    /// ignores comp; the progress bar goes through comp and the flag through ==.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        var right = obj as Tabbles_decl.taskMoveFolderAndChildren2;
        if (right != null)
          if (this.rr.Equals((object)right.rr, comp))
            if (string.Equals(this.rs, right.rs))
              if (string.Equals(this.rt, right.rt))
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, this.ru, right.ru))
                  return this.rv == right.rv;
                else
                  return false;
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      }
      else
        return obj == null;
    }

    /// <summary>
    /// Typed equality checks the same five fields in order, using F# generic equality for the file
    /// list and the progress bar and returning false at the first mismatch.
    /// </summary>
    public bool Equals(Tabbles_decl.taskMoveFolderAndChildren2 obj)
    {
      if (this != null)
        if (obj != null)
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tabbles_decl.fileInDbFormat>>(this.rr, obj.rr))
            if (string.Equals(this.rs, obj.rs))
              if (string.Equals(this.rt, obj.rt))
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(this.ru, obj.ru))
                  return this.rv == obj.rv;
                else
                  return false;
              else
                return false;
            else
              return false;
          else
            return false;
        else
          return false;
      else
        return obj == null;
    }

    /// <summary>
    /// Non-matching or null objects return false before the typed comparison runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      var right = obj as Tabbles_decl.taskMoveFolderAndChildren2;
      if (right == null)
        return false;
      else
        return this.Equals(right);
    }
  }


  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed partial class fileAndTags : IEquatable<Tabbles_decl.fileAndTags>, IStructuralEquatable, IComparable<Tabbles_decl.fileAndTags>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The two fields back fatFile and fatTags in constructor order and are hidden from debugger
    /// views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Tabbles_decl.fileInDbFormat rw;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tabbles_decl.phTag> rx;

    /// <summary>
    /// Pairs one file with its list of tags exactly as given, without copying or checking either
    /// argument.
    /// </summary>
    public fileAndTags(Tabbles_decl.fileInDbFormat fatFile, FSharpList<Tabbles_decl.phTag> fatTags)
    {
      this.rw = fatFile;
      this.rx = fatTags;
    }

    /// <summary>
    /// Returns F# "%+A" structured text showing the file and its tag list.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Tabbles_decl.fileAndTags, string>>(new PrintfFormat<FSharpFunc<Tabbles_decl.fileAndTags, string>, Unit, string, string, Tabbles_decl.fileAndTags>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Field index 0 places the file first in the record's F# field order, ahead of the tag list at
    /// index 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Tabbles_decl.fileInDbFormat fatFile
    {
      get
      {
        return this.rw;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Tabbles_decl.phTag> fatTags
    {
      get
      {
        return this.rx;
      }
    }
  }

}

/*
 * Declares the cases of the task union, one nested class per kind of task, and supplies the
 * equality that compares two tasks. Each case class stores its payload in readonly fields set once
 * by an internal constructor, which also passes a fixed case number to the base task. Both Equals
 * overloads first match those case numbers, then cast both sides to the same case class and
 * compare payloads field by field in declaration order, stopping at the first mismatch. The
 * comparer-taking overload passes its comparer into nested payload comparisons, while the typed
 * overload uses the payloads' own Equals. The object override only forwards to the typed overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Core;

public static partial class Tabbles_decl {
  public abstract partial class task : IEquatable<task>, IStructuralEquatable {
    /// <summary>
    /// Structural equality with a caller-supplied comparer. Two tasks are equal only when they are
    /// the same case and every payload field is equal, with the comparer threaded into nested
    /// payloads and progress bars.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      // This branch is taken for every normal instance call. The else branch at the end only runs
      // when the method is reached with a null receiver, and then a null argument counts as equal.
      if (this != null) {
        // A null obj or an object that is not a task gives null here, so the method falls through
        // to return false.
        task task = obj as task;
        if (task != null) {
          // Case numbers are compared before any payload. For example, a resync-files task (5)
          // against a move-folder task (6) returns false without touching either payload.
          int num1 = this._tag;
          int num2 = task._tag;
          if (num1 == num2) {
            // Both casts in each arm are sound only because the tags already matched and every
            // case class passes its own distinct number to the base constructor. If two classes
            // shared a number, a cast here would throw InvalidCastException.
            switch (this.Tag) {
              case 0:
                Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively labelsRecursively1 = (Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively) this;
                Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively labelsRecursively2 = (Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively) task;
                taskTagFolder taskTagFolder1 = labelsRecursively1.item;
                taskTagFolder taskTagFolder2 = labelsRecursively2.item;
                // The comparer is forwarded, so a custom comparer also governs equality inside the
                // folder-tagging payload, not just at this level.
                return taskTagFolder1.Equals(taskTagFolder2, comp);
              case 1:
                Tabbles_decl.task.TaApplyAllRulesToThisFolder rulesToThisFolder1 = (Tabbles_decl.task.TaApplyAllRulesToThisFolder) this;
                Tabbles_decl.task.TaApplyAllRulesToThisFolder rulesToThisFolder2 = (Tabbles_decl.task.TaApplyAllRulesToThisFolder) task;
                taskRules taskRules1 = rulesToThisFolder1.item;
                taskRules taskRules2 = rulesToThisFolder2.item;
                return taskRules1.Equals(taskRules2, comp);
              case 2:
                Tabbles_decl.task.TaImportOldDb taImportOldDb1 = (Tabbles_decl.task.TaImportOldDb) this;
                Tabbles_decl.task.TaImportOldDb taImportOldDb2 = (Tabbles_decl.task.TaImportOldDb) task;
                // The static string.Equals is ordinal and null-tolerant, so two null paths count
                // as equal. The progress bar is only compared when the strings already match.
                if (string.Equals(taImportOldDb1.item1, taImportOldDb2.item1))
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, taImportOldDb1.item2, taImportOldDb2.item2);
                return false;
              case 3:
                Tabbles_decl.task.TaMigrateFromTabbles3 taMigrateFromTabbles3_1 = (Tabbles_decl.task.TaMigrateFromTabbles3) this;
                Tabbles_decl.task.TaMigrateFromTabbles3 taMigrateFromTabbles3_2 = (Tabbles_decl.task.TaMigrateFromTabbles3) task;
                // The three strings are checked in order and the first mismatch returns false. For
                // example, tasks whose second strings differ return false at the second check, and
                // their progress bars are never compared.
                if (string.Equals(taMigrateFromTabbles3_1.item1, taMigrateFromTabbles3_2.item1)) {
                  if (string.Equals(taMigrateFromTabbles3_1.item2, taMigrateFromTabbles3_2.item2)) {
                    if (string.Equals(taMigrateFromTabbles3_1.item3, taMigrateFromTabbles3_2.item3))
                      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, taMigrateFromTabbles3_1.item4, taMigrateFromTabbles3_2.item4);
                    return false;
                  }
                  return false;
                }
                return false;
              case 4:
                Tabbles_decl.task.TaMigrateFromTabbles4 taMigrateFromTabbles4_1 = (Tabbles_decl.task.TaMigrateFromTabbles4) this;
                Tabbles_decl.task.TaMigrateFromTabbles4 taMigrateFromTabbles4_2 = (Tabbles_decl.task.TaMigrateFromTabbles4) task;
                if (string.Equals(taMigrateFromTabbles4_1.item1, taMigrateFromTabbles4_2.item1)) {
                  if (string.Equals(taMigrateFromTabbles4_1.item2, taMigrateFromTabbles4_2.item2)) {
                    if (string.Equals(taMigrateFromTabbles4_1.item3, taMigrateFromTabbles4_2.item3)) {
                      // Here the four strings must all match before the fifth field, the progress
                      // bar, is compared through the comparer.
                      if (string.Equals(taMigrateFromTabbles4_1.item4, taMigrateFromTabbles4_2.item4))
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, taMigrateFromTabbles4_1.item5, taMigrateFromTabbles4_2.item5);
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return false;
              case 5:
                Tabbles_decl.task.TaResyncFiles taResyncFiles1 = (Tabbles_decl.task.TaResyncFiles) this;
                Tabbles_decl.task.TaResyncFiles taResyncFiles2 = (Tabbles_decl.task.TaResyncFiles) task;
                taskResyncFiles taskResyncFiles1 = taResyncFiles1.item;
                taskResyncFiles taskResyncFiles2 = taResyncFiles2.item;
                // Resync-files payloads decide equality on their own, with the same comparer
                // passed down.
                return taskResyncFiles1.Equals(taskResyncFiles2, comp);
              case 6:
                Tabbles_decl.task.TaMoveFolderAndChildren folderAndChildren1 = (Tabbles_decl.task.TaMoveFolderAndChildren) this;
                Tabbles_decl.task.TaMoveFolderAndChildren folderAndChildren2 = (Tabbles_decl.task.TaMoveFolderAndChildren) task;
                taskMoveFolderAndChildren2 folderAndChildren2_1 = folderAndChildren1.item;
                taskMoveFolderAndChildren2 folderAndChildren2_2 = folderAndChildren2.item;
                return folderAndChildren2_1.Equals(folderAndChildren2_2, comp);
              case 7:
                Tabbles_decl.task.TaResyncXmlCacheOfDb cacheOfDb1 = (Tabbles_decl.task.TaResyncXmlCacheOfDb) this;
                Tabbles_decl.task.TaResyncXmlCacheOfDb cacheOfDb2 = (Tabbles_decl.task.TaResyncXmlCacheOfDb) task;
                taskResyncXmlCacheOfDb resyncXmlCacheOfDb1 = cacheOfDb1.item;
                taskResyncXmlCacheOfDb resyncXmlCacheOfDb2 = cacheOfDb2.item;
                return resyncXmlCacheOfDb1.Equals(resyncXmlCacheOfDb2, comp);
              case 8:
                Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag withFolderNamesAndThenTag1 = (Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag) this;
                Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag withFolderNamesAndThenTag2 = (Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag) task;
                taskCreateTagsWithFolderNamesAndThenTagFolders withFolderNamesAndThenTagFolders1 = withFolderNamesAndThenTag1.item;
                taskCreateTagsWithFolderNamesAndThenTagFolders withFolderNamesAndThenTagFolders2 = withFolderNamesAndThenTag2.item;
                return withFolderNamesAndThenTagFolders1.Equals(withFolderNamesAndThenTagFolders2, comp);
              case 9:
                Tabbles_decl.task.TaCreateTagsInBatch createTagsInBatch1 = (Tabbles_decl.task.TaCreateTagsInBatch) this;
                Tabbles_decl.task.TaCreateTagsInBatch createTagsInBatch2 = (Tabbles_decl.task.TaCreateTagsInBatch) task;
                taskCreateTagsInBatch createTagsInBatch1_1 = createTagsInBatch1.item;
                taskCreateTagsInBatch createTagsInBatch2_1 = createTagsInBatch2.item;
                return createTagsInBatch1_1.Equals(createTagsInBatch2_1, comp);
            }
          }
        }
        // Reached when obj is not a task, when the case numbers differ, or when a shared case
        // number matches none of the arms 0 to 9.
        return false;
      }
      // Only reachable with a null receiver. A null argument then counts as equal, and anything
      // else does not.
      return obj == null;
    }

    /// <summary>
    /// Typed equality without a comparer. It follows the same case-then-fields order as the
    /// comparer overload, but nested payloads use their parameterless Equals.
    /// </summary>
    public bool Equals(task obj) {
      if (this != null) {
        if (obj != null) {
          // As above, differing case numbers end the comparison before any cast.
          int num1 = this._tag;
          int num2 = obj._tag;
          if (num1 == num2) {
            // The arms match the comparer overload one for one. Any case added there needs a
            // matching arm here, or equal tasks of that case will compare unequal.
            switch (this.Tag) {
              case 0:
                Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively labelsRecursively1 = (Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively) this;
                Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively labelsRecursively2 = (Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursively) obj;
                return labelsRecursively1.item.Equals(labelsRecursively2.item);
              case 1:
                Tabbles_decl.task.TaApplyAllRulesToThisFolder rulesToThisFolder1 = (Tabbles_decl.task.TaApplyAllRulesToThisFolder) this;
                Tabbles_decl.task.TaApplyAllRulesToThisFolder rulesToThisFolder2 = (Tabbles_decl.task.TaApplyAllRulesToThisFolder) obj;
                return rulesToThisFolder1.item.Equals(rulesToThisFolder2.item);
              case 2:
                Tabbles_decl.task.TaImportOldDb taImportOldDb1 = (Tabbles_decl.task.TaImportOldDb) this;
                Tabbles_decl.task.TaImportOldDb taImportOldDb2 = (Tabbles_decl.task.TaImportOldDb) obj;
                if (string.Equals(taImportOldDb1.item1, taImportOldDb2.item1))
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(taImportOldDb1.item2, taImportOldDb2.item2);
                return false;
              case 3:
                Tabbles_decl.task.TaMigrateFromTabbles3 taMigrateFromTabbles3_1 = (Tabbles_decl.task.TaMigrateFromTabbles3) this;
                Tabbles_decl.task.TaMigrateFromTabbles3 taMigrateFromTabbles3_2 = (Tabbles_decl.task.TaMigrateFromTabbles3) obj;
                if (string.Equals(taMigrateFromTabbles3_1.item1, taMigrateFromTabbles3_2.item1)) {
                  if (string.Equals(taMigrateFromTabbles3_1.item2, taMigrateFromTabbles3_2.item2)) {
                    if (string.Equals(taMigrateFromTabbles3_1.item3, taMigrateFromTabbles3_2.item3))
                      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(taMigrateFromTabbles3_1.item4, taMigrateFromTabbles3_2.item4);
                    return false;
                  }
                  return false;
                }
                return false;
              case 4:
                Tabbles_decl.task.TaMigrateFromTabbles4 taMigrateFromTabbles4_1 = (Tabbles_decl.task.TaMigrateFromTabbles4) this;
                Tabbles_decl.task.TaMigrateFromTabbles4 taMigrateFromTabbles4_2 = (Tabbles_decl.task.TaMigrateFromTabbles4) obj;
                if (string.Equals(taMigrateFromTabbles4_1.item1, taMigrateFromTabbles4_2.item1)) {
                  if (string.Equals(taMigrateFromTabbles4_1.item2, taMigrateFromTabbles4_2.item2)) {
                    if (string.Equals(taMigrateFromTabbles4_1.item3, taMigrateFromTabbles4_2.item3)) {
                      if (string.Equals(taMigrateFromTabbles4_1.item4, taMigrateFromTabbles4_2.item4))
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(taMigrateFromTabbles4_1.item5, taMigrateFromTabbles4_2.item5);
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return false;
              case 5:
                Tabbles_decl.task.TaResyncFiles taResyncFiles1 = (Tabbles_decl.task.TaResyncFiles) this;
                Tabbles_decl.task.TaResyncFiles taResyncFiles2 = (Tabbles_decl.task.TaResyncFiles) obj;
                // Payload equality for cases 5 to 9 relies entirely on each payload type's own
                // typed Equals.
                return taResyncFiles1.item.Equals(taResyncFiles2.item);
              case 6:
                Tabbles_decl.task.TaMoveFolderAndChildren folderAndChildren1 = (Tabbles_decl.task.TaMoveFolderAndChildren) this;
                Tabbles_decl.task.TaMoveFolderAndChildren folderAndChildren2 = (Tabbles_decl.task.TaMoveFolderAndChildren) obj;
                return folderAndChildren1.item.Equals(folderAndChildren2.item);
              case 7:
                Tabbles_decl.task.TaResyncXmlCacheOfDb cacheOfDb1 = (Tabbles_decl.task.TaResyncXmlCacheOfDb) this;
                Tabbles_decl.task.TaResyncXmlCacheOfDb cacheOfDb2 = (Tabbles_decl.task.TaResyncXmlCacheOfDb) obj;
                return cacheOfDb1.item.Equals(cacheOfDb2.item);
              case 8:
                Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag withFolderNamesAndThenTag1 = (Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag) this;
                Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag withFolderNamesAndThenTag2 = (Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTag) obj;
                return withFolderNamesAndThenTag1.item.Equals(withFolderNamesAndThenTag2.item);
              case 9:
                Tabbles_decl.task.TaCreateTagsInBatch createTagsInBatch1 = (Tabbles_decl.task.TaCreateTagsInBatch) this;
                Tabbles_decl.task.TaCreateTagsInBatch createTagsInBatch2 = (Tabbles_decl.task.TaCreateTagsInBatch) obj;
                return createTagsInBatch1.item.Equals(createTagsInBatch2.item);
            }
          }
        }
        // The same fall-through as the comparer overload: a null obj, a case mismatch, or an
        // unmatched case number.
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Sealed, so no case class can override object equality. A null argument or one that is not a
    /// task returns false, and otherwise the typed overload decides, so collections that call
    /// Equals(object) get the same field-by-field result.
    /// </summary>
    public sealed override bool Equals(object obj) {
      task task = obj as task;
      if (task != null)
        return this.Equals(task);
      return false;
    }

    /// <summary>
    /// Case 0, whose single payload describes tagging or untagging a folder recursively.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaTagOrUntagThisFolderWithTheseLabelsRecursivelyProxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaTagOrUntagThisFolderWithTheseLabelsRecursively : Tabbles_decl.task {
      /// <summary>
      /// The backing field is hidden from the debugger, and the Item property below exposes it
      /// instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskTagFolder item;

      /// <summary>
      /// The mapping numbers are the case index and the field's position within that case. The
      /// first number matches the base constructor argument.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public taskTagFolder Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }

      /// <summary>
      /// Internal, so instances come only from within the assembly. The base argument 0 is the case
      /// number that the equality switches dispatch on.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaTagOrUntagThisFolderWithTheseLabelsRecursively(taskTagFolder item)
        : base(0) {
        this.item = item;
      }
    }

    /// <summary>
    /// Case 1, holding a single rules payload for a folder.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaApplyAllRulesToThisFolderProxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaApplyAllRulesToThisFolder : Tabbles_decl.task {
      /// <summary>
      /// Compared through the rules payload's own Equals in both equality overloads.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskRules item;

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public taskRules Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }

      /// <summary>
      /// Case number 1 must stay in step with the first number in the Item mapping and with arm 1
      /// of both switches.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaApplyAllRulesToThisFolder(taskRules item)
        : base(1) {
        this.item = item;
      }
    }

    /// <summary>
    /// Case 2, pairing a string with a progress bar. Equality compares the string first and the bar
    /// second.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaImportOldDbProxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaImportOldDb : Tabbles_decl.task {
      /// <summary>
      /// Compared with ordinal, null-tolerant string equality.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;
      /// <summary>
      /// The progress bar is part of this task's identity for equality, so the same string with a
      /// different bar can make two tasks unequal.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProgressBar item2;

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string Item1 {
        [DebuggerNonUserCode] get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public ProgressBar Item2 {
        [DebuggerNonUserCode] get {
          return this.item2;
        }
      }

      /// <summary>
      /// Stores both values as given and sets case number 2. There is no validation, so null
      /// strings are kept and compare equal to each other.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaImportOldDb(string item1, ProgressBar item2)
        : base(2) {
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// Case 3, carrying three strings and a progress bar, which are compared in that order.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaMigrateFromTabbles3Proxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaMigrateFromTabbles3 : Tabbles_decl.task {
      /// <summary>
      /// All three string fields are checked before the bar, each with ordinal equality.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProgressBar item4;

      /// <summary>
      /// Case number 3 matches arm 3 in both Equals methods and the first number in each Item
      /// mapping below.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaMigrateFromTabbles3(string item1, string item2, string item3, ProgressBar item4)
        : base(3) {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public string Item1 {
        [DebuggerNonUserCode] get {
          return this.item1;
        }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      public string Item2 {
        [DebuggerNonUserCode] get {
          return this.item2;
        }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
      public string Item3 {
        [DebuggerNonUserCode] get {
          return this.item3;
        }
      }

      /// <summary>
      /// The last field, at position 3, is compared only after all three strings match.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3, 3)]
      [DebuggerNonUserCode]
      public ProgressBar Item4 {
        [DebuggerNonUserCode] get {
          return this.item4;
        }
      }
    }

    /// <summary>
    /// Case 4, carrying four strings and a progress bar, compared in declaration order.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaMigrateFromTabbles4Proxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaMigrateFromTabbles4 : Tabbles_decl.task {
      /// <summary>
      /// Strings at positions 0 to 3 must each match for the comparison to reach the progress bar.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item4;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProgressBar item5;

      /// <summary>
      /// Sets case number 4. The argument order here is the order the equality checks walk through.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaMigrateFromTabbles4(string item1, string item2, string item3, string item4, ProgressBar item5)
        : base(4) {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
        this.item5 = item5;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public string Item1 {
        [DebuggerNonUserCode] get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [DebuggerNonUserCode]
      public string Item2 {
        [DebuggerNonUserCode] get {
          return this.item2;
        }
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
      public string Item3 {
        [DebuggerNonUserCode] get {
          return this.item3;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
      [DebuggerNonUserCode]
      public string Item4 {
        [DebuggerNonUserCode] get {
          return this.item4;
        }
      }

      /// <summary>
      /// Position 4 is the final field and the only non-string one in this case.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 4, 4)]
      public ProgressBar Item5 {
        [DebuggerNonUserCode] get {
          return this.item5;
        }
      }
    }

    /// <summary>
    /// Case 5, holding a single resync-files payload.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaResyncFilesProxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaResyncFiles : Tabbles_decl.task {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskResyncFiles item;

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public taskResyncFiles Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }

      /// <summary>
      /// Case number 5 is the value that the first check in each equality method compares.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaResyncFiles(taskResyncFiles item)
        : base(5) {
        this.item = item;
      }
    }

    /// <summary>
    /// Case 6, holding a single folder-move payload.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaMoveFolderAndChildrenProxy))]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TaMoveFolderAndChildren : Tabbles_decl.task {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskMoveFolderAndChildren2 item;

      /// <summary>
      /// Case number 6 must match arm 6 in the equality switches, or same-case tasks would fall
      /// through to false.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaMoveFolderAndChildren(taskMoveFolderAndChildren2 item)
        : base(6) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public taskMoveFolderAndChildren2 Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 7, holding a single payload for resyncing the database's XML cache.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaResyncXmlCacheOfDbProxy))]
    public class TaResyncXmlCacheOfDb : Tabbles_decl.task {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskResyncXmlCacheOfDb item;

      /// <summary>
      /// Case number 7 ties this class to arm 7 of both switches and to the first mapping number on
      /// Item.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaResyncXmlCacheOfDb(taskResyncXmlCacheOfDb item)
        : base(7) {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      public taskResyncXmlCacheOfDb Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (Tabbles_decl.task.TaCreateTagsWithFolderNamesAndThenTagProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public partial class TaCreateTagsWithFolderNamesAndThenTag : Tabbles_decl.task {
      /// <summary>
      /// The payload for case 8. Both equality overloads compare it through its own Equals.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly taskCreateTagsWithFolderNamesAndThenTagFolders item;

      /// <summary>
      /// Sets case number 8. Because the constructor is internal, code outside the assembly cannot
      /// build this case directly.
      /// </summary>
      [DebuggerNonUserCode]
      internal TaCreateTagsWithFolderNamesAndThenTag(taskCreateTagsWithFolderNamesAndThenTagFolders item)
        : base(8) {
        this.item = item;
      }
    }
  }
}

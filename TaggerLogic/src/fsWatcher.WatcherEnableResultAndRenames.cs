/*
 * Builds the deferred steps that run when a folder watcher is enabled and when a watched file is
 * renamed, plus a two-case result type for enabling a watcher. Enabling checks the folder path,
 * makes it end in a backslash, fetches the user's cached list of folders to watch or exclude, and
 * hands both to an exclusion check that yields a bool. A rename is handled by two closures. One
 * queues Office documents for a metadata scan, records the (old, new) pair in shared lists, queues
 * the path for a shell flush and wakes the file-panel thread. The other moves the new file onto
 * the rule-application list and signals the categorization thread. Small helpers supply extension
 * and path predicates, a drain of the global file-system event queue, and an async that completes
 * at once with unit.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using static MiscBeforeDb;
using static Tabbles_decl;
using Unit = Microsoft.FSharp.Core.Unit;

public static partial class fsWatcher
{
  /// <summary>
  /// Closure that holds a folder path and a user from construction and does no work until Invoke
  /// builds the async check of whether that folder may be watched.
  /// </summary>
  [Serializable]
  internal sealed class FolderWatchEnableComputation : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public string folderFullPath;
    public userData uid;

    [DebuggerNonUserCode]
    internal FolderWatchEnableComputation(string folderFullPath, userData uid)
    {
      this.folderFullPath = folderFullPath;
      this.uid = uid;
    }

    /// <summary>
    /// Returns an async bool with three outcomes. A null path gives false at once. A path rejected
    /// by pathHasLengthMoreThan3AndColonAsSecond gives false after a log line. Any other path gives
    /// whatever FolderWatchExclusionCheck decides from the user's folder list. The early results
    /// are wrapped as async values so all three paths return the same type.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      if (string.Equals(this.folderFullPath, null))
        return AsyncPrimitives.MakeAsync<bool>(new fsWatcher.BoolValueAsync(false));
      if (!Misc.pathHasLengthMoreThan3AndColonAsSecond(this.folderFullPath))
      {
        myLog.logPrint("found2 ", null, false);
        return AsyncPrimitives.MakeAsync<bool>(new fsWatcher.BoolValueAsync(false));
      }
      string folderFullPath;
      // Normalizes to a trailing backslash, so "C:\Docs" and "C:\Docs\" both reach the exclusion
      // check as "C:\Docs\".
      if (!this.folderFullPath.EndsWith("\\"))
        folderFullPath = this.folderFullPath + "\\";
      else
        folderFullPath = this.folderFullPath;
      string pathWithAtLeastOneBackslash = folderFullPath;
      // The cached getter returns an async that yields the user's folders to watch or exclude.
      FSharpAsync<FSharpList<logicalFolderToWatch>> foldersToWatchOrExclude = dbFunctionsWithTransactions.getFoldersToWatchOrExcludeFromAutoTagging_cached.Invoke(new Tuple<userData, bool>(this.uid, true));
      FSharpFunc<FSharpList<logicalFolderToWatch>, FSharpAsync<bool>> binder = new fsWatcher.FolderWatchExclusionCheck(this.uid, pathWithAtLeastOneBackslash);
      // Chains the folder-list fetch into the binder. The list it yields is passed to
      // FolderWatchExclusionCheck along with uid and the normalized path, and that check's bool
      // becomes the result of the whole computation.
      return AsyncPrimitives.MakeAsync<bool>(new fsWatcher.BindFoldersListAsync(foldersToWatchOrExclude, binder));
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public abstract class watcher_enable_success : IEquatable<watcher_enable_success>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly watcher_enable_success _unique_Wes_fail = new watcher_enable_success._Wes_fail();

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (watcher_enable_success))]
    [DebuggerNonUserCode]
    internal watcher_enable_success()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsWatcherEnabled
    {
      // True only for the ok case, i.e. when a watcher instance is carried.
      [DebuggerNonUserCode] get => this is watcher_enable_success.WatcherEnabledCase;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static watcher_enable_success NewWes_ok(FileSystemWatcher item) => new watcher_enable_success.WatcherEnabledCase(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static watcher_enable_success Wes_fail
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)] 
      get => watcher_enable_success._unique_Wes_fail;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsWes_fail
    {
      [DebuggerNonUserCode] get => this is watcher_enable_success._Wes_fail;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
      // Derived from the runtime type: 1 for the fail case, 0 otherwise, matching the UnionCase
      // numbers on NewWes_ok and Wes_fail.
      [DebuggerNonUserCode] get => this is watcher_enable_success._Wes_fail ? 1 : 0;
    }

    /// <summary>
    /// Debugger display text, formatted with F#'s structured %A printer.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => (object) ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<watcher_enable_success, string>>(new PrintfFormat<FSharpFunc<watcher_enable_success, string>, Unit, string, string, string>("%+0.8A")).Invoke((watcher_enable_success) this);

    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<watcher_enable_success, string>>(new PrintfFormat<FSharpFunc<watcher_enable_success, string>, Unit, string, string, watcher_enable_success>("%+A")).Invoke(this);

    /// <summary>
    /// The hash depends on the case. Fail hashes to 1. Ok hashes to -1640531527 plus the watcher's
    /// hash under comp, and the shift term adds nothing because num1 starts at 0. Example: a
    /// watcher hashing to 10 gives -1640531517.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num1 = 0;
        if (!(this is watcher_enable_success.WatcherEnabledCase))
          return !(this is watcher_enable_success._Wes_fail) ? 0 : 1;
        num1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FileSystemWatcher>(comp, ((watcher_enable_success.WatcherEnabledCase) this).item) + ((num1 << 6) + (num1 >> 2)));
        return num1;
      }
      return 0;
    }

    /// <summary>
    /// The parameterless hash uses F#'s generic equality comparer, so it stays consistent with
    /// Equals(object).
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Equal only when obj is also a watcher_enable_success of the same case. Two fail values are
    /// always equal, and two ok values are equal when comp finds their watchers equal. An obj of
    /// another type, or null, gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        watcher_enable_success watcherEnableSuccess1 = obj as watcher_enable_success;
        if (watcherEnableSuccess1 != null)
        {
          int num1 = this is watcher_enable_success._Wes_fail ? 1 : 0;
          watcher_enable_success watcherEnableSuccess2 = watcherEnableSuccess1;
          int num2 = watcherEnableSuccess2 is watcher_enable_success._Wes_fail ? 1 : 0;
          if (num1 == num2)
          {
            if (this is watcher_enable_success.WatcherEnabledCase)
            {
              watcher_enable_success.WatcherEnabledCase wesOk1 = (watcher_enable_success.WatcherEnabledCase) this;
              watcher_enable_success.WatcherEnabledCase wesOk2 = (watcher_enable_success.WatcherEnabledCase) watcherEnableSuccess1;
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FileSystemWatcher>(comp, wesOk1.item, wesOk2.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Same case-then-item rule as the comparer overload, but the two watchers are compared with
    /// F#'s ER generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(watcher_enable_success obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = this is watcher_enable_success._Wes_fail ? 1 : 0;
          watcher_enable_success watcherEnableSuccess1 = obj;
          int num2 = watcherEnableSuccess1 is watcher_enable_success._Wes_fail ? 1 : 0;
          if (num1 == num2)
          {
            if (this is watcher_enable_success.WatcherEnabledCase)
            {
              watcher_enable_success.WatcherEnabledCase wesOk1 = (watcher_enable_success.WatcherEnabledCase) this;
              watcher_enable_success.WatcherEnabledCase wesOk2 = (watcher_enable_success.WatcherEnabledCase) obj;
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FileSystemWatcher>(wesOk1.item, wesOk2.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Null or a different type yields false before the typed Equals runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      watcher_enable_success watcherEnableSuccess = obj as watcher_enable_success;
      return watcherEnableSuccess != null && this.Equals(watcherEnableSuccess);
    }

    /// <summary>
    /// Ok case. Its item is readonly, set once by the constructor and exposed through Item.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (watcher_enable_success.WatcherEnabledDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WatcherEnabledCase : watcher_enable_success
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FileSystemWatcher item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (watcher_enable_success))]
      [DebuggerNonUserCode]
      internal WatcherEnabledCase(FileSystemWatcher item) => this.item = item;

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FileSystemWatcher Item
      {
        [DebuggerNonUserCode] get => this.item;
      }
    }

    /// <summary>
    /// Fail case with no data. Its internal constructor is used only for the singleton in
    /// _unique_Wes_fail.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (watcher_enable_success.WatcherEnableFailedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Wes_fail : watcher_enable_success
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (watcher_enable_success))]
      [DebuggerNonUserCode]
      internal _Wes_fail()
      {
      }
    }

    /// <summary>
    /// Debugger proxy for the ok case that shows only the carried watcher.
    /// </summary>
    [SpecialName]
    internal class WatcherEnabledDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal watcher_enable_success.WatcherEnabledCase _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (watcher_enable_success))]
      [DebuggerNonUserCode]
      public WatcherEnabledDebugView(watcher_enable_success.WatcherEnabledCase obj) => this._obj = obj;

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FileSystemWatcher Item
      {
        [DebuggerNonUserCode] get => this._obj.item;
      }
    }

    /// <summary>
    /// Debugger proxy for the fail case. It exposes no members because the case has no data.
    /// </summary>
    [SpecialName]
    internal class WatcherEnableFailedDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal watcher_enable_success._Wes_fail _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (watcher_enable_success))]
      [DebuggerNonUserCode]
      public WatcherEnableFailedDebugView(watcher_enable_success._Wes_fail obj) => this._obj = obj;
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns true. One shared Instance is enough because it holds no
  /// state.
  /// </summary>
  [Serializable]
  internal sealed class AlwaysTrueFunc : FSharpFunc<Unit, bool>
  {
    internal static readonly AlwaysTrueFunc Instance = new AlwaysTrueFunc();

    [DebuggerNonUserCode]
    internal AlwaysTrueFunc()
    {
    }

    public override bool Invoke(Unit unitVar) => true;
  }

  /// <summary>
  /// Empties the global file-system watcher event queue and returns what it held, oldest first, in
  /// Queue.ToArray order.
  /// </summary>
  [Serializable]
  internal sealed class DrainFileSystemWatcherEvents : FSharpFunc<Unit, fileSystemWatcherEvent[]>
  {
    internal static readonly DrainFileSystemWatcherEvents Instance = new DrainFileSystemWatcherEvents();

    [DebuggerNonUserCode]
    internal DrainFileSystemWatcherEvents()
    {
    }

    public override fileSystemWatcherEvent[] Invoke(Unit unitVar0)
    {
      // A null queue is reported through fail2 before any access to it.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Queue<fileSystemWatcherEvent>>(MiscBeforeDb.gFileSystemWatcherEventQueue, null))
        Tabbles_decl.fail2<Unit>("gFileSystemWatcherEventQueue null");
      // The snapshot is taken before Clear, so the returned array keeps the events that Clear
      // removes from the queue.
      fileSystemWatcherEvent[] array = MiscBeforeDb.gFileSystemWatcherEventQueue.ToArray();
      MiscBeforeDb.gFileSystemWatcherEventQueue.Clear();
      return array;
    }
  }

  /// <summary>
  /// Predicate for SeqModule.Exists: true when extensionOfPathIs judges fullPath to have the
  /// candidate extension e.
  /// </summary>
  [Serializable]
  internal sealed class OfficeXmlExtensionMatcher : FSharpFunc<string, bool>
  {
    public string fullPath;

    [DebuggerNonUserCode]
    internal OfficeXmlExtensionMatcher(string fullPath)
    {
      this.fullPath = fullPath;
    }

    public override bool Invoke(string e) => Misc.extensionOfPathIs(this.fullPath, e);
  }

  /// <summary>
  /// Same predicate as OfficeXmlExtensionMatcher, given its own instance for the second extension
  /// list in RenamedFileHandler.
  /// </summary>
  [Serializable]
  internal sealed class LegacyOfficeExtensionMatcher : FSharpFunc<string, bool>
  {
    public string fullPath;

    [DebuggerNonUserCode]
    internal LegacyOfficeExtensionMatcher(string fullPath)
    {
      this.fullPath = fullPath;
    }

    public override bool Invoke(string e) => Misc.extensionOfPathIs(this.fullPath, e);
  }

  /// <summary>
  /// Closure run for one rename, holding the new path and both the old and the new database
  /// records.
  /// </summary>
  [Serializable]
  internal sealed class RenamedFileHandler : FSharpFunc<Unit, Unit>
  {
    public string fullPath;
    public fileInDbFormat fsNew;
    public fileInDbFormat fsOld;

    [DebuggerNonUserCode]
    internal RenamedFileHandler(string fullPath, fileInDbFormat fsNew, fileInDbFormat fsOld)
    {
      this.fullPath = fullPath;
      this.fsNew = fsNew;
      this.fsOld = fsOld;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // The XML-based Office extensions are tested first, and the older list only if none of them
      // matches, so a file gets at most one scan task. Example: "C:\a\report.docx" is queued as
      // DtDocx. A path matching none of the six extensions gets no scan task but still goes
      // through the rename bookkeeping below.
      if (SeqModule.Exists<string>(new fsWatcher.OfficeXmlExtensionMatcher(this.fullPath), new[] { ".docx", ".xlsx", ".pptx" }))
        Misc.gPdfFilesToScanForTagsFullPaths.Add(new Misc.taskScanMetadataInDocument(Misc.docType.DtDocx, this.fullPath));
      else if (SeqModule.Exists<string>(new fsWatcher.LegacyOfficeExtensionMatcher(this.fullPath), new[] { ".doc", ".xls", ".ppt" }))
        Misc.gPdfFilesToScanForTagsFullPaths.Add(new Misc.taskScanMetadataInDocument(Misc.docType.DtDocOle, this.fullPath));
      // Stored as (old, new) and prepended, so the newest rename is at the head; the same pair goes
      // to the database's queue, which the categorization loop takes.
      Misc.gFilesToUpdateInFpanelsBecauseRenamed = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(new Tuple<fileInDbFormat, fileInDbFormat>(this.fsOld, this.fsNew), Misc.gFilesToUpdateInFpanelsBecauseRenamed);
      Misc.gFilesThatWereRenamedInFileSystemButNotYetInDb = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(new Tuple<fileInDbFormat, fileInDbFormat>(this.fsOld, this.fsNew), Misc.gFilesThatWereRenamedInFileSystemButNotYetInDb);
      // Queues the new path for the periodic shell change-notify flush.
      Misc.gFilesToCallShChangeNotifyFlushEvery3Secs.Enqueue(this.fullPath);
      // Wakes the thread that updates the file panel so it can pick up the pair just pushed.
      Misc.wakeUpThreadWhoUpdatesFilePanel();
      // Returns null, which is the F# unit value.
      return null;
    }
  }

  /// <summary>
  /// Predicate for ListModule.Partition: true when a record's fiPath equals fullPath by ordinal,
  /// case-sensitive comparison, so "C:\A.txt" and "c:\a.txt" do not match. fail2 is called first
  /// for a record whose fiPath is null.
  /// </summary>
  [Serializable]
  internal sealed class FilePathMatcher : FSharpFunc<fileInDbFormat, bool>
  {
    public string fullPath;

    [DebuggerNonUserCode]
    internal FilePathMatcher(string fullPath)
    {
      this.fullPath = fullPath;
    }

    public override bool Invoke(fileInDbFormat path)
    {
      if (string.Equals(path.fiPath, null))
        Tabbles_decl.fail2<Unit>("path.fiPath = null");
      return string.Equals(path.fiPath, this.fullPath);
    }
  }

  /// <summary>
  /// Closure run for one rename that feeds the rule pipeline, holding the new path, the rename time
  /// and both records.
  /// </summary>
  [Serializable]
  internal sealed class RenamedFileRuleApplier : FSharpFunc<Unit, Unit>
  {
    public string fullPath;
    public DateTime dateRename;
    public fileInDbFormat fsNew;
    public fileInDbFormat fsOld;

    [DebuggerNonUserCode]
    internal RenamedFileRuleApplier(string fullPath, DateTime dateRename, fileInDbFormat fsNew, fileInDbFormat fsOld)
    {
      this.fullPath = fullPath;
      this.dateRename = dateRename;
      this.fsNew = fsNew;
      this.fsOld = fsOld;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Splits the ignore list into records whose fiPath equals fullPath (Item1) and the rest
      // (Item2). Only the rest is kept, so every match, duplicates included, is used up by this
      // one rename. Example: the list [a.txt, b.txt] with fullPath a.txt leaves [b.txt] and sets
      // renamedInApp to true.
      Tuple<FSharpList<fileInDbFormat>, FSharpList<fileInDbFormat>> partition = ListModule.Partition<fileInDbFormat>(new fsWatcher.FilePathMatcher(this.fullPath), Misc.gFilesRenamedInTabblesToIgnoreInOneClickTaggingPopups);
      Misc.gFilesRenamedInTabblesToIgnoreInOneClickTaggingPopups = partition.Item2;
      bool renamedInApp = !partition.Item1.IsEmpty;
      // The new record is prepended with the flag and the rename time, so the newest rename sits
      // at the head of gFilesToApplyRulesTo.
      Misc.gFilesToApplyRulesTo = FSharpList<Tuple<fileInDbFormat, bool, DateTime>>.Cons(new Tuple<fileInDbFormat, bool, DateTime>(this.fsNew, renamedInApp, this.dateRename), Misc.gFilesToApplyRulesTo);
      // The old record goes on the list of entries to drop from auto-tagging history and popup.
      Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent = FSharpList<fileInDbFormat>.Cons(this.fsOld, Misc.gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent);
      if (Misc.gAwakeThreadCategorizationTasks == null)
      {
        myLog.logPrint("beccato! gAwakeThreadCategorizationTasks  = null", null, false);
        return null;
      }
      // The event is read once into a local, so the second null check and Set act on the same
      // instance even if the field changes after the first check.
      AutoResetEvent autoRes = Misc.gAwakeThreadCategorizationTasks;
      if (autoRes == null)
      {
        myLog.logPrint("beccato! autoRes  = null ", null, false);
        return null;
      }
      // AutoResetEvent.Set releases one waiting categorization thread, or leaves the event
      // signaled until a thread waits on it.
      autoRes.Set();
      return null;
    }
  }

  /// <summary>
  /// Completes an async activation at once with the unit value. One shared Instance suffices
  /// because it has no state.
  /// </summary>
  [Serializable]
  internal sealed class CompletedAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly CompletedAsyncReturn Instance = new CompletedAsyncReturn();

    [DebuggerNonUserCode]
    internal CompletedAsyncReturn()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);
  }

  [Serializable]
  internal sealed class CompletedAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly CompletedAsyncFactory Instance = new CompletedAsyncFactory();

    [DebuggerNonUserCode]
    internal CompletedAsyncFactory()
    {
    }

    /// <summary>
    /// Builds an async that does no work and succeeds with unit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg8) => AsyncPrimitives.MakeAsync<Unit>(fsWatcher.CompletedAsyncReturn.Instance);
  }

  [Serializable]
  internal sealed partial class AsyncBindCriticalRename : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// The binder's type takes the Unit that computation yields and returns the next async to run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }
}

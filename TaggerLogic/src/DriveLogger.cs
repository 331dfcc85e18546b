/*
 * Runs blocking file-system probes (building FileInfo and DirectoryInfo objects, testing whether a
 * file or directory exists, listing drives) as cold F# asyncs, and defines the drive and watcher
 * records held in the Caching.DriveWatchRegistry dictionaries. Each probe is built only when
 * started. Misc0.tryFinallyDisp wraps a TryWith whose handler turns ArgumentException,
 * PathTooLongException and, for the existence checks, NotSupportedException into None or false,
 * and rethrows anything else. Inside that, Tabbles_decl.bg() runs first and the blocking call
 * follows it; getDrives has no TryWith. connectedDriveInfo, fswatcherInfo and their case types
 * compare structurally, and printDrivesToLog logs the connected-drive list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class DriveLogger {
    #region mess

    /// <summary>
    /// Returns the dictionary held by Caching.DriveWatchRegistry. This getter makes no copy, so any
    /// change a caller makes through it lands in that shared registry.
    /// </summary>
    public static Dictionary<string, connectedDriveInfo> gConnectedDrives { get => Caching.DriveWatchRegistry.ConnectedDrives; }
  /// <summary>
  /// Like gConnectedDrives, this hands out the registry's watcher dictionary without copying it, so
  /// entries added or removed here are seen by every other reader of Caching.DriveWatchRegistry.
  /// </summary>
  public static Dictionary<string, fswatcherInfo> gFileSystemWatchers { get => Caching.DriveWatchRegistry.FileSystemWatchers; }

  /// <summary>
  /// Writes one log line made of the preamble, a fixed label and the string list produced through
  /// ConnectedDrivesThunk. It returns nothing and changes no drive state.
  /// </summary>
  public static void printDrivesToLog(string preamble)
  {
    // The list is taken through Tabbles_decl.critSecQuandoNonSonoAsync rather than by reading
    // gConnectedDrives directly. ConnectedDrivesThunk is a shared, stateless closure.
    var cs = Tabbles_decl.critSecQuandoNonSonoAsync<FSharpList<string>>(ConnectedDrivesThunk.Instance);
    // The strings go to ListUtils.aggregateStringList with ";" passed as the separator, so the
    // whole list appears on a single log line.
    var l1 = ListUtils.aggregateStringList(";", cs);

    // The null and false arguments are passed to myLog.logPrint unchanged; only the message text
    // varies between calls.
    myLog.logPrint(preamble + " - attached drive list = " + l1, null, false);
  }

  #endregion

  /// <summary>
  /// Recovery policy for newFileInfo's TryWith. ArgumentException (which also covers its subclass
  /// ArgumentNullException) and PathTooLongException become a completed async returning None; every
  /// other exception, NotSupportedException included, is rethrown. For example, an empty path makes
  /// the FileInfo constructor throw ArgumentException, so the caller gets None instead of an error.
  /// </summary>
  internal static FSharpAsync<FSharpOption<FileInfo>> FileInfoOnError(Exception ex) {
    // Passing null to EmptyFileInfoResult is how an FSharpOption None is represented, so this
    // branch completes with None rather than Some.
    if (ex is ArgumentException)
      return AsyncPrimitives.MakeAsync<FSharpOption<FileInfo>>(new EmptyFileInfoResult(null));
    if (ex is PathTooLongException)
      return AsyncPrimitives.MakeAsync<FSharpOption<FileInfo>>(new EmptyFileInfoSuccess(null));
    // ExceptionDispatchInfo rethrows the same exception object and keeps the stack trace from
    // where it was first thrown. The failure the caller sees therefore still points into the
    // probe, not into this handler.
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }

  /// <summary>
  /// Returns a cold async: nothing touches the disk until it is started, and each start rebuilds
  /// the chain FileInfoWithCleanup, FileInfoRetrieval, GuardedFileInfoAsync, FileInfoCreator. On
  /// success the result is Some FileInfo, which may describe a file that does not exist. None comes
  /// only from the exceptions FileInfoOnError accepts.
  /// </summary>
  public static FSharpAsync<FSharpOption<FileInfo>> newFileInfo(string path) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FileInfo>>(new FileInfoWithCleanup(path));
  }

  /// <summary>
  /// Same policy as FileInfoOnError, applied to directories. ArgumentException and
  /// PathTooLongException yield None; anything else, NotSupportedException included, is rethrown
  /// with its stack trace kept.
  /// </summary>
  internal static FSharpAsync<FSharpOption<DirectoryInfo>> DirectoryInfoOnError(Exception ex) {
    if (ex is ArgumentException)
      return AsyncPrimitives.MakeAsync<FSharpOption<DirectoryInfo>>(new EmptyDirectoryInfoResult(null));
    if (ex is PathTooLongException)
      return AsyncPrimitives.MakeAsync<FSharpOption<DirectoryInfo>>(new EmptyDirectoryInfoSuccess(null));
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }

  /// <summary>
  /// Cold async with the same layering as newFileInfo, ending in DirectoryInfoCreator. Some wraps a
  /// DirectoryInfo built from the path, whether or not that directory exists.
  /// </summary>
  public static FSharpAsync<FSharpOption<DirectoryInfo>> newDirectoryInfo(string path) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<DirectoryInfo>>(new DirectoryInfoWithCleanup(path));
  }

  /// <summary>
  /// Recovery policy for fileExists. ArgumentException, PathTooLongException and
  /// NotSupportedException each complete the async with false, so a malformed path reads as a
  /// missing file. Any other exception is rethrown with its stack trace kept.
  /// </summary>
  internal static FSharpAsync<bool> FileExistsOnError(Exception ex) {
    if (ex is ArgumentException)
      return AsyncPrimitives.MakeAsync<bool>(FalseResult.Instance);
    if (ex is PathTooLongException)
      return AsyncPrimitives.MakeAsync<bool>(FalseReply.Instance);
    if (ex is NotSupportedException)
      return AsyncPrimitives.MakeAsync<bool>(FalseAnswer.Instance);
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }

  /// <summary>
  /// Cold async that, once started, runs Tabbles_decl.bg(), hands a deferred path root to
  /// warnIfTakesTooLong, and then calls File.Exists. The result is true only when File.Exists says
  /// so; the three exception types handled in FileExistsOnError give false.
  /// </summary>
  public static FSharpAsync<bool> fileExists(string path) {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new FileExistsWithCleanup(path));
  }

  /// <summary>
  /// Same three-way mapping to false as FileExistsOnError. The whole of DirectoryExistsDelayed runs
  /// inside this TryWith, so an exception raised by the Tabbles_decl.fail2 call in
  /// DirectoryExistsGuard also reaches this method. It becomes false only if it is one of these
  /// three types.
  /// </summary>
  internal static FSharpAsync<bool> DirectoryExistsOnError(Exception ex) {
    if (ex is ArgumentException)
      return AsyncPrimitives.MakeAsync<bool>(FalseFallback.Instance);
    if (ex is PathTooLongException)
      return AsyncPrimitives.MakeAsync<bool>(FalseSignal.Instance);
    if (ex is NotSupportedException)
      return AsyncPrimitives.MakeAsync<bool>(FalseValue.Instance);
    ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }

  /// <summary>
  /// Cold async. Unlike fileExists, it calls Tabbles_decl.fail2 when the path root is null (see
  /// DirectoryExistsGuard).
  /// </summary>
  public static FSharpAsync<bool> directoryExists(string path) {
    // The chain is DirectoryExistsWithCleanup, then DirectoryExistsRetrieval (which adds the
    // TryWith), then DirectoryExistsDelayed (which binds after bg()), then DirectoryExistsGuard,
    // and finally DirectoryExistsCheck.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DirectoryExistsWithCleanup(path));
  }

  /// <summary>
  /// Lists the drives reported by DriveInfo.GetDrives once Tabbles_decl.bg() completes. Unlike the
  /// path probes, no exception is mapped to a default value here; any failure from bg() or
  /// GetDrives is left to Misc0.tryFinallyDisp and the caller.
  /// </summary>
  public static FSharpAsync<DriveInfo[]> getDrives() {
    // GetDrivesAsync.Instance carries no path, so one shared instance serves every call. The Delay
    // still makes the drive list be read again each time the returned async starts.
    return Misc0.tryFinallyDisp<DriveInfo[]>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<DriveInfo[]>(GetDrivesAsync.Instance));
  }
  
  /// <summary>
  /// Record that pairs a watcher state with a network-drive flag. Two instances are equal when both
  /// the state and the flag are equal, and the hash mixes the same two fields.
  /// </summary>
  [Serializable]
  public sealed class fswatcherInfo : System.IEquatable<fswatcherInfo>, System.Collections.IStructuralEquatable {
    /// <summary>
    /// The case value for this drive's watcher; fswatcherState defines the three possible cases.
    /// </summary>
    internal fswatcherState state;
    internal bool isNetworkDrive;
    public fswatcherState fsiState {
    get {
      return this.state;
    }
  }
  public bool fsiIsNetworkDrive {
    get {
      return this.isNetworkDrive;
    }
  }
  public fswatcherInfo(fswatcherState fsiState, bool fsiIsNetworkDrive) {
    this.state = fsiState;
    this.isNetworkDrive = fsiIsNetworkDrive;
  }
  /// <summary>
  /// Formats the record with F#'s "%+A" structured printer, which lists the record's fields and
  /// values. The text therefore changes if fields are added or renamed.
  /// </summary>
  public override string ToString() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fswatcherInfo, string>>(new PrintfFormat<FSharpFunc<fswatcherInfo, string>, Unit, string, string, fswatcherInfo>("%+A")).Invoke(this);
  }
  /// <summary>
  /// Folds the flag first and the state second into one int. Each step adds the field's hash to the
  /// running value shifted left by 6 and right by 2, then adds -1640531527. With isNetworkDrive
  /// true, the first step gives -1640531527 + (1 + 0 + 0) = -1640531526, which is then mixed with
  /// the state's hash. Sums wrap on overflow in C#'s default unchecked context.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null) {
      int defaultHash = 0;
      defaultHash = -1640531527 + ((this.isNetworkDrive ? 1 : 0) + (defaultHash << 6) + (defaultHash >> 2));
      defaultHash = -1640531527 + (this.state.GetHashCode(comp) + (defaultHash << 6) + (defaultHash >> 2));
      return defaultHash;
    }
    else
      return 0;
  }
  /// <summary>
  /// Uses F#'s generic equality comparer, so this hash agrees with Equals(fswatcherInfo), which
  /// compares the state by the same structural rules.
  /// </summary>
  public sealed override int GetHashCode() {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Structural equality under a comparer supplied by the caller: the state is compared through
  /// that comparer and the flag directly. An argument of any other type, or null, gives false.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (this != null) {
      fswatcherInfo p = obj as fswatcherInfo;
      if ((object) p != null) {
        return this.state.Equals((object) p.state, comp) && this.isNetworkDrive == p.isNetworkDrive;
      }
      else
        return false;
    }
    else
      return obj == null;
  }
  /// <summary>
  /// Typed equality used by IEquatable consumers such as Dictionary. A null argument is never equal
  /// to an instance.
  /// </summary>
  public bool Equals(fswatcherInfo obj) {
    if (this != null) {
      return obj != null && this.state.Equals(obj.state) && this.isNetworkDrive == obj.isNetworkDrive;
    }
    return obj == null;
  }
  /// <summary>
  /// Routes object equality through the typed overload after an 'as' cast. Comparing with a value
  /// of another type therefore returns false instead of throwing.
  /// </summary>
  public sealed override bool Equals(object obj) {
    fswatcherInfo p = obj as fswatcherInfo;
    return p != null && this.Equals(p);
  }
  }
  /// <summary>
  /// Union of three watcher states. FssOk carries a FileSystemWatcher; FssShouldNotHaveFsWatcher
  /// and FssShouldHaveFsWatcherButCreationFailedLastTime carry no data. Tag numbers them 0, 1 and
  /// 2, and equality, hashing and display all work from that tag plus the watcher.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class fswatcherState : System.IEquatable<fswatcherState>, System.Collections.IStructuralEquatable {
    /// <summary>
    /// Each of the two data-free cases is created once here and returned by its static property.
    /// Every reference to one of these cases is therefore the same object.
    /// </summary>
    internal static readonly fswatcherState _unique_FssShouldNotHaveFsWatcher = new DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher();
  internal static readonly fswatcherState _unique_FssShouldHaveFsWatcherButCreationFailedLastTime = new DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime();
  [DebuggerNonUserCode]
  internal fswatcherState() {
  }

  /// <summary>
  /// Constructs the data-carrying case. The watcher is stored as given, and a null watcher is not
  /// rejected.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
  public static fswatcherState NewFssOk(FileSystemWatcher item) {
    return new DriveLogger.fswatcherState.WatcherOk(item);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsFssOk {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.fswatcherState.WatcherOk;
    }
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static fswatcherState FssShouldNotHaveFsWatcher {
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get {
      return DriveLogger.fswatcherState._unique_FssShouldNotHaveFsWatcher;
    }
  }
  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsFssShouldNotHaveFsWatcher {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher;
    }
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static fswatcherState FssShouldHaveFsWatcherButCreationFailedLastTime {
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get {
      return DriveLogger.fswatcherState._unique_FssShouldHaveFsWatcherButCreationFailedLastTime;
    }
  }
  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsFssShouldHaveFsWatcherButCreationFailedLastTime {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime;
    }
  }
  /// <summary>
  /// Case number used by equality and hashing: 2 for the creation-failed case, 1 for the
  /// should-not-have case, and 0 for anything else, which among the cases defined here is
  /// WatcherOk.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public int Tag {
    [DebuggerNonUserCode] get {
      if (this is DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime)
        return 2;
      return this is DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher ? 1 : 0;
    }
  }
  /// <summary>
  /// Supplies the text for the DebuggerDisplay attribute. It uses the F# format "%+0.8A", a
  /// different format string from ToString's "%+A".
  /// </summary>
  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fswatcherState, string>>(new PrintfFormat<FSharpFunc<fswatcherState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
  }
  public override string ToString() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<fswatcherState, string>>(new PrintfFormat<FSharpFunc<fswatcherState, string>, Unit, string, string, fswatcherState>("%+A")).Invoke(this);
  }
  /// <summary>
  /// The data-free cases hash to their Tag, 1 or 2. WatcherOk starts from 0, so its hash is
  /// -1640531527 plus the watcher's hash under comp, because 0 &lt;&lt; 6 and 0 &gt;&gt; 2 add
  /// nothing. F# generic hashing of a FileSystemWatcher falls back to that object's own
  /// GetHashCode.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null) {
      int defaultHash = 0;
      FileSystemWatcher fssOk;
      if (this is DriveLogger.fswatcherState.WatcherOk) {
        fssOk = ((DriveLogger.fswatcherState.WatcherOk) this).item;
        defaultHash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FileSystemWatcher>(comp, fssOk) + (defaultHash << 6) + (defaultHash >> 2));
        return defaultHash;
      }
      return this.Tag;
    }
    else
      return 0;
  }
  public sealed override int GetHashCode() {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Unequal tags mean different cases and return false at once. When the tags match and this is
  /// WatcherOk, the other value is also WatcherOk, so the cast of p cannot fail and the two
  /// watchers are compared under comp. For the data-free cases, equal tags are enough.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (this != null) {
      fswatcherState p = obj as fswatcherState;
      if ((object) p != null) {
        int num1 = this.Tag;
        int num2 = p.Tag;
        return num1 == num2 && (!(this is DriveLogger.fswatcherState.WatcherOk) || LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FileSystemWatcher>(comp, ((DriveLogger.fswatcherState.WatcherOk) this).item, ((DriveLogger.fswatcherState.WatcherOk) p).item));
      }
      else
        return false;
    }
    else
      return obj == null;
  }
  /// <summary>
  /// Same rule as the comparer overload, but the watchers are compared with F# ER equality, which
  /// for a FileSystemWatcher comes down to that object's own Equals.
  /// </summary>
  public bool Equals(fswatcherState obj) {
    if (this != null) {
      if (obj != null) {
        int num1 = this.Tag;
        int num2 = obj.Tag;
        return num1 == num2 && (!(this is DriveLogger.fswatcherState.WatcherOk) || LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FileSystemWatcher>(((DriveLogger.fswatcherState.WatcherOk) this).item, ((DriveLogger.fswatcherState.WatcherOk) obj).item));
      }
      return false;
    }
    return obj == null;
  }
  /// <summary>
  /// An argument that is not an fswatcherState gives false through the 'as' cast rather than
  /// raising InvalidCastException.
  /// </summary>
  public sealed override bool Equals(object obj) {
    fswatcherState p = obj as fswatcherState;
    return p != null && this.Equals(p);
  }
  /// <summary>
  /// The FssOk case. The watcher reference is fixed at construction and exposed read-only as Item;
  /// this type neither disposes nor replaces it.
  /// </summary>
  [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (DriveLogger.fswatcherState.FssOkDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WatcherOk : fswatcherState {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FileSystemWatcher item;
      [DebuggerNonUserCode]
      internal WatcherOk(FileSystemWatcher item) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FileSystemWatcher Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// The FssShouldNotHaveFsWatcher case, with no data. The static singleton in fswatcherState is
    /// the instance that the static property hands out.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (DriveLogger.fswatcherState.FssShouldNotHaveDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _FssShouldNotHaveFsWatcher : fswatcherState {
      [DebuggerNonUserCode]
      internal _FssShouldNotHaveFsWatcher() {
      }
    }

    /// <summary>
    /// The FssShouldHaveFsWatcherButCreationFailedLastTime case, with no data. Like the other
    /// data-free case, it is handed out as a single shared instance.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (DriveLogger.fswatcherState.FssShouldHaveDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _FssShouldHaveFsWatcherButCreationFailedLastTime : fswatcherState {
      [DebuggerNonUserCode]
      internal _FssShouldHaveFsWatcherButCreationFailedLastTime() {
      }
    }

    /// <summary>
    /// Debugger view for FssOk. It shows the watcher as Item, while DebuggerBrowsable Never keeps
    /// the raw field hidden.
    /// </summary>
    [SpecialName]
    internal class FssOkDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DriveLogger.fswatcherState.WatcherOk _obj;
      [DebuggerNonUserCode]
      public FssOkDebugProxy(DriveLogger.fswatcherState.WatcherOk obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FileSystemWatcher Item {
        [DebuggerNonUserCode] get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for a data-free case. It holds the object but exposes no members, so nothing
    /// is listed under it.
    /// </summary>
    [SpecialName]
    internal class FssShouldNotHaveDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher _obj;
      [DebuggerNonUserCode]
      public FssShouldNotHaveDebugProxy(DriveLogger.fswatcherState._FssShouldNotHaveFsWatcher obj) {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger view for the creation-failed case. Like the one above, it exposes no members.
    /// </summary>
    [SpecialName]
    internal class FssShouldHaveDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime _obj;
      [DebuggerNonUserCode]
      public FssShouldHaveDebugProxy(DriveLogger.fswatcherState._FssShouldHaveFsWatcherButCreationFailedLastTime obj) {
        this._obj = obj;
      }
    }
  }
  /// <summary>
  /// Record of a connected drive: the outcome of handle creation plus a network-drive flag. Besides
  /// structural equality and hashing it has an ordering, by handle first and then by the flag.
  /// </summary>
  [Serializable]
  public sealed class connectedDriveInfo : System.IEquatable<DriveLogger.connectedDriveInfo>, System.Collections.IStructuralEquatable, System.IComparable<DriveLogger.connectedDriveInfo>, IComparable, System.Collections.IStructuralComparable {
    internal DriveLogger.handleCreation handle;
    internal bool isNetworkDrive;
    public DriveLogger.handleCreation cdiHandle {
    get {
      return this.handle;
    }
  }
  public bool cdiIsNetworkDrive {
    get {
      return this.isNetworkDrive;
    }
  }
  public connectedDriveInfo(DriveLogger.handleCreation cdiHandle, bool cdiIsNetworkDrive) {
    this.handle = cdiHandle;
    this.isNetworkDrive = cdiIsNetworkDrive;
  }
  public override string ToString() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<connectedDriveInfo, string>>(new PrintfFormat<FSharpFunc<connectedDriveInfo, string>, Unit, string, string, connectedDriveInfo>("%+A")).Invoke(this);
  }
  /// <summary>
  /// Orders by handle first, and the flag only breaks ties. With equal handles, this drive on the
  /// network and the other local gives 1 - 0 = 1, so a network drive sorts after a local one with
  /// the same handle. A non-null instance compares greater than null and returns 1.
  /// </summary>
  public int CompareTo(connectedDriveInfo obj) {
    if (this != null) {
      if (obj != null) {
        int num = this.handle.CompareTo((object) obj.handle, LanguagePrimitives.GenericComparer);
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        int cdiIsNetworkDrive = this.isNetworkDrive ? 1 : 0;
        int index = obj.isNetworkDrive ? 1 : 0;
        return cdiIsNetworkDrive - index;
      }
      else
        return 1;
    }
    else
      return obj == null ? 0 : -1;
  }
  /// <summary>
  /// Delegates to the typed overload, which compares handles with F#'s generic comparer.
  /// </summary>
  public int CompareTo(object obj) {
    return this.CompareTo((connectedDriveInfo) obj);
  }
  /// <summary>
  /// Same ordering as CompareTo(connectedDriveInfo), except that the handle comparison uses the
  /// supplied comparer. This is how F# structural comparison reaches nested values.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    connectedDriveInfo p = (connectedDriveInfo) obj;
    if (this != null) {
      if (p != null) {
        int num = this.handle.CompareTo((object) p.handle, comp);
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        int cdiIsNetworkDrive = this.isNetworkDrive ? 1 : 0;
        int index = p.isNetworkDrive ? 1 : 0;
        return cdiIsNetworkDrive - index;
      }
      else
        return 1;
    }
    else
      return p == null ? 0 : -1;
  }
  /// <summary>
  /// Same folding scheme as fswatcherInfo: the flag's hash (0 or 1) first, then the handle's hash
  /// under comp. For a local drive the first step gives -1640531527 + 0 = -1640531527.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null) {
      int defaultHash = 0;
      defaultHash = -1640531527 + ((this.isNetworkDrive ? 1 : 0) + (defaultHash << 6) + (defaultHash >> 2));
      defaultHash = -1640531527 + (this.handle.GetHashCode(comp) + (defaultHash << 6) + (defaultHash >> 2));
      return defaultHash;
    }
    else
      return 0;
  }
  public sealed override int GetHashCode() {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// Two values are equal when their handles are equal under comp and their flags match. An
  /// argument that is not a connectedDriveInfo gives false.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (this != null) {
      connectedDriveInfo p = obj as connectedDriveInfo;
      if ((object) p != null) {
        return this.handle.Equals((object) p.handle, comp) && this.isNetworkDrive == p.isNetworkDrive;
      }
      else
        return false;
    }
    else
      return obj == null;
  }
  /// <summary>
  /// Typed equality. Handles are compared through handleCreation.Equals, so two HandleCreationOk
  /// values with equal pointer lists count as equal even when they are different objects.
  /// </summary>
  public bool Equals(connectedDriveInfo obj) {
    if (this != null) {
      return obj != null && this.handle.Equals(obj.handle) && this.isNetworkDrive == obj.isNetworkDrive;
    }
    return obj == null;
  }
  public sealed override bool Equals(object obj) {
    connectedDriveInfo p = obj as connectedDriveInfo;
    return p != null && this.Equals(p);
  }
  }
  /// <summary>
  /// Union of two handle-creation outcomes: HandleCreationFailed with no data (Tag 0) and
  /// HandleCreationOk holding a list of IntPtr (Tag 1). Values compare and hash structurally, so
  /// two Ok values with the same pointers in the same order are equal.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class handleCreation : IEquatable<DriveLogger.handleCreation>, System.Collections.IStructuralEquatable, System.IComparable<DriveLogger.handleCreation>, IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// The single shared instance of the failed case, returned by the HandleCreationFailed
    /// property.
    /// </summary>
    internal static readonly handleCreation _unique_HandleCreationFailed = new DriveLogger.handleCreation._HandleCreationFailed();
  [DebuggerNonUserCode]
  internal handleCreation() {
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static DriveLogger.handleCreation HandleCreationFailed {
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get {
      return DriveLogger.handleCreation._unique_HandleCreationFailed;
    }
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsHandleCreationFailed {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.handleCreation._HandleCreationFailed;
    }
  }

  /// <summary>
  /// Builds the Ok case around the given list as it is. An empty list still makes an Ok value, with
  /// Tag 1, which is distinct from HandleCreationFailed.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
  public static handleCreation NewHandleCreationOk(FSharpList<IntPtr> item) {
    return new DriveLogger.handleCreation.HandleCreationOk(item);
  }
  [DebuggerNonUserCode]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public bool IsHandleCreationOk {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.handleCreation.HandleCreationOk;
    }
  }
  /// <summary>
  /// 0 for the failed case and 1 for Ok. Comparisons subtract tags, so every failed value sorts
  /// before every Ok value.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public int Tag {
    [DebuggerNonUserCode] get {
      return this is DriveLogger.handleCreation.HandleCreationOk ? 1 : 0;
    }
  }
  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DriveLogger.handleCreation, string>>(new PrintfFormat<FSharpFunc<DriveLogger.handleCreation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
  }
  public override string ToString() {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DriveLogger.handleCreation, string>>(new PrintfFormat<FSharpFunc<DriveLogger.handleCreation, string>, Unit, string, string, DriveLogger.handleCreation>("%+A")).Invoke(this);
  }
  /// <summary>
  /// Compares tags first, so failed against Ok gives 0 - 1 = -1. Two Ok values compare their IntPtr
  /// lists with F#'s generic comparer, element by element from the head, so a list that is a prefix
  /// of another sorts first. Two failed values are equal and return 0.
  /// </summary>
  public int CompareTo(DriveLogger.handleCreation obj) {
    if (this != null) {
      if (obj != null) {
        int x = this.Tag;
        int y = obj.Tag;
        if (x != y) {
          return x - y;
        }
        // Reaching here means the tags are equal, so if this is Ok then obj is Ok as well and the
        // cast is valid.
        if (this is DriveLogger.handleCreation.HandleCreationOk)
          return ((HandleCreationOk) this).item.CompareTo((object) ((HandleCreationOk) obj).item, LanguagePrimitives.GenericComparer);
        return 0;
      }
      else
        return 1;
    }
    else
      return obj == null ? 0 : -1;
  }
  public int CompareTo(object obj) {
        return this.CompareTo((handleCreation) obj);
    }
  /// <summary>
  /// Same ordering as the typed overload, but the supplied comparer is used for the list
  /// comparison, so nested values follow the caller's rules.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    handleCreation p = (handleCreation) obj;
    if (this != null) {
      if (p != null) {
        int num1 = this.Tag;
        int num3 = p.Tag;
        if (num1 == num3)
          return this is DriveLogger.handleCreation.HandleCreationOk ? ((HandleCreationOk) this).item.CompareTo((object) ((HandleCreationOk) p).item, comp) : 0;
        return num1 - num3;
      }
      else
        return 1;
    }
    else
      return p == null ? 0 : -1;
  }
  /// <summary>
  /// The failed case hashes to its Tag, 0. The Ok case starts from 1, so the step is -1640531527 +
  /// (listHash + (1 &lt;&lt; 6) + (1 &gt;&gt; 2)) = -1640531527 + listHash + 64 + 0, which is
  /// listHash - 1640531463 before any wraparound.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null) {
      int defaultHash = 0;
      if (this is DriveLogger.handleCreation.HandleCreationOk) {
        HandleCreationOk handleCreationOk = (HandleCreationOk) this;
        defaultHash = 1;
        defaultHash = -1640531527 + (handleCreationOk.item.GetHashCode(comp) + (defaultHash << 6) + (defaultHash >> 2));
        return defaultHash;
      }
      return this.Tag;
    }
    else
      return 0;
  }
  public sealed override int GetHashCode() {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// The tags must match. For two Ok values the lists are also compared under comp; for two failed
  /// values, matching tags suffice.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (this != null) {
      handleCreation p = obj as handleCreation;
      if ((object) p != null) {
        int num1 = this.Tag;
        int num3 = p.Tag;
        return num1 == num3 && (!(this is DriveLogger.handleCreation.HandleCreationOk) || ((HandleCreationOk) this).item.Equals((object) ((HandleCreationOk) p).item, comp));
      }
      else
        return false;
    }
    else
      return obj == null;
  }
  /// <summary>
  /// Typed equality compares the IntPtr lists with F# ER equality, element by element, so lists of
  /// different lengths are never equal.
  /// </summary>
  public bool Equals(DriveLogger.handleCreation obj) {
    if (this != null) {
      if (obj != null) {
        int num1 = this.Tag;
        int num3 = obj.Tag;
        return num1 == num3 && (!(this is DriveLogger.handleCreation.HandleCreationOk) || LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<IntPtr>>(((HandleCreationOk) this).item, ((HandleCreationOk) obj).item));
      }
      return false;
    }
    return obj == null;
  }
  public sealed override bool Equals(object obj) {
    handleCreation p = obj as handleCreation;
    return p != null && this.Equals(p);
  }
  /// <summary>
  /// The data-free failed case. handleCreation.HandleCreationFailed returns its shared instance.
  /// </summary>
  [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (DriveLogger.handleCreation.HandleCreationFailedDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _HandleCreationFailed : handleCreation {
      [DebuggerNonUserCode]
      internal _HandleCreationFailed() {
      }
    }

    /// <summary>
    /// The HandleCreationOk case. The list reference is set once at construction and exposed
    /// read-only as Item. F# lists cannot be changed in place, so the stored pointers stay as
    /// given.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (DriveLogger.handleCreation.HandleCreationOkDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class HandleCreationOk : handleCreation {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<IntPtr> item;
      [DebuggerNonUserCode]
      internal HandleCreationOk(FSharpList<IntPtr> item) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpList<IntPtr> Item {
        [DebuggerNonUserCode] get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger view for the failed case. It exposes no members.
    /// </summary>
    [SpecialName]
    internal class HandleCreationFailedDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal handleCreation._HandleCreationFailed _obj;
      [DebuggerNonUserCode]
      public HandleCreationFailedDebugProxy(handleCreation._HandleCreationFailed obj) {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger view for the Ok case, which lists the IntPtr values under Item.
    /// </summary>
    [SpecialName]
    internal class HandleCreationOkDebugProxy {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal handleCreation.HandleCreationOk _obj;
      [DebuggerNonUserCode]
      public HandleCreationOkDebugProxy(handleCreation.HandleCreationOk obj) {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public FSharpList<IntPtr> Item {
        [DebuggerNonUserCode] get {
          return this._obj.item;
        }
      }
    }
  }

  [Serializable]
  internal sealed partial class ConnectedDrivesThunk : FSharpFunc<Unit, FSharpList<string>> {
    [DebuggerNonUserCode]
    internal ConnectedDrivesThunk() {
    }
    internal static readonly DriveLogger.ConnectedDrivesThunk Instance = new DriveLogger.ConnectedDrivesThunk();
  }

  /// <summary>
  /// Deferred Path.GetPathRoot for newFileInfo's path. It is handed to warnIfTakesTooLong, so the
  /// root is computed only when that function invokes it. For C:\data\a.txt the root is C:\, for a
  /// relative path it is an empty string, and for null it is null.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoRootThunk : FSharpFunc<Unit, string> {
    public string path;
    [DebuggerNonUserCode]
    internal FileInfoRootThunk(string path) {
      this.path = path;
    }
    public override string Invoke(Unit unitVar0) {
      return Path.GetPathRoot(this.path);
    }
  }

  /// <summary>
  /// Completes the async with the stored option through AsyncActivation.Success, so the
  /// continuation receives exactly the FileInfo option built by FileInfoCreator.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoResult : FSharpFunc<AsyncActivation<FSharpOption<FileInfo>>, AsyncReturn> {
    public FSharpOption<FileInfo> Result;
    [DebuggerNonUserCode]
    internal FileInfoResult(FSharpOption<FileInfo> result) {
      this.Result = result;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FileInfo>> ctxt) {
      return AsyncActivation<FSharpOption<FileInfo>>.Success(ctxt, this.Result);
    }
  }

  /// <summary>
  /// Runs once bg() has completed. It first gives warnIfTakesTooLong the deferred root, then builds
  /// the FileInfo. The constructor does not check that the file exists; an invalid path makes it
  /// throw, and the surrounding TryWith catches that.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoCreator : FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileInfoCreator(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<FileInfo>> Invoke(Unit _arg1) {
      // The value that warnIfTakesTooLong returns is discarded here. Among these probes, only
      // DirectoryExistsGuard uses it.
      DriveLogger.warnIfTakesTooLong<string>(new DriveLogger.FileInfoRootThunk(this.path));
      FileInfo fileInfo = new FileInfo(this.path);
      // Wrapped in Some so that success and the None produced by FileInfoOnError share one result
      // type.
      FSharpOption<FileInfo> someFileInfo = FSharpOption<FileInfo>.Some(fileInfo);
      return AsyncPrimitives.MakeAsync<FSharpOption<FileInfo>>(new DriveLogger.FileInfoResult(someFileInfo));
    }
  }

  /// <summary>
  /// Sequences two async steps. AsyncPrimitives.Bind runs the unit computation, bg(), and when it
  /// completes, invokes binder to get and run the FileInfo step in the same activation. An
  /// exception from either step therefore reaches the surrounding TryWith.
  /// </summary>
  [Serializable]
  internal sealed class BindFileInfoAsync : FSharpFunc<AsyncActivation<FSharpOption<FileInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> binder;
    [DebuggerNonUserCode]
    internal BindFileInfoAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FileInfo>> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed class GuardedFileInfoAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal GuardedFileInfoAsync(string path) {
      this.path = path;
    }
    /// <summary>
    /// The work is bound after Tabbles_decl.bg(), so the blocking path calls in
    /// FileInfoCreator run only once that step has finished.
    /// </summary>
    public override FSharpAsync<FSharpOption<FileInfo>> Invoke(Unit unitVar) {
      // Tabbles_decl.bg() is called here, when the delayed body runs, so a fresh background step
      // is made for every start of newFileInfo's async.
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> binder = new DriveLogger.FileInfoCreator(this.path);
      return AsyncPrimitives.MakeAsync<FSharpOption<FileInfo>>(new DriveLogger.BindFileInfoAsync(background, binder));
    }
  }

  /// <summary>
  /// Completes the async with the stored value. FileInfoOnError sets it to null, that is None, for
  /// ArgumentException.
  /// </summary>
  [Serializable]
  internal sealed class EmptyFileInfoResult : FSharpFunc<AsyncActivation<FSharpOption<FileInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<FileInfo> value;
    [DebuggerNonUserCode]
    internal EmptyFileInfoResult(FSharpOption<FileInfo> value) {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FileInfo>> ctxt) {
      return AsyncActivation<FSharpOption<FileInfo>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Same as EmptyFileInfoResult. FileInfoOnError uses this one for PathTooLongException, also with
  /// None.
  /// </summary>
  [Serializable]
  internal sealed class EmptyFileInfoSuccess : FSharpFunc<AsyncActivation<FSharpOption<FileInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<FileInfo> value;
    [DebuggerNonUserCode]
    internal EmptyFileInfoSuccess(FSharpOption<FileInfo> value) {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FileInfo>> ctxt) {
      return AsyncActivation<FSharpOption<FileInfo>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Always answers Some, so the TryWith never declines an exception. Whether to recover or rethrow
  /// is decided inside FileInfoOnError.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FileInfo>>>> {
    [DebuggerNonUserCode]
    internal FileInfoExceptionHandler() {
    }
    public override FSharpOption<FSharpAsync<FSharpOption<FileInfo>>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<FSharpOption<FileInfo>>>.Some(DriveLogger.FileInfoOnError(x));
    }
    internal static readonly DriveLogger.FileInfoExceptionHandler Instance = new DriveLogger.FileInfoExceptionHandler();
  }

  /// <summary>
  /// Runs the guarded FileInfo computation under AsyncPrimitives.TryWith. Exceptions from bg(),
  /// warnIfTakesTooLong or the FileInfo constructor all reach FileInfoExceptionHandler.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoTryWith : FSharpFunc<AsyncActivation<FSharpOption<FileInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<FileInfo>> computation;
    [DebuggerNonUserCode]
    internal FileInfoTryWith(FSharpAsync<FSharpOption<FileInfo>> computation) {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FileInfo>> ctxt) {
      return AsyncPrimitives.TryWith<FSharpOption<FileInfo>>(ctxt, this.computation, DriveLogger.FileInfoExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Assembles the middle layer: a delayed GuardedFileInfoAsync placed inside FileInfoTryWith.
  /// Because it is built inside Invoke, a new computation for this path is made each time the outer
  /// Delay runs.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoRetrieval : FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileInfoRetrieval(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<FileInfo>> Invoke(Unit unitVar) {
      FSharpAsync<FSharpOption<FileInfo>> guarded = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FileInfo>>(new DriveLogger.GuardedFileInfoAsync(this.path));
      return AsyncPrimitives.MakeAsync<FSharpOption<FileInfo>>(new DriveLogger.FileInfoTryWith(guarded));
    }
  }

  /// <summary>
  /// The outermost layer, which wraps the retrieval in Misc0.tryFinallyDisp. That helper encloses
  /// both the probe and the exception mapping, so whatever it does at the end happens after both.
  /// </summary>
  [Serializable]
  internal sealed class FileInfoWithCleanup : FSharpFunc<Unit, FSharpAsync<FSharpOption<FileInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileInfoWithCleanup(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<FileInfo>> Invoke(Unit unitVar) {
      return Misc0.tryFinallyDisp<FSharpOption<FileInfo>>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FileInfo>>(new DriveLogger.FileInfoRetrieval(this.path)));
    }
  }

  /// <summary>
  /// Deferred root for newDirectoryInfo's path. Like FileInfoRootThunk, it runs only if and when
  /// warnIfTakesTooLong calls it.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoRootThunk : FSharpFunc<Unit, string> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryInfoRootThunk(string path) {
      this.path = path;
    }
    public override string Invoke(Unit unitVar0) {
      return Path.GetPathRoot(this.path);
    }
  }

  /// <summary>
  /// Completes the async with the DirectoryInfo option built by DirectoryInfoCreator.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoResult : FSharpFunc<AsyncActivation<FSharpOption<DirectoryInfo>>, AsyncReturn> {
    public FSharpOption<DirectoryInfo> Result;
    [DebuggerNonUserCode]
    internal DirectoryInfoResult(FSharpOption<DirectoryInfo> result) {
      this.Result = result;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DirectoryInfo>> ctxt) {
      return AsyncActivation<FSharpOption<DirectoryInfo>>.Success(ctxt, this.Result);
    }
  }

  /// <summary>
  /// Runs once bg() has completed. It passes the deferred root to warnIfTakesTooLong, discards what
  /// that returns, then builds a DirectoryInfo. Existence is not checked, so Some may hold a
  /// missing directory; constructor errors go to DirectoryInfoTryWith.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoCreator : FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryInfoCreator(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<DirectoryInfo>> Invoke(Unit _arg1) {
      DriveLogger.warnIfTakesTooLong<string>(new DriveLogger.DirectoryInfoRootThunk(this.path));
      DirectoryInfo directoryInfo = new DirectoryInfo(this.path);
      FSharpOption<DirectoryInfo> someDirectoryInfo = FSharpOption<DirectoryInfo>.Some(directoryInfo);
      return AsyncPrimitives.MakeAsync<FSharpOption<DirectoryInfo>>(new DriveLogger.DirectoryInfoResult(someDirectoryInfo));
    }
  }

  /// <summary>
  /// Binds bg() to the DirectoryInfo step, so the blocking construction starts only after the
  /// background step completes.
  /// </summary>
  [Serializable]
  internal sealed class BindDirectoryInfoAsync : FSharpFunc<AsyncActivation<FSharpOption<DirectoryInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> binder;
    [DebuggerNonUserCode]
    internal BindDirectoryInfoAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DirectoryInfo>> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body for newDirectoryInfo. It calls Tabbles_decl.bg() afresh on each start and binds
  /// DirectoryInfoCreator after it.
  /// </summary>
  [Serializable]
  internal sealed class GuardedDirectoryInfoAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal GuardedDirectoryInfoAsync(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<DirectoryInfo>> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> binder = new DriveLogger.DirectoryInfoCreator(this.path);
      return AsyncPrimitives.MakeAsync<FSharpOption<DirectoryInfo>>(new DriveLogger.BindDirectoryInfoAsync(background, binder));
    }
  }

  /// <summary>
  /// Completes with the stored value. DirectoryInfoOnError uses it with null, that is None, for
  /// ArgumentException.
  /// </summary>
  [Serializable]
  internal sealed class EmptyDirectoryInfoResult : FSharpFunc<AsyncActivation<FSharpOption<DirectoryInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<DirectoryInfo> value;
    [DebuggerNonUserCode]
    internal EmptyDirectoryInfoResult(FSharpOption<DirectoryInfo> value) {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DirectoryInfo>> ctxt) {
      return AsyncActivation<FSharpOption<DirectoryInfo>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Same as EmptyDirectoryInfoResult. DirectoryInfoOnError uses this one for PathTooLongException.
  /// </summary>
  [Serializable]
  internal sealed class EmptyDirectoryInfoSuccess : FSharpFunc<AsyncActivation<FSharpOption<DirectoryInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<DirectoryInfo> value;
    [DebuggerNonUserCode]
    internal EmptyDirectoryInfoSuccess(FSharpOption<DirectoryInfo> value) {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DirectoryInfo>> ctxt) {
      return AsyncActivation<FSharpOption<DirectoryInfo>>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Always returns Some, so DirectoryInfoOnError alone decides between None and rethrowing.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<DirectoryInfo>>>> {
    [DebuggerNonUserCode]
    internal DirectoryInfoExceptionHandler() {
    }
    public override FSharpOption<FSharpAsync<FSharpOption<DirectoryInfo>>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<FSharpOption<DirectoryInfo>>>.Some(DriveLogger.DirectoryInfoOnError(x));
    }
    internal static readonly DriveLogger.DirectoryInfoExceptionHandler Instance = new DriveLogger.DirectoryInfoExceptionHandler();
  }

  /// <summary>
  /// TryWith layer for newDirectoryInfo. Exceptions from anything in the guarded computation, bg()
  /// included, are passed to DirectoryInfoExceptionHandler.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoTryWith : FSharpFunc<AsyncActivation<FSharpOption<DirectoryInfo>>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<DirectoryInfo>> computation;
    [DebuggerNonUserCode]
    internal DirectoryInfoTryWith(FSharpAsync<FSharpOption<DirectoryInfo>> computation) {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DirectoryInfo>> ctxt) {
      return AsyncPrimitives.TryWith<FSharpOption<DirectoryInfo>>(ctxt, this.computation, DriveLogger.DirectoryInfoExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Middle layer for newDirectoryInfo, rebuilt on each start: Delay(GuardedDirectoryInfoAsync)
  /// placed inside DirectoryInfoTryWith.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoRetrieval : FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryInfoRetrieval(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<DirectoryInfo>> Invoke(Unit unitVar) {
      FSharpAsync<FSharpOption<DirectoryInfo>> guarded = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<DirectoryInfo>>(new DriveLogger.GuardedDirectoryInfoAsync(this.path));
      return AsyncPrimitives.MakeAsync<FSharpOption<DirectoryInfo>>(new DriveLogger.DirectoryInfoTryWith(guarded));
    }
  }

  /// <summary>
  /// Outer layer for newDirectoryInfo, which puts Misc0.tryFinallyDisp around the exception-mapped
  /// retrieval.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryInfoWithCleanup : FSharpFunc<Unit, FSharpAsync<FSharpOption<DirectoryInfo>>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryInfoWithCleanup(string path) {
      this.path = path;
    }
    public override FSharpAsync<FSharpOption<DirectoryInfo>> Invoke(Unit unitVar) {
      return Misc0.tryFinallyDisp<FSharpOption<DirectoryInfo>>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<DirectoryInfo>>(new DriveLogger.DirectoryInfoRetrieval(this.path)));
    }
  }

  /// <summary>
  /// Deferred root for fileExists, given to warnIfTakesTooLong before File.Exists runs.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsRootThunk : FSharpFunc<Unit, string> {
    public string path;
    [DebuggerNonUserCode]
    internal FileExistsRootThunk(string path) {
      this.path = path;
    }
    public override string Invoke(Unit unitVar0) {
      return Path.GetPathRoot(this.path);
    }
  }

  /// <summary>
  /// Completes fileExists' async with the value that File.Exists returned.
  /// </summary>
  [Serializable]
  internal sealed class BoolResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool Result;
    [DebuggerNonUserCode]
    internal BoolResult(bool result) {
      this.Result = result;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, this.Result);
    }
  }

  /// <summary>
  /// Runs once bg() has completed. The root thunk goes to warnIfTakesTooLong, whose return value is
  /// ignored, and then File.Exists gives the answer.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileExistsCheck(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit _arg1) {
      DriveLogger.warnIfTakesTooLong<string>(new DriveLogger.FileExistsRootThunk(this.path));
      // File.Exists reports false rather than throwing for a null or empty path and for a path
      // that names a directory. A false result here therefore does not tell those cases apart from
      // a missing file.
      bool flag = File.Exists(this.path);
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.BoolResult(flag));
    }
  }

  /// <summary>
  /// Binds bg() to FileExistsCheck, so the existence test starts only when the background step
  /// completes. An exception in either step reaches FileExistsTryWith.
  /// </summary>
  [Serializable]
  internal sealed class BindFileExistsAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;
    [DebuggerNonUserCode]
    internal BindFileExistsAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body for fileExists. It gets a fresh bg() step on every start and chains
  /// FileExistsCheck for the same path after it.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsDelayed : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileExistsDelayed(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new DriveLogger.FileExistsCheck(this.path);
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.BindFileExistsAsync(background, binder));
    }
  }

  /// <summary>
  /// Completes with false. FileExistsOnError uses it for ArgumentException.
  /// </summary>
  [Serializable]
  internal sealed class FalseResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseResult() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseResult Instance = new DriveLogger.FalseResult();
  }

  /// <summary>
  /// Completes with false. FileExistsOnError uses it for PathTooLongException.
  /// </summary>
  [Serializable]
  internal sealed class FalseReply : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseReply() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseReply Instance = new DriveLogger.FalseReply();
  }

  /// <summary>
  /// Completes with false. FileExistsOnError uses it for NotSupportedException.
  /// </summary>
  [Serializable]
  internal sealed class FalseAnswer : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseAnswer() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseAnswer Instance = new DriveLogger.FalseAnswer();
  }

  /// <summary>
  /// Always wraps FileExistsOnError's answer in Some, so the TryWith always takes that answer as
  /// its recovery, the rethrow case included.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<bool>>> {
    [DebuggerNonUserCode]
    internal FileExistsExceptionHandler() {
    }
    public override FSharpOption<FSharpAsync<bool>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<bool>>.Some(DriveLogger.FileExistsOnError(x));
    }
    internal static readonly DriveLogger.FileExistsExceptionHandler Instance = new DriveLogger.FileExistsExceptionHandler();
  }

  /// <summary>
  /// TryWith layer for fileExists. It runs the delayed probe and sends any exception the probe
  /// raises to FileExistsExceptionHandler.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsTryWith : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerNonUserCode]
    internal FileExistsTryWith(FSharpAsync<bool> computation) {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.TryWith<bool>(ctxt, this.computation, DriveLogger.FileExistsExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Middle layer for fileExists, built on each start: Delay(FileExistsDelayed) placed inside
  /// FileExistsTryWith.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsRetrieval : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileExistsRetrieval(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<bool> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DriveLogger.FileExistsDelayed(this.path));
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.FileExistsTryWith(delayed));
    }
  }

  /// <summary>
  /// Outer layer for fileExists. It puts Misc0.tryFinallyDisp around the exception-mapped probe, so
  /// that helper also encloses the false defaults.
  /// </summary>
  [Serializable]
  internal sealed class FileExistsWithCleanup : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal FileExistsWithCleanup(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      return Misc0.tryFinallyDisp<bool>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DriveLogger.FileExistsRetrieval(this.path)));
    }
  }

  /// <summary>
  /// Deferred root for directoryExists. DirectoryExistsGuard keeps the string that
  /// warnIfTakesTooLong returns, so that value decides whether fail2 is called.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsRootThunk : FSharpFunc<Unit, string> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsRootThunk(string path) {
      this.path = path;
    }
    public override string Invoke(Unit unitVar0) {
      return Path.GetPathRoot(this.path);
    }
  }

  /// <summary>
  /// Completes directoryExists' async with the value that Directory.Exists returned.
  /// </summary>
  [Serializable]
  internal sealed class BoolValueResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public bool Result;
    [DebuggerNonUserCode]
    internal BoolValueResult(bool result) {
      this.Result = result;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, this.Result);
    }
  }

  /// <summary>
  /// Last step of directoryExists. It makes no warnIfTakesTooLong call of its own, because
  /// DirectoryExistsGuard has already made one.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsCheck(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      // Directory.Exists gives false, not an exception, for a null, empty or invalid path and for
      // a path that names a file. These cases cannot be told apart from an absent directory.
      bool flag = Directory.Exists(this.path);
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.BoolValueResult(flag));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the prebuilt async. That async is a Delay of
  /// DirectoryExistsCheck, so Directory.Exists still runs only when Bind starts it after the first
  /// step.
  /// </summary>
  [Serializable]
  internal sealed class ComputationPassThrough : FSharpFunc<Unit, FSharpAsync<bool>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation2;
    [DebuggerNonUserCode]
    internal ComputationPassThrough(FSharpAsync<bool> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar0) {
      return this.computation2;
    }
  }

  /// <summary>
  /// Binds the root-check step, a unit Zero, to the existence check. Zero completes at once, so
  /// this only fixes the order: the check starts after the guard's own work is done.
  /// </summary>
  [Serializable]
  internal sealed class SequenceBindAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;
    [DebuggerNonUserCode]
    internal SequenceBindAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// The step run after bg() in directoryExists. It holds the path so that the root lookup and the
  /// existence check use the same string.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsGuard : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsGuard(string path) {
      this.path = path;
    }
    /// <summary>
    /// Unlike the other helpers, this one uses the root returned by warnIfTakesTooLong: a null root
    /// triggers Tabbles_decl.fail2 before the existence check is sequenced after it.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit _arg1) {
      // What matters is the value warnIfTakesTooLong returns. When that is Path.GetPathRoot's
      // result, C:\temp gives C:\ and a relative temp gives an empty string; neither is null, so
      // fail2 is skipped for both.
      string str = DriveLogger.warnIfTakesTooLong<string>(new DriveLogger.DirectoryExistsRootThunk(this.path));
      FSharpAsync<Unit> rootCheck;
      // string.Equals with null is true only for a null reference, so an empty root does not match
      // and skips fail2.
      if (string.Equals(str, (string) null)) {
        // Called synchronously while the async is being built. If it throws, the exception is
        // raised inside the surrounding TryWith, and DirectoryExistsOnError rethrows it unless it
        // is one of the three mapped types.
        Tabbles_decl.fail2<Unit>("getPathRoot returned null");
        // If fail2 returns, the result is the same empty unit step as in the else branch, so the
        // existence check still follows.
        rootCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else {
        rootCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation1 = rootCheck;
      // Delayed, so Directory.Exists is not called here. It runs only when SequenceBindAsync
      // reaches the second step.
      FSharpAsync<bool> existsCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DriveLogger.DirectoryExistsCheck(this.path));
      FSharpFunc<Unit, FSharpAsync<bool>> part2 = new DriveLogger.ComputationPassThrough(existsCheck);
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.SequenceBindAsync(computation1, part2));
    }
  }

  /// <summary>
  /// Binds bg() to DirectoryExistsGuard, so the root lookup, the fail2 check and the existence test
  /// all start only after the background step.
  /// </summary>
  [Serializable]
  internal sealed class BindDirectoryExistsAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;
    [DebuggerNonUserCode]
    internal BindDirectoryExistsAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body for directoryExists. It makes a fresh bg() step on each start, then runs the
  /// guard for this path.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsDelayed : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsDelayed(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new DriveLogger.DirectoryExistsGuard(this.path);
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.BindDirectoryExistsAsync(background, binder));
    }
  }

  /// <summary>
  /// Completes with false. DirectoryExistsOnError uses it for ArgumentException.
  /// </summary>
  [Serializable]
  internal sealed class FalseFallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseFallback() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseFallback Instance = new DriveLogger.FalseFallback();
  }

  /// <summary>
  /// Completes with false. DirectoryExistsOnError uses it for PathTooLongException.
  /// </summary>
  [Serializable]
  internal sealed class FalseSignal : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseSignal() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseSignal Instance = new DriveLogger.FalseSignal();
  }

  /// <summary>
  /// Completes with false. DirectoryExistsOnError uses it for NotSupportedException.
  /// </summary>
  [Serializable]
  internal sealed class FalseValue : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal FalseValue() {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    internal static readonly DriveLogger.FalseValue Instance = new DriveLogger.FalseValue();
  }

  /// <summary>
  /// Always answers Some, handing every exception to DirectoryExistsOnError, which returns false or
  /// rethrows.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<bool>>> {
    [DebuggerNonUserCode]
    internal DirectoryExistsExceptionHandler() {
    }
    public override FSharpOption<FSharpAsync<bool>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<bool>>.Some(DriveLogger.DirectoryExistsOnError(x));
    }
    internal static readonly DriveLogger.DirectoryExistsExceptionHandler Instance = new DriveLogger.DirectoryExistsExceptionHandler();
  }

  /// <summary>
  /// TryWith layer for directoryExists. It encloses bg(), the guard with its fail2 call, and
  /// Directory.Exists.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsTryWith : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [DebuggerNonUserCode]
    internal DirectoryExistsTryWith(FSharpAsync<bool> computation) {
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.TryWith<bool>(ctxt, this.computation, DriveLogger.DirectoryExistsExceptionHandler.Instance);
    }
  }

  /// <summary>
  /// Middle layer for directoryExists, built on each start: Delay(DirectoryExistsDelayed) placed
  /// inside DirectoryExistsTryWith.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsRetrieval : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsRetrieval(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      FSharpAsync<bool> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DriveLogger.DirectoryExistsDelayed(this.path));
      return AsyncPrimitives.MakeAsync<bool>(new DriveLogger.DirectoryExistsTryWith(delayed));
    }
  }

  /// <summary>
  /// Outer layer for directoryExists, which puts Misc0.tryFinallyDisp around the exception-mapped
  /// chain.
  /// </summary>
  [Serializable]
  internal sealed class DirectoryExistsWithCleanup : FSharpFunc<Unit, FSharpAsync<bool>> {
    public string path;
    [DebuggerNonUserCode]
    internal DirectoryExistsWithCleanup(string path) {
      this.path = path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      return Misc0.tryFinallyDisp<bool>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DriveLogger.DirectoryExistsRetrieval(this.path)));
    }
  }

  /// <summary>
  /// Completes getDrives' async with the array that DriveInfo.GetDrives returned.
  /// </summary>
  [Serializable]
  internal sealed class DriveInfoResult : FSharpFunc<AsyncActivation<DriveInfo[]>, AsyncReturn> {
    public DriveInfo[] drives;
    [DebuggerNonUserCode]
    internal DriveInfoResult(DriveInfo[] drives) {
      this.drives = drives;
    }
    public override AsyncReturn Invoke(AsyncActivation<DriveInfo[]> ctxt) {
      return AsyncActivation<DriveInfo[]>.Success(ctxt, this.drives);
    }
  }

  /// <summary>
  /// A step with no fields that reads the drive list when invoked. It keeps no array between calls,
  /// so each run of getDrives sees the drives present at that moment.
  /// </summary>
  [Serializable]
  internal sealed class DriveInfoLoader : FSharpFunc<Unit, FSharpAsync<DriveInfo[]>> {
    [DebuggerNonUserCode]
    internal DriveInfoLoader() {
    }
    public override FSharpAsync<DriveInfo[]> Invoke(Unit _arg1) {
      // The array can include drives that are not ready. Reading properties such as TotalSize or
      // VolumeLabel on such a drive throws, so callers check IsReady first.
      DriveInfo[] drives = DriveInfo.GetDrives();
      return AsyncPrimitives.MakeAsync<DriveInfo[]>(new DriveLogger.DriveInfoResult(drives));
    }
    internal static readonly DriveLogger.DriveInfoLoader Instance = new DriveLogger.DriveInfoLoader();
  }

  /// <summary>
  /// Binds bg() to DriveInfoLoader, so GetDrives runs only after the background step completes.
  /// </summary>
  [Serializable]
  internal sealed class BindDriveInfoAsync : FSharpFunc<AsyncActivation<DriveInfo[]>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<DriveInfo[]>> binder;
    [DebuggerNonUserCode]
    internal BindDriveInfoAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<DriveInfo[]>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<DriveInfo[]> ctxt) {
      return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Delayed body for getDrives. It calls Tabbles_decl.bg() on each start and chains the shared
  /// DriveInfoLoader; no exception mapping surrounds it.
  /// </summary>
  [Serializable]
  internal sealed class GetDrivesAsync : FSharpFunc<Unit, FSharpAsync<DriveInfo[]>> {
    [DebuggerNonUserCode]
    internal GetDrivesAsync() {
    }
    public override FSharpAsync<DriveInfo[]> Invoke(Unit unitVar) {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<DriveInfo[]>> binder = DriveLogger.DriveInfoLoader.Instance;
      return AsyncPrimitives.MakeAsync<DriveInfo[]>(new DriveLogger.BindDriveInfoAsync(background, binder));
    }
    /// <summary>
    /// Shared instance used by getDrives. It holds no state, so one object serves every call.
    /// </summary>
    internal static readonly DriveLogger.GetDrivesAsync Instance = new DriveLogger.GetDrivesAsync();
  }
}

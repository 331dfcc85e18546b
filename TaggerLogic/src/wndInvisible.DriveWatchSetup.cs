/*
 * Builds, out of F# async closure objects, the step that makes sure a drive has a handle and a
 * file-system watcher. DriveWatchStarter is the entry point. If gConnectedDrives already holds the
 * drive letter, ignoring case, it ends with true. Otherwise it binds createHandleForDrive to
 * HandleContinuation, which awaits bg() and then DriveConnectAsync. DriveConnectAsync reads the
 * drive type, records the handle in gConnectedDrives through ConnectedDriveRegistrar inside
 * critSec, awaits fsWatcher.addWatcherForDrive, and ends with false. The other classes are bind
 * nodes and constant results handed to AsyncPrimitives.MakeAsync, plus a wrapped handle-creation
 * computation.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static myLog;
using static Tabbles_decl;
using static DriveLogger;

public static partial class wndInvisible
{
  internal sealed partial class DriveHandleComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<IntPtr>>>
  {
    [DebuggerNonUserCode]
    internal DriveHandleComputation(string path, IntPtr hwnd)
    {
      this.path = path;
      this.hwnd = hwnd;
    }

    /// <summary>
    /// The start time is taken once, so the delayed start step and the try-with wrapper share the
    /// same moment. Because of the delay, nothing in WatchHandleStart runs until the returned async
    /// is started.
    /// </summary>
    public override FSharpAsync<FSharpOption<IntPtr>> Invoke(Unit unitVar)
    {
      DateTime start = DateTime.Now;
      FSharpAsync<FSharpOption<IntPtr>> computation = DefaultAsyncBuilder.Delay(new WatchHandleStart(path, hwnd, start));
      return AsyncPrimitives.MakeAsync(new WatchHandleTryWith(path, start, computation));
    }
  }

  [Serializable]
  internal sealed class DisposableHandleComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<IntPtr>>>
  {
    public string path;
    public IntPtr hwnd;

    [DebuggerNonUserCode]
    internal DisposableHandleComputation(string path, IntPtr hwnd)
    {
      this.path = path;
      this.hwnd = hwnd;
    }

    public override FSharpAsync<FSharpOption<IntPtr>> Invoke(Unit unitVar)
    {
      // Each call builds a fresh DriveHandleComputation from the stored path and window handle and
      // delays it so it runs only when started. It then passes that delayed computation to
      // Misc0.tryFinallyDisp.
      return Misc0.tryFinallyDisp(DefaultAsyncBuilder.Delay(new DriveHandleComputation(path, hwnd)));
    }
  }

  /// <summary>
  /// This async body completes at once with the optional tuple given to its constructor, so a ready
  /// value can stand where an async of this type is expected.
  /// </summary>
  [Serializable]
  internal sealed class SkippedDriveResult<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>> value;

    [DebuggerNonUserCode]
    internal SkippedDriveResult(FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
    {
      return AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class DriveLetterMatcher : FSharpFunc<KeyValuePair<string, connectedDriveInfo>, bool>
  {
    public string driveLetter;

    [DebuggerNonUserCode]
    internal DriveLetterMatcher(string driveLetter)
    {
      this.driveLetter = driveLetter;
    }

    public override bool Invoke(KeyValuePair<string, connectedDriveInfo> w)
    {
      // Both sides are lower-cased with the invariant culture, so a key stored as "E" matches a
      // letter "e". A null key or a null driveLetter throws NullReferenceException here.
      return string.Equals(w.Key.ToLowerInvariant(), driveLetter.ToLowerInvariant());
    }
  }

  [Serializable]
  internal sealed class TrueAsyncResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    /// <summary>
    /// The body holds no state, so this one shared object serves every caller.
    /// </summary>
    internal static readonly TrueAsyncResult TrueResult = new TrueAsyncResult();

    [DebuggerNonUserCode]
    internal TrueAsyncResult()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // Completes the activation with true. DriveWatchStarter returns this when the drive is
      // already connected.
      return AsyncActivation<bool>.Success(ctxt, true);
    }
  }

  [Serializable]
  internal sealed class DriveInfoFactory2 : FSharpFunc<Unit, DriveInfo>
  {
    public string driveLetter;

    [DebuggerNonUserCode]
    internal DriveInfoFactory2(string driveLetter)
    {
      this.driveLetter = driveLetter;
    }

    public override DriveInfo Invoke(Unit unitVar0)
    {
      // Appends a colon, so the letter "E" yields the drive name "E:". The DriveInfo constructor
      // throws ArgumentException for a string that is not a valid drive name.
      return new DriveInfo(driveLetter + ":");
    }
  }

  [Serializable]
  internal sealed class NetworkDriveCheck : FSharpFunc<Unit, bool>
  {
    public DriveInfo di;

    [DebuggerNonUserCode]
    internal NetworkDriveCheck(DriveInfo di)
    {
      this.di = di;
    }

    public override bool Invoke(Unit unitVar0)
    {
      // Gives true only for DriveType.Network. Fixed, removable, CD-ROM and unknown drives all
      // give false.
      return di.DriveType == DriveType.Network;
    }
  }

  [Serializable]
  internal sealed class ConnectedDriveRegistrar : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// None means handle creation produced nothing. Some adds that handle to the drive's list.
    /// </summary>
    public FSharpOption<IntPtr> maybeDriveHandle;

    public bool isNetworkDrive;

    public string driveLetter;

    [DebuggerNonUserCode]
    internal ConnectedDriveRegistrar(FSharpOption<IntPtr> maybeDriveHandle, bool isNetworkDrive, string driveLetter)
    {
      this.maybeDriveHandle = maybeDriveHandle;
      this.isNetworkDrive = isNetworkDrive;
      this.driveLetter = driveLetter;
    }

    /// <summary>
    /// Merges the new handle into the entry for driveLetter instead of replacing it. An entry
    /// holding Ok [h1] plus new handle h2 gives Ok [h2; h1]. Ok [h1] with no new handle stays Ok
    /// [h1]. A missing or non-Ok entry with h2 gives Ok [h2]. A missing or non-Ok entry with no
    /// handle gives HandleCreationFailed. DriveConnectAsync runs this read-modify-write inside
    /// critSec.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      handleCreation handleCreation;
      if (gConnectedDrives.ContainsKey(driveLetter))
      {
        connectedDriveInfo connectedDriveInfo = gConnectedDrives[driveLetter];
        if (connectedDriveInfo.handle is handleCreation.HandleCreationOk)
        {
          FSharpList<IntPtr> item = ((handleCreation.HandleCreationOk)connectedDriveInfo.handle).item;
          handleCreation = ((maybeDriveHandle == null) ? handleCreation.NewHandleCreationOk(item) : handleCreation.NewHandleCreationOk(FSharpList<IntPtr>.Cons(maybeDriveHandle.Value, item)));
        }
        else
        {
          // An entry that is not HandleCreationOk has no handles to keep, so the result depends
          // only on whether a new handle arrived.
          handleCreation = ((maybeDriveHandle == null) ? handleCreation.HandleCreationFailed : handleCreation.NewHandleCreationOk(FSharpList<IntPtr>.Cons(maybeDriveHandle.Value, FSharpList<IntPtr>.Empty)));
        }
      }
      else
      {
        handleCreation = ((maybeDriveHandle == null) ? handleCreation.HandleCreationFailed : handleCreation.NewHandleCreationOk(FSharpList<IntPtr>.Cons(maybeDriveHandle.Value, FSharpList<IntPtr>.Empty)));
      }
      handleCreation value = handleCreation;
      // The indexer both adds a missing key and overwrites an existing one, so this single line
      // serves every branch. The network flag is always replaced with the new value.
      gConnectedDrives[driveLetter] = new connectedDriveInfo(value, isNetworkDrive);
      // Null is how F# represents unit.
      return null;
    }
  }

  [Serializable]
  internal sealed class FalseAsyncResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    /// <summary>
    /// This is a stateless singleton, the counterpart of TrueResult.
    /// </summary>
    internal static readonly FalseAsyncResult FalseResult = new FalseAsyncResult();

    [DebuggerNonUserCode]
    internal FalseAsyncResult()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
  }

  [Serializable]
  internal sealed class FalseAsyncFactory : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    internal static readonly FalseAsyncFactory FalseAsyncInstance = new FalseAsyncFactory();

    [DebuggerNonUserCode]
    internal FalseAsyncFactory()
    {
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // Wraps the shared false body. It is the continuation after the watcher is added, so a newly
      // connected drive ends with false.
      return AsyncPrimitives.MakeAsync(FalseAsyncResult.FalseResult);
    }
  }

  [Serializable]
  internal sealed class WatchBindAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    [DebuggerNonUserCode]
    internal WatchBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // Runs computation first and calls binder with its unit result only when it finishes. An
      // exception from computation is passed on and the binder is not called.
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class WatcherSetupAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public userData UserSettings;

    public DriveInfo TargetDrive;

    [DebuggerNonUserCode]
    internal WatcherSetupAsync(userData ud, DriveInfo di)
    {
      this.UserSettings = ud;
      this.TargetDrive = di;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // The watcher is added for the DriveInfo built in DriveConnectAsync. Only after that
      // completes does the bind move on to the false result.
      FSharpAsync<Unit> computation = fsWatcher.addWatcherForDrive(TargetDrive, UserSettings);
      var binder = FalseAsyncFactory.FalseAsyncInstance;
      return AsyncPrimitives.MakeAsync(new WatchBindAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed class CriticalSectionBindAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    [DebuggerNonUserCode]
    internal CriticalSectionBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // The registration wrapped by critSec finishes before binder runs, so gConnectedDrives
      // already holds the drive when its watcher is added.
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class DriveConnectAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public string driveLetter;

    public string path;

    public userData ud;

    /// <summary>
    /// This handle may be None, in which case the registrar keeps the existing handles or records
    /// HandleCreationFailed.
    /// </summary>
    public FSharpOption<IntPtr> maybeDriveHandle;

    [DebuggerNonUserCode]
    internal DriveConnectAsync(string driveLetter, string path, userData ud, FSharpOption<IntPtr> maybeDriveHandle)
    {
      this.driveLetter = driveLetter;
      this.path = path;
      this.ud = ud;
      this.maybeDriveHandle = maybeDriveHandle;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // Creating the DriveInfo and reading DriveType both run through warnIfTakesTooLong, which
      // returns the wrapped function's result.
      DriveInfo di = warnIfTakesTooLong(new DriveInfoFactory2(driveLetter));
      bool isNetworkDrive = warnIfTakesTooLong(new NetworkDriveCheck(di));
      // The registry key is the first character of path, so for the path "E:\photos" the key is
      // "E". An empty path makes Substring throw ArgumentOutOfRangeException.
      string arg = path.Substring(0, 1);
      FSharpFunc<Unit, Unit> function = new ConnectedDriveRegistrar(maybeDriveHandle, isNetworkDrive, arg);
      // critSec turns the registration into an async. It is bound below, so it completes before
      // WatcherSetupAsync is invoked.
      FSharpAsync<Unit> computation = critSec(function);
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new WatcherSetupAsync(ud, di);
      return AsyncPrimitives.MakeAsync(new CriticalSectionBindAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed class DelayBindAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    [DebuggerNonUserCode]
    internal DelayBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class HandleContinuation : FSharpFunc<FSharpOption<IntPtr>, FSharpAsync<bool>>
  {
    public string driveLetter;

    public string path;

    public userData ud;

    [DebuggerNonUserCode]
    internal HandleContinuation(string driveLetter, string path, userData ud)
    {
      this.driveLetter = driveLetter;
      this.path = path;
      this.ud = ud;
    }

    public override FSharpAsync<bool> Invoke(FSharpOption<IntPtr> maybeDriveHandle)
    {
      // bg() must complete before DriveConnectAsync is invoked. The handle option from creation
      // passes through unchanged, including None.
      FSharpAsync<Unit> computation = bg();
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new DriveConnectAsync(driveLetter, path, ud, maybeDriveHandle);
      return AsyncPrimitives.MakeAsync(new DelayBindAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed class HandleBindAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<IntPtr>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<IntPtr>, FSharpAsync<bool>> binder;

    [DebuggerNonUserCode]
    internal HandleBindAsync(FSharpAsync<FSharpOption<IntPtr>> computation, FSharpFunc<FSharpOption<IntPtr>, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // Waits for handle creation, then hands its optional handle to HandleContinuation.
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class DriveWatchStarter : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public string driveLetter;

    public IntPtr hwnd;

    public string path;

    public userData ud;

    [DebuggerNonUserCode]
    internal DriveWatchStarter(string driveLetter, IntPtr hwnd, string path, userData ud)
    {
      this.driveLetter = driveLetter;
      this.hwnd = hwnd;
      this.path = path;
      this.ud = ud;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // Scans every entry with DriveLetterMatcher, so a stored key that differs only in case still
      // counts as already connected.
      if (SeqModule.Exists(new DriveLetterMatcher(driveLetter), gConnectedDrives))
      {
        // already connected - no need to create another handle:
        logPrint("buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup_SLOW: not creating handle for " + driveLetter + " : already connected", null, false);
        // Ends with true without touching gConnectedDrives or adding a watcher.
        return AsyncPrimitives.MakeAsync(TrueAsyncResult.TrueResult);
      }

      // handle for new device - create it:
      logPrint("buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup_SLOW: creating new handle for " + driveLetter, null, false);
      // Nothing runs yet. createHandleForDrive runs only when the returned async is started, and
      // its result then flows into HandleContinuation.
      FSharpAsync<FSharpOption<IntPtr>> computation = createHandleForDrive(path, hwnd);
      FSharpFunc<FSharpOption<IntPtr>, FSharpAsync<bool>> binder = new HandleContinuation(driveLetter, path, ud);
      return AsyncPrimitives.MakeAsync(new HandleBindAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed class OptionActivation<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
  {
    public FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>> Option;

    [DebuggerNonUserCode]
    internal OptionActivation(FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>> ak)
    {
      this.Option = ak;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
    {
      // Completes with the stored option, which may be None.
      return AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>.Success(ctxt, Option);
    }
  }

  [Serializable]
  internal sealed class ElementBuildFinisher<b> : FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>>
  {
    /// <summary>
    /// The class is stateless, so there is one shared instance for each type argument b.
    /// </summary>
    internal static readonly ElementBuildFinisher<b> OptionAsyncInstance = new ElementBuildFinisher<b>();

    [DebuggerNonUserCode]
    internal ElementBuildFinisher()
    {
    }

    public override FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>> Invoke(FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>> ak)
    {
      // Returns an async that yields its input unchanged, which makes this a pass-through binder
      // for the optional tuple.
      return AsyncPrimitives.MakeAsync(new OptionActivation<b>(ak));
    }
  }

  [Serializable]
  internal sealed partial class AsyncBindContinuation<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
  {
    /// <summary>
    /// This is the first step of the bind; its optional tuple result is handed to binder.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation;

    /// <summary>
    /// Receives the computation's result and produces the async whose value completes the
    /// activation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder;
  }
}

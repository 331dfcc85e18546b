/*
 * Hand-built F# async steps that resolve a file's thumbnail and maintain the thumbnail cache. One
 * chain finds a thumbnail path for a non-directory entry, checks that the file exists and then
 * hands off to ThumbAfterBackground, with any exception turned into ThumbnailErrorResult. A second
 * chain reports whether a cached thumbnail exists and is not older than its original. Other steps
 * create the cache folder (errors go to LogThumbnailDirError), delete a thumbnail file, or encode
 * a bitmap as JPEG into a stream. Each class keeps its inputs in fields; its Invoke either builds
 * the next async through AsyncPrimitives.MakeAsync or completes the activation context directly,
 * and the Bind classes fix the order by running the inner computation before its binder.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscBeforeDb
{
  internal sealed partial class AsyncBindUnitToThumb : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    /// <summary>
    /// Pairs the unit computation that must finish first with the binder that produces the
    /// thumbnail result; ThumbOnFileExists builds it with Tabbles_decl.bg() and
    /// ThumbAfterBackground.
    /// </summary>
    internal AsyncBindUnitToThumb(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<thumb_trovato>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Runs computation, passes its unit result to binder, and continues ctxt with whatever
      // thumbnail async the binder returns.
      return AsyncPrimitives.Bind<thumb_trovato, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ReturnThumbResult : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public thumb_trovato value;
    internal ReturnThumbResult(thumb_trovato value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Completes at once with the captured value, without awaiting anything, so this is the async
      // form of a constant.
      return AsyncActivation<thumb_trovato>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class ThumbOnFileExists : FSharpFunc<bool, FSharpAsync<thumb_trovato>>
  {
    public fileInDbFormat FileEntry;
    public string thpath;
    internal ThumbOnFileExists(fileInDbFormat fi, string thpath)
    {
      this.FileEntry = fi;
      this.thpath = thpath;
    }
    /// <summary>
    /// Continuation after the existence check on thpath. True runs Tabbles_decl.bg() and then
    /// ThumbAfterBackground with the same entry and path. False ends with Tt_no, so a thumbnail
    /// path that names no file yields no thumbnail.
    /// </summary>
    public override FSharpAsync<thumb_trovato> Invoke(bool filesi)
    {
      if (filesi)
      {
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<thumb_trovato>> binder = new ThumbAfterBackground(FileEntry, thpath);
        return AsyncPrimitives.MakeAsync<thumb_trovato>(new AsyncBindUnitToThumb(computation, binder));
      }
      thumb_trovato result = thumb_trovato.Tt_no;
      return AsyncPrimitives.MakeAsync<thumb_trovato>(new ReturnThumbResult(result));
    }
  }

  [Serializable]
  internal sealed class BindFileExists : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<thumb_trovato>> binder;
    internal BindFileExists(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<thumb_trovato>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Awaits the bool from the existence check and passes it to binder; the async that binder
      // returns supplies this activation's thumbnail result.
      return AsyncPrimitives.Bind<thumb_trovato, bool>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class CheckThumbExists : FSharpFunc<Unit, FSharpAsync<thumb_trovato>>
  {
    public fileInDbFormat FileEntry;
    public string thpath;
    internal CheckThumbExists(fileInDbFormat fi, string thpath)
    {
      this.FileEntry = fi;
      this.thpath = thpath;
    }
    public override FSharpAsync<thumb_trovato> Invoke(Unit unitVar)
    {
      // Probes the thumbnail file through DriveLogger.fileExists and binds the answer to
      // ThumbOnFileExists; nothing is checked until the returned async actually runs.
      FSharpAsync<bool> computation = DriveLogger.fileExists(thpath);
      FSharpFunc<bool, FSharpAsync<thumb_trovato>> binder = new ThumbOnFileExists(FileEntry, thpath);
      return AsyncPrimitives.MakeAsync<thumb_trovato>(new BindFileExists(computation, binder));
    }
  }

  [Serializable]
  internal sealed class MissingThumbnailResult : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public thumb_trovato value;
    internal MissingThumbnailResult(thumb_trovato value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Succeeds with the captured value; IconFromThumb uses it with Tt_no both for directories
      // and for entries that have no thumbnail path.
      return AsyncActivation<thumb_trovato>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class SlowThumbnailWarning : FSharpFunc<Unit, Unit>
  {
    public string thpath;
    internal SlowThumbnailWarning(string thpath)
    {
      this.thpath = thpath;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      // File.Delete does not throw when the file is already absent, but it does throw for an
      // invalid path, a file in use or denied access.
      File.Delete(thpath);
      // Null is how F# represents the unit value.
      return null;
    }
  }

  [Serializable]
  internal sealed class UnsupportedThumbnailResult : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public thumb_trovato value;
    internal UnsupportedThumbnailResult(thumb_trovato value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Succeeds with the captured value, unchanged.
      return AsyncActivation<thumb_trovato>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class IoErrorThumbnailResult : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public thumb_trovato value;
    internal IoErrorThumbnailResult(thumb_trovato value)
    {
      this.value = value;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Succeeds with the captured value, unchanged.
      return AsyncActivation<thumb_trovato>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed class ThumbErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<thumb_trovato>>>
  {
    public string thpath;
    internal ThumbErrorHandler(string thpath)
    {
      this.thpath = thpath;
    }
    public override FSharpOption<FSharpAsync<thumb_trovato>> Invoke(Exception x)
    {
      // Always returns Some, so TryWith treats every exception as handled and the thumbnail async
      // ends with ThumbnailErrorResult for thpath instead of failing.
      return FSharpOption<FSharpAsync<thumb_trovato>>.Some(ThumbnailErrorResult(thpath, x));
    }
  }

  [Serializable]
  internal sealed class TryThumbWithHandler : FSharpFunc<AsyncActivation<thumb_trovato>, AsyncReturn>
  {
    public string thpath;
    public FSharpAsync<thumb_trovato> computation;
    internal TryThumbWithHandler(string thpath, FSharpAsync<thumb_trovato> computation)
    {
      this.thpath = thpath;
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<thumb_trovato> ctxt)
    {
      // Runs computation under ThumbErrorHandler, so exceptions from the existence check or from
      // ThumbAfterBackground are mapped to an error result.
      return AsyncPrimitives.TryWith<thumb_trovato>(ctxt, computation, new ThumbErrorHandler(thpath));
    }
  }

  [Serializable]
  internal sealed class IconFromThumb : FSharpFunc<Unit, FSharpAsync<thumb_trovato>>
  {
    public fileInDbFormat FileEntry;
    internal IconFromThumb(fileInDbFormat fi)
    {
      this.FileEntry = fi;
    }
    public override FSharpAsync<thumb_trovato> Invoke(Unit unitVar)
    {
      thumb_trovato result;
      // Directories never get a thumbnail lookup; they complete with Tt_no immediately.
      if (FileEntry.fiIsDir)
      {
        result = thumb_trovato.Tt_no;
        return AsyncPrimitives.MakeAsync<thumb_trovato>(new MissingThumbnailResult(result));
      }
      // The path lookup runs synchronously, wrapped by DriveLogger.warnIfTakesTooLong, when Invoke
      // is called rather than when the returned async runs, so its exceptions fall outside the
      // TryWith set up below.
      FSharpOption<string> maybeThumbPath = DriveLogger.warnIfTakesTooLong<FSharpOption<string>>(new ThumbPathFinder(FileEntry));
      // A null option is F#'s None, meaning no thumbnail path exists for this entry, so the result
      // is Tt_no.
      if (maybeThumbPath == null)
      {
        result = thumb_trovato.Tt_no;
        return AsyncPrimitives.MakeAsync<thumb_trovato>(new MissingThumbnailResult(result));
      }
      string thpath = maybeThumbPath.Value;
      // Delay defers CheckThumbExists until the async runs, so the existence check and everything
      // after it execute inside the TryWith handler.
      FSharpAsync<thumb_trovato> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<thumb_trovato>(new CheckThumbExists(FileEntry, thpath));
      return AsyncPrimitives.MakeAsync<thumb_trovato>(new TryThumbWithHandler(thpath, computation));
    }
  }

  [Serializable]
  internal sealed class CreateThumbFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public string thumbFolder;
    internal CreateThumbFolder(string thumbFolder)
    {
      this.thumbFolder = thumbFolder;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // CreateDirectory also succeeds when the folder already exists; the returned DirectoryInfo
      // is discarded.
      DirectoryInfo _di = Directory.CreateDirectory(thumbFolder);
      // Zero is the already-completed unit async, returned once the folder is in place.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class ThumbFolderErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    public string thumbFolder;
    internal ThumbFolderErrorHandler(string thumbFolder)
    {
      this.thumbFolder = thumbFolder;
    }
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
    {
      // Always Some, so a failure to create the folder is replaced by LogThumbnailDirError's async
      // and the caller's unit async does not fail because of it.
      return FSharpOption<FSharpAsync<Unit>>.Some(LogThumbnailDirError(thumbFolder, x));
    }
  }

  [Serializable]
  internal sealed class TryCreateThumbFolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public string thumbFolder;
    public FSharpAsync<Unit> computation;
    internal TryCreateThumbFolder(string thumbFolder, FSharpAsync<Unit> computation)
    {
      this.thumbFolder = thumbFolder;
      this.computation = computation;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Runs computation; any exception it raises is passed, together with thumbFolder, to
      // ThumbFolderErrorHandler.
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ThumbFolderErrorHandler(thumbFolder));
    }
  }

  [Serializable]
  internal sealed class ReturnFalse : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    internal ReturnFalse()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    /// <summary>
    /// The step holds no state, so one shared instance serves every false result.
    /// </summary>
    internal static readonly ReturnFalse FalseResult = new ReturnFalse();
  }

  [Serializable]
  internal sealed class ReturnTrue : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    internal ReturnTrue()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, true);
    }
    /// <summary>
    /// The step holds no state, so one shared instance serves every true result.
    /// </summary>
    internal static readonly ReturnTrue TrueResult = new ReturnTrue();
  }

  [Serializable]
  internal sealed class CompareThumbTimes : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public fileInDbFormat FileEntry;
    public string thumb_path;
    internal CompareThumbTimes(fileInDbFormat fi, string thumb_path)
    {
      this.FileEntry = fi;
      this.thumb_path = thumb_path;
    }
    public override FSharpAsync<bool> Invoke(Unit _arg4)
    {
      // Both are local last-write times, read synchronously when this step runs. If the original
      // file is absent, GetLastWriteTime returns a fixed earliest default instead of throwing, so
      // an existing thumbnail then counts as fresh.
      DateTime thumb_file_time = File.GetLastWriteTime(thumb_path);
      DateTime orig_file_time = File.GetLastWriteTime(FileEntry.fiPath);
      // Example: a thumbnail written at 10:00 for an original written at 10:05 gives a negative
      // Compare, so the result is false (stale). Equal times, or a later thumbnail, give true.
      if (DateTime.Compare(thumb_file_time, orig_file_time) < 0)
      {
        return AsyncPrimitives.MakeAsync<bool>(ReturnFalse.FalseResult);
      }
      return AsyncPrimitives.MakeAsync<bool>(ReturnTrue.TrueResult);
    }
  }

  [Serializable]
  internal sealed class BindThumbCheck : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;
    internal BindThumbCheck(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // Runs computation first and only then calls binder, so the timestamp comparison waits for
      // Tabbles_decl.bg() to complete.
      return AsyncPrimitives.Bind<bool, Unit>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class ReturnFalseFallback : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    internal ReturnFalseFallback()
    {
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
    /// <summary>
    /// The step holds no state, so one shared instance serves every missing-thumbnail case.
    /// </summary>
    internal static readonly ReturnFalseFallback FalseFallback = new ReturnFalseFallback();
  }

  [Serializable]
  internal sealed class CheckThumbFresh : FSharpFunc<bool, FSharpAsync<bool>>
  {
    public fileInDbFormat FileEntry;
    public string thumb_path;
    internal CheckThumbFresh(fileInDbFormat fi, string thumb_path)
    {
      this.FileEntry = fi;
      this.thumb_path = thumb_path;
    }
    public override FSharpAsync<bool> Invoke(bool filesi)
    {
      // A missing thumbnail is never fresh: false skips the timestamp read entirely.
      if (filesi)
      {
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<bool>> binder = new CompareThumbTimes(FileEntry, thumb_path);
        return AsyncPrimitives.MakeAsync<bool>(new BindThumbCheck(computation, binder));
      }
      return AsyncPrimitives.MakeAsync<bool>(ReturnFalseFallback.FalseFallback);
    }
  }

  [Serializable]
  internal sealed class BindThumbFreshness : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<bool>> binder;
    internal BindThumbFreshness(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      // Awaits the existence result and lets CheckThumbFresh decide the final freshness bool.
      return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed class CheckThumbFileExists : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public fileInDbFormat FileEntry;
    public string thumb_path;
    internal CheckThumbFileExists(fileInDbFormat fi, string thumb_path)
    {
      this.FileEntry = fi;
      this.thumb_path = thumb_path;
    }
    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // Start of the freshness chain: an existence check, then Tabbles_decl.bg(), then the
      // timestamp comparison. The result is true only when thumb_path exists and is not older than
      // FileEntry.fiPath.
      FSharpAsync<bool> computation = DriveLogger.fileExists(thumb_path);
      FSharpFunc<bool, FSharpAsync<bool>> binder = new CheckThumbFresh(FileEntry, thumb_path);
      return AsyncPrimitives.MakeAsync<bool>(new BindThumbFreshness(computation, binder));
    }
  }

  [Serializable]
  internal sealed class SaveThumbJpeg : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public BitmapSource Bitmap;
    public FileStream stream;
    internal SaveThumbJpeg(BitmapSource bs, FileStream stream)
    {
      this.Bitmap = bs;
      this.stream = stream;
    }
    public override FSharpAsync<Unit> Invoke(Unit _arg6)
    {
      // Wraps the bitmap as a single JPEG frame using the default encoder settings.
      BitmapFrame frame = BitmapFrame.Create(Bitmap);
      JpegBitmapEncoder encoder = new JpegBitmapEncoder();
      encoder.Frames.Add(frame);
      // Writes into stream at its current position. The stream is not closed here, so the caller
      // stays responsible for disposing it.
      encoder.Save(stream);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
}

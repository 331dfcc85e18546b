/*
 * Builds the F# async steps that import old Tabbles 4 data (tags, shortcuts and file extensions)
 * into the database. Each sealed class is one closure in that chain, and the Bind wrappers chain
 * them. A tag runs the shared preflight step, writes itself through sqlServerInterop.ccr_toDel
 * unless it is a per-user special tag, then advances the progress bar. A shortcut or extension
 * reaches a tabblesEntities context through ccr_toDel, awaits Tabbles_decl.bg(), then calls
 * createTabble. Tag and extension colors are remapped through a dictionary from old color index to
 * new color id.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

public static partial class MiscAfterDb
{
  /// <summary>
  /// Async step that runs computation1 and, once it finishes, continues with part2; TagUpdateStep2
  /// uses it to run the tag write before the progress update.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal AsyncBindUnit3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// AsyncPrimitives.Bind receives the continuation context, so part2 starts only after
    /// computation1 completes, and an exception in computation1 skips part2.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }

  /// <summary>
  /// Per-tag body that runs after the preflight step: it saves one tag, then advances the shared
  /// progress counter.
  /// </summary>
  [Serializable]
  internal sealed class TagUpdateStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public ProgressBar progressBar;
    /// <summary>
    /// Maps a color index from the old data to the color id in the new database; TagUpdateStep2 and
    /// ExtensionColorImporter both look colors up in it.
    /// </summary>
    public Dictionary<int, int> colIndexOfOldIndex;
    /// <summary>
    /// Mutable counter shared by reference with every step built from the same TagProcessor, so all
    /// tags advance the same count.
    /// </summary>
    public FSharpRef<int> iTag;
    public double countTagsF;
    public FromTabbles4.tagWithItsTaggables tag;

    internal TagUpdateStep2(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<int, int> colIndexOfOldIndex, FSharpRef<int> iTag, double countTagsF, FromTabbles4.tagWithItsTaggables tag)
    {
      this.uid = uid;
      this.progressBar = progressBar;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
      this.tag = tag;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // A tag is a per-user special tag if any of the computer, favorites or workspace user fields
      // has a value; one such field is enough.
      bool isUserSpecialTag = tag.isComputerForUser.HasValue || tag.isFavoritesForUser.HasValue || tag.isWorkspaceForUser.HasValue;
      FSharpAsync<Unit> saveTag;
      if (isUserSpecialTag)
      {
        // Special tags are not written; the empty computation still lets the progress step run, so
        // the bar advances for every tag.
        saveTag = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        // Example: if colIndexOfOldIndex maps 3 to 17 and tag.tagIdColorOld is 3, the tag is saved
        // with color id 17.
        int idColorNew = Misc.itemDic<int, int>(colIndexOfOldIndex, tag.tagIdColorOld);
        // TagUpdateDelayed does the update against the context that ccr_toDel supplies and yields
        // an optional string.
        FSharpAsync<FSharpOption<string>> update = sqlServerInterop.ccr_toDel<FSharpOption<string>>(new TagUpdateDelayed(uid, tag, idColorNew));
        // ThrowIfUserExists receives that option, so the tag step completes with unit only after
        // that check has run.
        saveTag = AsyncPrimitives.MakeAsync<Unit>(new BindOptionToUnitStep(update, ThrowIfUserExists.Instance));
      }
      // Delay keeps AdvanceProgress from running until the bind reaches it, so the bar moves only
      // after the save step finishes.
      FSharpAsync<Unit> progress = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AdvanceProgress(progressBar, iTag, countTagsF));
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnit3(saveTag, new ReturnComputation9(progress)));
    }
  }

  /// <summary>
  /// Runs the preflight computation and then the per-tag binder, in that order.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }

  /// <summary>
  /// Turns each imported tag into an async job that captures the same user, progress bar, color map
  /// and counter, so the jobs share one progress state.
  /// </summary>
  [Serializable]
  internal sealed class TagProcessor : FSharpFunc<FromTabbles4.tagWithItsTaggables, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public ProgressBar progressBar;
    public Dictionary<int, int> colIndexOfOldIndex;
    /// <summary>
    /// Passed by reference, not copied, so increments made through any tag's step are visible to
    /// the others.
    /// </summary>
    public FSharpRef<int> iTag;
    public double countTagsF;

    internal TagProcessor(Tabbles_decl.userData uid, ProgressBar progressBar, Dictionary<int, int> colIndexOfOldIndex, FSharpRef<int> iTag, double countTagsF)
    {
      this.uid = uid;
      this.progressBar = progressBar;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
      this.iTag = iTag;
      this.countTagsF = countTagsF;
    }

    public override FSharpAsync<Unit> Invoke(FromTabbles4.tagWithItsTaggables tag)
    {
      // The unit argument is passed as null because the F# unit value is represented as null.
      FSharpAsync<Unit> before = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
      FSharpFunc<Unit, FSharpAsync<Unit>> saveTag = new TagUpdateStep2(uid, progressBar, colIndexOfOldIndex, iTag, countTagsF, tag);
      // Preflight first, then TagUpdateStep2; the tag is not saved if the preflight computation
      // fails.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBinder(before, saveTag));
    }
  }

  /// <summary>
  /// Creates one tabble for an imported shortcut, using the user's credentials and the shortcut's
  /// owner, name and path.
  /// </summary>
  [Serializable]
  internal sealed class CreateTabbleImport : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fshortcut2 fsh;
    public tabblesEntities dd;

    internal CreateTabbleImport(Tabbles_decl.userData uid, FromTabbles4.fshortcut2 fsh, tabblesEntities dd)
    {
      this.uid = uid;
      this.fsh = fsh;
      this.dd = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // These locals receive createTabble's ref outputs; only error and noAuth are read
      // afterwards.
      Nullable<byte> r = null;
      Nullable<byte> g = null;
      Nullable<byte> b = null;
      Nullable<int> error = null;
      string errFshName = null;
      Nullable<int> noAuth = null;
      // The same stored procedure also serves extensions: here the name, path and machine name
      // slots are filled, and the extension and color slots are null.
      dd.createTabble(uid.udUserName, uid.udPassword, fsh.ownerNameEmail, null, fsh.readableName, fsh.path, Environment.MachineName, null, null, null, 0, ref r, ref g, ref b, ref error, ref errFshName, ref noAuth);
      // The auth result is handled before the error check, so the error is logged only if
      // failIfNoAuth returns normally.
      Misc.failIfNoAuth(noAuth);
      // A reported error is logged and the step still completes, so one failed shortcut does not
      // stop the rest of the import.
      if (error.HasValue)
        myLog.logPrint("errore in create tabble importazione", null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the Tabbles_decl.bg() computation, then CreateTabbleImport.
  /// </summary>
  [Serializable]
  internal sealed class AsyncCreateTabbleBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncCreateTabbleBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }

  /// <summary>
  /// Puts the createTabble call behind Tabbles_decl.bg(), so the database call starts only after
  /// that computation completes.
  /// </summary>
  [Serializable]
  internal sealed class CreateTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fshortcut2 fsh;
    public tabblesEntities dd;

    internal CreateTabbleAsync(Tabbles_decl.userData uid, FromTabbles4.fshortcut2 fsh, tabblesEntities dd)
    {
      this.uid = uid;
      this.fsh = fsh;
      this.dd = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> create = new CreateTabbleImport(uid, fsh, dd);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncCreateTabbleBinder(background, create));
    }
  }

  /// <summary>
  /// Receives the tabblesEntities context from ccr_toDel and wraps the work in Delay, so nothing
  /// runs until the async is started.
  /// </summary>
  [Serializable]
  internal sealed class DelayedCreateTabble : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fshortcut2 fsh;

    internal DelayedCreateTabble(Tabbles_decl.userData uid, FromTabbles4.fshortcut2 fsh)
    {
      this.uid = uid;
      this.fsh = fsh;
    }

    public override FSharpAsync<Unit> Invoke(tabblesEntities dd) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateTabbleAsync(uid, fsh, dd));
  }

  /// <summary>
  /// Entry closure for each shortcut: it builds the ccr_toDel call and passes the user along; no
  /// preflight step is bound here.
  /// </summary>
  [Serializable]
  internal sealed class ShortcutImporter : FSharpFunc<FromTabbles4.fshortcut2, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;

    internal ShortcutImporter(Tabbles_decl.userData uid)
    {
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(FromTabbles4.fshortcut2 fsh) => sqlServerInterop.ccr_toDel<Unit>(new DelayedCreateTabble(uid, fsh));
  }

  /// <summary>
  /// Creates one tabble for an extension: the extension text and the remapped color id go into
  /// their own slots, and the name, path and machine slots stay null.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionCreateTabble : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fextension2 ext;
    public int idColorNew;
    public tabblesEntities dd;

    internal ExtensionCreateTabble(Tabbles_decl.userData uid, FromTabbles4.fextension2 ext, int idColorNew, tabblesEntities dd)
    {
      this.uid = uid;
      this.ext = ext;
      this.idColorNew = idColorNew;
      this.dd = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      Nullable<byte> r = null;
      Nullable<byte> g = null;
      Nullable<byte> b = null;
      Nullable<int> error = null;
      string errFshName = null;
      Nullable<int> noAuth = null;
      dd.createTabble(uid.udUserName, uid.udPassword, ext.ownerNameEmail, null, null, null, null, ext.ext, null, idColorNew, 0, ref r, ref g, ref b, ref error, ref errFshName, ref noAuth);
      // Same order as the shortcut path: the auth result first, then a logged, non-fatal error.
      Misc.failIfNoAuth(noAuth);
      if (error.HasValue)
        myLog.logPrint("errore in create tabble importazione", null, false);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs the Tabbles_decl.bg() computation, then ExtensionCreateTabble.
  /// </summary>
  [Serializable]
  internal sealed class AsyncExtensionBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncExtensionBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }

  /// <summary>
  /// Runs Tabbles_decl.bg() and then the extension's createTabble call, carrying the color id
  /// already resolved by ExtensionColorImporter.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionCreateTabbleAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fextension2 ext;
    public int idColorNew;
    public tabblesEntities dd;

    internal ExtensionCreateTabbleAsync(Tabbles_decl.userData uid, FromTabbles4.fextension2 ext, int idColorNew, tabblesEntities dd)
    {
      this.uid = uid;
      this.ext = ext;
      this.idColorNew = idColorNew;
      this.dd = dd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> background = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> create = new ExtensionCreateTabble(uid, ext, idColorNew, dd);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncExtensionBinder(background, create));
    }
  }

  /// <summary>
  /// Receives the tabblesEntities context from ccr_toDel and delays building the extension's create
  /// step until the async is run.
  /// </summary>
  [Serializable]
  internal sealed class DelayedExtensionCreate : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public FromTabbles4.fextension2 ext;
    public int idColorNew;

    internal DelayedExtensionCreate(Tabbles_decl.userData uid, FromTabbles4.fextension2 ext, int idColorNew)
    {
      this.uid = uid;
      this.ext = ext;
      this.idColorNew = idColorNew;
    }

    public override FSharpAsync<Unit> Invoke(tabblesEntities dd) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExtensionCreateTabbleAsync(uid, ext, idColorNew, dd));
  }

  /// <summary>
  /// Runs after the preflight step: it resolves the extension's new color id, then starts the
  /// database work through ccr_toDel.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionColorImporter : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public Dictionary<int, int> colIndexOfOldIndex;
    public FromTabbles4.fextension2 ext;

    internal ExtensionColorImporter(Tabbles_decl.userData uid, Dictionary<int, int> colIndexOfOldIndex, FromTabbles4.fextension2 ext)
    {
      this.uid = uid;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
      this.ext = ext;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The lookup runs when this step is invoked, not when ExtensionImporter is built, so it sees
      // the dictionary as it is at that moment.
      int idColorNew = Misc.itemDic<int, int>(colIndexOfOldIndex, ext.idColor);
      return sqlServerInterop.ccr_toDel<Unit>(new DelayedExtensionCreate(uid, ext, idColorNew));
    }
  }

  /// <summary>
  /// Runs the preflight computation, then ExtensionColorImporter.
  /// </summary>
  [Serializable]
  internal sealed class AsyncColorBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal AsyncColorBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
  }

  /// <summary>
  /// Entry closure for each extension; like tags, and unlike shortcuts, it runs the shared
  /// preflight step first.
  /// </summary>
  [Serializable]
  internal sealed class ExtensionImporter : FSharpFunc<FromTabbles4.fextension2, FSharpAsync<Unit>>
  {
    public Tabbles_decl.userData uid;
    public Dictionary<int, int> colIndexOfOldIndex;

    internal ExtensionImporter(Tabbles_decl.userData uid, Dictionary<int, int> colIndexOfOldIndex)
    {
      this.uid = uid;
      this.colIndexOfOldIndex = colIndexOfOldIndex;
    }

    public override FSharpAsync<Unit> Invoke(FromTabbles4.fextension2 ext)
    {
      // Same preflight instance as the tag path, invoked with F#'s null unit value.
      FSharpAsync<Unit> before = MiscAfterDb.ImportPreflightStep.ImportPreflightInstance.Invoke(null);
      FSharpFunc<Unit, FSharpAsync<Unit>> import = new ExtensionColorImporter(uid, colIndexOfOldIndex, ext);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncColorBinder(before, import));
    }
  }

  [Serializable]
  internal sealed partial class AddParentFailureHandler : FSharpFunc<dbFunctionsWithTransactions.addParentResult, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Parent tag and child tabble captured when the handler is built, so the addParentResult
    /// handling can refer to both.
    /// </summary>
    public Tabbles_decl.phTag tagPar;
    public Tabbles_decl.phTabble akChild;

    internal AddParentFailureHandler(Tabbles_decl.phTag tagPar, Tabbles_decl.phTabble akChild)
    {
      this.tagPar = tagPar;
      this.akChild = akChild;
    }
  }
}

/*
 * Imports usage data, favorite folders, files, URLs and generic entries as one chain of F#
 * asynchronous steps, each step an FSharpFunc closure that carries the import arguments forward.
 * ApplyUserAdu wraps the others: it records adu into lDataOfFk, then runs FavoriteFoldersStep,
 * which handles every favorite folder before ImportFiles loads the file list through
 * LoadFilesAsync. ImportCore then gathers files, URLs and gens into one fresh dictionary and hands
 * it, with the AddEntry from BuildAddEntry, to ImportAfterAdd. The small bind and sequence classes
 * link the steps so each starts only after the previous one completes, and the same lDataOfColor
 * and lDataOfFk instances travel through every step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class dbImportExport
{
  /// <summary>
  /// Runs computation and passes the AddEntry it yields to binder via AsyncPrimitives.Bind on the
  /// caller's activation, so binder's xml_import_result completes that activation, and a failure in
  /// computation skips binder.
  /// </summary>
  [Serializable]
  internal sealed class ImportBinder : FSharpFunc<AsyncActivation<xml_import_result>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<AddEntry> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<AddEntry,FSharpAsync<xml_import_result>> binder;

    [DebuggerNonUserCode]
    internal ImportBinder(FSharpAsync<AddEntry> computation, FSharpFunc<AddEntry,FSharpAsync<xml_import_result>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind<xml_import_result,AddEntry>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Final stage of the chain: given the loaded file list, it builds the content dictionary and
  /// schedules the AddEntry step followed by ImportAfterAdd.
  /// </summary>
  [Serializable]
  internal sealed class ImportCore : FSharpFunc<FSharpList<xfileMaybeUntranslatable>,FSharpAsync<xml_import_result>>
  {
    public Dictionary<string,string> pathOfDiskId;

    public XElement root;

    public FSharpFunc<string,string> PathTransform;

    public FSharpOption<int> color_comp;

    public FSharpOption<int> color_generic;

    public FSharpOption<string> tabbleComp;

    public FSharpOption<string> tabbleFav;

    public FSharpOption<string> tabbleWs;

    public FSharpList<Tuple<string,url_data>> xml_urls;

    public FSharpList<Tuple<string,gen_data>> xml_gens;

    /// <summary>
    /// Shared by reference with BuildAddEntry and ImportAfterAdd, so entries either one adds are
    /// seen by the other.
    /// </summary>
    public Dictionary<int,category_data> lDataOfColor;

    /// <summary>
    /// The same instance that ApplyUserAdu and StoreFavoriteFolder wrote to earlier in the chain,
    /// so it already holds their entries here.
    /// </summary>
    public Dictionary<xTabble,atom_data> lDataOfFk;

    [DebuggerNonUserCode]
    internal ImportCore(Dictionary<string,string> pathOfDiskId, XElement root, FSharpFunc<string,string> pathTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic, FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, FSharpList<Tuple<string,url_data>> xml_urls, FSharpList<Tuple<string,gen_data>> xml_gens, Dictionary<int,category_data> lDataOfColor, Dictionary<xTabble,atom_data> lDataOfFk)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.PathTransform = pathTransform;
      this.color_comp = color_comp;
      this.color_generic = color_generic;
      this.tabbleComp = tabbleComp;
      this.tabbleFav = tabbleFav;
      this.tabbleWs = tabbleWs;
      this.xml_urls = xml_urls;
      this.xml_gens = xml_gens;
      this.lDataOfColor = lDataOfColor;
      this.lDataOfFk = lDataOfFk;
    }

    public override FSharpAsync<xml_import_result> Invoke(FSharpList<xfileMaybeUntranslatable> xml_files)
    {
      // Created anew on each Invoke, so two runs of this closure never share content data; an
      // empty file, URL and gen list leaves it empty.
      Dictionary<ContentKind,ct_data> D = new Dictionary<ContentKind,ct_data>();
      // Files, then URLs, then gens are stored synchronously in that order into D, before any
      // asynchronous step below can run.
      SeqModule.Iterate<xfileMaybeUntranslatable>(new StoreFileData(D), xml_files);
      SeqModule.Iterate<Tuple<string,url_data>>(new StoreUrlData(D), xml_urls);
      SeqModule.Iterate<Tuple<string,gen_data>>(new StoreGenData(D), xml_gens);
      // Delay defers the body of BuildAddEntry until the returned async is started, which happens
      // only when ImportBinder is run.
      FSharpAsync<AddEntry> add = DefaultAsyncBuilder.Delay<AddEntry>(new BuildAddEntry(root, PathTransform, color_comp, lDataOfColor));
      // Receives D, so ImportAfterAdd sees every file, URL and gen stored above.
      FSharpFunc<AddEntry,FSharpAsync<xml_import_result>> binder = new ImportAfterAdd(pathOfDiskId, root, PathTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, lDataOfColor, lDataOfFk, D);

      // Nothing executes yet; the result is a cold async that runs add and then binder each time
      // it is started.
      return AsyncPrimitives.MakeAsync<xml_import_result>(new ImportBinder(add, binder));
    }
  }

  /// <summary>
  /// Runs the file-loading computation and passes the loaded list to binder, which is an
  /// ImportCore, on the same activation.
  /// </summary>
  [Serializable]
  internal sealed class BindFilesStep : FSharpFunc<AsyncActivation<xml_import_result>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<xfileMaybeUntranslatable>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<xfileMaybeUntranslatable>,FSharpAsync<xml_import_result>> binder;

    [DebuggerNonUserCode]
    internal BindFilesStep(FSharpAsync<FSharpList<xfileMaybeUntranslatable>> computation, FSharpFunc<FSharpList<xfileMaybeUntranslatable>,FSharpAsync<xml_import_result>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind<xml_import_result,FSharpList<xfileMaybeUntranslatable>>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Loads the files, then continues with ImportCore; it is the step run once favorite folders are
  /// done.
  /// </summary>
  [Serializable]
  internal sealed class ImportFiles : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    public Dictionary<string,string> pathOfDiskId;

    public XElement root;

    public FSharpFunc<string,string> PathTransform;

    public FSharpOption<int> color_comp;

    public FSharpOption<int> color_generic;

    public FSharpOption<string> tabbleComp;

    public FSharpOption<string> tabbleFav;

    public FSharpOption<string> tabbleWs;

    public FSharpList<Tuple<string,url_data>> xml_urls;

    public FSharpList<Tuple<string,gen_data>> xml_gens;

    public Dictionary<int,category_data> lDataOfColor;

    /// <summary>
    /// Used only by LoadFilesAsync; ImportCore does not receive it.
    /// </summary>
    public userData uid;

    public Dictionary<xTabble,atom_data> lDataOfFk;

    [DebuggerNonUserCode]
    internal ImportFiles(Dictionary<string,string> pathOfDiskId, XElement root, FSharpFunc<string,string> pathTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic, FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, FSharpList<Tuple<string,url_data>> xml_urls, FSharpList<Tuple<string,gen_data>> xml_gens, Dictionary<int,category_data> lDataOfColor, userData uid, Dictionary<xTabble,atom_data> lDataOfFk)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.PathTransform = pathTransform;
      this.color_comp = color_comp;
      this.color_generic = color_generic;
      this.tabbleComp = tabbleComp;
      this.tabbleFav = tabbleFav;
      this.tabbleWs = tabbleWs;
      this.xml_urls = xml_urls;
      this.xml_gens = xml_gens;
      this.lDataOfColor = lDataOfColor;
      this.uid = uid;
      this.lDataOfFk = lDataOfFk;
    }

    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
    {
      // Delayed so file loading starts only when this async is run, not while the chain is being
      // built.
      FSharpAsync<FSharpList<xfileMaybeUntranslatable>> returns_M0 = DefaultAsyncBuilder.Delay<FSharpList<xfileMaybeUntranslatable>>(new LoadFilesAsync(pathOfDiskId, root, PathTransform, uid));
      // Constructed now but its Invoke runs only after LoadFilesAsync has produced the list, which
      // becomes its argument.
      FSharpFunc<FSharpList<xfileMaybeUntranslatable>,FSharpAsync<xml_import_result>> binder = new ImportCore(pathOfDiskId, root, PathTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, xml_urls, xml_gens, lDataOfColor, lDataOfFk);

      return AsyncPrimitives.MakeAsync<xml_import_result>(new BindFilesStep(returns_M0, binder));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored computation, letting an already built async
  /// serve as the continuation of a unit-producing step.
  /// </summary>
  [Serializable]
  internal sealed class ReturnAsync : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<xml_import_result> computation2;

    [DebuggerNonUserCode]
    internal ReturnAsync(FSharpAsync<xml_import_result> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs computation1 to completion and then starts whatever async part2 returns; the unit result
  /// itself carries no data.
  /// </summary>
  [Serializable]
  internal sealed class SequenceUnitStep2 : FSharpFunc<AsyncActivation<xml_import_result>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2;

    [DebuggerNonUserCode]
    internal SequenceUnitStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind<xml_import_result,Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Handles every favorite folder first, then continues with the file import.
  /// </summary>
  [Serializable]
  internal sealed class FavoriteFoldersStep : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    public Dictionary<string,string> pathOfDiskId;

    public XElement root;

    public FSharpFunc<string,string> PathTransform;

    public FSharpOption<int> color_comp;

    public FSharpOption<int> color_generic;

    public FSharpOption<string> tabbleComp;

    public FSharpOption<string> tabbleFav;

    public FSharpOption<string> tabbleWs;

    public FSharpList<xml_favorite_folder> xml_fav_folders;

    public FSharpList<Tuple<string,url_data>> xml_urls;

    public FSharpList<Tuple<string,gen_data>> xml_gens;

    public Dictionary<int,category_data> lDataOfColor;

    public userData uid;

    public Dictionary<xTabble,atom_data> lDataOfFk;

    [DebuggerNonUserCode]
    internal FavoriteFoldersStep(Dictionary<string,string> pathOfDiskId, XElement root, FSharpFunc<string,string> pathTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic, FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, FSharpList<xml_favorite_folder> xml_fav_folders, FSharpList<Tuple<string,url_data>> xml_urls, FSharpList<Tuple<string,gen_data>> xml_gens, Dictionary<int,category_data> lDataOfColor, userData uid, Dictionary<xTabble,atom_data> lDataOfFk)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.PathTransform = pathTransform;
      this.color_comp = color_comp;
      this.color_generic = color_generic;
      this.tabbleComp = tabbleComp;
      this.tabbleFav = tabbleFav;
      this.tabbleWs = tabbleWs;
      this.xml_fav_folders = xml_fav_folders;
      this.xml_urls = xml_urls;
      this.xml_gens = xml_gens;
      this.lDataOfColor = lDataOfColor;
      this.uid = uid;
      this.lDataOfFk = lDataOfFk;
    }

    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
    {
      // DefaultAsyncBuilder.For visits the folders in list order, each StoreFavoriteFolder step
      // finishing before the next starts; an empty list completes at once.
      FSharpAsync<Unit> returns_M0 = DefaultAsyncBuilder.For<xml_favorite_folder>(xml_fav_folders, new StoreFavoriteFolder(lDataOfFk));
      // Delayed so ImportFiles, and therefore file loading, begins only after the folder loop has
      // finished and its lDataOfFk writes are in place.
      FSharpAsync<xml_import_result> computation1 = DefaultAsyncBuilder.Delay<xml_import_result>(new ImportFiles(pathOfDiskId, root, PathTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, xml_urls, xml_gens, lDataOfColor, uid, lDataOfFk));
      FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2 = new ReturnAsync(computation1);

      // Sequences the folder loop before computation1; if the loop throws, the file import never
      // starts.
      return AsyncPrimitives.MakeAsync<xml_import_result>(new SequenceUnitStep2(returns_M0, part2));
    }
  }

  /// <summary>
  /// Same role as ReturnAsync: discards the unit and hands back the stored, delayed computation.
  /// </summary>
  [Serializable]
  internal sealed class ReturnAsyncUnit : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<xml_import_result> computation2;

    [DebuggerNonUserCode]
    internal ReturnAsyncUnit(FSharpAsync<xml_import_result> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences the unit step from ApplyUserAdu before the favorite-folder step it is given as
  /// part2.
  /// </summary>
  [Serializable]
  internal sealed class SequenceFolderStep : FSharpFunc<AsyncActivation<xml_import_result>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2;

    [DebuggerNonUserCode]
    internal SequenceFolderStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<xml_import_result> ctxt)
    {
      return AsyncPrimitives.Bind<xml_import_result,Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Outermost step: stores adu, if present, into lDataOfFk and then runs FavoriteFoldersStep,
  /// which in turn leads to ImportFiles and ImportCore.
  /// </summary>
  [Serializable]
  internal sealed class ApplyUserAdu : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    public Dictionary<string,string> pathOfDiskId;

    public XElement root;

    public FSharpFunc<string,string> PathTransform;

    public FSharpOption<int> color_comp;

    public FSharpOption<int> color_generic;

    public FSharpOption<string> tabbleComp;

    public FSharpOption<string> tabbleFav;

    public FSharpOption<string> tabbleWs;

    public FSharpList<xml_favorite_folder> xml_fav_folders;

    /// <summary>
    /// F# represents None as null, which the check in Invoke relies on.
    /// </summary>
    public FSharpOption<UsageRecord> adu;

    public FSharpList<Tuple<string,url_data>> xml_urls;

    public FSharpList<Tuple<string,gen_data>> xml_gens;

    public Dictionary<int,category_data> lDataOfColor;

    public userData uid;

    public Dictionary<xTabble,atom_data> lDataOfFk;

    [DebuggerNonUserCode]
    internal ApplyUserAdu(Dictionary<string,string> pathOfDiskId, XElement root, FSharpFunc<string,string> pathTransform, FSharpOption<int> color_comp, FSharpOption<int> color_generic, FSharpOption<string> tabbleComp, FSharpOption<string> tabbleFav, FSharpOption<string> tabbleWs, FSharpList<xml_favorite_folder> xml_fav_folders, FSharpOption<UsageRecord> adu, FSharpList<Tuple<string,url_data>> xml_urls, FSharpList<Tuple<string,gen_data>> xml_gens, Dictionary<int,category_data> lDataOfColor, userData uid, Dictionary<xTabble,atom_data> lDataOfFk)
    {
      this.pathOfDiskId = pathOfDiskId;
      this.root = root;
      this.PathTransform = pathTransform;
      this.color_comp = color_comp;
      this.color_generic = color_generic;
      this.tabbleComp = tabbleComp;
      this.tabbleFav = tabbleFav;
      this.tabbleWs = tabbleWs;
      this.xml_fav_folders = xml_fav_folders;
      this.adu = adu;
      this.xml_urls = xml_urls;
      this.xml_gens = xml_gens;
      this.lDataOfColor = lDataOfColor;
      this.uid = uid;
      this.lDataOfFk = lDataOfFk;
    }

    public override FSharpAsync<xml_import_result> Invoke(Unit unitVar)
    {
      // Runs synchronously inside Invoke, before any async is started, so the entry is present for
      // every later step.
      if (this.adu != null)
      {
        UsageRecord value = this.adu.Value;
        // The indexer replaces any value already under XisTagged, so the last call wins rather
        // than throwing on a duplicate key.
        lDataOfFk[xTabble.XisTagged] = atom_data.NewAd_used(value);
      }
      // A no-op async that completes at once, used only to give SequenceFolderStep a first step to
      // bind.
      FSharpAsync<Unit> aduStep = DefaultAsyncBuilder.Zero();

      // Delayed so FavoriteFoldersStep's Invoke, and the folder loop it builds, runs only when the
      // returned async is started.
      FSharpAsync<xml_import_result> computation1 = DefaultAsyncBuilder.Delay<xml_import_result>(new FavoriteFoldersStep(pathOfDiskId, root, PathTransform, color_comp, color_generic, tabbleComp, tabbleFav, tabbleWs, xml_fav_folders, xml_urls, xml_gens, lDataOfColor, uid, lDataOfFk));
      FSharpFunc<Unit,FSharpAsync<xml_import_result>> part2 = new ReturnAsyncUnit(computation1);

      return AsyncPrimitives.MakeAsync<xml_import_result>(new SequenceFolderStep(aduStep, part2));
    }
  }

  [Serializable]
  internal sealed partial class AsyncStepHolder : FSharpFunc<Unit,FSharpAsync<xml_import_result>>
  {
    /// <summary>
    /// Holds a computation in computation2, the same shape of field that ReturnAsync and
    /// ReturnAsyncUnit keep.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<xml_import_result> computation2;
  }
}

/*
 * Builds WPF elements for tabbles and copies file entries to the clipboard, as hand-built F# async
 * functions and the bind steps that chain them. TabbleDispatcher picks a builder from the tabble's
 * case and binds it after Tabbles_decl.disp(). Each Bind* class runs its first computation, then
 * hands the Unit or bool result to its binder in the same activation context. On the clipboard
 * side, CollectFilePaths fills a StringCollection that CopyFilesToClipboard and SetClipboardAsync
 * later read. SetClipboardAsync then puts the file list and drop effect on one DataObject, passes
 * it to Misc.setClipboardWithRetry, and gives the bool result to ContinueWithCopyResult.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
  internal sealed partial class InitDataAsyncFunc : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public override FSharpAsync<FrameworkElement> Invoke(Unit _arg9)
    {
      // Makes a small round nucleus for this case: scaled to 15% on both axes, with the hand
      // hidden, not selected, the short text collapsed, and its colour taken from
      // InitData.uiuTextColor.
      var r = new ucTabbleNucleusRound();
      r.itnHandVisible = false;
      r.itnLayoutTransformScaleWholeNucleus.ScaleX = 0.15;
      r.itnLayoutTransformScaleWholeNucleus.ScaleY = 0.15;
      r.itnSelected = false;
      r.gridShortText.Visibility = Visibility.Collapsed;
      r.itnColor = Tabbles_decl.windowsColorOfColor(InitData.uiuTextColor);
      // The brush is captured here, before the null check, and is passed to ApplyIconBrush whether
      // or not it is null.
      var my = Globals.gImageBrushTabblesLogoGrey;
      FSharpAsync<Unit> empty;
      // A null logo brush is only reported through fail2; both branches give the same empty async,
      // so building goes on either way.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<ImageBrush>(Globals.gImageBrushTabblesLogoGrey, null))
      {
        Tabbles_decl.fail2<Unit>("gImageBrushTabblesLogoGrey = null ");
        empty = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        empty = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> fsAsync = empty;
      // Delay defers ApplyIconBrush until the async runs. It runs after the empty step, through
      // the AsyncPassThrough binder.
      FSharpAsync<FrameworkElement> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new ApplyIconBrush(r, my));
      FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder = new AsyncPassThrough(computation);
      return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncPipeline(fsAsync, binder));
    }
  }

  [Serializable]
  internal sealed class BindComputationElement : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    /// <summary>
    /// Runs first; its Unit result goes to binder.
    /// </summary>
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

    internal BindComputationElement(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs computation, then calls binder with its Unit result. The binder's FrameworkElement
    /// finishes ctxt.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) => AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed class ReturnElement : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    /// <summary>
    /// Element already built before the async starts; Invoke just delivers it.
    /// </summary>
    public FrameworkElement value;

    internal ReturnElement(FrameworkElement value) => this.value = value;

    /// <summary>
    /// Completes the activation at once with the stored element, without suspending.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) => AsyncActivation<FrameworkElement>.Success(ctxt, this.value);
  }

  [Serializable]
  internal sealed class ElementFactory : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Tabbles_decl.initTabbleElementData InitData;

    internal ElementFactory(Tabbles_decl.initTabbleElementData initData) => this.InitData = initData;

    public override FSharpAsync<FrameworkElement> Invoke(Unit _arg10)
    {
      // The element is built synchronously when the binder is invoked, that is, after the
      // preceding disp() step, and is then wrapped as an already-finished async.
      FrameworkElement source = mainSplit2.CreateTabbleElement(InitData, null);
      return AsyncPrimitives.MakeAsync<FrameworkElement>(new ReturnElement(source));
    }
  }

  [Serializable]
  internal sealed class BindComputationFallback : FSharpFunc<AsyncActivation<FrameworkElement>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder;

    internal BindComputationFallback(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<FrameworkElement>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same Bind shape as BindComputationElement; used for the fallback case of a physical-where
    /// tabble.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FrameworkElement> ctxt) => AsyncPrimitives.Bind<FrameworkElement, Unit>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed class TabbleDispatcher : FSharpFunc<Unit, FSharpAsync<FrameworkElement>>
  {
    public Tabbles_decl.phTabble Tabble;
    public Tabbles_decl.userData uid;
    public Tabbles_decl.initTabbleElementData InitData;

    internal TabbleDispatcher(Tabbles_decl.phTabble tabble, Tabbles_decl.userData uid, Tabbles_decl.initTabbleElementData initData)
    {
      this.Tabble = tabble;
      this.uid = uid;
      this.InitData = initData;
    }

    /// <summary>
    /// Each branch runs Tabbles_decl.disp() (or an empty async for folders) before its element
    /// builder. For example, a PhysicalSetCase holding PtsIsUrl gives a NucleusRoundFactory bound
    /// after disp().
    /// </summary>
    public override FSharpAsync<FrameworkElement> Invoke(Unit unitVar)
    {
      if (this.Tabble is Tabbles_decl.phTabble.PhysicalSetCase pts)
      {
        if (pts.Item is Tabbles_decl.physicalTabbleSet.PtsTag ptsTag)
        {
          Tabbles_decl.phTag ph2 = ptsTag.Item;
          FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
          FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new TabbleIconElementBuilder(this.uid, this.InitData, ph2);
          return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindComputationToBinder(computation1, part2));
        }
        if (pts.Item is Tabbles_decl.physicalTabbleSet.PtsIsUrl)
        {
          FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
          FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new NucleusRoundFactory(this.InitData);
          return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindAsyncStep(computation1, part2));
        }
        if (pts.Item is Tabbles_decl.physicalTabbleSet.PtsIsTagged)
        {
          FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
          FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new InitDataAsyncFunc(this.InitData);
          return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindComputationElement(computation1, part2));
        }
        // Any set item that is not a tag, URL or tagged case is cast to PtsFolder. Another case
        // here would throw InvalidCastException.
        Tabbles_decl.logicalFolderShortcut lfs = ((Tabbles_decl.physicalTabbleSet.PtsFolder)pts.Item).Item;
        FSharpAsync<Unit> check;
        // An empty or null folder path is only reported; FolderLoadStarter still gets the same
        // shortcut.
        if (string.IsNullOrEmpty(lfs.lfPath))
        {
          Tabbles_decl.fail2<Unit>(" foldPath.lfPath = null  djkvgfjkgfr");
          check = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
          check = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // Delayed so the folder load starts only when the bound async runs, not while the dispatch
        // is being chosen.
        FSharpAsync<FrameworkElement> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrameworkElement>(new FolderLoadStarter(this.InitData, lfs));
        FSharpFunc<Unit, FSharpAsync<FrameworkElement>> folderBinder = new ElementAsyncPassthrough(delayed);
        return AsyncPrimitives.MakeAsync<FrameworkElement>(new UnitBindStep4(check, folderBinder));
      }

      // A tabble that is not a PhysicalSetCase is cast as a PhysicalWhereCase; any other case
      // throws here.
      var ptw = (Tabbles_decl.phTabble.PhysicalWhereCase)this.Tabble;
      // Only the extension-is case gets the square builder; every other where tag falls through to
      // CreateTabbleElement.
      if (ptw.Item.Tag == Tabbles_decl.physicalTabbleWhere.Tags.PtwExtensionIs)
      {
        FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<FrameworkElement>> part2 = new TabbleSquareBuilder(this.InitData);
        return AsyncPrimitives.MakeAsync<FrameworkElement>(new UnitBindSequence(computation1, part2));
      }
      FSharpAsync<Unit> fallback = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<FrameworkElement>> fallbackBinder = new ElementFactory(this.InitData);
      return AsyncPrimitives.MakeAsync<FrameworkElement>(new BindComputationFallback(fallback, fallbackBinder));
    }
  }

  [Serializable]
  internal sealed class FileOnlySelector : FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpOption<Tabbles_decl.fileInDbFormat>>
  {
    internal static readonly FileOnlySelector Instance = new FileOnlySelector();

    internal FileOnlySelector()
    {
    }

    /// <summary>
    /// Maps a content entry to Some file record for CtFile and to None, which F# represents as
    /// null, for CtGen or any other case.
    /// </summary>
    public override FSharpOption<Tabbles_decl.fileInDbFormat> Invoke(Tabbles_decl.ctInDbFormat _arg1)
    {
      Tabbles_decl.ctInDbFormat ctInDbFormat = _arg1;
      // CtGen is tested first, but the CtFile test alone decides the result: anything not CtFile
      // gives None.
      if (ctInDbFormat is Tabbles_decl.ctInDbFormat.CtGen || !(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtFile))
        return null;
      var ctFile = (Tabbles_decl.ctInDbFormat.CtFile)_arg1;
      return FSharpOption<Tabbles_decl.fileInDbFormat>.Some(ctFile.Item);
    }
  }

  [Serializable]
  internal sealed class NoOpAsyncUnitA : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly NoOpAsyncUnitA Instance = new NoOpAsyncUnitA();

    internal NoOpAsyncUnitA()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
  }

  [Serializable]
  internal sealed class CollectFilePaths : FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Shared with whatever later reads the same collection; paths are appended in call order.
    /// </summary>
    public StringCollection Paths;

    internal CollectFilePaths(StringCollection paths) => this.Paths = paths;

    /// <summary>
    /// Adds the file path of a CtFile entry and ignores every other case. StringCollection keeps
    /// duplicates, so two entries with the same path add it twice.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tabbles_decl.ctInDbFormat ct)
    {
      Tabbles_decl.ctInDbFormat ctInDbFormat = ct;
      if (!(ctInDbFormat is Tabbles_decl.ctInDbFormat.CtGen) && ctInDbFormat is Tabbles_decl.ctInDbFormat.CtFile)
      {
        var ctFile = (Tabbles_decl.ctInDbFormat.CtFile)ct;
        int num = this.Paths.Add(ctFile.Item.fiPath);
      }
      // The work is done synchronously above; the returned async only signals completion.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class NoOpAsyncUnitB : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly NoOpAsyncUnitB Instance = new NoOpAsyncUnitB();

    internal NoOpAsyncUnitB()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
  }

  [Serializable]
  internal sealed class NoOpAsyncUnitC : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly NoOpAsyncUnitC Instance = new NoOpAsyncUnitC();

    internal NoOpAsyncUnitC()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
  }

  [Serializable]
  internal sealed partial class ContinueWithCopyResult : FSharpFunc<bool, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> Contents;

    internal ContinueWithCopyResult(FSharpList<Tabbles_decl.ctInDbFormat> contents) => this.Contents = contents;
  }

  [Serializable]
  internal sealed class BindClipboardResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Clipboard attempt whose bool outcome is passed on.
    /// </summary>
    public FSharpAsync<bool> computation;
    public FSharpFunc<bool, FSharpAsync<Unit>> binder;

    internal BindClipboardResult(
      FSharpAsync<bool> computation,
      FSharpFunc<bool, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Runs the clipboard computation, then calls binder with its bool result, which completes as
    /// Unit.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed class SetClipboardAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Kept only to hand on to ContinueWithCopyResult after the clipboard call.
    /// </summary>
    public FSharpList<Tabbles_decl.ctInDbFormat> Contents;
    /// <summary>
    /// Stream stored under the Preferred DropEffect format; its content is set by the caller.
    /// </summary>
    public MemoryStream mstream;
    public System.Windows.DataObject DataObject;
    public StringCollection Paths;

    internal SetClipboardAsync(
      FSharpList<Tabbles_decl.ctInDbFormat> contents,
      MemoryStream mstream,
      System.Windows.DataObject dataObject,
      StringCollection paths)
    {
      this.Contents = contents;
      this.mstream = mstream;
      this.DataObject = dataObject;
      this.Paths = paths;
    }

    /// <summary>
    /// Both formats are set on the same DataObject before the clipboard call, so the clipboard
    /// receives the file list and the drop effect together.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg3)
    {
      this.DataObject.SetFileDropList(this.Paths);
      this.DataObject.SetData("Preferred DropEffect", (object)this.mstream);
      // The retry helper's bool result, passed to ContinueWithCopyResult together with the copied
      // entries.
      FSharpAsync<bool> computation1 = Misc.setClipboardWithRetry(this.DataObject);
      FSharpFunc<bool, FSharpAsync<Unit>> part2 = new ContinueWithCopyResult(this.Contents);
      return AsyncPrimitives.MakeAsync<Unit>(new BindClipboardResult(computation1, part2));
    }
  }

  [Serializable]
  internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    internal BindUnitComputation(
      FSharpAsync<Unit> computation,
      FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Plain Unit-to-Unit sequencing: computation, then binder.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed class NoOpAsyncUnitD : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly NoOpAsyncUnitD Instance = new NoOpAsyncUnitD();

    internal NoOpAsyncUnitD()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit a) => Misc.noActionA();
  }

  [Serializable]
  internal sealed class CopyFilesToClipboard : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> Contents;
    public MemoryStream mstream;
    public System.Windows.DataObject DataObject;
    public StringCollection Paths;

    internal CopyFilesToClipboard(
      FSharpList<Tabbles_decl.ctInDbFormat> contents,
      MemoryStream mstream,
      System.Windows.DataObject dataObject,
      StringCollection paths)
    {
      this.Contents = contents;
      this.mstream = mstream;
      this.DataObject = dataObject;
      this.Paths = paths;
    }

    /// <summary>
    /// Paths.Count is read only when Invoke runs, so every path must be added to the collection
    /// before this async runs.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // With at least one file path, the clipboard work is bound after disp(). For example, three
      // CtFile entries give three paths and take this branch.
      if (this.Paths.Count > 0)
      {
        FSharpAsync<Unit> computation1 = Tabbles_decl.disp();
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new SetClipboardAsync(this.Contents, this.mstream, this.DataObject, this.Paths);
        return AsyncPrimitives.MakeAsync<Unit>(new BindUnitComputation(computation1, part2));
      }
      // With no paths, for example a list of only CtGen entries, an error popup is shown and
      // nothing is placed on the clipboard.
      popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.cannotCopyFilesToClipboard), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoOpAsyncUnitD.Instance);
      // The popup is shown synchronously, so the returned async has no further work.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class SecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal SecondComputation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    /// <summary>
    /// Ignores its argument and returns the stored computation, so as a binder it runs computation2
    /// after the first step finishes.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  [Serializable]
  internal sealed partial class ParallelComputationPair : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// First computation of the pair; its Unit result is meant for part2.
    /// </summary>
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal ParallelComputationPair(
      FSharpAsync<Unit> computation1,
      FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
  }
}

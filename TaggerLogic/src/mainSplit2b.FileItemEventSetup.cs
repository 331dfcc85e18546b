/*
 * Wires UI behaviour onto a file item and then loads its tag data, as a chain of F# async steps
 * written out as closure classes. FileItemDelayedAsync runs first: for a single-column item it may
 * hook a click handler onto the comment label, then binds to FileItemEventSetup. That step hooks
 * mouse enter, leave and left-button handlers on the item's element, optionally hides it, and
 * binds to CtTabblesLoader. CtTabblesLoader picks the tag info for CtInDb, runs the background
 * update and hands off to DisposeWorkflow. Every class copies the same captured values and passes
 * them on, so each step sees what the caller supplied when the chain was built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Interop;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.SetModule;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.OptionModule;
using static Microsoft.FSharp.Collections.ArrayModule;
using static Microsoft.FSharp.Core.PrintfModule;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using PdfiumViewer;

using System.Runtime.CompilerServices;


using static MiscBeforeDb;
using static Misc;

using Db;
using static Tabbles_decl;
using prodForm = Tabbles_decl.prodForm;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;

public static partial class mainSplit2b
{
  internal sealed partial class CtTabblesLoader<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>> where a: Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    /// <summary>
    /// Last step of the chain: it finds a ctInfo for CtInDb, builds the update computation from it,
    /// and returns one async that runs the update and then the DisposeWorkflow continuation, whose
    /// result is the final i_file_item.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
    {
      ctInfo i;
      // An F# option that is None is held as null, so this tests for Some, meaning a dictionary of
      // tag info was supplied.
      if (aTabblesOfCtLower != null)
      {
        FSharpOption<a> tabblesOption = aTabblesOfCtLower;
        a tabblesOfCtLower = tabblesOption.Value;
        // The dictionary is read with the lowercase form of CtInDb that ctLowercaseOfCt returns,
        // so its entries must be stored under that same lowercase key for a lookup to match.
        ctInDbFormat key = sqlServerInterop.ctLowercaseOfCt(CtInDb);
        i = Misc.itemDic<ctInDbFormat, ctInfo>(tabblesOfCtLower, key);
      }
      else
      {
        // With no dictionary the item still gets a ctInfo, built from two empty lists, so the
        // update below always receives a value.
        i = new ctInfo(FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>.Empty, FSharpList<ctComment>.Empty);
      }
      ctInfo info =
        i;
      // Only builds the update; nothing runs until the async from this method is started. The info
      // is wrapped in the NewTocUseTheseTabbles case so the update uses exactly these tabbles.
      FSharpAsync<Unit> update =
        MiscBeforeDb.updateOrInitIfiBg<b>(MiscBeforeDb.tabblesOfCt.NewTocUseTheseTabbles(info), thereIsAFolderInAtb,
          pattern, FileItem, CtInDb, FilePanel, DataPayload, uid, TextTabbleFactory.Instance);
      // Most of the captured values go on to the continuation, which runs only after the update
      // step has finished.
      FSharpFunc<Unit, FSharpAsync<i_file_item>> continuation =
        new DisposeWorkflow<b>(funThatThrowsIfYouLostAccessToThisFp, ctToHighlight, CtInDb, FilePanel, InsertPlacement,
          DataPayload, annotateCtWithName, FileItem);
      // The returned async runs update first, then invokes continuation with unit and runs the
      // async it returns. A failure in update therefore stops the chain before the continuation
      // runs.
      return AsyncPrimitives.MakeAsync<i_file_item>(new ContinuationBindStep(update, continuation));
    }
  }

  /// <summary>
  /// Right-hand side of the bind in FileItemEventSetup: it ignores its unit argument and returns
  /// the computation it was built with, which was built with Delay, so its work starts only when
  /// the bind runs it.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncFromPrimary : FSharpFunc<Unit, FSharpAsync<i_file_item>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<i_file_item> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsyncFromPrimary(FSharpAsync<i_file_item> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<i_file_item> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Activation body of the async returned by FileItemEventSetup.Invoke: it runs computation1 and,
  /// when it completes, passes unit to part2 and continues with the resulting i_file_item
  /// computation.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindPrimary : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<i_file_item>> part2;

    [DebuggerNonUserCode]
    internal AsyncBindPrimary(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<i_file_item>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
    {
      // AsyncPrimitives.Bind threads ctxt through both parts, so cancellation and errors from
      // computation1 reach the same activation.
      return AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Middle step of the chain. Its fields mirror FileItemDelayedAsync's, which builds it with the
  /// same values; hidden is used here and not passed on to CtTabblesLoader.
  /// </summary>
  [Serializable]
  internal sealed class FileItemEventSetup<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>> where a: Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    /// <summary>
    /// An optional function passed unchanged to DisposeWorkflow through CtTabblesLoader; this class
    /// never calls it.
    /// </summary>
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

    public FSharpOption<a> aTabblesOfCtLower;

    public FSharpOption<ctToHighlight> ctToHighlight;

    public bool thereIsAFolderInAtb;

    /// <summary>
    /// When true, Invoke hides the item's element before the tag data is loaded.
    /// </summary>
    public bool hidden;

    public string pattern;

    public ctInDbFormat CtInDb;

    public wnd_file_panel FilePanel;

    public whereToInsertFile InsertPlacement;

    public b DataProvider;

    public userData uid;

    public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

    public i_file_item FileItem;

    [DebuggerNonUserCode]
    internal FileItemEventSetup(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp, 
      FSharpOption<a> aTabblesOfCtLower, 
      FSharpOption<ctToHighlight> ctToHighlight, 
      bool thereIsAFolderInAtb, 
      bool hidden, 
      string pattern, 
      ctInDbFormat ctInDb, 
      wnd_file_panel filePanel, 
      whereToInsertFile insertPlacement, 
      b dataProvider, 
      userData uid, 
      FSharpFunc<ctInDbFormat, 
      Tuple<ctInDbFormat, string>> annotateCtWithName,
      i_file_item fileItem)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.aTabblesOfCtLower = aTabblesOfCtLower;
      this.ctToHighlight = ctToHighlight;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.hidden = hidden;
      this.pattern = pattern;
      this.CtInDb = ctInDb;
      this.FilePanel = filePanel;
      this.InsertPlacement = insertPlacement;
      this.DataProvider = dataProvider;
      this.uid = uid;
      this.annotateCtWithName = annotateCtWithName;
      this.FileItem = fileItem;
    }

    /// <summary>
    /// Runs when the chain reaches this step. It hooks the handlers at once, on whatever thread
    /// runs the async, then returns a bind of the visibility step with the delayed CtTabblesLoader.
    /// Each call adds another set of handlers; nothing shown here removes them.
    /// </summary>
    public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
    {
      // CreateEvent wraps the MouseEnter event of this element through the attacher and detacher
      // objects; AddHandler calls the attacher, which subscribes the ItemStateResetHandler bound
      // to this FileItem.
      FrameworkElement element = FileItem.ifi_fwel;
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
          new ElementMouseEnterAttacher(element), new ElementMouseEnterDetacher(element),
          ElementMouseEnterHandlerFactory.Instance)
        .AddHandler(new MouseEventHandler(new ItemStateResetHandler(FileItem).Invoke));
      // The element is read again from FileItem, so each subscription uses whatever element
      // ifi_fwel returns at that moment.
      element = FileItem.ifi_fwel;
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
          new ElementMouseLeaveAttacher(element), new ElementMouseLeaveDetacher(element),
          MouseEventHandlerFactory2.Instance)
        .AddHandler(new MouseEventHandler(new FileItemStateSetter(FileItem).Invoke));
      // The left-button handler also gets FilePanel and uid, which the enter and leave handlers do
      // not receive.
      element = FileItem.ifi_fwel;
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
          new LeftButtonDownSubscriber(element), new LeftButtonDownUnsubscriber(element),
          MouseButtonEventHandlerFactory.Instance)
        .AddHandler(new MouseButtonEventHandler(new DoubleClickEventHandler(FilePanel, uid, FileItem).Invoke));
      FSharpAsync<Unit> visibilityStep;
      // Both branches produce an empty async; hiding happens as a side effect while Invoke runs,
      // not when the visibility step is awaited.
      if (hidden)
      {
        FileItem.ifi_fwel.Visibility = Visibility.Hidden;
        visibilityStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        visibilityStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation = visibilityStep;
      // Delay means CtTabblesLoader.Invoke, and with it the dictionary lookup and update, runs
      // only after the visibility step has completed.
      FSharpAsync<i_file_item> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(new CtTabblesLoader<a, b>(funThatThrowsIfYouLostAccessToThisFp,
          aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb, pattern, CtInDb, FilePanel, InsertPlacement, DataProvider, uid, annotateCtWithName,
          FileItem));
      FSharpFunc<Unit, FSharpAsync<i_file_item>> part2 = new ConstantAsyncFromPrimary(computation2);
      // For example, with hidden true the element is hidden here, the empty step completes, and
      // the result is the i_file_item produced by CtTabblesLoader's chain.
      return AsyncPrimitives.MakeAsync<i_file_item>(new AsyncBindPrimary(computation, part2));
    }
  }

  /// <summary>
  /// Same role as ConstantAsyncFromPrimary, used by FileItemDelayedAsync: returns the delayed
  /// FileItemEventSetup computation regardless of its unit argument.
  /// </summary>
  [Serializable]
  internal sealed class ConstantAsyncFromSingleColumn : FSharpFunc<Unit, FSharpAsync<i_file_item>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<i_file_item> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsyncFromSingleColumn(FSharpAsync<i_file_item> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<i_file_item> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Same bind as AsyncBindPrimary, pairing the comment step with the delayed FileItemEventSetup
  /// step.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSingleColumn : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<i_file_item>> part2;

    [DebuggerNonUserCode]
    internal AsyncBindSingleColumn(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<i_file_item>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
    {
      return AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// First step of this chain: it decides whether the comment label gets a click handler, then
  /// defers to FileItemEventSetup with every captured value, hidden included.
  /// </summary>
  [Serializable]
  internal sealed class FileItemDelayedAsync<a, b> : FSharpFunc<Unit, FSharpAsync<i_file_item>> where a: Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

    public FSharpOption<a> aTabblesOfCtLower;

    public FSharpOption<ctToHighlight> ctToHighlight;

    public bool thereIsAFolderInAtb;

    public bool hidden;

    public string pattern;

    public ctInDbFormat CtInDb;

    public wnd_file_panel FilePanel;

    public whereToInsertFile InsertPlacement;

    public b DataProvider;

    public userData uid;

    public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

    public i_file_item FileItem;

    [DebuggerNonUserCode]
    internal FileItemDelayedAsync(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp,
      FSharpOption<a> aTabblesOfCtLower,
      FSharpOption<ctToHighlight> ctToHighlight,
      bool thereIsAFolderInAtb,
      bool hidden,
      string pattern,
      ctInDbFormat ctInDb,
      wnd_file_panel filePanel,
      whereToInsertFile insertPlacement,
      b dataProvider,
      userData uid,
      FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, 
      i_file_item fileItem)
    {
      this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
      this.aTabblesOfCtLower = aTabblesOfCtLower;
      this.ctToHighlight = ctToHighlight;
      this.thereIsAFolderInAtb = thereIsAFolderInAtb;
      this.hidden = hidden;
      this.pattern = pattern;
      this.CtInDb = ctInDb;
      this.FilePanel = filePanel;
      this.InsertPlacement = insertPlacement;
      this.DataProvider = dataProvider;
      this.uid = uid;
      this.annotateCtWithName = annotateCtWithName;
      this.FileItem = fileItem;
    }

    public override FSharpAsync<i_file_item> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> commentStep;
      // Only single-column items have the lblComment label, so other kinds of file item skip
      // straight to an empty step.
      ucFileItemSingleColumn singleColumnItem = FileItem as ucFileItemSingleColumn;
      if (singleColumnItem != null)
      {
        bool skipCommentHandler = false;
        // The handler is skipped only when gProdForm is the PfTabbles case and its Item equals 4;
        // any other case, or any other Item, attaches it.
        if (Tabbles_decl.gProdForm is prodForm.PfTabbles)
        {
          prodForm.PfTabbles pfTabbles = (prodForm.PfTabbles) Tabbles_decl.gProdForm;
          // Item - 4 equal to 0 means Item is exactly 4; for example, Item 3 gives -1, matches no
          // case, and leaves skipCommentHandler false.
          switch (pfTabbles.Item - 4)
          {
            case 0:
              skipCommentHandler = true;
              break;
          }
        }
        if (!skipCommentHandler)
        {
          // The handler gets CtInDb and FilePanel only; it is attached to the label, not to the
          // whole item element.
          TextBlock commentLabel = singleColumnItem.lblComment;
          Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
              new MouseLeftButtonDownAttacher(commentLabel), new MouseLeftButtonDownDetacher(commentLabel),
              MouseButtonHandlerFactory.Instance)
            .AddHandler(new MouseButtonEventHandler(new CommentDialogMouseHandler(CtInDb, FilePanel).Invoke));
        }
        // The comment step itself is always an empty async, whichever branch ran.
        commentStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        commentStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation = commentStep;
      // FileItemEventSetup is delayed, so its handlers are hooked only after the comment step
      // completes, when the bind below runs it.
      FSharpAsync<i_file_item> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<i_file_item>(
          new FileItemEventSetup<a, b>(funThatThrowsIfYouLostAccessToThisFp, aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb,
            hidden, pattern, CtInDb, FilePanel, InsertPlacement, DataProvider, uid, annotateCtWithName, FileItem));
      FSharpFunc<Unit, FSharpAsync<i_file_item>> part2 = new ConstantAsyncFromSingleColumn(computation2);
      // The result is the i_file_item from the rest of the chain; this step adds no value of its
      // own.
      return AsyncPrimitives.MakeAsync<i_file_item>(new AsyncBindSingleColumn(computation, part2));
    }
  }
  
	/// <summary>
	/// Same role as the other ConstantAsyncFrom classes: returns its stored computation and ignores
	/// the unit argument.
	/// </summary>
	[Serializable]
	internal sealed class ConstantAsyncFromFallback : FSharpFunc<Unit, FSharpAsync<i_file_item>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<i_file_item> computation2;

		[DebuggerNonUserCode]
		internal ConstantAsyncFromFallback(FSharpAsync<i_file_item> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<i_file_item> Invoke(Unit unitVar0)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Same bind as the other AsyncBind classes: runs computation1, then part2, inside one async
	/// activation.
	/// </summary>
	[Serializable]
	internal sealed class AsyncBindFallback : FSharpFunc<AsyncActivation<i_file_item>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<i_file_item>> part2;

		[DebuggerNonUserCode]
		internal AsyncBindFallback(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<i_file_item>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<i_file_item> ctxt)
		{
			return AsyncPrimitives.Bind<i_file_item, Unit>(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed partial class FileItemDropAsync<a, b>: FSharpFunc<Unit, FSharpAsync<i_file_item>> where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
	{
		public FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp;

		public FSharpOption<a> aTabblesOfCtLower;

		public FSharpOption<ctToHighlight> ctToHighlight;

		public bool thereIsAFolderInAtb;

		public bool hidden;

		public string pattern;

		public ctInDbFormat CtInDb;

		public wnd_file_panel FilePanel;

		public whereToInsertFile InsertPlacement;

		public b DataProvider;

		public userData uid;

		public FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName;

		/// <summary>
		/// Unlike the other step classes, this one also captures preview_supportata, alongside the
		/// values the rest of the chain receives.
		/// </summary>
		public bool preview_supportata;

		public i_file_item FileItem;

		/// <summary>
		/// Takes the same values as FileItemDelayedAsync, in the same order, with
		/// preview_supportata added just before fileItem.
		/// </summary>
		[DebuggerNonUserCode]
		internal FileItemDropAsync(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>> funThatThrowsIfYouLostAccessToThisFp,
			FSharpOption<a> aTabblesOfCtLower,
			FSharpOption<ctToHighlight> ctToHighlight,
			bool thereIsAFolderInAtb,
			bool hidden,
			string pattern,
			ctInDbFormat ctInDb,
			wnd_file_panel filePanel,
			whereToInsertFile insertPlacement,
			b dataProvider,
			userData uid,
			FSharpFunc<ctInDbFormat, Tuple<ctInDbFormat, string>> annotateCtWithName, bool preview_supportata,
			i_file_item fileItem)
		{
			this.funThatThrowsIfYouLostAccessToThisFp = funThatThrowsIfYouLostAccessToThisFp;
			this.aTabblesOfCtLower = aTabblesOfCtLower;
			this.ctToHighlight = ctToHighlight;
			this.thereIsAFolderInAtb = thereIsAFolderInAtb;
			this.hidden = hidden;
			this.pattern = pattern;
			this.CtInDb = ctInDb;
			this.FilePanel = filePanel;
			this.InsertPlacement = insertPlacement;
			this.DataProvider = dataProvider;
			this.uid = uid;
			this.annotateCtWithName = annotateCtWithName;
			this.preview_supportata = preview_supportata;
			this.FileItem = fileItem;
		}
	}
}

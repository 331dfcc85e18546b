/*
 * Builds, as one F# asynchronous workflow, the TreeViewItem that shows a tabble in a tree. The
 * workflow is written out as a chain of closure classes, and each class holds the values captured
 * so far. ElementBind awaits an async that yields a FrameworkElement and hands it to
 * ElementToItemFunc, which awaits maybeCanc through CancellableBind and then runs
 * NewTreeItemComputation. That step creates the item, wires its handlers and sets its left margin,
 * then continues into TabbleNodeComputation, which builds the ucTabbleTree content, and into
 * StyledItemComputation, which applies the file-panel style before passing everything to
 * ConfigureTreeItem. The same item and control instances travel through every stage, so each stage
 * mutates what the previous one made.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
  /// <summary>
  /// Runs a unit-typed step and then the continuation part2; StyledItemComputation uses it to
  /// sequence its style step before the configuration step.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindOne : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// The step awaited first; in StyledItemComputation it is always an already completed Zero, so
    /// binding it only places the continuation after the style assignment.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    /// <summary>
    /// Continuation that receives unit once computation1 finishes; its async result becomes the
    /// TreeViewItem result of the whole bind.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindOne(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    /// <summary>
    /// Called by the async machinery with the activation context, which carries the success
    /// continuation, the exception path and cancellation for the TreeViewItem result.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem> ctxt)
    {
      // Bind starts computation1 in ctxt and, on success, runs part2 with its unit result; a
      // failure or cancellation of computation1 goes to ctxt, and part2 never runs.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<System.Windows.Controls.TreeViewItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Third stage: styles the shared TreeViewItem when the host is the file panel window, then
  /// continues into ConfigureTreeItem with every captured value plus the ucTabbleTree built in the
  /// previous stage.
  /// </summary>
  [global::System.Serializable]
  internal sealed class StyledItemComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    /// <summary>
    /// Values captured from earlier stages and forwarded unchanged to ConfigureTreeItem; tvi and
    /// kit are the instances created by NewTreeItemComputation and TabbleNodeComputation.
    /// </summary>
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc;
    public Tabbles_decl.initTabbleElementData dat;
    public Tabbles_decl.phTabble ak;
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent;
    public Misc.whereToInsertNewTreeViewItem whereToInsert;
    public Tabbles_decl.userData uid;
    /// <summary>
    /// Host panel; this stage only checks its runtime type, and it applies the style only when the
    /// host is a wnd_file_panel.
    /// </summary>
    public TaggerLibCSharp.IFilePanelExplorer fp;
    public System.Windows.FrameworkElement ball;
    /// <summary>
    /// Item created by NewTreeItemComputation; the style set here lands on the same object that
    /// ConfigureTreeItem receives.
    /// </summary>
    public System.Windows.Controls.TreeViewItem tvi;
    public TaggerLibCSharp.ucTabbleTree kit;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StyledItemComputation(Tabbles_decl.suggestedTabblesComputationResult sugg, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc, Tabbles_decl.initTabbleElementData dat, Tabbles_decl.phTabble ak, Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, TaggerLibCSharp.IFilePanelExplorer fp, System.Windows.FrameworkElement ball, System.Windows.Controls.TreeViewItem tvi, TaggerLibCSharp.ucTabbleTree kit)
    {
      this.sugg = sugg;
      this.maybeCanc = maybeCanc;
      this.dat = dat;
      this.ak = ak;
      this.parent = parent;
      this.whereToInsert = whereToInsert;
      this.uid = uid;
      this.fp = fp;
      this.ball = ball;
      this.tvi = tvi;
      this.kit = kit;
    }
    /// <summary>
    /// Body of the stage; it runs when the enclosing delayed async is executed, not when this
    /// object is constructed.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // Unit async chosen by the style branch below and then bound ahead of ConfigureTreeItem.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      // An as-cast, so any other IFilePanelExplorer implementation, or null, yields null and the
      // style step is skipped.
      TaggerLibCSharp.wnd_file_panel fp = this.fp as TaggerLibCSharp.wnd_file_panel;
      TaggerLibCSharp.wnd_file_panel fp_ = fp;
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation_;
      if (fp_ != null)
      {
        TaggerLibCSharp.wnd_file_panel panel = fp_;
        // FindResource searches the panel's resource lookup chain and throws when the key is not
        // found, so the resource must be reachable from the panel; the explicit cast also throws
        // if the resource is not a Style.
        System.Windows.Style style = (System.Windows.Style)panel.FindResource((object)"TreeViewItemStyleTreeFpanel");
        // The style goes onto the same item the first stage created, so it stays on the item that
        // is eventually returned.
        this.tvi.Style = style;
        // Both branches yield Zero, a completed unit async, so the branch only decides the side
        // effect and not the flow.
        computation_ = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        computation_ = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      computation = computation_;
      // Delay wraps ConfigureTreeItem so that its body does not run until this async executes; by
      // then tvi already carries the style when there is one.
      Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>)new ConfigureTreeItem(this.sugg, this.maybeCanc, this.dat, this.ak, this.parent, this.whereToInsert, this.uid, this.fp, this.ball, this.tvi, this.kit));
      // DelayedReturn wraps computation2 so that it can serve as the continuation after the unit
      // step.
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2 = (FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.DelayedReturn(computation2);
      // MakeAsync turns the bind closure into an FSharpAsync; nothing in the chain runs until the
      // caller starts or awaits it.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.AsyncBindOne(computation, part2));
    }
  }
  /// <summary>
  /// Continuation that ignores its unit argument and returns the already built computation2;
  /// TabbleNodeComputation uses it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnComputation3 : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputation3(Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2)
    {
      this.computation2 = computation2;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      return this.computation2;
    }
  }
  /// <summary>
  /// Same bind shape as AsyncBindOne; TabbleNodeComputation uses it to order the optional
  /// foreground change before StyledItemComputation.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindTwo : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindTwo(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<System.Windows.Controls.TreeViewItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Second stage: builds the ucTabbleTree control shown inside the item and colours it when the
  /// entry is an unwatched directory. It then continues into StyledItemComputation with the new
  /// control.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TabbleNodeComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc;
    public Tabbles_decl.initTabbleElementData dat;
    public Tabbles_decl.phTabble ak;
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent;
    /// <summary>
    /// Parents-for-moving value; this stage passes it to the ucTabbleTree constructor and does not
    /// forward it to later stages.
    /// </summary>
    public Tabbles_decl.labParentsForMoving labParent;
    public Misc.whereToInsertNewTreeViewItem whereToInsert;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.IFilePanelExplorer fp;
    public System.Windows.FrameworkElement ball;
    /// <summary>
    /// Item created by NewTreeItemComputation, passed on untouched here.
    /// </summary>
    public System.Windows.Controls.TreeViewItem tvi;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TabbleNodeComputation(Tabbles_decl.suggestedTabblesComputationResult sugg, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc, Tabbles_decl.initTabbleElementData dat, Tabbles_decl.phTabble ak, Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent, Tabbles_decl.labParentsForMoving labParent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, TaggerLibCSharp.IFilePanelExplorer fp, System.Windows.FrameworkElement ball, System.Windows.Controls.TreeViewItem tvi)
    {
      this.sugg = sugg;
      this.maybeCanc = maybeCanc;
      this.dat = dat;
      this.ak = ak;
      this.parent = parent;
      this.labParent = labParent;
      this.whereToInsert = whereToInsert;
      this.uid = uid;
      this.fp = fp;
      this.ball = ball;
      this.tvi = tvi;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // The label depends on the owner option, where None is null. With no owner the label is
      // uiuName. With an owner and gShowTagsOfSubordinateUsers set, the label is the name followed
      // by the owner in parentheses, so the name Reports with owner team gives Reports (team).
      // With the flag unset the label is uiuName alone.
      TaggerLibCSharp.ucTabbleTree kit = new TaggerLibCSharp.ucTabbleTree((Microsoft.FSharp.Core.FSharpOption<string>) this.dat.uiuOwnerName == null ? this.dat.uiuName : Misc.gShowTagsOfSubordinateUsers ? this.dat.uiuName + " (" + this.dat.uiuOwnerName.Value + ")" : this.dat.uiuName, this.ak, Tabbles_decl.what_canvas_to_put_tabble_into.WctTreeFp, this.labParent, this.dat);
      // Called right after construction, before this stage sets the tooltip and colour on kit.
      MiscAfterDb.initUcTabbleTree(kit);
      // The tooltip shows the owner name when there is one and is null otherwise, whatever the
      // show-subordinates flag is.
      kit.ToolTip = (object) ((Microsoft.FSharp.Core.FSharpOption<string>) this.dat.uiuOwnerName != null ? this.dat.uiuOwnerName.Value : (string) null);
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      // Only entries flagged as unwatched directories get the special foreground; others keep
      // whatever initUcTabbleTree left.
      if (this.dat.uiuIsUnwatchedDir)
      {
        // Freeze makes the brush unmodifiable, which lets WPF share it and skip change tracking
        // for it.
        SolidColorBrush solidColorBrush = new SolidColorBrush(Misc.gColorUnwatchedDisks);
        ((Freezable) solidColorBrush).Freeze();
        // Only the tbl element's foreground changes, not the foreground of the whole control.
        kit.tbl.Foreground = (Brush) solidColorBrush;
        computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> fsharpAsync = computation;
      // kit is passed on so that the next stage can hand the same control to ConfigureTreeItem.
      Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.StyledItemComputation(this.sugg, this.maybeCanc, this.dat, this.ak, this.parent, this.whereToInsert, this.uid, this.fp, this.ball, this.tvi, kit));
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2 = (FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.ReturnComputation3(computation2);
      // Wraps the bind so that the unit step runs first and StyledItemComputation's async follows
      // with the same continuation context.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.AsyncBindTwo(fsharpAsync, part2));
    }
  }
  /// <summary>
  /// Continuation used by NewTreeItemComputation; it ignores its unit argument and yields the
  /// stored computation2.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnSavedComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnSavedComputation(Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2)
    {
      this.computation2 = computation2;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      return this.computation2;
    }
  }
  /// <summary>
  /// Bind that NewTreeItemComputation uses to order its margin step before TabbleNodeComputation.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AsyncBindThree : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncBindThree(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<System.Windows.Controls.TreeViewItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// First stage after the maybeCanc wait: creates the TreeViewItem, subscribes two handlers and
  /// sets a left margin for three special tabbles taken from uid. It then continues into
  /// TabbleNodeComputation with the new item.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NewTreeItemComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc;
    public Tabbles_decl.initTabbleElementData dat;
    public Tabbles_decl.phTabble ak;
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent;
    public Tabbles_decl.labParentsForMoving labParent;
    public Misc.whereToInsertNewTreeViewItem whereToInsert;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.IFilePanelExplorer fp;
    /// <summary>
    /// Element produced by the computation awaited in ElementBind; later stages carry it untouched
    /// to ConfigureTreeItem.
    /// </summary>
    public System.Windows.FrameworkElement ball;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NewTreeItemComputation(Tabbles_decl.suggestedTabblesComputationResult sugg, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc, Tabbles_decl.initTabbleElementData dat, Tabbles_decl.phTabble ak, Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent, Tabbles_decl.labParentsForMoving labParent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, TaggerLibCSharp.IFilePanelExplorer fp, System.Windows.FrameworkElement ball)
    {
      this.sugg = sugg;
      this.maybeCanc = maybeCanc;
      this.dat = dat;
      this.ak = ak;
      this.parent = parent;
      this.labParent = labParent;
      this.whereToInsert = whereToInsert;
      this.uid = uid;
      this.fp = fp;
      this.ball = ball;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(Microsoft.FSharp.Core.Unit _arg171)
    {
      // A fresh item is made on every run of this stage, so each execution of the workflow yields
      // a new TreeViewItem.
      System.Windows.Controls.TreeViewItem tvi = new System.Windows.Controls.TreeViewItem();
      // Display mode lays text out with GDI-compatible metrics; it is set on the item so that
      // content added later inherits it.
      tvi.SetValue(System.Windows.Media.TextOptions.TextFormattingModeProperty, (object) System.Windows.Media.TextFormattingMode.Display);
      // Hand cursor for the whole item area, including the content the later stages attach.
      tvi.Cursor = System.Windows.Input.Cursors.Hand;
      // CreateEvent builds an event from an add closure and a remove closure over tvi plus a
      // delegate factory. AddHandler calls the add closure with a handler that captures ak and
      // uid, so the subscription targets this item.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new mainRec.ItemEnterHandler(tvi), new mainRec.ItemLeaveHandler(tvi), mainRec.HandlerFactory2.Instance).AddHandler(new System.Windows.RoutedEventHandler(new mainRec.ItemClickHandler(this.ak, this.uid).Invoke));
      // Second subscription, built the same way with its own add, remove and handler closures,
      // again capturing ak and uid.
      Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.RoutedEventHandler, System.Windows.RoutedEventArgs>(new mainRec.ItemSelectHandler(tvi), new mainRec.ItemDeselectHandler(tvi), mainRec.SecondaryHandlerFactory.Instance).AddHandler(new System.Windows.RoutedEventHandler(new mainRec.ItemSecondaryHandler(this.ak, this.uid).Invoke));
      // The local ak holds each special tabble in turn, while this.ak stays the tabble being
      // shown.
      Tabbles_decl.phTabble ak = this.uid.udWorkspaceTabble;
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> fsharpAsync;
      // The comparison uses F# generic structural equality, so tabbles match by value and not by
      // reference.
      if (this.ak.Equals((object) ak, LanguagePrimitives.GenericEqualityComparer))
      {
        // Workspace and computer tabbles get a left margin of 14, favorites gets 8 and any other
        // tabble gets none; the checks run in that order, so the first match wins.
        SetItemLeftMargin(tvi, 14.0);
        fsharpAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        ak = this.uid.udComputerTabble;
        if (this.ak.Equals((object) ak, LanguagePrimitives.GenericEqualityComparer))
        {
          SetItemLeftMargin(tvi, 14.0);
          fsharpAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          ak = this.uid.udFavoritesTabble;
          if (this.ak.Equals((object) ak, LanguagePrimitives.GenericEqualityComparer))
          {
            SetItemLeftMargin(tvi, 8.0);
            fsharpAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else
            fsharpAsync = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
      // Every branch produces Zero, so this bind only fixes the order of the margin side effects
      // against the next stage.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = fsharpAsync;
      // The new tvi is captured here, and this is the only place it enters the later stages.
      Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.TabbleNodeComputation(this.sugg, this.maybeCanc, this.dat, this.ak, this.parent, this.labParent, this.whereToInsert, this.uid, this.fp, this.ball, tvi));
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> part2 = (FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.ReturnSavedComputation(computation2);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.AsyncBindThree(computation, part2));
    }
  }
  /// <summary>
  /// Awaits maybeCanc before running the binder, so the item is built only after that unit async
  /// completes; a cancellation or exception from it ends the workflow without creating an item.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CancellableBind : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>
  {
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CancellableBind(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> binder)
    {
      this.maybeCanc = maybeCanc;
      this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<System.Windows.Controls.TreeViewItem, Microsoft.FSharp.Core.Unit>(ctxt, this.maybeCanc, this.binder);
    }
  }
  /// <summary>
  /// Continuation for the element async: it receives the FrameworkElement and returns the async
  /// that awaits maybeCanc and then builds the item.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ElementToItemFunc : FSharpFunc<System.Windows.FrameworkElement, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>
  {
    public Tabbles_decl.suggestedTabblesComputationResult sugg;
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc;
    public Tabbles_decl.initTabbleElementData dat;
    /// <summary>
    /// Tabble being displayed; the first stage compares it with the workspace, computer and
    /// favorites tabbles of uid.
    /// </summary>
    public Tabbles_decl.phTabble ak;
    public Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent;
    public Tabbles_decl.labParentsForMoving labParent;
    public Misc.whereToInsertNewTreeViewItem whereToInsert;
    public Tabbles_decl.userData uid;
    public TaggerLibCSharp.IFilePanelExplorer fp;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ElementToItemFunc(Tabbles_decl.suggestedTabblesComputationResult sugg, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> maybeCanc, Tabbles_decl.initTabbleElementData dat, Tabbles_decl.phTabble ak, Microsoft.FSharp.Core.FSharpOption<System.Windows.Controls.TreeViewItem> parent, Tabbles_decl.labParentsForMoving labParent, Misc.whereToInsertNewTreeViewItem whereToInsert, Tabbles_decl.userData uid, TaggerLibCSharp.IFilePanelExplorer fp)
    {
      this.sugg = sugg;
      this.maybeCanc = maybeCanc;
      this.dat = dat;
      this.ak = ak;
      this.parent = parent;
      this.labParent = labParent;
      this.whereToInsert = whereToInsert;
      this.uid = uid;
      this.fp = fp;
    }
    /// <summary>
    /// The element arrives as ball and is captured together with the values this closure already
    /// holds.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem> Invoke(System.Windows.FrameworkElement ball)
    {
      FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> binder = (FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>>) new mainRec.NewTreeItemComputation(this.sugg, this.maybeCanc, this.dat, this.ak, this.parent, this.labParent, this.whereToInsert, this.uid, this.fp, ball);
      // The returned async does nothing until it runs; then maybeCanc completes before
      // NewTreeItemComputation starts.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.Windows.Controls.TreeViewItem>((FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>) new mainRec.CancellableBind(this.maybeCanc, binder));
    }
  }
  /// <summary>
  /// Entry bind of the chain: runs the FrameworkElement computation and passes its result to
  /// binder, such as ElementToItemFunc.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ElementBind : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<System.Windows.FrameworkElement> computation;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<System.Windows.FrameworkElement, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> binder;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ElementBind(Microsoft.FSharp.Control.FSharpAsync<System.Windows.FrameworkElement> computation, FSharpFunc<System.Windows.FrameworkElement, Microsoft.FSharp.Control.FSharpAsync<System.Windows.Controls.TreeViewItem>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<System.Windows.Controls.TreeViewItem> ctxt)
    {
      // An error or cancellation from computation goes straight to ctxt, and binder is never
      // invoked.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<System.Windows.Controls.TreeViewItem, System.Windows.FrameworkElement>(ctxt, this.computation, this.binder);
    }
  }
}

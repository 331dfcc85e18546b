/*
 * Builds a context menu for a selection of items in stages, each one an F# async continuation
 * object that adds its items to the shared ItemsControl and then passes the control, the
 * selection, the panel and the user data to the next stage. The stages run in this order:
 * LocateExplorerMenuBuilder, LocateTabblesMenuBuilder, FileMenuBuilder, then DelayedMenuBody. Each
 * Invoke returns MakeAsync over a BindStep whose first computation is Zero and whose continuation
 * is a ReturnComputation holding a Delay of the next stage. The next stage's items are added only
 * when the returned async actually runs, so the menu fills in stage order. An item one stage
 * creates is handed to the next stage, which adds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit3{
  internal sealed partial class FileMenuBuilder : FSharpFunc<Unit,FSharpAsync<Unit>>{
    /// <summary>
    /// Adds the item it was given, then a separator, cut and copy for any selection, and paste and
    /// create-shortcut only for a single folder. It then continues to DelayedMenuBody through the
    /// same Zero, Delay and bind chain.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar){
      cmToplevel.Items.Add(LeadingItem);
      cmToplevel.Items.Add(new Separator());
      var m_cut = new MenuItem();
      m_cut.Header = sd(TaggerLibCSharp.Resource1.cut);
      m_cut.InputGestureText = "CTRL+X";
      cmToplevel.Items.Add(m_cut);
      // The cut and copy handlers capture the selection as it was when the menu was built, not the
      // selection at click time.
      m_cut.Click += new RoutedEventHandler(new CopyCtsEnabledHandler(Selection).Invoke);
      var m_copy = new MenuItem();
      m_copy.Header = sd(TaggerLibCSharp.Resource1.copy);
      m_copy.InputGestureText = "CTRL+C";
      cmToplevel.Items.Add(m_copy);
      m_copy.Click += new RoutedEventHandler(new CopyClickInvoker(Selection).Invoke);
      // Single-item test: for Selection [f] the tail is the empty list, which is non-null, and
      // that empty list's own tail is null, so it passes. [f; g] fails because its tail [g] has a
      // non-null tail, and an empty selection fails the first check.
      if(Selection.TailOrNull!=null && Selection.HeadOrDefault is Tabbles_decl.ctInDbFormat.CtFile && Selection.TailOrNull.TailOrNull==null){
        var ctfile = (Tabbles_decl.ctInDbFormat.CtFile)Selection.HeadOrDefault;
        Tabbles_decl.fileInDbFormat file = ctfile.Item;
        // Paste and shortcut need a target folder, so a single ordinary file gets neither item.
        if(file.fiIsDir){
          var m_cu_paste = new MenuItem();
          m_cu_paste.Header = sd(TaggerLibCSharp.Resource1.paste);
          m_cu_paste.InputGestureText = "CTRL+V";
          cmToplevel.Items.Add(m_cu_paste);
          m_cu_paste.Click += new RoutedEventHandler(new FileClipboardPasteHandler(file).Invoke);
          var m_shortc = new MenuItem();
          m_shortc.Header = sd(TaggerLibCSharp.Resource1.createShortcutToFolderShort);
          cmToplevel.Items.Add(m_shortc);
          m_shortc.Click += new RoutedEventHandler(new ShortcutClickInvoker(FilePanel,uid,file).Invoke);
        }
      }
      // Zero completes at once, and the bind then runs the delayed DelayedMenuBody, which
      // continues the menu after these items.
      FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DelayedMenuBody(cmToplevel,Selection,FilePanel,uid));
      FSharpFunc<Unit,FSharpAsync<Unit>> part2 = new DelayedAsyncWrapper(rest);
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncStart(first,part2));
    }
  }

  /// <summary>
  /// Continuation for the bind's second step: it ignores the unit result of the first computation
  /// and returns the stored delayed stage.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation4 : FSharpFunc<Unit,FSharpAsync<Unit>>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputation4(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 in the given activation context, then passes its unit result to part2 and
  /// continues with the async that part2 returns.
  /// </summary>
  [Serializable]
  internal sealed class BindStep2 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindStep2(FSharpAsync<Unit> computation1,FSharpFunc<Unit,FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit,Unit>(ctxt,this.computation1,this.part2);
    }
  }

  /// <summary>
  /// Third stage of the menu: adds the explorer-locate item it was given, then builds the
  /// locate-in-Tabbles item and hands it to FileMenuBuilder.
  /// </summary>
  [Serializable]
  internal sealed class LocateTabblesMenuBuilder : FSharpFunc<Unit,FSharpAsync<Unit>>{
    public System.Windows.Controls.ItemsControl cmToplevel;
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public wnd_file_panel fp;
    public Tabbles_decl.userData uid;
    public System.Windows.Controls.MenuItem m_locate;
    [System.Diagnostics.DebuggerNonUserCode]
    internal LocateTabblesMenuBuilder(System.Windows.Controls.ItemsControl cmToplevel,FSharpList<Tabbles_decl.ctInDbFormat> cts,wnd_file_panel fp,Tabbles_decl.userData uid,System.Windows.Controls.MenuItem m_locate) {
      this.cmToplevel = cmToplevel;
      this.cts = cts;
      this.fp = fp;
      this.uid = uid;
      this.m_locate = m_locate;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The explorer-locate item gets its click handler here rather than in the stage that built
      // it, and it is added before anything else in this stage.
      this.m_locate.Click += new RoutedEventHandler(new FileActionClickHandler2(uid).Invoke);
      cmToplevel.Items.Add(m_locate);
      var m_locate_in_tabbles = new MenuItem();
      string filters = sd(TaggerLibCSharp.Resource1.locateInTabbles);
      m_locate_in_tabbles.ToolTip = sd(TaggerLibCSharp.Resource1.openco);
      m_locate_in_tabbles.Header = filters;
      // Only a one-element selection can be located in Tabbles. For example, [f] passes this test,
      // while [f; g] goes to the else branch and the item is disabled.
      if(cts.TailOrNull!=null && cts.TailOrNull.TailOrNull==null){
        Tabbles_decl.ctInDbFormat ctfile = cts.HeadOrDefault;
        // For a single item that is a CtFile and not a CtGen, a locate command is stored in Tag
        // and the click handler is attached. Any other single item leaves the menu item enabled,
        // with neither a Tag nor a handler.
        if(!(ctfile is Tabbles_decl.ctInDbFormat.CtGen) && ctfile is Tabbles_decl.ctInDbFormat.CtFile){
          Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)ctfile).Item;
          m_locate_in_tabbles.Tag = new Misc.command3(fp,Misc.command2.NewC2_locate_in_tabbles(file));
          m_locate_in_tabbles.Click += new RoutedEventHandler(new FileActionClickHandler3(uid).Invoke);
        }
      }
      else{
        m_locate_in_tabbles.IsEnabled = false;
      }
      FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The new item is not added here; it is passed to FileMenuBuilder, which places it at the
      // start of its own items.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FileMenuBuilder(cmToplevel,cts,fp,uid,m_locate_in_tabbles));
      FSharpFunc<Unit,FSharpAsync<Unit>> part2 = new ReturnComputation4(rest);
      return AsyncPrimitives.MakeAsync<Unit>(new BindStep2(first,part2));
    }
  }

  /// <summary>
  /// Same role as ReturnComputation4, but for the bind that follows the LocateExplorerMenuBuilder
  /// stage.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputationTwo : FSharpFunc<Unit,FSharpAsync<Unit>>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputationTwo(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return this.computation2;
    }
  }

  /// <summary>
  /// Same bind as BindStep2, used by LocateExplorerMenuBuilder to continue into
  /// LocateTabblesMenuBuilder.
  /// </summary>
  [Serializable]
  internal sealed class BindStepTwo : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindStepTwo(FSharpAsync<Unit> computation1,FSharpFunc<Unit,FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit,Unit>(ctxt,this.computation1,this.part2);
    }
  }

  /// <summary>
  /// Second stage of the menu: adds the item it was given, then tag, untag, apply-rules, the
  /// optional create-tags-from-folders item and a separator. It also builds the explorer-locate
  /// item, which the next stage adds.
  /// </summary>
  [Serializable]
  internal sealed class LocateExplorerMenuBuilder : FSharpFunc<Unit,FSharpAsync<Unit>>{
    public System.Windows.Controls.ItemsControl cmToplevel;
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public wnd_file_panel fp;
    public Tabbles_decl.userData uid;
    public System.Windows.Controls.MenuItem miCom;
    [System.Diagnostics.DebuggerNonUserCode]
    internal LocateExplorerMenuBuilder(System.Windows.Controls.ItemsControl cmToplevel,FSharpList<Tabbles_decl.ctInDbFormat> cts,wnd_file_panel fp,Tabbles_decl.userData uid,System.Windows.Controls.MenuItem miCom) {
      this.cmToplevel = cmToplevel;
      this.cts = cts;
      this.fp = fp;
      this.uid = uid;
      this.miCom = miCom;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The item passed in is always placed ahead of the tagging commands.
      cmToplevel.Items.Add(miCom);
      // Tag and untag open the quick-tag window for the selected items.
      var m_tag = new MenuItem{ Header = sd(TaggerLibCSharp.Resource1.tagVerb2), Tag = new Misc.command3(fp,new Misc.command2.C2_special_attach_tabbles_to_cts(cts)) };
      m_tag.Click += new RoutedEventHandler(new FileActionClickHandler2(uid).Invoke);
      cmToplevel.Items.Add(m_tag);
      var m_untag = new MenuItem{ Header = sd(TaggerLibCSharp.Resource1.untag), Tag = new Misc.command3(fp,new Misc.command2.C2_special_detach_tabbles_from_cts(cts)) };
      m_untag.Click += new RoutedEventHandler(new FileActionClickHandler2(uid).Invoke);
      cmToplevel.Items.Add(m_untag);
      // Applying the tagging rules takes the selection as it is; uiAutoTagCtsAndPopup tells the
      // user when it is not a single folder.
      var m_rules = new MenuItem{ Header = "Apply the tagging rules" };
      // The rules command starts its async immediately on the click's thread. Exceptions other
      // than cancellation are caught by the catchAsyncExcAndShowCrashExceptCanceled wrapper.
      m_rules.Click += (s, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(mainRec.uiAutoTagCtsAndPopup(cts, uid)), null);
      cmToplevel.Items.Add(m_rules);
      // For folders: a tag named as each folder is created and the folder tagged with it.
      if(!cts.IsEmpty && ListModule.ForAll(FSharpFunc<Tabbles_decl.ctInDbFormat,bool>.FromConverter(ct => ct is Tabbles_decl.ctInDbFormat.CtFile f && f.Item.fiIsDir), cts)){
        var m_autoCreate = new MenuItem{ Header = "Create tags from the folders' names" };
        m_autoCreate.Click += new RoutedEventHandler(new AutoCreateTagsClickHandler(cts,fp,uid).Invoke);
        cmToplevel.Items.Add(m_autoCreate);
      }
      cmToplevel.Items.Add(new Separator());
      var m_locate_file_in_explorer = new MenuItem();
      // Same single-element test as elsewhere, and the one item must also be a CtFile. This covers
      // both files and folders.
      bool singleFile = cts.TailOrNull!=null && cts.HeadOrDefault is Tabbles_decl.ctInDbFormat.CtFile && cts.TailOrNull.TailOrNull==null;
      var filters = sd(TaggerLibCSharp.Resource1.locatewe);
      m_locate_file_in_explorer.Header = filters;
      // The item is disabled unless exactly one file is selected, and its Tag is set only in that
      // case. Its click handler is attached by LocateTabblesMenuBuilder.
      m_locate_file_in_explorer.IsEnabled = singleFile;
      if(singleFile){
        Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)cts.HeadOrDefault).Item;
        m_locate_file_in_explorer.Tag = new Misc.command3(fp,Misc.command2.NewC2_locate_in_explorer(file));
      }
      FSharpAsync<Unit> first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The explorer-locate item goes to the next stage without being added, so it appears after
      // the separator added above.
      FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateTabblesMenuBuilder(cmToplevel,cts,fp,uid,m_locate_file_in_explorer));
      FSharpFunc<Unit,FSharpAsync<Unit>> part2 = new ReturnComputationTwo(rest);
      return AsyncPrimitives.MakeAsync<Unit>(new BindStepTwo(first,part2));
    }
  }

  /// <summary>
  /// Continuation that ignores its unit argument and returns the stored computation as the second
  /// half of a bind.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputationThree : FSharpFunc<Unit,FSharpAsync<Unit>>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputationThree(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return this.computation2;
    }
  }

  /// <summary>
  /// Binds computation1 to part2 in the caller's activation context, in the same way as the other
  /// BindStep classes.
  /// </summary>
  [Serializable]
  internal sealed class BindStepThree : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BindStepThree(FSharpAsync<Unit> computation1,FSharpFunc<Unit,FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit,Unit>(ctxt,this.computation1,this.part2);
    }
  }

  [Serializable]
  internal sealed partial class ExplorerMenuState : FSharpFunc<Unit,FSharpAsync<Unit>>{
    /// <summary>
    /// Holds the same five values that LocateExplorerMenuBuilder's constructor takes, in the same
    /// order: the menu control, the selection, the panel, the user data and an extra menu item.
    /// </summary>
    public System.Windows.Controls.ItemsControl cmToplevel;
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public wnd_file_panel fp;
    public Tabbles_decl.userData uid;
    public System.Windows.Controls.MenuItem miCom;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ExplorerMenuState(System.Windows.Controls.ItemsControl cmToplevel,FSharpList<Tabbles_decl.ctInDbFormat> cts,wnd_file_panel fp,Tabbles_decl.userData uid,System.Windows.Controls.MenuItem miCom) {
      this.cmToplevel = cmToplevel;
      this.cts = cts;
      this.fp = fp;
      this.uid = uid;
      this.miCom = miCom;
    }
  }
}

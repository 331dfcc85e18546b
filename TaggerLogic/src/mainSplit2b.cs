/*
 * Exposes three replaceable function slots held in Caching.MainSplit2bStartup, plus the async
 * operations, error handlers and image builders used around the file panel. Most public operations
 * wrap a body object in DefaultAsyncBuilder.Delay, so calling them only builds an async value and
 * nothing runs until a caller starts or awaits it. The exception helpers sort failures by type:
 * some end in an empty async, sometimes after an error popup, and every other exception is
 * rethrown with its original stack trace. CreateTabbleImage picks a small WPF control by tabble
 * kind, renders it to an Image and attaches that image to the caller's grid. showCommentDialog
 * opens a modal comment window owned by the file panel.
 */
using System;
using Microsoft.FSharp.Core;


public static partial class mainSplit2b {
  /// <summary>
  /// Returns the shared ref cell itself, since FSharpRef is a class, so assigning its Value is seen
  /// by every reader of this property. While the cell holds None, no handler is installed and
  /// callers must check the option before invoking the curried function of conversions, tabbles and
  /// user data.
  /// </summary>
  public static FSharpRef<FSharpOption<FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble>, FSharpFunc<Tabbles_decl.userData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>> gonCtsDroppedOnAtomsOrVicev {
    get {
      return Caching.MainSplit2bStartup.onCtsDroppedOnAtomsOrViceVersa;
    }
  }
  
  /// <summary>
  /// Curried slot that takes a tabble, its move parents, the target canvas, a flag, an optional
  /// file panel, user data and init data, and asynchronously yields the created TabbleControl. The
  /// option must be unwrapped before use, because None means no factory has been assigned.
  /// </summary>
  public static FSharpRef<FSharpOption<FSharpFunc<Tabbles_decl.phTabble, FSharpFunc<Tabbles_decl.labParentsForMoving, FSharpFunc<Tabbles_decl.what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpFunc<Tabbles_decl.initTabbleElementData, Microsoft.FSharp.Control.FSharpAsync<TaggerLibCSharp.TabbleControl>>>>>>>>>> gUiCreateTabbleElementOfAk {
    get {
      return Caching.MainSplit2bStartup.uiCreateTabbleElementOfAk;
    }
  }
  
  /// <summary>
  /// Slot for the file-panel rebuild routine, taking a rebuild option, a flag, the panel and an
  /// optional item to highlight. animateAddressBarAndRebuildFileWindow and similar callers can only
  /// rebuild once Some function is stored here.
  /// </summary>
  public static FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<TaggerLibCSharp.wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>>>>> gRebuildFilePanel {
    get {
      return Caching.MainSplit2bStartup.rebuildFilePanel;
    }
  }
  
  /// <summary>
  /// SeqModule.Exists stops at the first entry of fp.ats that the matcher built for ab accepts, so
  /// an empty ats always gives false.
  /// </summary>
  internal static bool HasActiveTabbleForBlock(TaggerLibCSharp.wnd_file_panel fp, TaggerLibCSharp.atb_block ab) {
    return Microsoft.FSharp.Collections.SeqModule.Exists<Tabbles_decl.activeTabbleAndData>(new mainSplit2b.TabbleInBlockMatcher(ab), fp.ats);
  }
  
  /// <summary>
  /// The body object captures all six arguments, and Delay runs it only when the returned async
  /// starts. Starting the same async twice therefore runs the animation twice. posCheAveva_coordFp
  /// may be None, and the body decides what a missing start point means.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> AnimateTabbleIntoPanel(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, System.Windows.Duration durata_animaz, FSharpOption<System.Windows.Point> posCheAveva_coordFp, TaggerLibCSharp.TabbleControl tc, TaggerLibCSharp.atb_block ab) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.MoveFileWindowBody(fp, uid, durata_animaz, posCheAveva_coordFp, tc, ab));
  }
  
  /// <summary>
  /// Same deferred pattern as AnimateTabbleIntoPanel, but only for the address-bar block ab, with
  /// no control and no start position.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> AnimateAddressBarBlock(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, System.Windows.Duration durata_animaz, TaggerLibCSharp.atb_block ab) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.AtbBlockRevealStep(fp, uid, durata_animaz, ab));
  }
  
  /// <summary>
  /// ctToHighlight is passed through unchanged to the body, and None is a valid value that the body
  /// handles.
  /// </summary>
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> animateAddressBarAndRebuildFileWindow(TaggerLibCSharp.wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.AnimateAddressBarAndRebuildBody(fp, ctToHighlight, uid));
  }
  
  /// <summary>
  /// wndParent is captured for the body, and no resync work happens before the returned async is
  /// started.
  /// </summary>
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> resyncXmlDb(System.Windows.Window wndParent) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.ResyncXmlDbBody(wndParent));
  }
  
  /// <summary>
  /// Maps a failure to an outcome. DiskDetached shows an error popup and then completes with unit.
  /// FileNotFoundException and COMException complete with unit and show nothing. Any other
  /// exception propagates.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> HandleFileSystemException(System.Exception ex) {
    if (ex is Misc.DiskDetached) {
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), Tabbles_decl.sd(TaggerLibCSharp.Resource1.diskDetachedOperationNotCompleted), Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.DiskDetachedPopupHandler.Instance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (ex is System.IO.FileNotFoundException) {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (ex is System.Runtime.InteropServices.COMException) {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Capture(ex).Throw() rethrows with the original stack trace kept, unlike throw ex. Throw
    // never returns, so the null below only gives this path a return value.
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }
  
  /// <summary>
  /// A narrower variant of HandleFileSystemException with no DiskDetached branch. Only the two
  /// listed types are swallowed silently, and everything else is rethrown unchanged.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> IgnoreMissingFileOrComError(System.Exception ex) {
    if (ex is System.IO.FileNotFoundException) {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    if (ex is System.Runtime.InteropServices.COMException) {
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }
  
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> pasteFilesToDir(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.PasteFilesToDirBody(filesSrc, dir_dest, copy));
  }
  
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> enterDirectory(string dirFullPath, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Point> mousePosFp, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.EnterDirectoryBody(dirFullPath, fp, mousePosFp, uid));
  }
  
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> remove_tabbles_from_atb(bool resetFilter, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTabble> aks, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.RemoveTabblesFromAtbBody(resetFilter, aks, fp, uid));
  }
  
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> createComboSearchFp(bool resetTextFilter, Microsoft.FSharp.Collections.FSharpList<Misc.AkaEntry> akas, bool save_undo_info, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.CreateComboSearchBody(resetTextFilter, akas, save_undo_info, fp, uid));
  }
  
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> left_mouse_clicked_on_some_part_of_tabble_compact(TaggerLibCSharp.ISelectableTabble ist, System.Windows.Input.MouseButtonEventArgs ea, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.MouseDownContext(ist, ea, fp, uid));
  }
  
  /// <summary>
  /// A Win32Exception has its own Message shown under the localized error title, and the method
  /// completes with unit. Any other exception type is rethrown with its stack intact.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ShowWin32ErrorPopup(System.Exception ex) {
    var matchValue = (ex as System.ComponentModel.Win32Exception);
    if (matchValue != null) {
      var w = matchValue;
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), w.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.Win32ErrorPopupHandler.Instance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    else {
      System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
      return null;
    }
  }
  
  /// <summary>
  /// Win32Exception is tested before FileNotFoundException, and the two types are unrelated, so
  /// each reaches its own branch. The first popup appends " HERE" to the localized title, while the
  /// second uses a literal type name as its title. Each branch passes a different handler instance.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ShowFileErrorPopup(System.Exception ex) {
    var w = (ex as System.ComponentModel.Win32Exception);
    if (w != null) {
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error) + " HERE", w.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.Win32FileNotFoundPopupHandler.Instance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    var nfe = (ex as System.IO.FileNotFoundException);
    if (nfe != null) {
      popup.showPopup3("FileNotFoundException", nfe.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.FileNotFoundPopupHandler.Instance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }
  
  /// <summary>
  /// Behaves exactly like ShowWin32ErrorPopup except for the popup handler passed,
  /// Win32ErrorDialogHandler here.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> ShowNativeErrorPopup(System.Exception ex) {
    var matchValue = (ex as System.ComponentModel.Win32Exception);
    if (matchValue != null) {
      var w = matchValue;
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), w.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.Win32ErrorDialogHandler.Instance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    else {
      System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
      return null;
    }
  }
  
  /// <summary>
  /// The shadow-files dialog function is passed in rather than looked up, so the body can call it
  /// with the files it finds. mea is None when there is no mouse event, for example when the call
  /// does not come from a click.
  /// </summary>
  public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> doubleClickedIfi(TaggerLibCSharp.i_file_item ifi, TaggerLibCSharp.wnd_file_panel fp, FSharpOption<System.Windows.Input.MouseButtonEventArgs> mea, FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> showDialogWhichDisplaysAndSolvesShadowFiles, Tabbles_decl.userData uid) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.DoubleClickedIfiBody(ifi, fp, mea, showDialogWhichDisplaysAndSolvesShadowFiles, uid));
  }
  
  /// <summary>
  /// Returns a curried function of two doubles that builds an Image from fp, ak and ball, so the
  /// size can be supplied later.
  /// </summary>
  internal static FSharpFunc<double, FSharpFunc<double, System.Windows.Controls.Image>> CreateTabbleImageFactory(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.phTabble ak, System.Windows.UIElement ball) {
    return new mainSplit2b.TabbleImageBuilder(fp, ak, ball);
  }
  
  /// <summary>
  /// Only two tabble shapes are accepted. A PhysicalWhereCase must carry PtwExtensionIs, or fail2
  /// is called with the "not supported" message. Any other ak is cast straight to PhysicalSetCase,
  /// so callers must pass only these two cases, or the cast throws InvalidCastException. Each
  /// created image is added to but.gr before it is returned. Because a WPF element can have only
  /// one parent, the caller must not add it to another panel.
  /// </summary>
  internal static System.Windows.Controls.Image CreateTabbleImage(TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.userData uid, Tabbles_decl.phTabble ak, Tabbles_decl.color text_color, TaggerLibCSharp.tabble_text_for_file_item but, Microsoft.FSharp.Core.Unit unit) {
    var matches = (ak as Tabbles_decl.phTabble.PhysicalWhereCase);
    if (matches != null) {
      var extension = (matches.Item as Tabbles_decl.physicalTabbleWhere.PtwExtensionIs);
      if (extension == null) {
        return Tabbles_decl.fail2<System.Windows.Controls.Image>("tabble type not supported under file");
      }
      // A file extension gets a 16x16 square filled with text_color. Other logical file types get
      // a folder nucleus coloured from uid.udColorGeneric instead.
      if (extension.Item is Tabbles_decl.logicalFileType.LftFile) {
        TaggerLibCSharp.ucTabbleSquare square = new TaggerLibCSharp.ucTabbleSquare();
        square.rect.Fill = new System.Windows.Media.SolidColorBrush(Tabbles_decl.windowsColorOfColor(text_color));
        // InvokeFast applies the curried builder to the control and the two sizes in one call,
        // rendering the square at width 16 and height 16.
        var squareImg = Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTabbleSquare, double>.InvokeFast<double, System.Windows.Controls.Image>(new mainSplit2b.TabbleImageSquareBuilder(fp, ak), square, 16, 16);
        but.gr.Children.Add(squareImg);
        return squareImg;
      }
      else {
        var folderNucleus = new TaggerLibCSharp.ucTabbleNucleusFolder();
        folderNucleus.itnSelected = false;
        var genericColor = uid.udColorGeneric;
        folderNucleus.itnColor = Tabbles_decl.windowsColorOfColor(genericColor);
        // The folder nucleus is rendered at 100x100, and Stretch.Uniform then lets the grid scale
        // it down while keeping its aspect ratio.
        var folderImg = Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTabbleNucleusFolder, double>.InvokeFast<double, System.Windows.Controls.Image>(new mainSplit2b.TabbleImageFolderBuilder(fp, ak), folderNucleus, 100, 100);
        folderImg.Stretch = System.Windows.Media.Stretch.Uniform;
        but.gr.Children.Add(folderImg);
        return folderImg;
      }
    }
    var pts = ((Tabbles_decl.phTabble.PhysicalSetCase)ak);
    // Dispatches on the union tag of the set kind. Tag 0 draws a ball, tag 2 draws a round
    // nucleus, and tag 1 or any other tag goes to fail2.
    switch (pts.Item.Tag) {
      case 0: {
        var ball = new TaggerLibCSharp.ucTabbleBall();
        // The ball's number label is collapsed, so only the coloured circle appears in the 16x16
        // image.
        ball.lblNumber.Visibility = System.Windows.Visibility.Collapsed;
        ball.circle.Fill = new System.Windows.Media.SolidColorBrush(Tabbles_decl.windowsColorOfColor(text_color));
        var ballImg = Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTabbleBall, double>.InvokeFast<double, System.Windows.Controls.Image>(new mainSplit2b.TabbleImageBallBuilder(fp, ak), ball, 16, 16);
        but.gr.Children.Add(ballImg);
        return ballImg;
      }
      case 2: {
        var nucleus = new TaggerLibCSharp.ucTabbleNucleusRound();
        nucleus.itnHandVisible = false;
        // Scaling both axes by 0.15 shrinks the whole nucleus to fit a 16x16 render. The hand and
        // short-text parts are hidden so that only the coloured shape and icon remain.
        nucleus.itnLayoutTransformScaleWholeNucleus.ScaleX = 0.15;
        nucleus.itnLayoutTransformScaleWholeNucleus.ScaleY = 0.15;
        nucleus.itnSelected = false;
        nucleus.gridShortText.Visibility = System.Windows.Visibility.Collapsed;
        nucleus.itnColor = Tabbles_decl.windowsColorOfColor(text_color);
        var brush = new System.Windows.Media.ImageBrush(Globals.gIconInternetSmall);
        // Freezing the ImageBrush makes it read-only, which WPF needs before a brush can be used
        // across threads, and it also lowers change-tracking cost.
        brush.Freeze();
        nucleus.itnBrushIcon = brush;
        var img = Microsoft.FSharp.Core.FSharpFunc<TaggerLibCSharp.ucTabbleNucleusRound, double>.InvokeFast<double, System.Windows.Controls.Image>(new mainSplit2b.TabbleImageRoundBuilder(fp, ak), nucleus, 16, 16);
        but.gr.Children.Add(img);
        return img;
      }
      default:
        return Tabbles_decl.fail2<System.Windows.Controls.Image>("tabble type not supported under file");
    }
  }
  
  public static Microsoft.FSharp.Collections.FSharpList<TaggerLibCSharp.ISelectableTabble> createTextTabbles(Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt> aksDaMet, TaggerLibCSharp.wnd_file_panel fp, Tabbles_decl.ctInDbFormat ct0, Tabbles_decl.userData uid) {
    // ListModule.Map keeps the input order and length, one ISelectableTabble per entry, so an
    // empty aksDaMet gives an empty list. fp, ct0 and uid are shared by every mapped item.
    return Microsoft.FSharp.Collections.ListModule.Map<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt, TaggerLibCSharp.ISelectableTabble>(new mainSplit2b.TextTabbleMapper(fp, ct0, uid), aksDaMet);
  }
  
  /// <summary>
  /// The window is fully set up before ShowDialog, which blocks until the user closes it. The owner
  /// must be set for CenterOwner to place the window over fp.
  /// </summary>
  public static void showCommentDialog(Tabbles_decl.ctInDbFormat ct2, TaggerLibCSharp.wnd_file_panel fp) {
    var uid = Misc.getUid();
    TaggerLibCSharp.wndComments wnd = new TaggerLibCSharp.wndComments();
    Misc.setOwnerSafe(wnd, fp);
    // In CreateEvent, the first two objects act as the add and remove functions for wnd's key
    // event, and the third turns a handler into a KeyEventHandler. AddHandler then subscribes
    // CommentsKeyEventInvoker.Invoke bound to this wnd.
    Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<System.Windows.Input.KeyEventHandler, System.Windows.Input.KeyEventArgs>(new mainSplit2b.CommentsKeyDownHandler(wnd), new mainSplit2b.CommentsKeyUpHandler(wnd), mainSplit2b.CommentsKeyEventFactory.Instance).AddHandler(new System.Windows.Input.KeyEventHandler(new mainSplit2b.CommentsKeyEventInvoker(wnd).Invoke));
    wnd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
    // Binds the comment control to ct2 and passes wnd both as a window and as Some owner option.
    // This must happen before ShowDialog, because ShowDialog does not return until the window
    // closes.
    comments.initCommentsUserControl(wnd.uc, ct2, wnd, wnd, FSharpOption<System.Windows.Window>.Some(wnd), null);
    wnd.ShowDialog();
  }
  
  /// <summary>
  /// PathTooLongException derives from IOException, not ArgumentException, so the first check never
  /// hides the second. Both show their message and complete with unit, and any other type is
  /// rethrown.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> HandlePathError(System.Exception ex) {
    var w = (ex as System.ArgumentException);
    if (w != null) {
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), w.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.PathErrorPopupHandler.NoActionInstance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    var tooLong = (ex as System.IO.PathTooLongException);
    if (tooLong != null) {
      popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), tooLong.Message, Microsoft.FSharp.Collections.FSharpList<Tuple<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>.Empty, mainSplit2b.PathTooLongPopupHandler.NoActionInstance);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
    return null;
  }
  
  /// <summary>
  /// The trailing unit argument is not used. The mouse-button event args are captured for the
  /// drag-start body, which runs only when the async starts.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> HandleFileItemClick(TaggerLibCSharp.wnd_file_panel fp, TaggerLibCSharp.i_file_item ifi, System.Windows.Input.MouseButtonEventArgs ea, Microsoft.FSharp.Core.Unit unit) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.StartFileItemDragBody(fp, ifi, ea));
  }
  
  /// <summary>
  /// Mirrors HandleFileItemClick but builds the finishing body, and the unit argument is likewise
  /// ignored.
  /// </summary>
  internal static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> HandleFileItemDoubleClick(TaggerLibCSharp.wnd_file_panel fp, TaggerLibCSharp.i_file_item ifi, System.Windows.Input.MouseButtonEventArgs ea, Microsoft.FSharp.Core.Unit unit) {
    return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new mainSplit2b.FinishFileItemDragBody(fp, ifi, ea));
  }
}

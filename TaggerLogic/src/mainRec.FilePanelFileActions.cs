/*
 * Exposes file-panel actions as F# async computations. Each public entry point passes a step
 * object to DefaultAsyncBuilder.Delay, so no work happens until the returned async is started. Two
 * helpers turn a Win32Exception, and a third turns a FileNotFoundException, into an error popup;
 * any other exception is rethrown. Small FSharpFunc subclasses act as closures: predicates find
 * panels showing a tabble, PartitionPanelsByTabble removes those panels from the shared Misc.g_fps
 * list, and singletons close, disable or enable a panel. RenameTabbleAndRebuild chains three steps
 * through Bind objects: a tabble update, a rebuild of all file panels, then re-enabling the kept
 * panels.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;

public static partial class mainRec
{
    /// <summary>
    /// Calling this does nothing by itself. Delay runs the Invoke of SelectOrDeselectFileStep only
    /// when the returned async is started, and runs it again on every start, with all five
    /// arguments handed to that step unchanged.
    /// </summary>
    public static FSharpAsync<Unit> selectOrDeselectFile<g>(
        i_file_item ifi,
        wnd_file_panel fp,
        FSharpFunc<ContextMenu, FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpFunc<wnd_file_panel, FSharpFunc<g, FSharpFunc<FSharpFunc<Tabbles_decl.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>, FSharpAsync<Unit>>>>>> fillMenuWithTabblesOfCt,
        FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles,
        g uid)
        { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SelectOrDeselectFileStep<g>(ifi, fp, fillMenuWithTabblesOfCt, showDialogWhichDisplaysAndSolvesShadowFiles, uid)); }

    /// <summary>
    /// Deferred like the other entry points, so the menu opens only when the async is started.
    /// </summary>
    public static FSharpAsync<Unit> openFilePanelContextMenu(wnd_file_panel fp, Tabbles_decl.userData uid) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenFilePanelContextMenuStep(fp, uid)); }

    /// <summary>
    /// Variant that takes no panel. Compare locateFileInTabblesExistingWin, which is also given the
    /// panel fp.
    /// </summary>
    public static FSharpAsync<Unit> locateFileInTabblesNewWin(Tabbles_decl.fileInDbFormat fpath, Tabbles_decl.userData uid) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateFileNewWinStep(fpath, uid)); }

    public static FSharpAsync<Unit> locateFileInTabblesExistingWin(Tabbles_decl.fileInDbFormat fi, wnd_file_panel fp, Tabbles_decl.userData uid) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LocateFileExistingWinStep(fi, fp, uid)); }

    /// <summary>
    /// The result is either None or a panel paired with a flag. Both are computed by
    /// LookupPanelInCriticalSection from the given active tabbles when the async runs.
    /// </summary>
    public static FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> createNewFilePanelOrReuse(FSharpList<Tabbles_decl.activeTabbleAndData> ats, Tabbles_decl.userData uid) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Tuple<wnd_file_panel, bool>>>(new LookupPanelInCriticalSection(ats, uid)); }

    /// <summary>
    /// The sequence is handed to OpenInExplorer as is and is only used once the async is started.
    /// </summary>
    internal static FSharpAsync<Unit> ProcessFiles(IEnumerable<Tabbles_decl.fileInDbFormat> files) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OpenInExplorer(files)); }

    /// <summary>
    /// Shaped as an async exception handler. A Win32Exception becomes an error popup showing its
    /// Message, and the handler returns Zero, a completed unit async, so the surrounding workflow
    /// carries on.
    /// </summary>
    internal static FSharpAsync<Unit> HandleWin32ErrorPopup(Exception ex)
    {
      Win32Exception win32Exception = ex as Win32Exception;
      if (win32Exception != null)
      {
        Win32Exception source = win32Exception;
        popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), source.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoOpAsyncAlt.Instance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Capture followed by Throw rethrows the same exception and keeps its original stack trace,
      // which a plain throw of ex would reset.
      ExceptionDispatchInfo.Capture(ex).Throw();
      // Never reached, because Throw always throws. The return exists only to satisfy the declared
      // result type.
      return null;
    }

    /// <summary>
    /// Same as HandleWin32ErrorPopup, except that the last popup argument is NoActionAsync.Instance
    /// instead of NoOpAsyncAlt.Instance.
    /// </summary>
    internal static FSharpAsync<Unit> HandleWin32ErrorPopupAlt(Exception ex)
    {
      Win32Exception win32Exception = ex as Win32Exception;
      if (win32Exception != null)
      {
        Win32Exception source = win32Exception;
        popup.showPopup3(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), source.Message, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoActionAsync.Instance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      ExceptionDispatchInfo.Capture(ex).Throw();
      return null;
    }

    /// <summary>
    /// Only a FileNotFoundException is turned into a popup, and the message names the command's
    /// CommandLine value. Every other exception is rethrown with its stack trace kept.
    /// </summary>
    internal static FSharpAsync<Unit> HandleMissingProgramError(Misc.command cmd, Exception ex)
    {
      FileNotFoundException notFoundException = ex as FileNotFoundException;
      if (notFoundException != null)
      {
        // The command line is appended after the sentence's trailing space. For CommandLine
        // "x.exe" the text ends in "outdated informations. x.exe".
        string text = "The following program does not exist: your registry contains outdated informations. " + cmd.CommandLine;
        popup.showPopup("Cannot execute command", text, FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      ExceptionDispatchInfo.Capture(ex).Throw();
      return null;
    }

    /// <summary>
    /// Builds a DelayedEnterDirectory function over any argument type h. It holds the user data,
    /// the panel, the point mposFp and the file.
    /// </summary>
    internal static FSharpFunc<h, FSharpAsync<Unit>> CreateFileMenuAction<h>(
      Tabbles_decl.userData uid,
      wnd_file_panel fp,
      System.Windows.Point mposFp,
      Tabbles_decl.fileInDbFormat d)
    { return new DelayedEnterDirectory<h>(uid, fp, mposFp, d); }

    /// <summary>
    /// Only uid and sender reach ContextMenuClickHandler. The RoutedEventArgs e is not passed on.
    /// </summary>
    public static FSharpAsync<Unit> file_action_clicked(
      Tabbles_decl.userData uid,
      object sender,
      RoutedEventArgs e)
    { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ContextMenuClickHandler(uid, sender)); }

    /// <summary>
    /// Deferred handling of a list of cts. The list and the user data go to CtsGroupHandler
    /// untouched.
    /// </summary>
    public static FSharpAsync<Unit> uiAutoTagCtsAndPopup(
      FSharpList<Tabbles_decl.ctInDbFormat> cts,
      Tabbles_decl.userData uid)
    { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CtsGroupHandler(cts, uid)); }

    /// <summary>
    /// mustAbort is passed as a function, not a value, so the step can call it repeatedly while it
    /// runs. suppressPopups and osa travel with it to ApplyRulesToFileAsync.
    /// </summary>
    public static FSharpAsync<Unit> applyRulesToSingleFileAndShowPopup(
      FSharpOption<DateTime> dateCreated,
      Tabbles_decl.fileInDbFormat fi,
      ucTaskListItem task_list_item,
      Misc.onlyShowAddedTags osa,
      bool suppressPopups,
      FSharpFunc<Unit, FSharpAsync<bool>> mustAbort,
      Tabbles_decl.userData uid)
    { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ApplyRulesToFileAsync(dateCreated, fi, task_list_item, osa, suppressPopups, mustAbort, uid)); }

    /// <summary>
    /// Matches one active tabble against the aka's Tabble by comparing CurrentTab with F# generic
    /// structural equality, not reference equality.
    /// </summary>
    [Serializable]
    internal sealed class TabbleMatchPredicate : FSharpFunc<Tabbles_decl.activeTabbleAndData, bool>
    {
      public Misc.AkaEntry TargetAka;

      [DebuggerNonUserCode]
      internal TabbleMatchPredicate(Misc.AkaEntry aka) { this.TargetAka = aka; }

      public override bool Invoke(Tabbles_decl.activeTabbleAndData at) { return at.atdAt.CurrentTab.Equals(this.TargetAka.Tabble, LanguagePrimitives.GenericEqualityComparer); }
    }

    /// <summary>
    /// True when at least one of the panel's ats matches the aka. A panel whose ats is empty never
    /// matches.
    /// </summary>
    [Serializable]
    internal sealed class PanelHasMatchingTabblePredicate : FSharpFunc<wnd_file_panel, bool>
    {
      public Misc.AkaEntry TargetAka;

      [DebuggerNonUserCode]
      internal PanelHasMatchingTabblePredicate(Misc.AkaEntry aka) { this.TargetAka = aka; }

      public override bool Invoke(wnd_file_panel fp) { return SeqModule.Exists<Tabbles_decl.activeTabbleAndData>(new mainRec.TabbleMatchPredicate(this.TargetAka), (IEnumerable<Tabbles_decl.activeTabbleAndData>) fp.ats); }
    }

    /// <summary>
    /// Splits Misc.g_fps into panels that show the aka's tabble and the rest, and returns them in
    /// that order. Partition keeps each group's original order. For example, with g_fps [A; B; C]
    /// where only B matches, the result is ([B], [A; C]) and g_fps becomes [A; C].
    /// </summary>
    [Serializable]
    internal sealed class PartitionPanelsByTabble : FSharpFunc<Unit, Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>>
    {
      public Misc.AkaEntry TargetAka;

      [DebuggerNonUserCode]
      internal PartitionPanelsByTabble(Misc.AkaEntry aka) { this.TargetAka = aka; }

      public override Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>> Invoke(Unit _)
      {
        Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>> tuple = ListModule.Partition<wnd_file_panel>(new mainRec.PanelHasMatchingTabblePredicate(this.TargetAka), Misc.g_fps);
        FSharpList<wnd_file_panel> others = tuple.Item2;
        FSharpList<wnd_file_panel> matching = tuple.Item1;
        // Mutates shared state: the matching panels leave the global list here. Code that later
        // walks g_fps will not see them, and a second call finds no matches.
        Misc.g_fps = others;
        return new Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>(matching, others);
      }
    }

    /// <summary>
    /// Stateless, so one shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ClosePanelAction : FSharpFunc<wnd_file_panel, Unit>
    {
      [DebuggerNonUserCode]
      internal ClosePanelAction() { }

      public override Unit Invoke(wnd_file_panel fp)
      {
        ((Window) fp).Close();
        // null is how F# represents the unit value.
        return null;
      }

      internal static readonly mainRec.ClosePanelAction Instance = new mainRec.ClosePanelAction();
    }

    [Serializable]
    internal sealed class DisablePanelAction : FSharpFunc<wnd_file_panel, Unit>
    {
      [DebuggerNonUserCode]
      internal DisablePanelAction() { }

      public override Unit Invoke(wnd_file_panel fp)
      {
        ((UIElement) fp).IsEnabled = false;
        return null;
      }

      internal static readonly mainRec.DisablePanelAction Instance = new mainRec.DisablePanelAction();
    }

    [Serializable]
    internal sealed class EnablePanelAction : FSharpFunc<wnd_file_panel, Unit>
    {
      [DebuggerNonUserCode]
      internal EnablePanelAction() { }

      public override Unit Invoke(wnd_file_panel fp)
      {
        ((UIElement) fp).IsEnabled = true;
        return null;
      }

      internal static readonly mainRec.EnablePanelAction Instance = new mainRec.EnablePanelAction();
    }

    /// <summary>
    /// Re-enables the kept panels and returns a completed unit async. It is meant to run after the
    /// rebuild in RebuildFilePanelsStep.
    /// </summary>
    [Serializable]
    internal sealed class EnableKeptPanelsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpList<wnd_file_panel> fpsToKeep;

      [DebuggerNonUserCode]
      internal EnableKeptPanelsAsync(FSharpList<wnd_file_panel> fpsToKeep) { this.fpsToKeep = fpsToKeep; }

      public override FSharpAsync<Unit> Invoke(Unit _)
      {
        ListUtils.iter2<wnd_file_panel>(this.fpsToKeep, mainRec.EnablePanelAction.Instance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Runs computation in the caller's activation context, then feeds its unit result to binder.
    /// Under F# async Bind, binder does not run if computation fails or is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal BindAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder); }
    }

    [Serializable]
    internal sealed class RebuildFilePanelsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpList<wnd_file_panel> fpsToKeep;

      [DebuggerNonUserCode]
      internal RebuildFilePanelsStep(FSharpList<wnd_file_panel> fpsToKeep) { this.fpsToKeep = fpsToKeep; }

      /// <summary>
      /// The rebuild async is created only when this binder is invoked, that is after the preceding
      /// update has finished. Kept panels are re-enabled only after the rebuild completes.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit _) { return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindAsyncStep(mainRec.rebuildAllFilePanelsWithoutSideTrees_updateCacheBefore(), new mainRec.EnableKeptPanelsAsync(this.fpsToKeep))); }
    }

    /// <summary>
    /// Has the same shape as BindAsyncStep. Here it sequences the tabble update before the rebuild.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStepAfterUpdate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal BindAsyncStepAfterUpdate(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder); }
    }

    /// <summary>
    /// Renames the aka's tabble to nome_des in the desktop and panel views, then rebuilds the file
    /// panels and re-enables fpsToKeep.
    /// </summary>
    [Serializable]
    internal sealed class RenameTabbleAndRebuild : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public Misc.AkaEntry TargetAka;
      public Tabbles_decl.userData uid;
      public string nome_des;
      public FSharpList<wnd_file_panel> fpsToKeep;

      [DebuggerNonUserCode]
      internal RenameTabbleAndRebuild(Misc.AkaEntry aka, Tabbles_decl.userData uid, string nome_des, FSharpList<wnd_file_panel> fpsToKeep)
      {
        this.TargetAka = aka;
        this.uid = uid;
        this.nome_des = nome_des;
        this.fpsToKeep = fpsToKeep;
      }

      public override FSharpAsync<Unit> Invoke(Unit _)
      {
        Tabbles_decl.phTabble phTabble;
        Tabbles_decl.phTabble phTabble1 = this.TargetAka.Tabble;
        // Only a PhysicalSetCase holding a PtsTag can be renamed. A folder set, any other set
        // kind, or any other tabble case goes to fail2 with its code string instead.
        if (phTabble1 is Tabbles_decl.phTabble.PhysicalSetCase)
        {
          Tabbles_decl.phTabble.PhysicalSetCase pt = (Tabbles_decl.phTabble.PhysicalSetCase) phTabble1;
          switch (pt.Item.Tag)
          {
            case Tabbles_decl.physicalTabbleSet.Tags.PtsTag:
              Tabbles_decl.phTag item = ((Tabbles_decl.physicalTabbleSet.PtsTag) pt.Item).Item;
              // The replacement tag keeps the owner id pgIdOwner of the old tag and takes only the
              // new name.
              phTabble = Tabbles_decl.phTabble.NewPts(Tabbles_decl.physicalTabbleSet.NewPtsTag(new Tabbles_decl.phTag(this.nome_des, item.pgIdOwner)));
              break;
            case Tabbles_decl.physicalTabbleSet.Tags.PtsFolder:
              phTabble = Tabbles_decl.fail2<Tabbles_decl.phTabble>("b9ekkfmv.vòeie");
              break;
            default:
              phTabble = Tabbles_decl.fail2<Tabbles_decl.phTabble>("bg9eijkd");
              break;
          }
        }
        else
          phTabble = Tabbles_decl.fail2<Tabbles_decl.phTabble>("bg9eijkd");
        Tabbles_decl.phTabble phTabble2 = phTabble;
        // The update gets a one-element list: the new tabble, Some of the old tabble, and
        // DoNotBringIntoView. It is also told NonAggiornareLAlberoDeiTabbleELoroRelazioni.
        FSharpAsync<Unit> updateStep = mainRec.onAksModifiedInDbUpdateDesktopAndFps(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.NonAggiornareLAlberoDeiTabbleELoroRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>.Cons(new Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>(phTabble2, FSharpOption<Tabbles_decl.phTabble>.Some(this.TargetAka.Tabble), Misc.bringIntoView.DoNotBringIntoView), FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>.Empty), this.uid);
        FSharpFunc<Unit, FSharpAsync<Unit>> rebuildStep = new mainRec.RebuildFilePanelsStep(this.fpsToKeep);
        // Order matters: the update runs first, then the rebuild, then the kept panels are
        // re-enabled. Because MakeAsync wraps the bind, nothing starts until the returned async
        // runs.
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindAsyncStepAfterUpdate(updateStep, rebuildStep));
      }
    }

    /// <summary>
    /// The same binding shape again: computation runs first, and binder receives its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal BindAsyncStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder); }
    }

    [Serializable]
    internal sealed partial class ActivatePanelsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Holds the same four values that RenameTabbleAndRebuild takes, with the aka stored under
      /// the name AkaInfo.
      /// </summary>
      public Misc.AkaEntry AkaInfo;
      public Tabbles_decl.userData uid;
      public string nome_des;
      public FSharpList<wnd_file_panel> fpsToKeep;
    }
}

/*
 * Implements a menu paste command as a chain of F# async function objects. PasteWithMenuKind
 * closes the menu's quick dialog, then wraps a delayed PasteClipboardContent in a try-with that
 * sends any exception to showPasteError. PasteClipboardContent takes one of three paths. File
 * paths on the Windows clipboard become items through DelayedDirectoryCheck and execTasks and go
 * to DroppedFilesHandler. An empty shared Misc.clipboardTabbles list shows an info popup.
 * Otherwise the clipboard tabbles are dropped onto the single target entry as a copy or move, and
 * then the file panel's selection is cleared.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using FSharpUnit = Microsoft.FSharp.Core.Unit;

public static partial class mainSplit3
{
  /// <summary>
  /// Activation function that completes at once with unit; the stateless SucceedUnitInstance is
  /// shared by every AsyncUnitDone call.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSucceedUnit : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncSucceedUnit()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      // null is how F# unit is passed as a value, so this is a successful result carrying no data.
      return Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>.Success(ctxt, null);
    }

    internal static readonly mainSplit3.AsyncSucceedUnit SucceedUnitInstance = new mainSplit3.AsyncSucceedUnit();

  }

  /// <summary>
  /// Final continuation after the dropped-files operation: it ignores its unit input and returns an
  /// async that succeeds with unit, so the bound chain ends cleanly.
  /// </summary>
  [Serializable]
  internal sealed class AsyncUnitDone : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    [DebuggerNonUserCode]
    internal AsyncUnitDone()
    {
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit unitVar)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(AsyncSucceedUnit.SucceedUnitInstance);
    }

    internal static readonly mainSplit3.AsyncUnitDone UnitDoneInstance = new mainSplit3.AsyncUnitDone();

  }

  /// <summary>
  /// Bind step: runs computation on the caller's activation context and passes its unit result to
  /// binder. Both fields are set once by the constructor.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindUnit : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpUnit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindUnit(FSharpAsync<FSharpUnit> computation, FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpUnit, FSharpUnit>(ctxt, computation, binder);
    }

  }

  /// <summary>
  /// Callback passed to showPopup3 for the operation-not-completed error popup; it only returns
  /// Misc.noActionA.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAction : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    [DebuggerNonUserCode]
    internal EmptyAction()
    {
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.EmptyAction EmptyActionInstance = new mainSplit3.EmptyAction();

  }

  /// <summary>
  /// Binder that receives the item list built from clipboard file paths; uid and akas are captured
  /// from PasteClipboardContent.
  /// </summary>
  [Serializable]
  internal sealed class DroppedFilesHandler : FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpUnit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;

    [DebuggerNonUserCode]
    internal DroppedFilesHandler(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas) : base()
    {
      this.uid = uid;
      this.akas = akas;
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpList<Tabbles_decl.ctInDbFormat> cts)
    {
      // A non-empty list goes on to the drop. An empty list is treated as a failed operation and
      // gets the error popup instead.
      if (!cts.IsEmpty)
      {
        // Each aka entry is mapped in order to a tabble by AkaToTabbleSelector; an empty akas
        // gives an empty h, which is still passed on.
        FSharpList<Tabbles_decl.phTabble> h = ListModule.Map<Misc.AkaEntry, Tabbles_decl.phTabble>(AkaToTabbleSelector.Instance, akas);

        // The drop async is only built here, not started. Binding it to AsyncUnitDone makes the
        // returned async finish with unit after the drop completes.
        FSharpAsync<FSharpUnit> a = mainRec.onCtsDroppedOnAtomsOrVicev(cts, h, uid); FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> b = AsyncUnitDone.UnitDoneInstance; return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(new AsyncBindUnit(a, b));
      }

      // The popup is shown synchronously while Invoke runs, with no button actions and an empty
      // tag list.
      popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.diskDetachedOperationNotCompleted), FSharpList<Tuple<string, FSharpAsync<FSharpUnit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyAction.EmptyActionInstance);

      // Zero is an async that does nothing, so the caller still gets a valid async after the
      // popup.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

  }

  /// <summary>
  /// Bind step whose computation produces the clipboard item list and whose binder is
  /// DroppedFilesHandler.
  /// </summary>
  [Serializable]
  internal sealed class BindDroppedFiles : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpUnit>> binder;

    [DebuggerNonUserCode]
    internal BindDroppedFiles(FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation, FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpUnit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpUnit, FSharpList<Tabbles_decl.ctInDbFormat>>(ctxt, computation, binder);
    }

  }

  /// <summary>
  /// No-op callback for the popup shown when the internal tabble clipboard is empty.
  /// </summary>
  [Serializable]
  internal sealed class EmptyClipboardAction : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    [DebuggerNonUserCode]
    internal EmptyClipboardAction()
    {
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.EmptyClipboardAction EmptyClipboardInstance = new mainSplit3.EmptyClipboardAction();

  }

  /// <summary>
  /// Same immediate unit success as AsyncSucceedUnit, used by AsyncDoneEmpty at the end of the
  /// selection-refresh chain.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSucceedEmpty : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal AsyncSucceedEmpty()
    {
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>.Success(ctxt, null);
    }

    internal static readonly mainSplit3.AsyncSucceedEmpty SucceedEmptyInstance = new mainSplit3.AsyncSucceedEmpty();

  }

  /// <summary>
  /// Continuation that ignores its input and succeeds with unit; it ends the chain built in
  /// ClearPanelSelection.
  /// </summary>
  [Serializable]
  internal sealed class AsyncDoneEmpty : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    [DebuggerNonUserCode]
    internal AsyncDoneEmpty()
    {
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit unitVar)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(AsyncSucceedEmpty.SucceedEmptyInstance);
    }

    internal static readonly mainSplit3.AsyncDoneEmpty DoneEmptyInstance = new mainSplit3.AsyncDoneEmpty();

  }

  /// <summary>
  /// Bind step that runs the panel redraw and then AsyncDoneEmpty.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindRefresh : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpUnit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindRefresh(FSharpAsync<FSharpUnit> computation, FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpUnit, FSharpUnit>(ctxt, computation, binder);
    }

  }

  /// <summary>
  /// Binder run after a tabble paste; it clears the file panel's selection when a panel is present.
  /// </summary>
  [Serializable]
  internal sealed class ClearPanelSelection : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    public FSharpOption<wnd_file_panel> mfp2;

    [DebuggerNonUserCode]
    internal ClearPanelSelection(FSharpOption<wnd_file_panel> mfp2) : base()
    {
      this.mfp2 = mfp2;
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit unitVar)
    {
      // A None option is null here, so with no panel there is nothing to clear and an empty async
      // is returned.
      if (mfp2 == null) return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // sas is emptied before the redraw async is built and run, so the panel's stored selection
      // already matches the empty list passed to the redraw.
      wnd_file_panel wnd_file_panel = mfp2.Value; wnd_file_panel.sas = FSharpList<TabbleSelection>.Empty; FSharpAsync<FSharpUnit> computation = MiscAfterDb2.aggiorna_aspetto_grafico_selezionato_di_tutti_i_tabble_fp<bool>(FSharpList<TabbleSelection>.Empty, false, wnd_file_panel); FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder = AsyncDoneEmpty.DoneEmptyInstance;

      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(new AsyncBindRefresh(computation, binder));
    }

  }

  /// <summary>
  /// Bind step that runs onAksDroppedOnAk and then ClearPanelSelection.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindSelection : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpUnit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindSelection(FSharpAsync<FSharpUnit> computation, FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<FSharpUnit, FSharpUnit>(ctxt, computation, binder);
    }

  }

  /// <summary>
  /// No-op callback for the popup shown when more than one target entry is given.
  /// </summary>
  [Serializable]
  internal sealed class EmptyPasteAction : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    [DebuggerNonUserCode]
    internal EmptyPasteAction()
    {
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit a)
    {
      return Misc.noActionA();
    }

    internal static readonly mainSplit3.EmptyPasteAction EmptyPasteInstance = new mainSplit3.EmptyPasteAction();

  }

  /// <summary>
  /// Body of the paste, run through Delay, so each clipboard read and popup happens only when the
  /// async starts. The order of checks gives system file drops priority over the internal tabble
  /// clipboard.
  /// </summary>
  [Serializable]
  internal sealed class PasteClipboardContent : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;
    public FSharpOption<wnd_file_panel> mfp2;

    [DebuggerNonUserCode]
    internal PasteClipboardContent(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, FSharpOption<wnd_file_panel> mfp2) : base()
    {
      this.uid = uid;
      this.akas = akas;
      this.mfp2 = mfp2;
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit unitVar)
    {
      // When file paths are present, Misc.clipboardTabbles is not consulted at all.
      if (System.Windows.Clipboard.ContainsData(DataFormats.FileDrop))
      {
        // FileDrop data is cast straight to a string array of paths.
        string[] a4 = (string[]) System.Windows.Clipboard.GetData(DataFormats.FileDrop);

        // Each path becomes its own async via DelayedDirectoryCheck with the same uid; none of
        // them run until execTasks's result is started.
        FSharpList<FSharpAsync<Tabbles_decl.ctInDbFormat>> uis2 = ListModule.Map<string, FSharpAsync<Tabbles_decl.ctInDbFormat>>(new DelayedDirectoryCheck(uid), ArrayModule.ToList<string>(a4));

        // execTasks combines the per-path asyncs into one async that yields the list handed to
        // DroppedFilesHandler.
        FSharpAsync<FSharpList<Tabbles_decl.ctInDbFormat>> computation = Misc.execTasks<Tabbles_decl.ctInDbFormat>(uis2); FSharpFunc<FSharpList<Tabbles_decl.ctInDbFormat>, FSharpAsync<FSharpUnit>> binder = new DroppedFilesHandler(uid, akas);

        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(new BindDroppedFiles(computation, binder));
      }
      else if (Misc.clipboardTabbles.l.IsEmpty)
      {
        // Reached only when there is no file drop and the shared tabble clipboard list is empty;
        // nothing is pasted.
        popup.showPopup3(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.the_clip_does_not_3), FSharpList<Tuple<string, FSharpAsync<FSharpUnit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyClipboardAction.EmptyClipboardInstance);

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        // A paste of tabbles needs a target entry. With none, fail2 is called with a fixed
        // identifier, and Zero is returned if fail2 comes back.
        if (akas.IsEmpty)
        {
          Tabbles_decl.fail2<FSharpUnit>("9jkss:-NHgds");
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        // Exactly one target is allowed. With two or more entries, the error popup is shown and
        // nothing is pasted.
        if (!akas.Tail.IsEmpty)
        {
          popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.cannotPasteTabbleInto2), FSharpList<Tuple<string, FSharpAsync<FSharpUnit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, EmptyPasteAction.EmptyPasteInstance);

          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        // akas has exactly one element at this point, so Head is the only target.
        Misc.AkaEntry f = akas.Head;

        // A union tag of 1 selects CmMove and any other tag selects CmCopy; for example, tag 0
        // gives CmCopy.
        Misc.copyOrMove g = Misc.clipboardTabbles.cm.Tag == 1 ? Misc.copyOrMove.CmMove : Misc.copyOrMove.CmCopy;

        // Drops the whole shared clipboard list onto the target's tabble; this async is only built
        // here and runs when the bound chain runs.
        FSharpAsync<FSharpUnit> computation = mainRec.onAksDroppedOnAk(f.Tabble, Misc.clipboardTabbles.l, g, uid);

        // Selection clearing is the continuation, so it runs only after the drop async completes
        // without an exception.
        FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>> binder = new ClearPanelSelection(mfp2);

        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(new AsyncBindSelection(computation, binder));
      }
    }

  }

  /// <summary>
  /// Handler for TryWith that turns any exception into the async returned by showPasteError.
  /// </summary>
  [Serializable]
  internal sealed class ExceptionToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpUnit>>>
  {
    [DebuggerNonUserCode]
    internal ExceptionToAsyncOption()
    {
    }

    public override FSharpOption<FSharpAsync<FSharpUnit>> Invoke(Exception x)
    {
      return FSharpOption<FSharpAsync<FSharpUnit>>.Some(mainSplit3.showPasteError(x));
    }

    internal static readonly mainSplit3.ExceptionToAsyncOption ExceptionOptionInstance = new mainSplit3.ExceptionToAsyncOption();

  }

  /// <summary>
  /// Wraps the delayed paste so errors from any of its branches are caught inside the async.
  /// </summary>
  [Serializable]
  internal sealed class AsyncTryCatch : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpUnit> computation;

    [DebuggerNonUserCode]
    internal AsyncTryCatch(FSharpAsync<FSharpUnit> computation) : base()
    {
      this.computation = computation;
    }

    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpUnit> ctxt)
    {
      // ExceptionToAsyncOption always returns Some, so every exception raised inside the paste is
      // handed to showPasteError and none escapes this async.
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<FSharpUnit>(ctxt, computation, ExceptionToAsyncOption.ExceptionOptionInstance);
    }

  }

  /// <summary>
  /// Command function for the menu: it captures the user, the target entries, the menu kind and the
  /// optional file panel, and builds the paste async when invoked with unit.
  /// </summary>
  [Serializable]
  internal sealed class PasteWithMenuKind : FSharpFunc<FSharpUnit, FSharpAsync<FSharpUnit>>
  {
    public Tabbles_decl.userData uid;
    public FSharpList<Misc.AkaEntry> akas;
    public Misc.tabble_menu_kind tkm;
    public FSharpOption<wnd_file_panel> mfp2;

    [DebuggerNonUserCode]
    internal PasteWithMenuKind(Tabbles_decl.userData uid, FSharpList<Misc.AkaEntry> akas, Misc.tabble_menu_kind tkm, FSharpOption<wnd_file_panel> mfp2) : base()
    {
      this.uid = uid;
      this.akas = akas;
      this.tkm = tkm;
      this.mfp2 = mfp2;
    }

    public override FSharpAsync<FSharpUnit> Invoke(FSharpUnit unitVar)
    {
      // closeQuickDialogOfMenu runs as soon as this function is invoked, before the delayed paste and outside the
      // exception handler.
      mainSplit3.closeQuickDialogOfMenu(tkm, null);

      // Delay is required here. Without it, PasteClipboardContent would run now, outside
      // AsyncTryCatch, and its exceptions would not reach showPasteError.
      FSharpAsync<FSharpUnit> paste = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpUnit>(new PasteClipboardContent(uid, akas, mfp2));
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<FSharpUnit>(new AsyncTryCatch(paste));
    }

  }

  /// <summary>
  /// Adapter that calls the captured cleanup function with unit and returns its result unchanged.
  /// </summary>
  [Serializable]
  internal sealed class CleanupRunner : FSharpFunc<FSharpUnit, FSharpUnit>
  {
    public FSharpFunc<FSharpUnit, FSharpUnit> cleanupCode;

    [DebuggerNonUserCode]
    internal CleanupRunner(FSharpFunc<FSharpUnit, FSharpUnit> cleanupCode) : base()
    {
      this.cleanupCode = cleanupCode;
    }

    public override FSharpUnit Invoke(FSharpUnit unitVar) => cleanupCode.Invoke((FSharpUnit) null);
  }

  [Serializable]
  internal sealed partial class AsyncCompensationHolder : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpUnit>, Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// Holds an async computation and a unit-to-unit compensation function, both kept in public
    /// fields hidden from the debugger.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpUnit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpUnit, FSharpUnit> compensation;
  }
}

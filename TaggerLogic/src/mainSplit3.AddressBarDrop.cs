/*
 * Handles drags and drops onto the address bar of a file panel. On drag enter,
 * FilePanelHolder.Invoke highlights the drop border, shows the explanation window and picks its
 * text from the dragged data. The attacher and detacher function objects add or remove a DragLeave
 * or Drop handler on a Border, and the factories turn curried callbacks into DragEventHandler
 * delegates. DragHideRestoreHandler undoes the highlight with a background it saved earlier.
 * DropAksOnPanel defers DragDropAsyncStep, which maps the dragged tabbles to AkaEntry records and
 * hands them to the address-bar add routine. The remaining classes are small async building
 * blocks: unit results, binds, a current-tab selector and a file record builder.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TaggerLibCSharp;

public static partial class mainSplit3
{
  internal sealed partial class FilePanelHolder
  {
    /// <summary>
    /// Drag-enter handler. The border highlight and the explanation window are set up first, and
    /// the text is filled in last, so the window is already visible when its text1 changes.
    /// </summary>
    internal void Invoke(object s, DragEventArgs ea)
    {
      this.fp.border_drag_to_atb.Background = mainSplit1.g_lgb_drag_enter;
      this.fp.wnd_drag_atb.Show();

      string text2;
      // When the drag carries no AkDataObject, GetData returns null, so the dragged data is
      // something other than tabbles and the tagging explanation is shown.
      AkDataObject akDataObject = (AkDataObject) ea.Data.GetData(typeof (AkDataObject));
      if (akDataObject == null)
        text2 = mainSplit3.GetDropExplanationText(this.fp, ea, (FSharpFunc<Unit, Unit>) null);
      else
      {
        FSharpList<Tabbles_decl.akAndParent> aks = akDataObject.aks;
        bool opensFolder = false;
        // This test is true only for a one-element list. For [a], TailOrNull is the empty list
        // (not null) and that list's TailOrNull is null. For [a; b], the tail's tail is [] and not
        // null, so the test fails. For an empty list, TailOrNull is null, so the text falls to
        // combine_tabble2.
        if (aks.TailOrNull != null && aks.TailOrNull.TailOrNull == null)
        {
          Tabbles_decl.akAndParent headOrDefault = aks.HeadOrDefault;
          Tabbles_decl.phTabble.PhysicalSetCase pts = headOrDefault.Tabble as Tabbles_decl.phTabble.PhysicalSetCase;
          // The open-folder text needs a physical-set tabble whose set has the PtsFolder tag. Any
          // other single tabble, including one that fails the cast, gets the combine text.
          opensFolder = pts != null && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder;
        }
        text2 = opensFolder
          ? Tabbles_decl.sd(Resource1.open_folder)
          : Tabbles_decl.sd(Resource1.combine_tabble2);
      }
      // The window object is read from the panel at this point, and the chosen text is stored on
      // it.
      wnd_drag_explan wndDragAtb = this.fp.wnd_drag_atb;
      wndDragAtb.text1 = text2;
    }
  }

  /// <summary>
  /// Function object that adds the handler it is given to the DragLeave event of the Border it
  /// holds, then returns unit.
  /// </summary>
  [Serializable]
  internal sealed class DragLeaveAttacher : FSharpFunc<DragEventHandler, Unit>
  {
    /// <summary>
    /// Border whose DragLeave event this attacher changes. It is set once, in the constructor.
    /// </summary>
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Border eventTarget;

    [DebuggerNonUserCode]
    internal DragLeaveAttacher(Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Pair this with a DragLeaveDetacher for the same Border. The detacher removes the handler
    /// only if it gets the same delegate instance that was added.
    /// </summary>
    public override Unit Invoke(DragEventHandler eventDelegate)
    {
      this.eventTarget.DragLeave += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Mirror of DragLeaveAttacher: removes the handler from the Border's DragLeave event.
  /// </summary>
  [Serializable]
  internal sealed class DragLeaveDetacher : FSharpFunc<DragEventHandler, Unit>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Border eventTarget;

    [DebuggerNonUserCode]
    internal DragLeaveDetacher(Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Removing a delegate that was never added changes nothing.
    /// </summary>
    public override Unit Invoke(DragEventHandler eventDelegate)
    {
      this.eventTarget.DragLeave -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Adapts a curried callback taking the sender and then the event args into a method with the
  /// DragEventHandler signature.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DragEnterCallbackInvoker
  {
    /// <summary>
    /// Curried callback run on each drag-enter event this invoker is bound to.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;

    public DragEnterCallbackInvoker(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast applies both arguments in one call instead of applying them one at a time.
    /// </summary>
    internal void Invoke(object delegateArg0, DragEventArgs delegateArg1)
    {
      FSharpFunc<object, DragEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Turns a curried callback into a DragEventHandler for drag enter.
  /// </summary>
  [Serializable]
  internal sealed class DragEnterHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
  {
    [DebuggerNonUserCode]
    internal DragEnterHandlerFactory2()
    {
    }

    /// <summary>
    /// Each call wraps the callback in a new invoker, so two calls with the same callback give
    /// delegates that are not equal. To detach later, keep the delegate returned here.
    /// </summary>
    public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
    {
      return new DragEventHandler(new mainSplit3.DragEnterCallbackInvoker(callback).Invoke);
    }

    /// <summary>
    /// Shared instance. The factory has no state, so one instance serves every caller.
    /// </summary>
    internal static readonly mainSplit3.DragEnterHandlerFactory2 Instance = new mainSplit3.DragEnterHandlerFactory2();
  }

  /// <summary>
  /// Drag-leave counterpart of the drag-enter highlight: hides the explanation window and puts back
  /// the border background.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DragHideRestoreHandler
  {
    public wnd_file_panel Panel;
    /// <summary>
    /// Background captured before the drag-enter handler replaces it with g_lgb_drag_enter. If it
    /// were captured after, the highlight would never be undone.
    /// </summary>
    public Brush old_bg;

    public DragHideRestoreHandler(wnd_file_panel Panel, Brush old_bg)
    {
      this.Panel = Panel;
      this.old_bg = old_bg;
    }

    /// <summary>
    /// Hides the window first, then restores the background. Nothing here clears text1.
    /// </summary>
    internal void Invoke(object s, DragEventArgs ea)
    {
      this.Panel.wnd_drag_atb.Hide();
      this.Panel.border_drag_to_atb.Background = this.old_bg;
    }
  }

  /// <summary>
  /// Function object that adds a handler to the Drop event of the Border it holds.
  /// </summary>
  [Serializable]
  internal sealed class DropAttacher : FSharpFunc<DragEventHandler, Unit>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Border eventTarget;

    [DebuggerNonUserCode]
    internal DropAttacher(Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Pair this with a DropDetacher for the same Border and the same delegate instance.
    /// </summary>
    public override Unit Invoke(DragEventHandler eventDelegate)
    {
      this.eventTarget.Drop += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Mirror of DropAttacher: removes the handler from the Border's Drop event.
  /// </summary>
  [Serializable]
  internal sealed class DropDetacher : FSharpFunc<DragEventHandler, Unit>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Border eventTarget;

    [DebuggerNonUserCode]
    internal DropDetacher(Border eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(DragEventHandler eventDelegate)
    {
      this.eventTarget.Drop -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Adapts a curried sender-then-args callback to the DragEventHandler signature, for use with
  /// Drop.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class DropCallbackInvoker
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;

    public DropCallbackInvoker(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// Passes both arguments straight through to the callback in a single InvokeFast call.
    /// </summary>
    internal void Invoke(object delegateArg0, DragEventArgs delegateArg1)
    {
      FSharpFunc<object, DragEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps each callback in a new DropCallbackInvoker, so each call yields a distinct delegate.
  /// </summary>
  [Serializable]
  internal sealed class DropHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler>
  {
    [DebuggerNonUserCode]
    internal DropHandlerFactory()
    {
    }

    public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback)
    {
      return new DragEventHandler(new mainSplit3.DropCallbackInvoker(callback).Invoke);
    }

    internal static readonly mainSplit3.DropHandlerFactory Instance = new mainSplit3.DropHandlerFactory();
  }

  /// <summary>
  /// Five-argument function object that forwards its arguments, in order, to
  /// mainSplit2b.createComboSearchFp. DragDropAsyncStep hands it to the address-bar add routine.
  /// </summary>
  [Serializable]
  internal sealed class ComboSearchFpFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, FSharpList<Misc.AkaEntry>, bool, wnd_file_panel, Tabbles_decl.userData, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ComboSearchFpFactory()
    {
    }

    /// <summary>
    /// The async is returned unstarted. Whatever createComboSearchFp does runs when the caller runs
    /// the async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(bool resetTextFilter, FSharpList<Misc.AkaEntry> akas, bool save_undo_info, wnd_file_panel fp, Tabbles_decl.userData uid)
    {
      return mainSplit2b.createComboSearchFp(resetTextFilter, akas, save_undo_info, fp, uid);
    }

    internal static readonly mainSplit3.ComboSearchFpFactory Instance = new mainSplit3.ComboSearchFpFactory();
  }

  /// <summary>
  /// Async body that completes its activation at once with unit and does no other work.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitSuccess()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.ReturnUnitSuccess Instance = new mainSplit3.ReturnUnitSuccess();
  }

  /// <summary>
  /// Makes an async that only returns unit, for use as the binder after another step.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsyncFactory2()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg102)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.ReturnUnitSuccess.Instance);
    }

    internal static readonly mainSplit3.ReturnUnitAsyncFactory2 Instance = new mainSplit3.ReturnUnitAsyncFactory2();
  }

  /// <summary>
  /// Async body that runs computation and then passes its unit result to binder, continuing with
  /// the async that binder returns.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindWithComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindWithComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  [Serializable]
  internal sealed partial class DragDropAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Panel, user data and dragged data are captured when the drop starts and read when the
    /// deferred step runs.
    /// </summary>
    public wnd_file_panel Panel;
    public Tabbles_decl.userData uid;
    public AkDataObject DataObject;

    [DebuggerNonUserCode]
    internal DragDropAsyncStep(wnd_file_panel Panel, Tabbles_decl.userData uid, AkDataObject DataObject)
    {
      this.Panel = Panel;
      this.uid = uid;
      this.DataObject = DataObject;
    }

    /// <summary>
    /// The dragged tabbles join those the panel already shows, in its address bar.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Each dragged tabble becomes one AkaEntry with the dialog canvas, the AkpOther origin, its
      // own element data and false as the last flag. Map keeps the input order, and an empty list
      // gives an empty list.
      FSharpList<Misc.AkaEntry> akas = ListModule.Map(FSharpFunc<Tabbles_decl.akAndParent, Misc.AkaEntry>.FromConverter(ap => new Misc.AkaEntry(ap.Tabble, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, ap.ElementData, false)), this.DataObject.aks);
      // Passes ComboSearchFpFactory.Instance as the function the add routine uses to build its
      // combo-search step.
      FSharpAsync<Unit> add = mainSplit2.aggiungi_tabbles_all_atb_fp_aka(akas, this.Panel, ComboSearchFpFactory.Instance, this.uid);
      // Binding add to ReturnUnitAsyncFactoryFourth makes the whole step finish with unit only
      // after add has finished.
      return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindFourth2(add, ReturnUnitAsyncFactoryFourth.Instance));
    }
  }

  /// <summary>
  /// What a drop of files or text on the address bar of a panel will do: tag them with the tabbles
  /// the panel shows.
  /// </summary>
  internal static string GetDropExplanationText(wnd_file_panel fp, DragEventArgs ea, FSharpFunc<Unit, Unit> onDone)
  {
    // Returns the same resource string for every drop. The panel, the event args and onDone play
    // no part.
    return Tabbles_decl.sd(Resource1.tagVerb2);
  }

  /// <summary>
  /// Tabbles dropped on the address bar of a panel: they join those it shows.
  /// </summary>
  internal static FSharpAsync<Unit> DropAksOnPanel(wnd_file_panel fp, Tabbles_decl.userData uid, AkDataObject ado, FSharpOption<t_pts_null_gifcol> gifcol)
  {
    // Delay defers building the step until the returned async is started, so each run maps the
    // dragged data afresh.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DragDropAsyncStep(fp, uid, ado));
  }

  /// <summary>
  /// Same behaviour as ReturnUnitSuccess: completes with unit straight away.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitSuccessAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitSuccessAlt()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.ReturnUnitSuccessAlt Instance = new mainSplit3.ReturnUnitSuccessAlt();
  }

  /// <summary>
  /// Makes an async that returns unit by wrapping ReturnUnitSuccessAlt.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsyncFactoryAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsyncFactoryAlt()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg103)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.ReturnUnitSuccessAlt.Instance);
    }

    internal static readonly mainSplit3.ReturnUnitAsyncFactoryAlt Instance = new mainSplit3.ReturnUnitAsyncFactoryAlt();
  }

  /// <summary>
  /// Runs computation, then continues with the async that binder returns for its unit result.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Completes its activation with unit and does no other work.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitSuccessThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitSuccessThird()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.ReturnUnitSuccessThird Instance = new mainSplit3.ReturnUnitSuccessThird();
  }

  /// <summary>
  /// Makes an async that returns unit by wrapping ReturnUnitSuccessThird.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsyncFactoryThird : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsyncFactoryThird()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg104)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.ReturnUnitSuccessThird.Instance);
    }

    internal static readonly mainSplit3.ReturnUnitAsyncFactoryThird Instance = new mainSplit3.ReturnUnitAsyncFactoryThird();
  }

  /// <summary>
  /// Runs computation, then continues with the async binder returns.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindThird2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindThird2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Completes with unit. It sits at the end of the chain that DragDropAsyncStep builds.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitSuccessFourth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitSuccessFourth()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }

    internal static readonly mainSplit3.ReturnUnitSuccessFourth Instance = new mainSplit3.ReturnUnitSuccessFourth();
  }

  /// <summary>
  /// Binder used after the add step in DragDropAsyncStep. It ignores its unit argument and returns
  /// an async that yields unit.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsyncFactoryFourth : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsyncFactoryFourth()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg105)
    {
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainSplit3.ReturnUnitSuccessFourth.Instance);
    }

    internal static readonly mainSplit3.ReturnUnitAsyncFactoryFourth Instance = new mainSplit3.ReturnUnitAsyncFactoryFourth();
  }

  /// <summary>
  /// The bind DragDropAsyncStep wraps around the add step. It first runs computation, then the
  /// async from binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindFourth2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindFourth2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Projects an active tabble record onto its current tab, so a list of active tabbles can be
  /// mapped to their tabbles.
  /// </summary>
  [Serializable]
  internal sealed class ActiveTabbleSelector2 : FSharpFunc<Tabbles_decl.activeTabbleAndData, Tabbles_decl.phTabble>
  {
    [DebuggerNonUserCode]
    internal ActiveTabbleSelector2()
    {
    }

    public override Tabbles_decl.phTabble Invoke(Tabbles_decl.activeTabbleAndData at)
    {
      return at.atdAt.CurrentTab;
    }

    internal static readonly mainSplit3.ActiveTabbleSelector2 Instance = new mainSplit3.ActiveTabbleSelector2();
  }

  /// <summary>
  /// Async body that completes at once with the record stored in value, with no waiting.
  /// </summary>
  [Serializable]
  internal sealed class AsyncSuccessCtInDb : FSharpFunc<AsyncActivation<Tabbles_decl.ctInDbFormat>, AsyncReturn>
  {
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tabbles_decl.ctInDbFormat value;

    [DebuggerNonUserCode]
    internal AsyncSuccessCtInDb(Tabbles_decl.ctInDbFormat value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tabbles_decl.ctInDbFormat> ctxt)
    {
      return AsyncActivation<Tabbles_decl.ctInDbFormat>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Given the fourth fileInDbFormat field, builds a file record for path on this machine under the
  /// user's organization, wrapped in an async that yields it.
  /// </summary>
  [Serializable]
  internal sealed class CtFileCreator : FSharpFunc<bool, FSharpAsync<Tabbles_decl.ctInDbFormat>>
  {
    public Tabbles_decl.userData uid;
    public string path;

    [DebuggerNonUserCode]
    internal CtFileCreator(Tabbles_decl.userData uid, string path)
    {
      this.uid = uid;
      this.path = path;
    }

    public override FSharpAsync<Tabbles_decl.ctInDbFormat> Invoke(bool diresi)
    {
      // The record, including Environment.MachineName, is built when Invoke is called, not when
      // the returned async runs.
      Tabbles_decl.ctInDbFormat ctFile = Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(this.path, Environment.MachineName, this.uid.udOrganization, diresi));
      return AsyncPrimitives.MakeAsync<Tabbles_decl.ctInDbFormat>(new mainSplit3.AsyncSuccessCtInDb(ctFile));
    }
  }
}

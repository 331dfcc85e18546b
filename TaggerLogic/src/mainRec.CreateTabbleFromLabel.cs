/*
 * Creates a new tag from a label as an F# async workflow and reports the outcome to a
 * caller-supplied continuation; it also handles the result of creating a folder shortcut.
 * CreateTabbleWorkflow wraps the label and the user's id into a logical tag and starts the
 * creation call. It binds that call's result to CreateTabbleContinuation, which first awaits
 * Tabbles_decl.disp() and then passes the result to CreateTabbleResultHandler. Each handler maps a
 * createTabbleRes case to a resCreateTabble value for cont, and shows an error dialog when the
 * request is refused. The Bind* classes run one async and feed its result to the next, and the
 * Succeed* classes produce an async that completes with unit.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static dbFunctionsWithTransactions;
using static mainSplit1;
using static Tabbles_decl;


public static partial class mainRec {

internal sealed partial class CreateTabbleResultHandler : FSharpFunc<Unit, FSharpAsync<Unit>>{
  /// <summary>
  /// Runs after the dispatch step and turns res into a single outcome for cont. A refusal shows a
  /// modal error owned by wndOwner and reports RctAborted. A case that is not expected for a tag
  /// request goes through fail2 and returns an empty workflow without calling cont.
  /// </summary>
  public override FSharpAsync<Unit> Invoke(Unit _arg147){
    switch (this.res.Tag){
      case createTabbleRes.Tags.CtrNonHaiPermessiDiCreareTabble:
      {
        string message = Tabbles_decl.sd(TaggerLibCSharp.Resource1.youDoNotHavePermissionToCreateTags);

        MessageBoxResult result = TaggerLibCSharp.MessageBox.Show(message, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), this.wndOwner, MessageBoxButton.OK, this.wndOwnerWasTopMost);
        // The dialog has already been shown when this runs, so the caller's workflow for
        // RctAborted runs only after the dialog.
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.RctAborted);
        
        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.UnitAsyncThunk.UnitAsyncThunkInstance;
        
        // Bind runs cont's workflow first and then next; an exception raised inside cont's
        // workflow skips next.
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitAsync3(continuation, next));
      }
      case createTabbleRes.Tags.CtrEsisteGiaTag:
      {
        // The [1] placeholder in the localized text becomes the label; for example, label "work"
        // gives the template with "work" where [1] stood.
        string message = Tabbles_decl.sd(TaggerLibCSharp.Resource1.cannotCreateTabble2).Replace("[1]", this.lab);

        MessageBoxResult result = TaggerLibCSharp.MessageBox.Show(message, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), this.wndOwner, MessageBoxButton.OK, this.wndOwnerWasTopMost);
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.RctAborted);
        
        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.VoidAsyncThunk.VoidAsyncThunkInstance;
        
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindVoidAsync(continuation, next));
      }
      case createTabbleRes.Tags.CtrEsisteGiaFshortcut:
      {
        // A folder-shortcut clash is not expected for a tag request. The value from fail2 is
        // discarded and an empty workflow is returned, so cont is not invoked on this path.
        _ = fail2<Unit>("bfgbi9gjirkgrnr, creating tag, not foldersh.");

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      case createTabbleRes.Tags.CtrEsisteGiaExt:
      {
        // An extension clash is not expected for a tag request either, and it takes the same
        // no-continuation path.
        _ = fail2<Unit>("kljvfijvjvfk creating tag, not ext");

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Both cases concern creating a tag for another user. This workflow passes its own uid both
      // to the logical tag and to the creation call.
      case createTabbleRes.Tags.CtrUtenteTargetNonTrovatoInOrganiz:
      case createTabbleRes.Tags.CtrVoleviCrearePerAltriMaNonSeiSuperv:
      {
        _ = fail2<Unit>("cdk43044jf4 should not happen because you are creating the tabble for yourself");

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      default:
      {
        // Every tag not matched above is treated as success; the cast throws InvalidCastException
        // if res is any other case.
        createTabbleRes.CreateTableOk created = (createTabbleRes.CreateTableOk)this.res;

        // Item1 holds the created tabble and Item2 holds the color that the creation call reports
        // for it.
        phTabble tabble = created.item.Item1;
        color tabbleColor = created.item.Item2;

        phTag tag;
        // The "as" acts as a type test and gives null for any phTabble case other than
        // PhysicalSetCase.
        phTabble.PhysicalSetCase pts = tabble as phTabble.PhysicalSetCase;

        // Only a physical set holding PtsTag yields a phTag; for example, a physical set of
        // another kind falls to the else branch.
        if (pts != null && pts.Item.Tag == physicalTabbleSet.Tags.PtsTag)
        {
          tag = ((physicalTabbleSet.PtsTag)pts.Item).Item;
        }
        else
        {
          // For any other shape, the value returned by fail2 is used as the tag.
          tag = fail2<phTag>("just created a tag. 7hf47hf4hf74f4sdd");
        }

        // The caller receives the tag paired with its color, wrapped as a created-normal-tabble
        // result.
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.NewRctCreatedNormalTabbleWithName(new Tuple<phTag, color>(tag, tabbleColor)));

        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.EmptyAsyncThunk.EmptyAsyncThunkInstance;

        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindEmptyAsync(continuation, next));
      }
    }
  }
}

/// <summary>
/// Runs computation, then passes its unit result to binder; CreateTabbleContinuation uses it to
/// await disp() before handling the result.
/// </summary>
[Serializable]
internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

  [DebuggerNonUserCode]
  internal BindUnitComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
    this.computation = computation;
    this.binder = binder;
  }

  /// <summary>
  /// Delegates to the F# async Bind, so exceptions and cancellation from computation pass through
  /// ctxt and binder does not run.
  /// </summary>
  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
}

/// <summary>
/// Receives the creation result. It carries the dialog owner, the owner's topmost flag and the
/// caller's continuation on to CreateTabbleResultHandler.
/// </summary>
[Serializable]
internal sealed class CreateTabbleContinuation : FSharpFunc<createTabbleRes, FSharpAsync<Unit>>{
  public string lab;

  public TaggerLibCSharp.win_create_tabble wndOwner;

  public bool wndOwnerWasTopMost;

  public FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont;
[DebuggerNonUserCode]
  internal CreateTabbleContinuation(string lab, TaggerLibCSharp.win_create_tabble wndOwner, bool wndOwnerWasTopMost, FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont){
    this.lab = lab;
    this.wndOwner = wndOwner;
    this.wndOwnerWasTopMost = wndOwnerWasTopMost;
    this.cont = cont;
  }

  public override FSharpAsync<Unit> Invoke(createTabbleRes res){
    // disp() is awaited before the result is examined, so the handler's dialogs and cont run only
    // after it completes.
    FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
    
    // The handler is built fresh for each result, capturing res together with the dialog settings.
    FSharpFunc<Unit, FSharpAsync<Unit>> handler = new mainRec.CreateTabbleResultHandler(this.lab, this.wndOwner, this.wndOwnerWasTopMost, this.cont, res);

    return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitComputation(dispatch, handler));
  }
}

/// <summary>
/// Connects the creation call's async result to CreateTabbleContinuation.
/// </summary>
[Serializable]
internal sealed class BindCreateTabbleResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<createTabbleRes> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<createTabbleRes, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
  internal BindCreateTabbleResult(FSharpAsync<createTabbleRes> computation, FSharpFunc<createTabbleRes, FSharpAsync<Unit>> binder){
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncPrimitives.Bind<Unit, createTabbleRes>(ctxt, this.computation, this.binder);
  }
}

/// <summary>
/// An entry thunk: nothing runs until Invoke receives unit, and each call starts a new creation
/// attempt with the captured arguments.
/// </summary>
[Serializable]
internal sealed class CreateTabbleWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>{
  public string lab;

  public TaggerLibCSharp.win_create_tabble wndOwner;

  public bool wndOwnerWasTopMost;

  /// <summary>
  /// Passed unchanged to the creation call as the requested color.
  /// </summary>
  public int colorDesired;

  /// <summary>
  /// Always sent to the creation call wrapped in Some, so this path never passes None.
  /// </summary>
  public string textFileNamePattern;

  public userData uid;

  public FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont;
[DebuggerNonUserCode]
  internal CreateTabbleWorkflow(string lab, TaggerLibCSharp.win_create_tabble wndOwner, bool wndOwnerWasTopMost, int colorDesired, string textFileNamePattern, userData uid, FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont){
    this.lab = lab;
    this.wndOwner = wndOwner;
    this.wndOwnerWasTopMost = wndOwnerWasTopMost;
    this.colorDesired = colorDesired;
    this.textFileNamePattern = textFileNamePattern;
    this.uid = uid;
    this.cont = cont;
  }

  public override FSharpAsync<Unit> Invoke(Unit unitVar){
    // The tag combines the label with uid.udUid and is then wrapped as a single-tag logical set.
    logiTag logiTag = new logiTag(this.lab, this.uid.udUid);

    logiTabble lt = logiTabble.NewLts(logicalTabbleSet.NewLtsTag(logiTag));

    // The parent is fixed to parent.ParWorkspace; the creation call also receives the pattern, the
    // logical set, colorDesired and uid.
    FSharpAsync<createTabbleRes> r = mainRec.uiCreateNewTabbleWithDialogPart3_4(FSharpOption<string>.Some(this.textFileNamePattern), lt, this.colorDesired, this.uid, parent.ParWorkspace);
    
    FSharpFunc<createTabbleRes, FSharpAsync<Unit>> cont = new mainRec.CreateTabbleContinuation(this.lab, this.wndOwner, this.wndOwnerWasTopMost, this.cont);

    // Nothing is created until the returned async is started; its result then reaches
    // CreateTabbleContinuation.
    return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindCreateTabbleResult(r, cont));
  }
}

/// <summary>
/// Completes the current activation at once with unit, which F# represents as null.
/// </summary>
[Serializable]
internal sealed class SucceedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
[DebuggerNonUserCode]
  internal SucceedUnit(){}

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncActivation<Unit>.Success(ctxt, null);
  }

  /// <summary>
  /// The class holds no state, so one shared instance serves every use.
  /// </summary>
  internal static readonly mainRec.SucceedUnit Instance = new mainRec.SucceedUnit();
}

/// <summary>
/// Binder for the shortcut-exists branch: it ignores its input and returns an async over the shared
/// SucceedUnit.
/// </summary>
[Serializable]
internal sealed class SucceedUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>{
[DebuggerNonUserCode]
  internal SucceedUnitStep(){}

  public override FSharpAsync<Unit> Invoke(Unit _arg152){
    return AsyncPrimitives.MakeAsync<Unit>(mainRec.SucceedUnit.Instance);
  }

  internal static readonly mainRec.SucceedUnitStep Instance = new mainRec.SucceedUnitStep();
}

/// <summary>
/// Same shape as BindUnitComputation: runs computation and then binder, here after reporting a
/// shortcut clash.
/// </summary>
[Serializable]
internal sealed class BindUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
  internal BindUnitContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
}

/// <summary>
/// Behaves the same as SucceedUnit and completes immediately with unit.
/// </summary>
[Serializable]
internal sealed class SucceedUnitAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
[DebuggerNonUserCode]
  internal SucceedUnitAlt(){}

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncActivation<Unit>.Success(ctxt, null);
  }

  internal static readonly mainRec.SucceedUnitAlt Instance = new mainRec.SucceedUnitAlt();
}

/// <summary>
/// Binder for the no-permission branch of the folder-shortcut handler, wrapping SucceedUnitAlt.
/// </summary>
[Serializable]
internal sealed class SucceedUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>{
[DebuggerNonUserCode]
  internal SucceedUnitAsync(){}

  public override FSharpAsync<Unit> Invoke(Unit _arg153){
    return AsyncPrimitives.MakeAsync<Unit>(mainRec.SucceedUnitAlt.Instance);
  }

  internal static readonly mainRec.SucceedUnitAsync Instance = new mainRec.SucceedUnitAsync();
}

/// <summary>
/// Runs the no-permission continuation and then its follow-up binder.
/// </summary>
[Serializable]
internal sealed class BindUnitFollowUp : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
  internal BindUnitFollowUp(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
}

/// <summary>
/// Completes immediately with unit; it ends the success branch of the folder-shortcut handler.
/// </summary>
[Serializable]
internal sealed class SucceedUnitFinal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
[DebuggerNonUserCode]
  internal SucceedUnitFinal(){}

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncActivation<Unit>.Success(ctxt, null);
  }

  internal static readonly mainRec.SucceedUnitFinal Instance = new mainRec.SucceedUnitFinal();
}

/// <summary>
/// Binder for the success branch, wrapping the shared SucceedUnitFinal.
/// </summary>
[Serializable]
internal sealed class SucceedUnitFinalAsync : FSharpFunc<Unit, FSharpAsync<Unit>>{
[DebuggerNonUserCode]
  internal SucceedUnitFinalAsync(){}

  public override FSharpAsync<Unit> Invoke(Unit _arg154){
    return AsyncPrimitives.MakeAsync<Unit>(mainRec.SucceedUnitFinal.Instance);
  }

  internal static readonly mainRec.SucceedUnitFinalAsync Instance = new mainRec.SucceedUnitFinalAsync();
}

/// <summary>
/// Runs cont's workflow for a created folder tabble and then the final unit step.
/// </summary>
[Serializable]
internal sealed class BindUnitFinal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<Unit> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
[DebuggerNonUserCode]
  internal BindUnitFinal(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder){
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt){
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }
}

/// <summary>
/// Interprets the result of creating the folder shortcut described by lf, and reports either
/// RctAborted or RctCreatedFolderTabble to cont. Its dialogs have no owner window and are not shown
/// topmost.
/// </summary>
[Serializable]
internal sealed class CreateFolderShortcutHandler : FSharpFunc<createTabbleRes, FSharpAsync<Unit>>{
  public logicalFolderShortcut lf;

  public FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont;
[DebuggerNonUserCode]
  internal CreateFolderShortcutHandler(logicalFolderShortcut lf, FSharpFunc<resCreateTabble, FSharpAsync<Unit>> cont){
    this.lf = lf;
    this.cont = cont;
  }

  public override FSharpAsync<Unit> Invoke(createTabbleRes res){
    switch (res.Tag){
      case createTabbleRes.Tags.CtrEsisteGiaFshortcut:
      {
        createTabbleRes.CtrEsisteGiaFshortcut shortcutExists = (createTabbleRes.CtrEsisteGiaFshortcut)res;

        // The item carried by the clash case fills [1] and lf.lfPath fills [2]. For example, item
        // "Docs" and path D:\work give the template with those two values substituted.
        string texta = shortcutExists.item;

        string textb = Tabbles_decl.sd(TaggerLibCSharp.Resource1.cannocr_3);

        string text = this.lf.lfPath;

        string message = textb.Replace("[1]", texta).Replace("[2]", text);

        MessageBoxResult result = TaggerLibCSharp.MessageBox.Show(message, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, MessageBoxButton.OK, false);
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.RctAborted);
        
        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.SucceedUnitStep.Instance;
        
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitContinuation2(continuation, next));
      }
      case createTabbleRes.Tags.CtrNonHaiPermessiDiCreareTabble:
      {

        // The refusal message is the same text used for tag creation, but here it is shown without
        // an owner.
        string message = Tabbles_decl.sd(TaggerLibCSharp.Resource1.youDoNotHavePermissionToCreateTags);

        MessageBoxResult result = TaggerLibCSharp.MessageBox.Show(message, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, MessageBoxButton.OK, false);
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.RctAborted);
        
        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.SucceedUnitAsync.Instance;
        
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitFollowUp(continuation, next));
      }
      case createTabbleRes.Tags.CtrEsisteGiaTag:
      {
        // A tag clash is not expected for a folder-shortcut request, so cont is not invoked on
        // this path.
        _ = fail2<Unit>("jkdvjfkjfkfj creating fsh, not tag");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      case createTabbleRes.Tags.CtrEsisteGiaExt:
      {
        _ = fail2<Unit>("vfojvfjkfjk creating fsh, not ext");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      case createTabbleRes.Tags.CtrUtenteTargetNonTrovatoInOrganiz:
      case createTabbleRes.Tags.CtrVoleviCrearePerAltriMaNonSeiSuperv:
      {
        // Both organization cases concern creating for another user; this path leaves cont
        // uncalled.
        _ = fail2<Unit>("fkjkfjkt45t should not happen because you are creating the tabble for yourself");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      default:
      {
        // Reached by CreateTableOk and by any case not listed above; the created tabble inside the
        // result is not inspected.
        FSharpAsync<Unit> continuation = this.cont.Invoke(resCreateTabble.RctCreatedFolderTabble);
        
        FSharpFunc<Unit, FSharpAsync<Unit>> next = mainRec.SucceedUnitFinalAsync.Instance;
        
        return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindUnitFinal(continuation, next));
      }
    }
  }
}

[Serializable]
internal sealed partial class BindCreateTabbleResultStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>{
  /// <summary>
  /// The async whose createTabbleRes is handed to binder when this step runs.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpAsync<createTabbleRes> computation;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public FSharpFunc<createTabbleRes, FSharpAsync<Unit>> binder;

  [DebuggerNonUserCode]
  internal BindCreateTabbleResultStep(FSharpAsync<createTabbleRes> computation, FSharpFunc<createTabbleRes, FSharpAsync<Unit>> binder)
  {
    this.computation = computation;
    this.binder = binder;
  }

  public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
  {
    // The generic arguments are inferred from the fields, which gives the same Bind<Unit,
    // createTabbleRes> that BindCreateTabbleResult spells out explicitly.
    return AsyncPrimitives.Bind(ctxt, computation, binder);
  }
}
}

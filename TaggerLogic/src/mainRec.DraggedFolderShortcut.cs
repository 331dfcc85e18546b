/*
 * Decides whether a dragged data object carries exactly one physical folder that has no folder
 * shortcut in the database yet. It returns that folder as Some inside an F# async, or None in
 * every other case. AkShortcutResolver is the entry point: it checks the shape of the object's aks
 * list and, for a single PtsFolder entry, builds a delayed chain. That chain runs
 * Tabbles_decl.bg(), then queries the database through ccr_toDel, and feeds the resulting bool to
 * AddShortcutIfMissing. The small FSharpFunc subclasses each hold the values one step needs, and
 * either complete an AsyncActivation with a stored value or join two computations with
 * AsyncPrimitives.Bind. DragEventHandlerFactory turns a curried F# callback into a WPF
 * DragEventHandler.
 */
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec {
  /// <summary>
  /// Holds a curried F# callback so that its Invoke method can serve as the target of a
  /// DragEventHandler delegate.
  /// </summary>
  internal sealed class DragEventHandlerInvoker {
#pragma warning disable 649
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback;
#pragma warning restore 649
    public DragEventHandlerInvoker(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback) {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast applies sender and event args in one call instead of applying the sender and then
    /// calling the function that comes back; the callback's Unit result is discarded.
    /// </summary>
    internal void Invoke(object delegateArg0, DragEventArgs delegateArg1) {
      FSharpFunc<object, DragEventArgs>.InvokeFast<Unit>((FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>) this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// F# function from a curried callback to a DragEventHandler. Each call wraps the callback in a
  /// new invoker, so two calls with the same callback give delegates with different targets, which
  /// do not compare equal; removing a handler with -= needs the very delegate instance that was
  /// added.
  /// </summary>
  internal sealed class DragEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>>, DragEventHandler> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DragEventHandlerFactory() { }
    public override DragEventHandler Invoke(FSharpFunc<object, FSharpFunc<DragEventArgs, Unit>> callback) {
      return new DragEventHandler(new mainRec.DragEventHandlerInvoker(callback).Invoke);
    }

    /// <summary>
    /// Shared instance; the factory has no state, so one object serves every caller.
    /// </summary>
    internal static readonly mainRec.DragEventHandlerFactory Instance = new mainRec.DragEventHandlerFactory();
  }

  /// <summary>
  /// Completes the async activation with its stored option. AkShortcutResolver creates it only for
  /// a null data object, with a null value, which is how FSharpOption represents None.
  /// </summary>
  internal sealed class SomeShortcutResult : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SomeShortcutResult(FSharpOption<Tabbles_decl.logicalFolderShortcut> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
  }

  /// <summary>
  /// Completes an async activation with the stored existence flag; CheckFolderShortcutExists uses
  /// it to hand the query result to the next step in the chain.
  /// </summary>
  internal sealed class BoolResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BoolResult(bool value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public bool value;
  }

  /// <summary>
  /// Runs the database existence query for one folder shortcut, using the entities object chosen by
  /// ccr_toDel. It runs only when invoked as the binder after Tabbles_decl.bg() completes.
  /// </summary>
  internal sealed class CheckFolderShortcutExists : FSharpFunc<Unit, FSharpAsync<bool>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CheckFolderShortcutExists(Tabbles_decl.logicalFolderShortcut Shortcut, Db.tabblesEntities Entities) { this.Shortcut = Shortcut; this.Entities = Entities; }
    /// <summary>
    /// The query runs on the spot when Invoke is called, not when the returned async starts; the
    /// async only carries the already-computed bool forward.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit _arg172) {
      bool? match;
      match = new bool?();
      Tabbles_decl.userData match2 = Misc.getUid();
      int? returnStatus;
      returnStatus = new int?();
      // Passes the shortcut's path and machine name plus the current user's name and password;
      // match and returnStatus start as null and are filled as out values by the call.
      var returnCode = this.Entities.folderShortcutExistsInDb(this.Shortcut.lfPath, this.Shortcut.lfMachineName, ref match, match2.udUserName, match2.udPassword, ref returnStatus);
      // The auth status is checked before match is read, so an authorization failure is reported
      // through failIfNoAuth and not as a missing result.
      Misc.failIfNoAuth(returnStatus);
      // Nullable.Value throws InvalidOperationException if the call left match null, so a missing
      // result fails here instead of defaulting to false.
      var shortcutExists = match.Value;
      return AsyncPrimitives.MakeAsync<bool>(new mainRec.BoolResult(shortcutExists));
    }

    public Tabbles_decl.logicalFolderShortcut Shortcut;
    public Db.tabblesEntities Entities;
  }

  /// <summary>
  /// Runs a unit computation and then the binder that produces a bool; the bool from the binder is
  /// what the caller's activation receives.
  /// </summary>
  internal sealed class BindBoolComputation2 : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindBoolComputation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind<bool, Unit>(ctxt, this.computation, this.binder);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;
  }

  /// <summary>
  /// Built once per entities object. It joins Tabbles_decl.bg() with the existence query so that
  /// both run in that order inside the database scope given by ccr_toDel.
  /// </summary>
  internal sealed class DeferredShortcutExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal DeferredShortcutExistsCheck(Tabbles_decl.logicalFolderShortcut Shortcut, Db.tabblesEntities Entities) { this.Shortcut = Shortcut; this.Entities = Entities; }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      // The existence check is bound after Tabbles_decl.bg(), so the query runs only once
      // that computation has completed.
      var computation = Tabbles_decl.bg();
      var binder = (FSharpFunc<Unit, FSharpAsync<bool>>) new mainRec.CheckFolderShortcutExists(this.Shortcut, this.Entities);
      return AsyncPrimitives.MakeAsync<bool>(
        new mainRec.BindBoolComputation2(computation, binder));
    }

    public Tabbles_decl.logicalFolderShortcut Shortcut;
    public Db.tabblesEntities Entities;
  }

  /// <summary>
  /// The function handed to ccr_toDel, which supplies the tabblesEntities value dd. Wrapping the
  /// work in Delay means nothing touches dd until the returned async is started.
  /// </summary>
  internal sealed class ShortcutExistsCheckFactory : FSharpFunc<Db.tabblesEntities, FSharpAsync<bool>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ShortcutExistsCheckFactory(Tabbles_decl.logicalFolderShortcut Shortcut) { this.Shortcut = Shortcut; }
    public override FSharpAsync<bool> Invoke(Db.tabblesEntities dd) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(
        (FSharpFunc<Unit, FSharpAsync<bool>>) new mainRec.DeferredShortcutExistsCheck(this.Shortcut, dd));
    }

    public Tabbles_decl.logicalFolderShortcut Shortcut;
  }

  /// <summary>
  /// Top of the existence check. Because AkShortcutResolver wraps it in Delay, ccr_toDel is called
  /// only when the async runs, not when the chain is built.
  /// </summary>
  internal sealed class ExistsCheckDelayed : FSharpFunc<Unit, FSharpAsync<bool>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ExistsCheckDelayed(Tabbles_decl.logicalFolderShortcut Shortcut) { this.Shortcut = Shortcut; }
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      return sqlServerInterop.ccr_toDel<bool>(
        (FSharpFunc<Db.tabblesEntities, FSharpAsync<bool>>) new mainRec.ShortcutExistsCheckFactory(this.Shortcut));
    }

    public Tabbles_decl.logicalFolderShortcut Shortcut;
  }

  /// <summary>
  /// Completes with Some(shortcut) on the branch of AddShortcutIfMissing where the folder is not
  /// yet in the database.
  /// </summary>
  internal sealed class SomeShortcutResultBox : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SomeShortcutResultBox(FSharpOption<Tabbles_decl.logicalFolderShortcut> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
  }

  /// <summary>
  /// Completes with None on the branch of AddShortcutIfMissing where the shortcut already exists.
  /// </summary>
  internal sealed class SomeShortcutResultAlt : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SomeShortcutResultAlt(FSharpOption<Tabbles_decl.logicalFolderShortcut> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
  }

  /// <summary>
  /// Turns the existence flag into the result, inverting it: false gives Some(Shortcut) and true
  /// gives None. For example, if the query reports that the folder is already stored, the drag
  /// yields None.
  /// </summary>
  internal sealed class AddShortcutIfMissing : FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AddShortcutIfMissing(Tabbles_decl.logicalFolderShortcut Shortcut) { this.Shortcut = Shortcut; }
    public override FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>> Invoke(bool exists) {
      FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
      if (!exists) {
        value = FSharpOption<Tabbles_decl.logicalFolderShortcut>.Some(this.Shortcut);
        return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
          new mainRec.SomeShortcutResultBox(value));
      }
      // A null FSharpOption is None, so an existing shortcut gives no result rather than a
      // duplicate.
      value = null;
      return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
        new mainRec.SomeShortcutResultAlt(value));
    }

    public Tabbles_decl.logicalFolderShortcut Shortcut;
  }

  /// <summary>
  /// Runs the delayed existence check and passes its bool to AddShortcutIfMissing; the option that
  /// binder produces becomes the final result of AkShortcutResolver's async.
  /// </summary>
  internal sealed class BindExistsToShortcut : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindExistsToShortcut(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncPrimitives.Bind<FSharpOption<Tabbles_decl.logicalFolderShortcut>, bool>(ctxt,
        this.computation, this.binder);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>> binder;
  }

  /// <summary>
  /// Completes with None when the single aks entry is not a PtsTabble holding a PtsFolder.
  /// </summary>
  internal sealed class SomeShortcutResultWrap : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SomeShortcutResultWrap(FSharpOption<Tabbles_decl.logicalFolderShortcut> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
  }

  /// <summary>
  /// Completes with None when the aks list is empty or has more than one entry.
  /// </summary>
  internal sealed class SomeShortcutResultWrapAlt : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SomeShortcutResultWrapAlt(FSharpOption<Tabbles_decl.logicalFolderShortcut> value) { this.value = value; }
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>> ctxt) {
      return AsyncActivation<FSharpOption<Tabbles_decl.logicalFolderShortcut>>.Success(ctxt, this.value);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
  }

  /// <summary>
  /// Entry point for a dragged AkDataObject. It returns an async that yields Some(folder shortcut)
  /// only when the object holds exactly one PtsFolder entry that is not yet in the database. Every
  /// other shape returns None at once, without any database work.
  /// </summary>
  internal sealed class AkShortcutResolver : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AkShortcutResolver(AkDataObject dataObject) { this.dataObject = dataObject; }
    public override FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>> Invoke(Unit unitVar) {
      FSharpOption<Tabbles_decl.logicalFolderShortcut> value;
      // F# generic equality against null, so a missing data object gives None before aks is read.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<AkDataObject>(this.dataObject, null)) {
        value = null;
        return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
          new mainRec.SomeShortcutResult(value));
      }
      var aks = this.dataObject.aks;
      // On an F# list TailOrNull is null only for the empty list, so this test passes for one or
      // more entries.
      if (aks.TailOrNull != null) {
        // A null tail of the tail means exactly one entry. Example: with two entries the inner
        // tail is non-null, control skips this block and reaches the None at the end; with zero
        // entries the outer test fails and ends at the same place.
        if (aks.TailOrNull.TailOrNull == null) {
          var matchValue = aks.HeadOrDefault;
          var s = matchValue.Tabble;
          if (s is Tabbles_decl.phTabble.PhysicalSetCase) {
            // Tag 1 is the case that the next line casts to physicalTabbleSet.PtsFolder. Any other
            // tag, or an apAk that is not a PtsTabble, yields None without touching the database.
            if (((Tabbles_decl.phTabble.PhysicalSetCase)s).Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder) {
              // The PtsFolder payload is used directly as the logicalFolderShortcut that is
              // checked and, if absent, returned.
              var fo = ((Tabbles_decl.physicalTabbleSet.PtsFolder)((Tabbles_decl.phTabble.PhysicalSetCase) s).Item).Item;
              // Delay keeps the existence check from starting while the chain is being built; it
              // begins only when the caller runs the returned async.
              var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(
                (FSharpFunc<Unit, FSharpAsync<bool>>) new mainRec.ExistsCheckDelayed(fo));
              var binder = (FSharpFunc<bool, FSharpAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>>) new mainRec.AddShortcutIfMissing(fo);

              return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
                new mainRec.BindExistsToShortcut(computation, binder));
            }
          }
          value = null;
          return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
            new mainRec.SomeShortcutResultWrap(value));
        }
      }
      value = null;
      return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.logicalFolderShortcut>>(
        new mainRec.SomeShortcutResultWrapAlt(value));
    }

    public AkDataObject dataObject;
  }

  /// <summary>
  /// Completes a unit async immediately; null is the runtime value of F# unit.
  /// </summary>
  internal sealed class UnitSuccessResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSuccessResult() { }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    /// <summary>
    /// Shared instance, since the result holds no state.
    /// </summary>
    internal static readonly mainRec.UnitSuccessResult Instance = new mainRec.UnitSuccessResult();
  }

  /// <summary>
  /// Function that ignores its argument and returns an async that completes at once with unit,
  /// usable as a no-op binder after another unit computation.
  /// </summary>
  internal sealed class UnitComputationFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitComputationFactory() { }
    public override FSharpAsync<Unit> Invoke(Unit _arg175) {
      return AsyncPrimitives.MakeAsync<Unit>(
        mainRec.UnitSuccessResult.Instance);
    }

    internal static readonly mainRec.UnitComputationFactory Instance = new mainRec.UnitComputationFactory();
  }

  /// <summary>
  /// Runs one unit computation and then its binder, so the second step starts only after the first
  /// completes.
  /// </summary>
  internal sealed class BindUnitComputation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindUnitComputation3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }

  /// <summary>
  /// Same behaviour as UnitSuccessResult: it completes the activation with unit and carries no
  /// state.
  /// </summary>
  internal sealed class UnitSuccessResultAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitSuccessResultAlt() { }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly mainRec.UnitSuccessResultAlt Instance = new mainRec.UnitSuccessResultAlt();
  }

  /// <summary>
  /// Same behaviour as UnitComputationFactory, but built on UnitSuccessResultAlt.Instance.
  /// </summary>
  internal sealed class UnitComputationFactoryAlt : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UnitComputationFactoryAlt() { }
    public override FSharpAsync<Unit> Invoke(Unit _arg177) {
      return AsyncPrimitives.MakeAsync<Unit>(
        mainRec.UnitSuccessResultAlt.Instance);
    }

    internal static readonly mainRec.UnitComputationFactoryAlt Instance = new mainRec.UnitComputationFactoryAlt();
  }

  internal sealed partial class BindUnitState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// The unit computation held by this binder state; the attribute hides it from the debugger's
    /// variable view.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    /// <summary>
    /// The function held alongside computation, taking unit and returning the next unit async.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
  }
}

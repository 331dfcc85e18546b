/*
 * Builds F# async workflows, as FSharpFunc closure classes, that classify a tabble tile into a
 * nucleusKind and push display state onto a TabbleControl. ResolveNucleusKindAsync maps the
 * phTabble case to a kind. Its folder-shortcut lookup is wrapped in TryWithAsync2, so a failure
 * there becomes the fallback from removableNucleusOnError. BindNucleusKindAsync feeds that result
 * to ApplyControlStateAfterDisposeAsync, which runs disp() and then ApplyTabbleControlState to
 * copy the captured fields onto the control. UpdateTabbleControlAsync either delegates to
 * applyTabbleControlStateWithoutBrush or sets the same control fields directly. Most of the
 * smaller classes each wrap one AsyncPrimitives call (Bind, TryWith or a Success) so the closures
 * can be sequenced.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
  /// <summary>
  /// Exception handler for TryWithAsync2. It always returns Some, so every exception is replaced by
  /// the result of mainRec.removableNucleusOnError and none is rethrown. Removing it would let the failure reach
  /// whoever started the async.
  /// </summary>
  [Serializable]
  internal sealed class ExceptionToFallbackAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<nucleusKind, string>>>>
  {
    /// <summary>
    /// The handler holds no state, so this one shared instance is reused by every
    /// TryWithAsync2.Invoke.
    /// </summary>
    internal static readonly ExceptionToFallbackAsync Instance = new ExceptionToFallbackAsync();

    [DebuggerNonUserCode, CompilerGenerated]
    internal ExceptionToFallbackAsync()
    {
    }

    public override FSharpOption<FSharpAsync<Tuple<nucleusKind, string>>> Invoke(Exception x)
    {
      // The exception is passed to removableNucleusOnError as it is. Nothing here filters by exception type, so
      // cancellation-related and unexpected failures get the same fallback.
      return FSharpOption<FSharpAsync<Tuple<nucleusKind, string>>>.Some(mainRec.removableNucleusOnError(x));
    }
  }

  /// <summary>
  /// Async body that runs computation under AsyncPrimitives.TryWith. Because
  /// ExceptionToFallbackAsync always yields Some, the continuation receives either computation's
  /// tuple or the fallback tuple, never the exception.
  /// </summary>
  [Serializable]
  internal sealed class TryWithAsync2 : FSharpFunc<AsyncActivation<Tuple<nucleusKind, string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<nucleusKind, string>> computation;

    [DebuggerNonUserCode, CompilerGenerated]
    internal TryWithAsync2(FSharpAsync<Tuple<nucleusKind, string>> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<nucleusKind, string>> ctxt)
    {
      return AsyncPrimitives.TryWith<Tuple<nucleusKind, string>>(ctxt, computation, ExceptionToFallbackAsync.Instance);
    }
  }

  /// <summary>
  /// Async body that completes at once with the stored tuple through ctxt's success continuation.
  /// ResolveNucleusKindAsync uses it for the noOne results of unmatched cases.
  /// </summary>
  [Serializable]
  internal sealed class ReturnValueAsync2 : FSharpFunc<AsyncActivation<Tuple<nucleusKind, string>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Tuple<nucleusKind, string> value;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ReturnValueAsync2(Tuple<nucleusKind, string> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<nucleusKind, string>> ctxt)
    {
      return AsyncActivation<Tuple<nucleusKind, string>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Delayed function that picks the nucleusKind for Tabble. Each branch pairs its kind with a null
  /// string, except the folder-shortcut branch, whose tuple comes from RootKindAsync or from the
  /// error fallback.
  /// </summary>
  [Serializable]
  internal sealed class ResolveNucleusKindAsync : FSharpFunc<Unit, FSharpAsync<Tuple<nucleusKind, string>>>
  {
    public phTabble Tabble;

    /// <summary>
    /// Supplies the favorites, computer and workspace tags that a PtsTag item is compared against.
    /// </summary>
    public userData uid;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ResolveNucleusKindAsync(phTabble tabble, userData uid)
    {
      this.Tabble = tabble;
      this.uid = uid;
    }

    /// <summary>
    /// Each call builds a new async from the current Tabble and uid; nothing is cached between
    /// runs.
    /// </summary>
    public override FSharpAsync<Tuple<nucleusKind, string>> Invoke(Unit unitVar)
    {
      Tuple<nucleusKind, string> value;
      // Set-based tabbles are matched first; anything that is not PhysicalSetCase goes on to the
      // PhysicalWhereCase handling below.
      phTabble.PhysicalSetCase pts = this.Tabble as phTabble.PhysicalSetCase;
      if (pts != null)
      {
        switch (pts.Item.Tag)
        {
          case physicalTabbleSet.Tags.PtsTag:
          {
            phTag item = ((physicalTabbleSet.PtsTag)pts.Item).Item;
            phTag udFavoritesTag = this.uid.udFavoritesTag;
            // Compared with F# generic equality. The three checks run in the order favorites,
            // computer, workspace, so the first matching tag decides the kind.
            if (item.Equals(udFavoritesTag, LanguagePrimitives.GenericEqualityComparer))
            {
              value = new Tuple<nucleusKind, string>(nucleusKind.favorites, null);
              return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncC(value));
            }
            // The same local is reused for each special tag being tested, so its name does not
            // describe the later values.
            udFavoritesTag = this.uid.udComputerTag;
            if (item.Equals(udFavoritesTag, LanguagePrimitives.GenericEqualityComparer))
            {
              value = new Tuple<nucleusKind, string>(nucleusKind.computer, null);
              return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncD(value));
            }
            udFavoritesTag = this.uid.udWorkspaceTag;
            if (item.Equals(udFavoritesTag, LanguagePrimitives.GenericEqualityComparer))
            {
              value = new Tuple<nucleusKind, string>(nucleusKind.workspace, null);
              return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncE(value));
            }
            // A tag that matches none of the user's three special tags gets noOne.
            value = new Tuple<nucleusKind, string>(nucleusKind.noOne, null);
            return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncF(value));
          }
          case physicalTabbleSet.Tags.PtsFolder:
          {
            logicalFolderShortcut item2 = ((physicalTabbleSet.PtsFolder)pts.Item).Item;
            // Delay defers calling RootKindAsync until the async starts. A failure while producing
            // that workflow is therefore also caught by the TryWith below.
            FSharpAsync<Tuple<nucleusKind, string>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<nucleusKind, string>>(new RootKindAsync(item2));
            return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new TryWithAsync2(computation));
          }
          // Other physicalTabbleSet cases have no special kind and resolve to noOne.
          default:
            value = new Tuple<nucleusKind, string>(nucleusKind.noOne, null);
            return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ReturnValueAsync2(value));
        }
      }

      phTabble.PhysicalWhereCase ptw = (phTabble.PhysicalWhereCase)this.Tabble;
      bool isFolder;
      switch (ptw.Item.Tag)
      {
        // Both the inclusive and the exclusive extension filter are judged only by their file
        // type: LftFolder gives folder, any other type gives file. For example, PtwExtensionIsNot
        // with LftFolder still resolves to folder.
        case physicalTabbleWhere.Tags.PtwExtensionIs:
          isFolder = ((physicalTabbleWhere.PtwExtensionIs)ptw.Item).Item is logicalFileType.LftFolder;
          break;
        case physicalTabbleWhere.Tags.PtwExtensionIsNot:
          isFolder = ((physicalTabbleWhere.PtwExtensionIsNot)ptw.Item).Item is logicalFileType.LftFolder;
          break;
        // Where-conditions other than the two extension filters resolve to noOne and skip the
        // folder/file choice.
        default:
          value = new Tuple<nucleusKind, string>(nucleusKind.noOne, null);
          return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ReturnValueAsync2(value));
      }
      if (isFolder)
      {
        value = new Tuple<nucleusKind, string>(nucleusKind.folder, null);
        return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncB(value));
      }
      value = new Tuple<nucleusKind, string>(nucleusKind.file, null);
      return AsyncPrimitives.MakeAsync<Tuple<nucleusKind, string>>(new ConstantResultAsyncA(value));
    }
  }

  /// <summary>
  /// Continuation that copies the captured display values onto Control and finishes with an empty
  /// async. The colour goes through windowsColorOfColor before it is assigned.
  /// </summary>
  [Serializable]
  internal sealed class ApplyTabbleControlState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TabbleControl Control;

    public phTabble Tabble;

    public labParentsForMoving labParent;

    public what_canvas_to_put_tabble_into CanvasTarget;

    public bool selected;

    public userData uid;

    public string text_short;

    public TileBrush nucl;

    public color color_main;

    public SolidColorBrush short_text_fg_brush;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ApplyTabbleControlState(TabbleControl control, phTabble tabble, labParentsForMoving labParent, what_canvas_to_put_tabble_into canvasTarget, bool selected, userData uid, string text_short, TileBrush nucl, color color_main, SolidColorBrush short_text_fg_brush)
    {
      this.Control = control;
      this.Tabble = tabble;
      this.labParent = labParent;
      this.CanvasTarget = canvasTarget;
      this.selected = selected;
      this.uid = uid;
      this.text_short = text_short;
      this.nucl = nucl;
      this.color_main = color_main;
      this.short_text_fg_brush = short_text_fg_brush;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg240)
    {
      this.Control.ak = this.Tabble;
      this.Control.tcNucl = this.nucl;
      this.Control.tcColor = windowsColorOfColor(this.color_main);
      this.Control.tcShortTextFgBrush = this.short_text_fg_brush;
      this.Control.tcTextShort = this.text_short;
      // Selection and canvas target are stored on the tc_ist sub-object, so tc_ist must be
      // non-null when this runs.
      this.Control.tc_ist.istIsSelected = this.selected;
      this.Control.tc_ist.ist_wctpti = this.CanvasTarget;
      this.Control.tcLabParent = this.labParent;
      // Zero gives a completed unit async, so anything bound after this step continues at once.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async body that runs computation and, if it succeeds, passes its unit result to binder. An
  /// exception or cancellation in computation skips binder.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync12 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode, CompilerGenerated]
    internal BindUnitAsync12(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Binder that runs once the nucleus tuple has arrived. It then sequences disp() before
  /// ApplyTabbleControlState, so the control is updated only after both the lookup and disp() have
  /// finished.
  /// </summary>
  [Serializable]
  internal sealed class ApplyControlStateAfterDisposeAsync : FSharpFunc<Tuple<nucleusKind, string>, FSharpAsync<Unit>>
  {
    public TabbleControl Control;

    public phTabble Tabble;

    public labParentsForMoving labParent;

    public what_canvas_to_put_tabble_into CanvasTarget;

    public bool selected;

    public userData uid;

    public string text_short;

    public TileBrush nucl;

    public color color_main;

    public SolidColorBrush short_text_fg_brush;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ApplyControlStateAfterDisposeAsync(TabbleControl control, phTabble tabble, labParentsForMoving labParent, what_canvas_to_put_tabble_into canvasTarget, bool selected, userData uid, string text_short, TileBrush nucl, color color_main, SolidColorBrush short_text_fg_brush)
    {
      this.Control = control;
      this.Tabble = tabble;
      this.labParent = labParent;
      this.CanvasTarget = canvasTarget;
      this.selected = selected;
      this.uid = uid;
      this.text_short = text_short;
      this.nucl = nucl;
      this.color_main = color_main;
      this.short_text_fg_brush = short_text_fg_brush;
    }

    public override FSharpAsync<Unit> Invoke(Tuple<nucleusKind, string> _arg239)
    {
      // disp() is called when this binder runs, after the nucleus kind is known, so its async is
      // created at that point rather than up front.
      FSharpAsync<Unit> computation = disp();
      // A new ApplyTabbleControlState is built from the same captured values each time this binder
      // runs.
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ApplyTabbleControlState(this.Control, this.Tabble, this.labParent, this.CanvasTarget, this.selected, this.uid, this.text_short, this.nucl, this.color_main, this.short_text_fg_brush);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync12(computation, binder));
    }
  }

  /// <summary>
  /// Async body that runs the nucleus-kind computation and passes its tuple to binder, such as an
  /// ApplyControlStateAfterDisposeAsync. A failure in computation skips binder.
  /// </summary>
  [Serializable]
  internal sealed class BindNucleusKindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<nucleusKind, string>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<nucleusKind, string>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode, CompilerGenerated]
    internal BindNucleusKindAsync(FSharpAsync<Tuple<nucleusKind, string>> computation, FSharpFunc<Tuple<nucleusKind, string>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Tuple<nucleusKind, string>>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Delayed function that updates Control for Tabble, choosing by the tabble's case between the
  /// brush-less helper and direct assignment. Unlike ApplyControlStateAfterDisposeAsync, it
  /// captures no userData and waits for neither a nucleus lookup nor disp().
  /// </summary>
  [Serializable]
  internal sealed class UpdateTabbleControlAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public TabbleControl Control;

    public phTabble Tabble;

    public labParentsForMoving labParent;

    public what_canvas_to_put_tabble_into CanvasTarget;

    public bool selected;

    public string text_short;

    public TileBrush nucl;

    public color color_main;

    public SolidColorBrush short_text_fg_brush;

    [DebuggerNonUserCode, CompilerGenerated]
    internal UpdateTabbleControlAsync(TabbleControl control, phTabble tabble, labParentsForMoving labParent, what_canvas_to_put_tabble_into canvasTarget, bool selected, string text_short, TileBrush nucl, color color_main, SolidColorBrush short_text_fg_brush)
    {
      this.Control = control;
      this.Tabble = tabble;
      this.labParent = labParent;
      this.CanvasTarget = canvasTarget;
      this.selected = selected;
      this.text_short = text_short;
      this.nucl = nucl;
      this.color_main = color_main;
      this.short_text_fg_brush = short_text_fg_brush;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg241)
    {
      bool useNucleus;
      phTabble.PhysicalWhereCase ptw = this.Tabble as phTabble.PhysicalWhereCase;
      if (ptw != null)
      {
        physicalTabbleWhere item = ptw.Item;
        // Extension-filter tiles and folder-shortcut tiles need a computed badge, so they go
        // through applyTabbleControlStateWithoutBrush. All other tiles use the nucl brush they were given.
        useNucleus = item is physicalTabbleWhere.PtwExtensionIs || item is physicalTabbleWhere.PtwExtensionIsNot;
      }
      else
      {
        // Any tabble that is not PhysicalWhereCase is cast to PhysicalSetCase. Among set cases
        // only PtsFolder takes the helper; a PtsTag tile, for example, keeps the nucl brush it was
        // given.
        useNucleus = ((phTabble.PhysicalSetCase)this.Tabble).Item is physicalTabbleSet.PtsFolder;
      }
      if (useNucleus)
      {
        // The last argument to applyTabbleControlStateWithoutBrush is passed as null, and this closure's nucl brush is not passed
        // on.
        mainRec.applyTabbleControlStateWithoutBrush(this.Control, this.Tabble, this.labParent, this.CanvasTarget, this.selected, this.text_short, this.color_main, this.short_text_fg_brush, null);
        // The helper runs synchronously while this delayed function executes, and the Zero
        // returned afterwards carries no further work.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Direct branch: the same assignments, in the same order, as ApplyTabbleControlState, using
      // the caller-supplied nucl brush.
      this.Control.ak = this.Tabble;
      this.Control.tcNucl = this.nucl;
      this.Control.tcColor = windowsColorOfColor(this.color_main);
      this.Control.tcShortTextFgBrush = this.short_text_fg_brush;
      this.Control.tcTextShort = this.text_short;
      this.Control.tc_ist.istIsSelected = this.selected;
      this.Control.tc_ist.ist_wctpti = this.CanvasTarget;
      this.Control.tcLabParent = this.labParent;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same Bind shape as BindUnitAsync12: run computation, then call binder with its unit result
  /// unless computation fails or is cancelled.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitSequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode, CompilerGenerated]
    internal BindUnitSequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Async body that succeeds at once with the stored bool, without suspending.
  /// </summary>
  [Serializable]
  internal sealed class ReturnBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool value;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ReturnBoolAsync(bool value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncActivation<bool>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Delayed function whose async yields the uiuIsInDb flag of Data.
  /// </summary>
  [Serializable]
  internal sealed class IsInDbAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public initTabbleElementData Data;

    [DebuggerNonUserCode, CompilerGenerated]
    internal IsInDbAsync(initTabbleElementData data)
    {
      this.Data = data;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      // The flag is read when this delayed function runs, not when IsInDbAsync is constructed, so
      // the result reflects Data at that moment.
      bool uiuIsInDb = this.Data.uiuIsInDb;
      return AsyncPrimitives.MakeAsync<bool>(new ReturnBoolAsync(uiuIsInDb));
    }
  }

  /// <summary>
  /// Binder that ignores its unit input and returns the already-built computation2. A Bind can use
  /// it to continue into that bool async after a unit step.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredBoolAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<bool> computation2;

    [DebuggerNonUserCode, CompilerGenerated]
    internal ReturnStoredBoolAsync(FSharpAsync<bool> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Async body that runs computation1 for its effects and then part2, whose bool becomes the
  /// result. If computation1 fails, part2 is never called.
  /// </summary>
  [Serializable]
  internal sealed class BindThenBoolAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;

    [DebuggerNonUserCode, CompilerGenerated]
    internal BindThenBoolAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
    {
      return AsyncPrimitives.Bind<bool, Unit>(ctxt, computation1, part2);
    }
  }
}

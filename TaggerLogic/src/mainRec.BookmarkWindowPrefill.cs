/*
 * Builds the asynchronous steps that open the quick-add bookmark dialog, and provides small
 * predicates and helpers over tabble and content records. The dialog path is a chain of stages.
 * CreateBookmarkWindowAsync makes the window. ApplyPrefillAsync fills in the name and URL.
 * ActivateBookmarkWindowAsync activates the window and copies the stored width. PrefillDialogArgs
 * copies the stored height and then hands over to PrefillDialogSetup. Each stage binds an already
 * finished Zero computation to a delayed next stage, so each stage's Invoke runs only when the
 * workflow reaches it, and the same owner, prefill pair and window object are passed down the
 * whole chain. The remaining classes are stateless or small function objects: filters, a tag
 * extractor, a reference-cell caller and a unit-returning async.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using System;
using System.Diagnostics;
using System.Windows;

public static partial class mainRec
{
  internal sealed partial class PrefillDialogArgs : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Runs as the stage after ActivateBookmarkWindowAsync, so the stored height is applied after
    /// the window was activated and after its width was set, in a separate step of the workflow.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Same rule as the width: only a stored height above 20 is copied, so 15 or NaN leaves
      // the dialog's own height.
      if (Caching.AppGlobals.gSizeQuickAddBookmark.Height > 20d)
      {
        wnd.Height = Caching.AppGlobals.gSizeQuickAddBookmark.Height;
      }
      // Zero completes at once with unit; binding it before computation2 means the next stage
      // starts only after the synchronous work of this Invoke has finished.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      // Delay keeps PrefillDialogSetup from running until the bind reaches it; it gets the same
      // owner, prefill pair and window this stage received.
      FSharpAsync<Unit> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
          new PrefillDialogSetup(owner, mPrefill, wnd));

      FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
        new ComputationPassthroughThird(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(
        new SequencedBindStepThree(computation1, part2));
    }
  }

  /// <summary>
  /// Bind continuation that ignores the unit result of the first computation and returns the stored
  /// delayed stage, so the same computation object comes back on every call.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnStoredComputation3(FSharpAsync<Unit> computation2) {
      this.computation2 = (computation2);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Async body that runs computation1 in the given activation and, when it succeeds, calls part2
  /// with its unit result to obtain the computation to run next.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindComputationStep5(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = (computation1);
      this.part2 = (part2);
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(
          ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Third stage of the dialog chain; it holds the owner, prefill pair and window passed on by
  /// ApplyPrefillAsync and forwards them unchanged.
  /// </summary>
  [Serializable]
  internal sealed class ActivateBookmarkWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<Window> owner;
    public FSharpOption<Tuple<string, string>> mPrefill;
    public TaggerLibCSharp.wnd_create_bookmark wnd;

    [DebuggerNonUserCode]
    internal ActivateBookmarkWindowAsync(FSharpOption<Window> owner, FSharpOption<Tuple<string, string>> mPrefill, TaggerLibCSharp.wnd_create_bookmark wnd) {
      this.owner = (owner);
      this.mPrefill = (mPrefill);
      this.wnd = (wnd);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // The Boolean from Activate is only written to the log; the chain goes on to the following
      // steps even when it is false.
      bool result = wnd.Activate();
      myLog.logPrint(
        "res activate = " + result.ToString(), null, false);

      // Overwrites the shared QuickDialogSettings.gCcs with Some Ccsddt_tabbles_to_add_to_files on
      // every run; this happens after activation and before the width is copied.
      Misc.QuickDialogSettings.gCcs = FSharpOption<
        Misc.che_cosa_sto_digitando_da_tastiera>
          .Some(Misc.che_cosa_sto_digitando_da_tastiera.Ccsddt_tabbles_to_add_to_files);

      // The dialog gets the size it had when it last closed. Widths of 20 or less are not copied,
      // and neither is NaN, since NaN > 20 is false.
      if (Caching.AppGlobals.gSizeQuickAddBookmark.Width > 20d)
      {
        wnd.Width = Caching.AppGlobals.gSizeQuickAddBookmark.Width;
      }
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      // The height is handled in PrefillDialogArgs, a later delayed stage, so width and height are
      // applied at different points of the workflow.
      FSharpAsync<Unit> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
          new PrefillDialogArgs(owner, mPrefill, wnd));

      FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
        new ReturnStoredComputation3(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(
        new BindComputationStep5(computation1, part2));
    }
  }

  /// <summary>
  /// Same role as ReturnStoredComputation3; ApplyPrefillAsync uses it to continue into
  /// ActivateBookmarkWindowAsync.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredComputation22 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnStoredComputation22(FSharpAsync<Unit> computation2) {
      this.computation2 = (computation2);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Same bind body as BindComputationStep5, pairing ApplyPrefillAsync's Zero with
  /// ReturnStoredComputation22.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationStep22 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindComputationStep22(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = (computation1);
      this.part2 = (part2);
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(
          ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Second stage: writes the optional name and URL into the new window before it is activated.
  /// </summary>
  [Serializable]
  internal sealed class ApplyPrefillAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<Window> owner;
    public FSharpOption<Tuple<string, string>> mPrefill;
    public TaggerLibCSharp.wnd_create_bookmark wnd;

    [DebuggerNonUserCode]
    internal ApplyPrefillAsync(FSharpOption<Window> owner, FSharpOption<Tuple<string, string>> mPrefill, TaggerLibCSharp.wnd_create_bookmark wnd) {
      this.owner = (owner);
      this.mPrefill = (mPrefill);
      this.wnd = (wnd);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // An F# None option is null, so without a prefill both text boxes keep their defaults and
      // the chain continues the same way.
      if (mPrefill != null)
      {
        // Item1 is the name and Item2 the URL: a pair (A, B) puts A in txt_name and B in txt_url.
        Tuple<string, string> t1_2 = mPrefill.Value;
        string url = t1_2.Item2;
        string text = t1_2.Item1;

        wnd.txt_name.Text = text;
        wnd.txt_url.Text = url;
      }
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      FSharpAsync<Unit> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
          new ActivateBookmarkWindowAsync(owner, mPrefill, wnd));

      FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
        new ReturnStoredComputation22(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(
        new BindComputationStep22(computation1, part2));
    }
  }

  /// <summary>
  /// Same role as ReturnStoredComputation3; CreateBookmarkWindowAsync uses it to continue into
  /// ApplyPrefillAsync.
  /// </summary>
  [Serializable]
  internal sealed class ReturnStoredComputation32 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnStoredComputation32(FSharpAsync<Unit> computation2) {
      this.computation2 = (computation2);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
      return computation2;
    }
  }

  /// <summary>
  /// Same bind body as BindComputationStep5, pairing CreateBookmarkWindowAsync's Zero with
  /// ReturnStoredComputation32.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationStep32 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindComputationStep32(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = (computation1);
      this.part2 = (part2);
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(
          ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// First stage of the dialog chain. Each Invoke creates a fresh wnd_create_bookmark, so two
  /// openings share state only through the globals the later stages read and write.
  /// </summary>
  [Serializable]
  internal sealed class CreateBookmarkWindowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<Window> owner;
    public FSharpOption<Tuple<string, string>> mPrefill;

    [DebuggerNonUserCode]
    internal CreateBookmarkWindowAsync(FSharpOption<Window> owner, FSharpOption<Tuple<string, string>> mPrefill) {
      this.owner = (owner);
      this.mPrefill = (mPrefill);
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      TaggerLibCSharp.wnd_create_bookmark wnd
        = new TaggerLibCSharp.wnd_create_bookmark();

      // With no owner (None is null) the dialog is made Topmost; with an owner, Topmost is left at
      // the window's own value.
      if (owner == null)
      {
        wnd.Topmost = true;
      }
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

      FSharpAsync<Unit> computation2 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
          new ApplyPrefillAsync(owner, mPrefill, wnd));

      FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
        new ReturnStoredComputation32(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(
        new BindComputationStep32(computation1, part2));
    }
  }

  /// <summary>
  /// Predicate on content records: general and URL entries are never directories, and any other
  /// case is cast to a file entry whose fiIsDir flag decides the result.
  /// </summary>
  [Serializable]
  internal sealed class IsDirectoryEntry : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
  {
    [DebuggerNonUserCode]
    internal IsDirectoryEntry() {
    }

    public override bool Invoke(Tabbles_decl.ctInDbFormat ct) {
      if (ct is Tabbles_decl.ctInDbFormat.CtGen) {
        return false;
      } else if (ct is Tabbles_decl.ctInDbFormat.CtUrl) {
        return false;
      } else {
        Tabbles_decl.ctInDbFormat.CtFile file =
          (Tabbles_decl.ctInDbFormat.CtFile)ct;
        return file.Item.fiIsDir;
      }
    }

    /// <summary>
    /// Single shared instance; the predicate keeps no state.
    /// </summary>
    internal static readonly IsDirectoryEntry Instance = new IsDirectoryEntry();
  }

  /// <summary>
  /// Tabble filter for a given user and content list. It is true only for a physical tag set whose
  /// tag is neither the computer tag nor the workspace tag. The favorites tag is accepted only when
  /// every content entry is a directory.
  /// </summary>
  [Serializable]
  internal sealed class IsNonSystemTagEntry : FSharpFunc<Tabbles_decl.phTabble, bool>
  {
    public FSharpList<Tabbles_decl.ctInDbFormat> cts;
    public Tabbles_decl.userData uid;

    [DebuggerNonUserCode]
    internal IsNonSystemTagEntry(FSharpList<Tabbles_decl.ctInDbFormat> cts, Tabbles_decl.userData uid) {
      this.cts = (cts);
      this.uid = (uid);
    }

    public override bool Invoke(Tabbles_decl.phTabble ak) {
      if (ak is Tabbles_decl.phTabble.PhysicalSetCase) {
        Tabbles_decl.phTabble.PhysicalSetCase pts =
          ((Tabbles_decl.phTabble.PhysicalSetCase)ak);

        if (pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsTag) {
          Tabbles_decl.phTag tag =
            ((Tabbles_decl.physicalTabbleSet.PtsTag)(pts.Item)).Item;
          // Favorites is tested first. ListModule.ForAll over an empty cts list is true, so with
          // no contents the favorites tag is accepted. With one folder and one URL in cts, the URL
          // gives false.
          if (tag.Equals(
                uid.udFavoritesTag,
                LanguagePrimitives.GenericEqualityComparer)) {
            return ListModule.ForAll(
                    IsDirectoryEntry.Instance,
                    cts);
          } else if (tag.Equals(
                uid.udComputerTag,
                LanguagePrimitives.GenericEqualityComparer)) {
            return false;
          } else {
            // Any tag other than favorites and computer reaches this point and gives true unless
            // it equals the workspace tag.
            return !(tag.Equals(
                uid.udWorkspaceTag,
                LanguagePrimitives.GenericEqualityComparer));
          }
        } else {
          // Physical sets that are not tag sets, such as folder sets, are rejected here; tabbles
          // that are not physical sets are rejected below.
          return false;
        }
      } else {
        return false;
      }
    }
  }

  /// <summary>
  /// True only for a physical tabble set whose case is PtsFolder; every other tabble, including
  /// physical tag sets, gives false.
  /// </summary>
  [Serializable]
  internal sealed class IsFolderTabble : FSharpFunc<Tabbles_decl.phTabble, bool>
  {
    [DebuggerNonUserCode]
    internal IsFolderTabble() {
    }

    public override bool Invoke(Tabbles_decl.phTabble ak) {
      if (ak is Tabbles_decl.phTabble.PhysicalSetCase) {
        Tabbles_decl.phTabble.PhysicalSetCase pts =
          ((Tabbles_decl.phTabble.PhysicalSetCase)ak);

        if (pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder) {
          return true;
        }
      }
      return false;
    }

    internal static readonly IsFolderTabble Instance = new IsFolderTabble();
  }

  /// <summary>
  /// Extracts the phTag from a physical tag set. Callers need to filter their input first, because
  /// any other input is passed to fail2.
  /// </summary>
  [Serializable]
  internal sealed class GetPtsTag : FSharpFunc<Tabbles_decl.phTabble, Tabbles_decl.phTag>
  {
    [DebuggerNonUserCode]
    internal GetPtsTag() {
    }

    public override Tabbles_decl.phTag Invoke(Tabbles_decl.phTabble _arg260) {
      if (_arg260 is Tabbles_decl.phTabble.PhysicalSetCase) {
        Tabbles_decl.phTabble.PhysicalSetCase pts =
          ((Tabbles_decl.phTabble.PhysicalSetCase)_arg260);
        if (pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsTag) {
          Tabbles_decl.phTag tag =
            ((Tabbles_decl.physicalTabbleSet.PtsTag)(pts.Item)).Item;
          return tag;
        }
      }

      // Reached for tabbles that are not physical sets and for physical sets that are not PtsTag;
      // the returned value comes from fail2 with a fixed code string.
      return Tabbles_decl.fail2<
                Tabbles_decl.phTag>(
                  "cKKV&3+*");
    }

    internal static readonly GetPtsTag Instance = new GetPtsTag();
  }

  /// <summary>
  /// Function object that takes a reference cell holding an optional curried handler (user data,
  /// then content list, then tag list, giving an async) and returns the handler obtained by passing
  /// the cell to MiscBeforeDb.callRef.
  /// </summary>
  [Serializable]
  internal sealed class RefCaller : FSharpFunc<
          FSharpRef<
            FSharpOption<
              FSharpFunc<
                Tabbles_decl.userData,
                FSharpFunc<
                  FSharpList<
                    Tabbles_decl.ctInDbFormat>,
                  FSharpFunc<
                    FSharpList<
                      Tabbles_decl.phTag>,
                    FSharpAsync<
                      Unit>>>>>>,
          FSharpFunc<
            Tabbles_decl.userData,
            FSharpFunc<
              FSharpList<
                Tabbles_decl.ctInDbFormat>,
              FSharpFunc<
                FSharpList<
                  Tabbles_decl.phTag>,
                FSharpAsync<
                  Unit>>>>>
  {
    [DebuggerNonUserCode]
    internal RefCaller() {
    }

    public override FSharpFunc<Tabbles_decl.userData,
      FSharpFunc<
        FSharpList<
          Tabbles_decl.ctInDbFormat>,
        FSharpFunc<
          FSharpList<
            Tabbles_decl.phTag>,
          FSharpAsync<
            Unit>>>>
              Invoke(FSharpRef<
                FSharpOption<
                  FSharpFunc<
                    Tabbles_decl.userData,
                    FSharpFunc<
                      FSharpList<
                        Tabbles_decl.ctInDbFormat>,
                      FSharpFunc<
                        FSharpList<
                          Tabbles_decl.phTag>,
                        FSharpAsync<
                          Unit>>>>>> mf) {
      return MiscBeforeDb.callRef(mf);
    }

    internal static readonly RefCaller Instance = new RefCaller();
  }

  /// <summary>
  /// Async body that completes the activation at once with unit, passed as null because F#
  /// represents unit as null.
  /// </summary>
  [Serializable]
  internal sealed class ReturnSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnSuccess() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly ReturnSuccess Instance = new ReturnSuccess();
  }

  /// <summary>
  /// Ignores its argument and returns an async built on the shared ReturnSuccess body, so it
  /// finishes without doing any work.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitAsync8 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitAsync8() {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg261) {
      return AsyncPrimitives.MakeAsync<Unit>(
            ReturnSuccess.Instance);
    }

    internal static readonly ReturnUnitAsync8 Instance = new ReturnUnitAsync8();
  }

  /// <summary>
  /// Async body that runs computation in the given activation and then runs the computation that
  /// binder builds from its unit result.
  /// </summary>
  [Serializable]
  internal sealed class BindAsyncStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindAsyncStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
      this.computation = (computation);
      this.binder = (binder);
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(
          ctxt, computation, binder);
    }
  }
}

/*
 * Builds F# async steps, as closure classes, that reveal an address-bar block in a file panel and
 * then rebuild that panel. AtbBlockRevealStep finds the active tabble behind a block. It then
 * either shows the block at once or runs AnimateTabbleIntoPanel, with or without a start point.
 * PanelChildAt does similar work for a child index through AnimateAddressBarBlock.
 * SearchPanelFadeStep shows or hides the start-new-search control and then runs a delayed rebuild
 * through the gRebuildFilePanel ref cell. The small bind, wrapper and continuation classes chain
 * one Unit computation to the next and end with a plain unit result.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Tabbles_decl;

public static partial class mainSplit2b
{
  /// <summary>
  /// Closure over the panel, user data, animation duration and block; Invoke decides how the block
  /// appears and returns the async that does it, so nothing animates until that async is run.
  /// </summary>
  [Serializable]
  internal sealed class AtbBlockRevealStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;
    public userData uid;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Duration durata_animaz;
    public atb_block AtbBlock;

    [DebuggerNonUserCode]
    internal AtbBlockRevealStep(
      wnd_file_panel fp,
      userData uid,
      Duration durata_animaz,
      atb_block ab)
    {
      this.FilePanel = fp;
      this.uid = uid;
      this.durata_animaz = durata_animaz;
      this.AtbBlock = ab;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Forces a WPF layout pass so the block has a current size and position before its tabble
      // control is taken and possibly animated.
      this.AtbBlock.UpdateLayout();
      TabbleControl a = Misc.tcOfAtbBlock(this.AtbBlock);
      // Searches FilePanel.ats with ActiveTabbleOfControlPicker for an entry tied to control a; a
      // null option is F#'s None, meaning no active tabble matched.
      FSharpOption<activeTabbleAndData> option = ListUtils.pick<activeTabbleAndData>(new mainSplit2b.ActiveTabbleOfControlPicker(this.uid, a), this.FilePanel.ats);
      if (option == null)
      {
        // With no matching active tabble the block is animated with no start point, and
        // NewTabbleUnitWrapper continues after the animation.
        FSharpAsync<Unit> computation = mainSplit2b.AnimateTabbleIntoPanel(this.FilePanel, this.uid, this.durata_animaz, null, a, this.AtbBlock);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2b.NewTabbleUnitWrapper.Instance;
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.NewTabbleBindStep(computation, binder));
      }
      activeTabbleAndData tabbleAndData = option.Value;
      TabOrigin htwa = tabbleAndData.atdAt.at_htwa;
      // Dispatches on the union case tag of at_htwa: tags 1 and 3 show the block with no
      // animation, tag 2 is the file-panel origin, and tag 0 (and anything else) is treated as the
      // ground-floor origin.
      switch (htwa.Tag)
      {
        case 1:
        case 3:
          this.AtbBlock.Visibility = Visibility.Visible;
          return DefaultAsyncBuilder.Zero();
        case 2:
          TabOrigin.Htwa_from_file_panel htwaFilePanel = (TabOrigin.Htwa_from_file_panel) htwa;
          htwagf htwagf1 = htwaFilePanel.Item;
          // Only the Htwagf_some case carries data; the second item of its tuple is the point the
          // animation starts from.
          if (htwagf1 is htwagf.Htwagf_some)
          {
            Point point = ((htwagf.Htwagf_some) htwagf1).Item.Item2;
            FSharpAsync<Unit> computation = mainSplit2b.AnimateTabbleIntoPanel(this.FilePanel, this.uid, this.durata_animaz, FSharpOption<Point>.Some(point), a, this.AtbBlock);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2b.FromPointUnitWrapper.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.FromPointBindStep(computation, binder));
          }
          // A file-panel origin without a point animates the same way as an unmatched block, only
          // with NoPointUnitWrapper as the continuation.
          FSharpAsync<Unit> computation1 = mainSplit2b.AnimateTabbleIntoPanel(this.FilePanel, this.uid, this.durata_animaz, null, a, this.AtbBlock);
          FSharpFunc<Unit, FSharpAsync<Unit>> binder1 = mainSplit2b.NoPointUnitWrapper.Instance;
          return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.NoPointBindStep(computation1, binder1));
        case 0:
        default:
          TabOrigin.Htwa_from_ground_floor htwaGroundFloor = (TabOrigin.Htwa_from_ground_floor) htwa;
          htwagf htwagf = htwaGroundFloor.Item;
          // A ground-floor origin without a point animates with no start point; one with a point
          // goes to fail2 and yields an empty async instead of animating.
          if (!(htwagf is htwagf.Htwagf_some))
          {
            FSharpAsync<Unit> computation2 = mainSplit2b.AnimateTabbleIntoPanel(this.FilePanel, this.uid, this.durata_animaz, null, a, this.AtbBlock);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder2 = mainSplit2b.NoPointUnitWrapper.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.NoPointBindStep(computation2, binder2));
          }
          fail2<Unit>("bv9fobggbl");
          return DefaultAsyncBuilder.Zero();
      }
    }
  }

  /// <summary>
  /// Continuation that completes the activation with unit, which F# represents as null, so the
  /// chain ends without further work.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessContinuation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    /// <summary>
    /// Singleton: the closure holds no state, so one shared instance serves every use.
    /// </summary>
    internal static readonly mainSplit2b.UnitSuccessContinuation Instance = new mainSplit2b.UnitSuccessContinuation();
  }

  /// <summary>
  /// Bind continuation that ignores its argument and returns an async completing with unit, acting
  /// as the trailing return () after ChildRefreshBindStep's computation.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitAsyncWrapper()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg11)
    {
      return AsyncPrimitives.MakeAsync<Unit>(mainSplit2b.UnitSuccessContinuation.Instance);
    }

    internal static readonly mainSplit2b.UnitAsyncWrapper Instance = new mainSplit2b.UnitAsyncWrapper();
  }

  /// <summary>
  /// Runs computation within the caller's activation and hands its unit result to binder;
  /// PanelChildAt pairs it with UnitAsyncWrapper.
  /// </summary>
  [Serializable]
  internal sealed class ChildRefreshBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ChildRefreshBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Closure mapping a child index of sp_atb to the async that animates that address-bar block.
  /// </summary>
  [Serializable]
  internal sealed class PanelChildAt : FSharpFunc<int, FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;
    public userData uid;
    public Duration durata_animaz;

    [DebuggerNonUserCode]
    internal PanelChildAt(wnd_file_panel fp, userData uid, Duration durata_animaz)
    {
      this.FilePanel = fp;
      this.uid = uid;
      this.durata_animaz = durata_animaz;
    }

    public override FSharpAsync<Unit> Invoke(int i)
    {
      // The index must be valid for sp_atb.Children and that child must be an atb_block; otherwise
      // the indexer or the cast throws here, before any async is built.
      atb_block ab = (atb_block) this.FilePanel.sp_atb.Children[i];
      FSharpAsync<Unit> computation = mainSplit2b.AnimateAddressBarBlock(this.FilePanel, this.uid, this.durata_animaz, ab);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2b.UnitAsyncWrapper.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.ChildRefreshBindStep(computation, binder));
    }
  }

  /// <summary>
  /// Reads the current function out of a ref cell holding an optional curried rebuild function
  /// (rebuild option, bool, panel, optional highlight, returning an async) by way of
  /// MiscBeforeDb.callRef.
  /// </summary>
  [Serializable]
  internal sealed class RebuildPanelCallRef : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>
  {
    [DebuggerNonUserCode]
    internal RebuildPanelCallRef()
    {
    }

    public override FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(
      FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
    {
      return MiscBeforeDb.callRef<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
    }

    internal static readonly mainSplit2b.RebuildPanelCallRef Instance = new mainSplit2b.RebuildPanelCallRef();
  }

  /// <summary>
  /// Same unit-success completion as UnitSuccessContinuation, kept as a separate singleton for the
  /// rebuild chain.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessEndContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessEndContinuation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly mainSplit2b.UnitSuccessEndContinuation Instance = new mainSplit2b.UnitSuccessEndContinuation();
  }

  [Serializable]
  internal sealed class UnitAsyncEndWrapper : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitAsyncEndWrapper()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg12)
    {
      return AsyncPrimitives.MakeAsync<Unit>(mainSplit2b.UnitSuccessEndContinuation.Instance);
    }

    internal static readonly mainSplit2b.UnitAsyncEndWrapper Instance = new mainSplit2b.UnitAsyncEndWrapper();
  }

  /// <summary>
  /// Binds the rebuild computation to its continuation in the caller's activation, the same way
  /// ChildRefreshBindStep does for child animations.
  /// </summary>
  [Serializable]
  internal sealed class RebuildBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal RebuildBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  /// Closure that, when invoked, builds the async that rebuilds the panel with file recalculation
  /// and the optional item to highlight.
  /// </summary>
  [Serializable]
  internal sealed class RecalcRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;

    [DebuggerNonUserCode]
    internal RecalcRebuildStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight)
    {
      this.FilePanel = fp;
      this.ctToHighlight = ctToHighlight;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // InvokeFast applies RebuildPanelCallRef to the gRebuildFilePanel cell and then passes four
      // curried arguments in one call: Fpr_recalc_files_yes, false, the panel and the highlight
      // option. The cell is read here, so whatever function it holds when this step runs is the
      // one used.
      FSharpAsync<Unit> rebuild = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<Misc.ctToHighlight>, FSharpAsync<Unit>>(mainSplit2b.RebuildPanelCallRef.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, false, this.FilePanel, this.ctToHighlight);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = mainSplit2b.UnitAsyncEndWrapper.Instance;
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.RebuildBindStep(rebuild, binder));
    }
  }

  /// <summary>
  /// Bind continuation that ignores the unit result and returns a computation built in advance.
  /// </summary>
  [Serializable]
  internal sealed class DelayedComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal DelayedComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 and then the async produced by part2, which is how SearchPanelFadeStep
  /// orders the fade before the rebuild.
  /// </summary>
  [Serializable]
  internal sealed class SequenceBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequenceBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Closure that updates the start-new-search control's visibility and then runs the rebuild of
  /// the panel.
  /// </summary>
  [Serializable]
  internal sealed class SearchPanelFadeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_file_panel FilePanel;
    public FSharpOption<Misc.ctToHighlight> ctToHighlight;
    public userData uid;

    [DebuggerNonUserCode]
    internal SearchPanelFadeStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, userData uid)
    {
      this.FilePanel = fp;
      this.ctToHighlight = ctToHighlight;
      this.uid = uid;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // flag is false only when ats has exactly one entry whose CurrentTab equals
      // uid.udWorkspaceTabble under generic equality. For example, an empty list gives true, two
      // entries give true, and a single workspace entry gives false. IsEmpty is tested first, so
      // Tail and Head are never called on an empty list.
      bool flag = ListModule.IsEmpty<activeTabbleAndData>(this.FilePanel.ats) || !ListModule.IsEmpty<activeTabbleAndData>(ListModule.Tail<activeTabbleAndData>(this.FilePanel.ats)) || !this.FilePanel.ats.Head.atdAt.CurrentTab.Equals((object) this.uid.udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer);
      FSharpAsync<Unit> fade;
      if (flag)
      {
        // The fade starts only from Collapsed. An already visible control is left alone, so
        // calling BeginAnimation again does not restart its opacity from 0.
        if (this.FilePanel.UcStartNewSearch.Visibility == Visibility.Collapsed)
        {
          this.FilePanel.UcStartNewSearch.Visibility = Visibility.Visible;
          // Opacity keyframes: 0 at 0 s, rising linearly to 1 at 2 s, then held at 1 until 10 s
          // (8.0 + 2.0).
          DoubleAnimationUsingKeyFrames animationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
          animationUsingKeyFrames.KeyFrames.Add(new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0))));
          animationUsingKeyFrames.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.0))));
          animationUsingKeyFrames.KeyFrames.Add(new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(8.0 + 2.0))));
          this.FilePanel.UcStartNewSearch.BeginAnimation(UIElement.OpacityProperty, animationUsingKeyFrames);
          // fade is an empty async in every branch; the WPF animation runs on its own clock and is
          // not awaited, so the rebuild follows at once.
          fade = DefaultAsyncBuilder.Zero();
        }
        else
          fade = DefaultAsyncBuilder.Zero();
      }
      else
      {
        this.FilePanel.UcStartNewSearch.Visibility = Visibility.Collapsed;
        fade = DefaultAsyncBuilder.Zero();
      }
      FSharpAsync<Unit> computation1 = fade;
      // Delay postpones RecalcRebuildStep.Invoke until the sequence reaches it, so the rebuild ref
      // cell is read only after the visibility change has been made.
      FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay<Unit>(new mainSplit2b.RecalcRebuildStep(this.FilePanel, this.ctToHighlight));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new mainSplit2b.DelayedComputation(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2b.SequenceBindStep(computation1, part2));
    }
  }

  /// <summary>
  /// Bind continuation that ignores its unit argument and returns the stored computation, just as
  /// DelayedComputation does.
  /// </summary>
  [Serializable]
  internal sealed class ForwardComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ForwardComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }
}

/*
 * Configures a TabbleControl for the canvas it is placed into, as a chain of F# async steps that
 * each apply UI changes and then hand off to the next step. AllowDropStep sets drop support,
 * awaits Tabbles_decl.disp(), and binds to ColorAndWidthStep. That step runs LabelHitTestStep,
 * which runs HandVisibilityStep, which runs TooltipHighlightStep, whose bool becomes the chain's
 * result. Each step does its UI work as soon as its Invoke runs and builds a Zero unit
 * computation. It wraps the next step in Delay and joins the two through a Bind* and Delayed*
 * pair, so each later step runs only when the async is executed. Every step copies the same
 * control, tabble, canvas target, user data and element data from the one before it.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
  /// <summary>
  /// Last UI step: sets the tooltip and may dim the control, then returns the bool computed from
  /// ElementData through the IsInDbAsync, ReturnStoredBoolAsync and BindThenBoolAsync helpers.
  /// </summary>
  [Serializable]
  internal sealed class TooltipHighlightStep : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TabbleControl Control;
    public phTabble ActiveTabble;
    public what_canvas_to_put_tabble_into CanvasTarget;
    public userData uid;
    public initTabbleElementData ElementData;

    [DebuggerNonUserCode]
    internal TooltipHighlightStep(TabbleControl tc, phTabble ak, what_canvas_to_put_tabble_into wctpti, userData uid, initTabbleElementData dat)
    {
      this.Control = tc;
      this.ActiveTabble = ak;
      this.CanvasTarget = wctpti;
      this.uid = uid;
      this.ElementData = dat;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      FSharpOption<string> ownerName = ElementData.uiuOwnerName;
      // An F# None option is null at runtime, so a missing owner name clears the tooltip instead
      // of throwing on .Value.
      Control.tc_fwel.ToolTip = ownerName == null ? null : ownerName.Value;
      FSharpAsync<Unit> hv;
      // Dimming is limited to Tag 1; every other canvas target leaves opacity untouched.
      if (CanvasTarget.Tag == 1)
      {
        phTabble udWorkspaceTabble = uid.udWorkspaceTabble;
        // Compared with F# generic structural equality, so two distinct phTabble values with equal
        // contents also count as the workspace tabble.
        if (ActiveTabble.Equals(udWorkspaceTabble, LanguagePrimitives.GenericEqualityComparer))
          Control.tc_ist.ist_uiel.Opacity = 0.35;
        hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> computation1 = hv;
      // Delay keeps the IsInDbAsync work from starting until the async is run, after the unit step
      // above.
      FSharpAsync<bool> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new IsInDbAsync(ElementData));
      FSharpFunc<Unit, FSharpAsync<bool>> part2 = new ReturnStoredBoolAsync(computation2);
      // MakeAsync with BindThenBoolAsync runs computation1 first, then part2, whose bool is the
      // value of the whole chain.
      return AsyncPrimitives.MakeAsync<bool>(new BindThenBoolAsync(computation1, part2));
    }
  }

  /// <summary>
  /// Ignores its unit argument and always returns the delayed TooltipHighlightStep computation it
  /// was built with.
  /// </summary>
  [Serializable]
  internal sealed class DelayedFirstResult : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public FSharpAsync<bool> computation2;

    [DebuggerNonUserCode]
    internal DelayedFirstResult(FSharpAsync<bool> computation2) => this.computation2 = computation2;

    public override FSharpAsync<bool> Invoke(Unit unitVar0) => computation2;
  }

  /// <summary>
  /// Async body for HandVisibilityStep: binds its unit computation to part2 inside the given
  /// activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindFirstStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;

    [DebuggerNonUserCode]
    internal BindFirstStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncPrimitives.Bind<bool, Unit>(ctxt, computation1, part2);
  }

  /// <summary>
  /// Copies the element data's hand-visibility flag onto the nucleus, then continues to
  /// TooltipHighlightStep.
  /// </summary>
  [Serializable]
  internal sealed class HandVisibilityStep : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TabbleControl Control;
    public phTabble ActiveTabble;
    public what_canvas_to_put_tabble_into CanvasTarget;
    public userData uid;
    public initTabbleElementData ElementData;

    [DebuggerNonUserCode]
    internal HandVisibilityStep(TabbleControl tc, phTabble ak, what_canvas_to_put_tabble_into wctpti, userData uid, initTabbleElementData dat)
    {
      this.Control = tc;
      this.ActiveTabble = ak;
      this.CanvasTarget = wctpti;
      this.uid = uid;
      this.ElementData = dat;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> hv;
      // The nucleus can be absent; when it is null the flag is skipped and the chain still
      // continues.
      if (Control.tcNucleus != null)
      {
        Control.tcNucleus.itnHandVisible = ElementData.uiuImgHandVisible;
        hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> computation1 = hv;
      // Passes all five captured values on unchanged, since the next step needs the same control
      // and canvas target.
      FSharpAsync<bool> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new TooltipHighlightStep(Control, ActiveTabble, CanvasTarget, uid, ElementData));
      FSharpFunc<Unit, FSharpAsync<bool>> part2 = new DelayedFirstResult(computation2);
      return AsyncPrimitives.MakeAsync<bool>(new BindFirstStep(computation1, part2));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the delayed HandVisibilityStep computation, so the next
  /// step runs only after the unit computation ahead of it.
  /// </summary>
  [Serializable]
  internal sealed class DelayedSecondResult : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public FSharpAsync<bool> computation2;

    [DebuggerNonUserCode]
    internal DelayedSecondResult(FSharpAsync<bool> computation2) => this.computation2 = computation2;

    public override FSharpAsync<bool> Invoke(Unit unitVar0) => computation2;
  }

  /// <summary>
  /// Async body for LabelHitTestStep: sequences its unit computation before part2 in the given
  /// activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindSecondStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;

    [DebuggerNonUserCode]
    internal BindSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncPrimitives.Bind<bool, Unit>(ctxt, computation1, part2);
  }

  /// <summary>
  /// Hides the text label and turns off hit testing for some canvas targets, then continues to
  /// HandVisibilityStep.
  /// </summary>
  [Serializable]
  internal sealed class LabelHitTestStep : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TabbleControl Control;
    public phTabble ActiveTabble;
    public what_canvas_to_put_tabble_into CanvasTarget;
    public userData uid;
    public initTabbleElementData ElementData;

    [DebuggerNonUserCode]
    internal LabelHitTestStep(TabbleControl tc, phTabble ak, what_canvas_to_put_tabble_into wctpti, userData uid, initTabbleElementData dat)
    {
      this.Control = tc;
      this.ActiveTabble = ak;
      this.CanvasTarget = wctpti;
      this.uid = uid;
      this.ElementData = dat;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> hv;
      switch (this.CanvasTarget.Tag)
      {
        case 0:
        case 1:
        case 2:
        // The cases listed above and this named tag keep the label visible and hit-testable.
        case what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel:
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // Tags 4 and 6 are the only cases that collapse the label and make the element ignore
        // mouse hit tests.
        case 4:
        case 6:
          this.Control.tcLblText.Visibility = Visibility.Collapsed;
          this.Control.uiel.IsHitTestVisible = false;
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // The tabbles-menu target is reported through fail2; the Zero assignment after it still
        // lets the chain bind onward if fail2 returns.
        case what_canvas_to_put_tabble_into.Tags.WctTabblesMenu:
          Tabbles_decl.fail2<Unit>("fvcYYGGFVa isksk8_e4");
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        default:
          Tabbles_decl.fail2<Unit>("4of9o3ik34r9riw.d_f,gkx");
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
      }
      FSharpAsync<Unit> computation1 = hv;
      FSharpAsync<bool> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new HandVisibilityStep(Control, ActiveTabble, CanvasTarget, uid, ElementData));
      FSharpFunc<Unit, FSharpAsync<bool>> part2 = new DelayedSecondResult(computation2);
      return AsyncPrimitives.MakeAsync<bool>(new BindSecondStep(computation1, part2));
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the delayed LabelHitTestStep computation it was built
  /// with.
  /// </summary>
  [Serializable]
  internal sealed class DelayedThirdResult : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public FSharpAsync<bool> computation2;

    [DebuggerNonUserCode]
    internal DelayedThirdResult(FSharpAsync<bool> computation2) => this.computation2 = computation2;

    public override FSharpAsync<bool> Invoke(Unit unitVar0) => computation2;
  }

  /// <summary>
  /// Async body for ColorAndWidthStep: sequences its unit computation before part2 in the given
  /// activation context.
  /// </summary>
  [Serializable]
  internal sealed class BindThirdStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;

    [DebuggerNonUserCode]
    internal BindThirdStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncPrimitives.Bind<bool, Unit>(ctxt, computation1, part2);
  }

  /// <summary>
  /// Sets up the label text and adjusts alignment or width for the canvas target, then continues to
  /// LabelHitTestStep.
  /// </summary>
  [Serializable]
  internal sealed class ColorAndWidthStep : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TabbleControl Control;
    public phTabble ActiveTabble;
    public what_canvas_to_put_tabble_into CanvasTarget;
    public userData uid;
    public initTabbleElementData ElementData;
    /// <summary>
    /// Passed to Misc.idi_init_text along with text_long; later steps don't receive either value.
    /// </summary>
    public bool isUnwatchedDisk;
    public string text_long;

    [DebuggerNonUserCode]
    internal ColorAndWidthStep(
      TabbleControl tc,
      phTabble ak,
      what_canvas_to_put_tabble_into wctpti,
      userData uid,
      initTabbleElementData dat,
      bool isUnwatchedDisk,
      string text_long)
    {
      this.Control = tc;
      this.ActiveTabble = ak;
      this.CanvasTarget = wctpti;
      this.uid = uid;
      this.ElementData = dat;
      this.isUnwatchedDisk = isUnwatchedDisk;
      this.text_long = text_long;
    }

    public override FSharpAsync<bool> Invoke(Unit _arg242)
    {
      // Runs before the switch, so the label text is initialised for every tag, including the ones
      // that call fail2.
      Color color = Misc.idi_init_text(this.Control, this.CanvasTarget, this.text_long, this.isUnwatchedDisk);
      FSharpAsync<Unit> hv;
      switch (this.CanvasTarget.Tag)
      {
        case 0:
        case what_canvas_to_put_tabble_into.Tags.Wctpti_file_panel:
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // Tag 1 only centres the element vertically.
        case 1:
          this.Control.tc_fwel.VerticalAlignment = VerticalAlignment.Center;
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        case 2:
          FrameworkElement fwEl = this.Control.tc_fwel;
          // Tag 2 gets a fixed width of 211 in compact or gallery file view; any other mode gives
          // NaN, which WPF treats as automatic width.
          double num = !(Misc.gFileViewMode.IsFvmCompact || Misc.gFileViewMode.IsFvmGallery) ? double.NaN : 211.0;
          fwEl.Width = num;
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // Tags 4 and 6 need no layout change here; their label is handled by LabelHitTestStep.
        case 4:
        case 6:
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        // As in LabelHitTestStep, the tabbles-menu target and unknown tags are reported through
        // fail2 and still fall through to the next step.
        case what_canvas_to_put_tabble_into.Tags.WctTabblesMenu:
          Tabbles_decl.fail2<Unit>("fisksk8_e4");
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
        default:
          Tabbles_decl.fail2<Unit>("3of9o3ik34r9riw.d_f,gkx");
          hv = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          break;
      }
      FSharpAsync<Unit> computation1 = hv;
      FSharpAsync<bool> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new LabelHitTestStep(Control, ActiveTabble, CanvasTarget, uid, ElementData));
      FSharpFunc<Unit, FSharpAsync<bool>> part2 = new DelayedThirdResult(computation2);
      return AsyncPrimitives.MakeAsync<bool>(new BindThirdStep(computation1, part2));
    }
  }

  /// <summary>
  /// Async body for AllowDropStep: runs the disp() computation, then calls binder (a
  /// ColorAndWidthStep) with its unit result.
  /// </summary>
  [Serializable]
  internal sealed class BindFifthStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<bool>> binder;

    [DebuggerNonUserCode]
    internal BindFifthStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<bool>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncPrimitives.Bind<bool, Unit>(ctxt, computation, binder);
  }

  /// <summary>
  /// Entry step of the chain shown here: sets drop support, awaits disp(), then binds to
  /// ColorAndWidthStep.
  /// </summary>
  [Serializable]
  internal sealed class AllowDropStep : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public TabbleControl Control;
    public phTabble ActiveTabble;
    public what_canvas_to_put_tabble_into CanvasTarget;
    public userData uid;
    public initTabbleElementData ElementData;
    public bool isUnwatchedDisk;
    public string text_long;

    [DebuggerNonUserCode]
    internal AllowDropStep(
      TabbleControl tc,
      phTabble ak,
      what_canvas_to_put_tabble_into wctpti,
      userData uid,
      initTabbleElementData dat,
      bool isUnwatchedDisk,
      string text_long)
    {
      this.Control = tc;
      this.ActiveTabble = ak;
      this.CanvasTarget = wctpti;
      this.uid = uid;
      this.ElementData = dat;
      this.isUnwatchedDisk = isUnwatchedDisk;
      this.text_long = text_long;
    }

    public override FSharpAsync<bool> Invoke(Unit unitVar)
    {
      int num;
      // Maps Tag 1 to 1 and every other tag to 0, so the tag test below works on a plain int.
      switch (this.CanvasTarget.Tag)
      {
        case 1:
          num = 1;
          break;
        default:
          num = 0;
          break;
      }
      // Example: Tag 1 gives num = 1 and AllowDrop = false; any other tag gives num = 0 and
      // AllowDrop = true.
      this.Control.tc_fwel.AllowDrop = num == 0;
      // Created here but not run until the async is executed, so AllowDrop is already set before
      // disp() starts.
      FSharpAsync<Unit> tabbles = Tabbles_decl.disp();
      // Unlike the later steps, the binder is not wrapped in Delay; Bind calls it with disp()'s
      // unit result.
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new ColorAndWidthStep(this.Control, this.ActiveTabble, this.CanvasTarget, this.uid, this.ElementData, this.isUnwatchedDisk, this.text_long);
      return AsyncPrimitives.MakeAsync<bool>(new BindFifthStep(tabbles, binder));
    }
  }

  /// <summary>
  /// Returns its stored computation for any unit argument; same shape as the other Delayed*
  /// classes.
  /// </summary>
  [Serializable]
  internal sealed class DelayedFourthResult : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    public FSharpAsync<bool> computation2;

    [DebuggerNonUserCode]
    internal DelayedFourthResult(FSharpAsync<bool> computation2) => this.computation2 = computation2;

    public override FSharpAsync<bool> Invoke(Unit unitVar0) => computation2;
  }

  /// <summary>
  /// Binds a unit computation to part2 in the given activation context; same shape as the other
  /// Bind* steps.
  /// </summary>
  [Serializable]
  internal sealed class BindFourthStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<bool>> part2;

    [DebuggerNonUserCode]
    internal BindFourthStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<bool>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) => AsyncPrimitives.Bind<bool, Unit>(ctxt, computation1, part2);
  }

  [Serializable]
  internal sealed partial class TabbleLabelAsync : FSharpFunc<Unit, FSharpAsync<bool>>
  {
    /// <summary>
    /// Holds the inputs for the async label setup; the steps above copy Control, PhysicalTabble (as
    /// ActiveTabble), CanvasTarget, uid and InitData (as ElementData).
    /// </summary>
    public TabbleControl Control;
    public phTabble PhysicalTabble;
    public labParentsForMoving labParent;
    public what_canvas_to_put_tabble_into CanvasTarget;
    /// <summary>
    /// labParent and selected are stored here but are not passed to any of the steps above.
    /// </summary>
    public bool selected;
    public userData uid;
    public initTabbleElementData InitData;

    [DebuggerNonUserCode]
    internal TabbleLabelAsync(
      TabbleControl tc,
      phTabble ak,
      labParentsForMoving labParent,
      what_canvas_to_put_tabble_into wctpti,
      bool selected,
      userData uid,
      initTabbleElementData dat)
    {
      this.Control = tc;
      this.PhysicalTabble = ak;
      this.labParent = labParent;
      this.CanvasTarget = wctpti;
      this.selected = selected;
      this.uid = uid;
      this.InitData = dat;
    }
  }
}

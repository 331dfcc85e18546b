/*
 * Handles clicks on file items, builds delayed async workflows for adding a file item to a panel
 * and rebuilding color combos, and animates a tabble flying from the active-tabble strip into a
 * file panel. HandleFileItemClick2 finds which part of the item is under the mouse and picks one
 * of two handlers, each wrapped in a bind step. The small function objects below serve as F#
 * closures: they enumerate panel children, match a block's tabble against active tabbles and wire
 * an animation's Completed event. BindComputation feeds a produced TabbleControl into a binder
 * such as AnimateTabbleMove, which works on the panel's canvas_anim and sp_atb collections.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Path = System.IO.Path;
using File = System.IO.File;
using Task = System.Threading.Tasks.Task;
using static Tabbles_decl;
using static Misc;

public static partial class mainSplit2b
{
  /// <summary>
  /// Returns an async that runs HandleFileItemDoubleClick when the pointer is over the file name,
  /// icon, path, path title or tabbles title, and HandleFileItemClick otherwise. The checks run in
  /// that order and stop at the first hit. For example, if the pointer is over the path label, the
  /// title checks are skipped and control goes straight to the double-click branch.
  /// </summary>
  internal static FSharpAsync<Unit> HandleFileItemClick2(wnd_file_panel fp,
    i_file_item ifi, MouseButtonEventArgs ea, Unit unitVar)
  {
    // True when the name label or icon is hovered. A null control counts as not hovered, so
    // missing parts of an item never throw here.
    bool overNameOrIcon;
    TextBlock label = ifi.ifiLblFileName;
    Image icon;
    // The name label is tested before the icon. The icon is read only when the label is null or
    // not under the mouse.
    if (!(label == null) && ifi.ifiLblFileName.IsMouseOver)
    {
      overNameOrIcon = true;
    }
    else
    {
      icon = ifi.ifi_file_icon;
      if (!(icon == null))
      {
        overNameOrIcon = ifi.ifi_file_icon.IsMouseOver;
      }
      else
      {
        overNameOrIcon = false;
      }
    }

    // Only when neither name nor icon is hovered are the remaining labels tested, each nested in
    // the previous one's false branch.
    if (!overNameOrIcon)
    {

      // The label variable is reused for each label tested in turn.
      label = ifi.ifiLblFilePath;
      bool overPath;
      if (!(label == null))
      {
        overPath = ifi.ifiLblFilePath.IsMouseOver;
      }
      else
      {
        overPath = false;
      }

      if (!overPath)
      {

        label = ifi.ifiLblFilePathTitle;
        bool overPathTitle;
        if (!(label == null))
        {
          overPathTitle = ifi.ifiLblFilePathTitle.IsMouseOver;
        }
        else
        {
          overPathTitle = false;
        }

        if (!overPathTitle)
        {

          label = ifi.ifiLblTabblesTitle;
          bool overTabblesTitle;
          if (!(label == null))
          {
            overTabblesTitle = ifi.ifiLblTabblesTitle.IsMouseOver;
          }
          else
          {
            overTabblesTitle = false;
          }

          // Reached only when none of the five controls is under the mouse.
          if (!overTabblesTitle)
          {
            // The click computation is bound to UnitAsyncFactoryFifth. MakeAsync wraps the bind,
            // so neither handler runs until the returned async is started.
            FSharpAsync<Unit> clickComputation =
              mainSplit2b.HandleFileItemClick(fp, ifi, ea, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> clickBinder =
              mainSplit2b.UnitAsyncFactoryFifth.Instance;
            return AsyncPrimitives.MakeAsync(
              new mainSplit2b.AsyncBindStep3(clickComputation, clickBinder));
          }
        }
      }
    }
    // Every hovered target falls through to here, whichever of the five matched.
    FSharpAsync<Unit> computation =
      mainSplit2b.HandleFileItemDoubleClick(fp, ifi, ea, null);
    FSharpFunc<Unit, FSharpAsync<Unit>> binder =
      mainSplit2b.UnitAsyncFactoryFourth.Instance;
    return AsyncPrimitives.MakeAsync(
      new mainSplit2b.AsyncBindUnitFourth(computation, binder));
  }
  /// <summary>
  /// Returns an async that awaits Tabbles_decl.disp() first and then continues with PanelAddChild,
  /// built from the item and the panel, so the add happens after the dispatch step completes.
  /// </summary>
  internal static FSharpAsync<Unit> HandleFileItemFailure(i_file_item ifi, Panel pan,
    Exception exn)
  {
    FSharpAsync<Unit> dispatched = Tabbles_decl.disp();
    FSharpFunc<Unit, FSharpAsync<Unit>> continuation =
      new mainSplit2b.PanelAddChild(ifi, pan);
    return AsyncPrimitives.MakeAsync(
      new mainSplit2b.AsyncBindStep4(dispatched, continuation));
  }
  /// <summary>
  /// Marks each of the twelve parameters as its own argument group, matching the curried F#
  /// signature.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
  public static FSharpAsync<i_file_item> addOneCtToFilePanelBg2<a, b>(
    FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>>
      funThatThrowsIfYouLostAccessToThisFp, FSharpOption<a> aTabblesOfCtLower,
    FSharpOption<Misc.ctToHighlight> ctToHighlight, bool thereIsAFolderInAtb,
    bool hidden, string pattern, Tabbles_decl.ctInDbFormat ct2,
    wnd_file_panel fp, Misc.whereToInsertFile wta, b dp, Tabbles_decl.userData uid,
    FSharpFunc<Tabbles_decl.ctInDbFormat,
      Tuple<Tabbles_decl.ctInDbFormat, string>> annotateCtWithName)
    where a : Dictionary<Tabbles_decl.ctInDbFormat, Tabbles_decl.ctInfo>
  {
    // Delay defers building the FileItemWorkflow body until the async is started. All twelve
    // arguments are captured now, and the body is rebuilt each time the async runs.
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
      new mainSplit2b.FileItemWorkflow<a, b>(funThatThrowsIfYouLostAccessToThisFp,
        aTabblesOfCtLower, ctToHighlight, thereIsAFolderInAtb, hidden, pattern,
        ct2, fp, wta, dp, uid, annotateCtWithName));
  }
  /// <summary>
  /// Same deferral for color combos: the ComboBox is captured by ColorComboLoader and filled only
  /// when the async runs.
  /// </summary>
  public static FSharpAsync<Unit> rebuild_color_combos(ComboBox cmbColori)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
      new mainSplit2b.ColorComboLoader(cmbColori));
  }

  /// <summary>
  /// Returns a fresh enumerator over the captured children each time it is invoked, so a sequence
  /// built on it can be walked more than once.
  /// </summary>
  [Serializable]
  internal sealed class ChildrenEnumeratorFunc
    : FSharpFunc<Unit, IEnumerator>
  {
    public UIElementCollection children;


    [DebuggerNonUserCode]
    internal ChildrenEnumeratorFunc(
      UIElementCollection children)
    {
      this.children = children;
    }

    public override IEnumerator Invoke(Unit unitVar)
    {
      return children.GetEnumerator();
    }
  }

  [Serializable]
  internal sealed class MoveNextFunc
    : FSharpFunc<IEnumerator, bool>
  {
    [DebuggerNonUserCode]
    internal MoveNextFunc()
    {
    }

    /// <summary>
    /// Advances the enumerator; false marks the end of the children.
    /// </summary>
    public override bool Invoke(IEnumerator enumerator)
    {
      return enumerator.MoveNext();
    }

    internal static readonly
      MoveNextFunc Instance =
        new MoveNextFunc();
  }

  [Serializable]
  internal sealed class CurrentElementFunc
    : FSharpFunc<IEnumerator, UIElement>
  {
    [DebuggerNonUserCode]
    internal CurrentElementFunc()
    {
    }

    public override UIElement Invoke(IEnumerator enumerator)
    {
      // Casts the untyped Current to UIElement, which matches the enumerators produced by
      // ChildrenEnumeratorFunc.
      return (UIElement) enumerator.Current;
    }

    internal static readonly
      CurrentElementFunc Instance =
        new CurrentElementFunc();
  }

  /// <summary>
  /// Predicate that is true when an active tabble entry refers to the same tabble as the captured
  /// block.
  /// </summary>
  [Serializable]
  internal sealed class TabbleInBlockMatcher
    : FSharpFunc<activeTabbleAndData, bool>
  {
    public atb_block atbBlock;


    [DebuggerNonUserCode]
    internal TabbleInBlockMatcher(
      atb_block ab)
    {
      this.atbBlock = ab;
    }

    public override bool Invoke(activeTabbleAndData at)
    {
      var tabbleControl = Misc.tcOfAtbBlock(atbBlock);
      {
        phTabble blockTabble = tabbleControl.ak;
        {
          phTabble activeTabble = at.atdAt.CurrentTab;
          {
            // Uses F# structural equality through GenericEqualityComparer, so two distinct
            // phTabble values with equal contents match.
            return blockTabble.Equals(activeTabble, LanguagePrimitives.GenericEqualityComparer);
          }
        }
      }
    }
  }

  [Serializable]
  internal sealed class NotInFilePanelFunc
    : FSharpFunc<atb_block, bool>
  {
    public wnd_file_panel fp;


    [DebuggerNonUserCode]
    internal NotInFilePanelFunc(
      wnd_file_panel fp)
    {
      this.fp = fp;
    }

    /// <summary>
    /// Negates HasActiveTabbleForBlock, so blocks with no matching active tabble in this panel give
    /// true.
    /// </summary>
    public override bool Invoke(atb_block t)
    {
      return !mainSplit2b.HasActiveTabbleForBlock(fp, t);
    }
  }

  /// <summary>
  /// Dereferences a mutable ref cell that holds an optional tabble-control factory, delegating to
  /// MiscBeforeDb.callRef.
  /// </summary>
  [Serializable]
  internal sealed class CallRefFunc
    : FSharpFunc<FSharpRef<FSharpOption<
          FSharpFunc<phTabble, FSharpFunc<labParentsForMoving,
            FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool,
              FSharpFunc<FSharpOption<wnd_file_panel>,
                FSharpFunc<userData, FSharpFunc<initTabbleElementData,
                  FSharpAsync<TabbleControl>>>>>>>>>>,
      FSharpFunc<phTabble, FSharpFunc<labParentsForMoving,
        FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool,
          FSharpFunc<FSharpOption<wnd_file_panel>,
            FSharpFunc<userData, FSharpFunc<initTabbleElementData,
              FSharpAsync<TabbleControl>>>>>>>>>
  {
    [DebuggerNonUserCode]
    internal CallRefFunc()
    {
    }

    public override FSharpFunc<phTabble, FSharpFunc<labParentsForMoving,
          FSharpFunc<what_canvas_to_put_tabble_into,
            FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>,
              FSharpFunc<userData, FSharpFunc<initTabbleElementData,
                FSharpAsync<TabbleControl>>>>>>>>
      Invoke(FSharpRef<FSharpOption<FSharpFunc<phTabble,
          FSharpFunc<labParentsForMoving, FSharpFunc<
            what_canvas_to_put_tabble_into, FSharpFunc<bool,
              FSharpFunc<FSharpOption<wnd_file_panel>,
                FSharpFunc<userData, FSharpFunc<initTabbleElementData,
                  FSharpAsync<TabbleControl>>>>>>>>>> mf)
    {
      return MiscBeforeDb.callRef(mf);
    }

    internal static readonly CallRefFunc Instance =
      new CallRefFunc();
  }

  /// <summary>
  /// Subscribe half of the add/remove pair that RuntimeHelpers.CreateEvent uses to expose animY's
  /// Completed event.
  /// </summary>
  [Serializable]
  internal sealed class AddCompletedHandler
    : FSharpFunc<EventHandler, Unit>
  {
    public DoubleAnimation anim;


    [DebuggerNonUserCode]
    internal AddCompletedHandler(
      DoubleAnimation anim)
    {
      this.anim = anim;
    }

    public override Unit Invoke(EventHandler eventDelegate)
    {
      anim.Completed +=
        eventDelegate;
      // F# unit is represented as null.
      return null;
    }
  }

  /// <summary>
  /// Unsubscribe half, removing the same delegate from the captured animation.
  /// </summary>
  [Serializable]
  internal sealed class RemoveCompletedHandler
    : FSharpFunc<EventHandler, Unit>
  {
    public DoubleAnimation anim;


    [DebuggerNonUserCode]
    internal RemoveCompletedHandler(
      DoubleAnimation anim)
    {
      this.anim = anim;
    }

    public override Unit Invoke(EventHandler eventDelegate)
    {
      anim.Completed -=
        eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback to the (sender, args) shape of EventHandler. InvokeFast passes
  /// both arguments in one call instead of two partial applications.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class EventHandlerWrapper
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;


    public EventHandlerWrapper(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, EventArgs delegateArg1)
    {
      FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, delegateArg0,
        delegateArg1);
    }
  }

  [Serializable]
  internal sealed class ToEventHandler
    : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
  {
    [DebuggerNonUserCode]
    internal ToEventHandler()
    {
    }

    public override EventHandler Invoke(
      FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
    {
      // Each call allocates a new wrapper, so every EventHandler returned here is a distinct
      // delegate instance.
      return new EventHandler(new EventHandlerWrapper(callback).Invoke);
    }

    internal static readonly ToEventHandler Instance =
      new ToEventHandler();
  }

  /// <summary>
  /// Completed handler that takes the fake tabble off the overlay canvas once its flight animation
  /// ends.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RemoveFromCanvasHandler
  {
    public wnd_file_panel fp;

    public TabbleControl tfake;


    public RemoveFromCanvasHandler(wnd_file_panel fp,
      TabbleControl tfake)
    {
      this.fp = fp;
      this.tfake = tfake;
    }

    internal void Invoke(object s, EventArgs ea)
    {
      fp.canvas_anim.Children.Remove(tfake.uiel);
    }
  }

  /// <summary>
  /// Binder that receives a freshly made fake TabbleControl and moves it from the source tabble to
  /// the center of the panel body over 0.45 s while fading it out. It then removes the block from
  /// the strip.
  /// </summary>
  [Serializable]
  internal sealed class AnimateTabbleMove
    : FSharpFunc<TabbleControl, FSharpAsync<Unit>>
  {
    public wnd_file_panel fp;

    public atb_block atbBlock;

    public TabbleControl tcSrc;


    [DebuggerNonUserCode]
    internal AnimateTabbleMove(
      wnd_file_panel fp, atb_block ab, TabbleControl tcSrc)
    {
      this.fp = fp;
      this.atbBlock = ab;
      this.tcSrc = tcSrc;
    }

    public override FSharpAsync<Unit> Invoke(TabbleControl tfake)
    {
      // The fake goes onto the overlay canvas so that the Canvas.Left and Canvas.Top animations
      // can position it.
      int added = fp.canvas_anim.Children.Add((UIElement) tfake.uiel);
      // Maps Misc.StoredPoint from the source tabble's coordinates into canvas coordinates, so
      // start and target share one space.
      Point start =
        tcSrc.uiel.TranslatePoint(Misc.StoredPoint, (UIElement) fp.canvas_anim);
      Point target;
      // Center of dp_main_body in its own coordinates; for example, an 800×600 body gives (400,
      // 300), which is then translated into canvas coordinates.
      Point center = new Point(fp.dp_main_body.ActualWidth * 0.5,
        fp.dp_main_body.ActualHeight * 0.5);
      {
        target =
          ((UIElement) fp.dp_main_body).TranslatePoint(center,
            (UIElement) fp.canvas_anim);
      }

      // One Duration is shared by the X, Y and fade animations, so all three finish together.
      Duration duration = new Duration(TimeSpan.FromSeconds(0.45));
      DoubleAnimation animX = new DoubleAnimation();
      animX.From = new double?(start.X);
      animX.To = new double?(target.X);
      ((Timeline) animX).Duration = duration;
      ((UIElement) tfake.uiel).BeginAnimation(Canvas.LeftProperty,
        (AnimationTimeline) animX);
      DoubleAnimation animY = new DoubleAnimation();
      animY.From = new double?(start.Y);
      animY.To = new double?(target.Y);
      ((Timeline) animY).Duration = duration;
      // Only animY carries the Completed handler. Because X shares its duration, removing the fake
      // when Y completes also ends the horizontal move.
      FSharpFunc<EventHandler, Unit> addCompleted =
        new AddCompletedHandler(animY);
      FSharpFunc<EventHandler, Unit> removeCompleted =
        new RemoveCompletedHandler(animY);
      ToEventHandler toHandler = ToEventHandler.Instance;
      ((IDelegateEvent<EventHandler>)
        Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers
          .CreateEvent<EventHandler, EventArgs>(
            addCompleted, removeCompleted, toHandler)).AddHandler(
        new EventHandler(new RemoveFromCanvasHandler(fp, tfake).Invoke));
      ((UIElement) tfake.uiel).BeginAnimation(Canvas.TopProperty,
        (AnimationTimeline) animY);
      // Fades opacity from 1 to 0. DecelerationRatio 0 keeps the fade from slowing down near its
      // end.
      DoubleAnimation fade = new DoubleAnimation();
      fade.From = new double?(1);
      fade.To = new double?(0);
      ((Timeline) fade).DecelerationRatio = 0;
      ((Timeline) fade).Duration = duration;
      ((UIElement) tfake.uiel).BeginAnimation(UIElement.OpacityProperty,
        (AnimationTimeline) fade);
      // The block leaves sp_atb at once, before the animation ends; the fake on the canvas is what
      // stays visible during the flight. Zero returns an async that completes right away.
      fp.sp_atb.Children.Remove((UIElement) atbBlock);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind step that runs the TabbleControl-producing computation within ctxt and hands its result
  /// to the binder, for example AnimateTabbleMove.
  /// </summary>
  [Serializable]
  internal sealed class BindComputation
    : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<TabbleControl> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder;


    [DebuggerNonUserCode]
    internal BindComputation(
      FSharpAsync<TabbleControl> computation,
      FSharpFunc<TabbleControl, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  [Serializable]
  internal sealed partial class AtbBlockAsyncFunc
    : FSharpFunc<atb_block, FSharpAsync<Unit>>
  {
    /// <summary>
    /// File panel captured for the per-block async this function returns.
    /// </summary>
    public wnd_file_panel FilePanel;

    /// <summary>
    /// User data captured alongside the panel for the same per-block async.
    /// </summary>
    public userData uid;


    [DebuggerNonUserCode]
    internal AtbBlockAsyncFunc(wnd_file_panel fp,
      userData uid)
    {
      this.FilePanel = fp;
      this.uid = uid;
    }
  }
}

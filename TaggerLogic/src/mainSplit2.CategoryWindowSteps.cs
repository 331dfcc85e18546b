/*
 * Builds and wires up a wnd_change_category dialog as a chain of F# async steps.
 * CategoryChangeHandler receives a tuple and runs Tabbles_decl.disp(). TabbleInfoDialogAsync then
 * closes any open dialog, creates the window, fills its name and owner labels, and either sets its
 * owner or centers it. CategoryWindowInit attaches the colour-label and OK-button handlers, runs
 * rebuild_cat_list_wnd when specific tabbles are targeted, and ends with
 * SingleTagSharingContinuation. The Bind* classes run one async after another, ConstantAsync2
 * returns a prebuilt computation as a continuation, and the shared context values are copied from
 * step to step through constructors.
 */
using System;
using System.Data.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class mainSplit2
{
  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CategoryWindowInit<TExtra> : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Only the TalTheseTabbles case gets rebuild_cat_list_wnd in Invoke; any other case goes
    /// straight to the continuation.
    /// </summary>
    public tabblesToAlter tabbles;

    public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

    public FSharpFunc<Unit, Unit> cleanupCode;

    public userData uid;

    public FSharpOption<phTag> isSingleTag;

    public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles;

    public FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted;

    /// <summary>
    /// Holds the int from the third element of the tuple given to CategoryChangeHandler, passed on
    /// unchanged to ManageColorMouseHandler and rebuild_cat_list_wnd.
    /// </summary>
    public int confidLevel;

    public categOpt categAttuale;

    /// <summary>
    /// The window arrives already created, placed and labelled by TabbleInfoDialogAsync; this step
    /// only adds handlers and list content.
    /// </summary>
    public wnd_change_category wnd;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CategoryWindowInit(tabblesToAlter tabbles, FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, FSharpOption<phTag> isSingleTag, FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles, FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted, int confidLevel, categOpt categAttuale, wnd_change_category wnd)
    {
      this.tabbles = tabbles;
      this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
      this.cleanupCode = cleanupCode;
      this.uid = uid;
      this.isSingleTag = isSingleTag;
      this.groupsThatUserCanAssignToTabbles = groupsThatUserCanAssignToTabbles;
      this.colorsInPaletteOfUserSorted = colorsInPaletteOfUserSorted;
      this.confidLevel = confidLevel;
      this.categAttuale = categAttuale;
      this.wnd = wnd;
    }

    /// <summary>
    /// Runs when the delayed computation starts, not at construction, so the lbl_manage_colors
    /// mouse-down handler (ManageColorMouseHandler) and the btn_ok click handler (WindowHolder) are
    /// attached at that moment, and starting the same delayed computation again adds another pair.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((IDelegateEvent<MouseButtonEventHandler>)RuntimeHelpers.CreateEvent((FSharpFunc<MouseButtonEventHandler, Unit>)mainSplit2.TextBlockMouseDownAttach(wnd.lbl_manage_colors), (FSharpFunc<MouseButtonEventHandler, Unit>)mainSplit2.TextBlockMouseDownDetach(wnd.lbl_manage_colors), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>)mainSplit2.MouseEventHandlerFactory)).AddHandler(new MouseButtonEventHandler(new mainSplit2.ManageColorMouseHandler(tabbles, uid, confidLevel, categAttuale, wnd).Invoke));
      ((IDelegateEvent<RoutedEventHandler>)RuntimeHelpers.CreateEvent((FSharpFunc<RoutedEventHandler, Unit>)new mainSplit2.AttachButtonClick(wnd.btn_ok), (FSharpFunc<RoutedEventHandler, Unit>)new mainSplit2.DetachButtonClick(wnd.btn_ok), (FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>)mainSplit2.RoutedEventHandlerFactory4.Instance)).AddHandler(new RoutedEventHandler(new mainSplit2.WindowHolder(wnd).Invoke));
      // For TalTheseTabbles, the NotNegated entries and the colour list wrapped in Some go to
      // rebuild_cat_list_wnd; any other case uses an empty Zero step so the bind below still has a
      // first step to run.
      FSharpAsync<Unit> computation = (tabbles is tabblesToAlter.TalTheseTabbles) ? mainSplit2.rebuild_cat_list_wnd(FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>>.Some(colorsInPaletteOfUserSorted), wnd, ((tabblesToAlter.TalTheseTabbles)tabbles).item.NotNegated, confidLevel, categAttuale) : ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay means SingleTagSharingContinuation is only invoked once the list step has finished,
      // not while this method runs.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new mainSplit2.SingleTagSharingContinuation<TExtra>(tabbles, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, isSingleTag, groupsThatUserCanAssignToTabbles, wnd));

      // Bind runs the list step first and then, with its unit result, the ReturnFinalComputation
      // wrapper around computation2; an exception in the list step propagates and the continuation
      // does not run.
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainSplit2.BindLastComputation(computation, (FSharpFunc<Unit, FSharpAsync<Unit>>)new mainSplit2.ReturnFinalComputation(computation2)));
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// The async to run next, stored ready-made so the continuation only has to hand it back.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantAsync2(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit result of the preceding step and returns the stored computation as it is.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// First computation in the bind; part2 receives its unit result once it completes.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindAsyncStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// AsyncPrimitives.Bind runs computation1 under the given activation and, on success, passes
    /// its result to part2 in the same async context, cancellation token included.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TabbleInfoDialogAsync<TOwner, TExtra> : FSharpFunc<Unit, FSharpAsync<Unit>> where TOwner : Window
  {
    public tabblesToAlter tabbles;

    /// <summary>
    /// Invoked first in Invoke so any previously open dialog is closed before the new window is
    /// created.
    /// </summary>
    public FSharpFunc<Unit, Unit> close_dialog_if_open;

    /// <summary>
    /// None, which F# represents as null, centers the new window on screen; Some makes the
    /// contained window its owner.
    /// </summary>
    public FSharpOption<TOwner> OwnerWindow;

    public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

    public FSharpFunc<Unit, Unit> cleanupCode;

    public userData uid;

    public FSharpOption<phTag> isSingleTag;

    public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles;

    public FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted;

    public int confidLevel;

    public categOpt categAttuale;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TabbleInfoDialogAsync(tabblesToAlter tabbles, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpOption<TOwner> OwnerWindow, FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, FSharpOption<phTag> isSingleTag, FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles, FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted, int confidLevel, categOpt categAttuale)
    {
      this.tabbles = tabbles;
      this.close_dialog_if_open = close_dialog_if_open;
      this.OwnerWindow = OwnerWindow;
      this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
      this.cleanupCode = cleanupCode;
      this.uid = uid;
      this.isSingleTag = isSingleTag;
      this.groupsThatUserCanAssignToTabbles = groupsThatUserCanAssignToTabbles;
      this.colorsInPaletteOfUserSorted = colorsInPaletteOfUserSorted;
      this.confidLevel = confidLevel;
      this.categAttuale = categAttuale;
    }

    /// <summary>
    /// Runs after the bound Tabbles_decl.disp() step completes; the window is created and labelled
    /// synchronously here, and the returned async carries the remaining setup done by
    /// CategoryWindowInit.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg10)
    {
      close_dialog_if_open.Invoke((Unit)null);

      wnd_change_category wnd_change_category = new wnd_change_category();


      // Placeholders that stay visible whenever the target is not exactly one tag.
      string uiuOwnerName = "-";
      string uiuExternalName = "-";

      {

        tabblesToAlter tabblesToAlter = tabbles;

        if (tabblesToAlter is tabblesToAlter.TalTheseTabbles)
        {
          theseTabbles index = ((tabblesToAlter.TalTheseTabbles)tabblesToAlter).item;

          FSharpList<AkaEntry> akas = index.NotNegated;

          // TailOrNull is null only for the empty list, so this means exactly one entry: for [a]
          // the tail is [] whose TailOrNull is null; for [a; b] the tail's tail is [], which is
          // not null; for [] the first check already fails.
          if (akas.TailOrNull != null && akas.TailOrNull.TailOrNull == null)
          {
            AkaEntry headOrDefault = akas.HeadOrDefault;
            phTabble tabble = headOrDefault.Tabble;
            phTabble.PhysicalSetCase pts = tabble as phTabble.PhysicalSetCase;
            // Only a physical set holding a PtsTag fills the labels; any other tabble kind in the
            // single entry leaves both at "-".
            if (pts != null && pts.Item is physicalTabbleSet.PtsTag)
            {
              physicalTabbleSet.PtsTag ptsTag = (physicalTabbleSet.PtsTag)pts.Item;
              phTag item = ptsTag.Item;
              FSharpOption<string> uiuOwnerName2 = headOrDefault.InitData.uiuOwnerName;
              // When InitData has no owner name, the current user's udUserName is shown instead.
              if (uiuOwnerName2 == null)
              {
                uiuOwnerName = uid.udUserName;
              }
              else
              {
                uiuOwnerName = uiuOwnerName2.Value;
              }
              // The name label shows the tag's pgName, while the owner label comes from the aka
              // entry's InitData.
              uiuExternalName = item.pgName;
            }
          }
        }
      }
      {
        TextBlock lblTabbleName = wnd_change_category.lblTabbleName;
        TextBlock lblTabbleOwner = wnd_change_category.lblTabbleOwner;
        lblTabbleName.Text = uiuExternalName;
        lblTabbleOwner.Text = uiuOwnerName;
      }


      FSharpAsync<Unit> computation;
      // Both branches yield an empty Zero step; they differ only in window placement, which
      // happens synchronously before the async is returned.
      if (OwnerWindow == null)
      {
        wnd_change_category.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        setOwnerSafe(wnd_change_category, (Window)(object)OwnerWindow.Value);
        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Hands the new window to CategoryWindowInit; Delay postpones its Invoke until the bind
      // below reaches it.
      FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new mainSplit2.CategoryWindowInit<TExtra>(tabbles, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, isSingleTag, groupsThatUserCanAssignToTabbles, colorsInPaletteOfUserSorted, confidLevel, categAttuale, wnd_change_category));


      // Runs the Zero placement step, then, through ConstantAsync2, computation2.
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainSplit2.BindAsyncStep2(computation, (FSharpFunc<Unit, FSharpAsync<Unit>>)new mainSplit2.ConstantAsync2(computation2)));
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindDialogStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindDialogStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// Same binding as BindAsyncStep2; in CategoryChangeHandler, computation is Tabbles_decl.disp()
    /// and binder is a TabbleInfoDialogAsync.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CategoryChangeHandler<TOwner, TExtra> : FSharpFunc<Tuple<categOptWithData, categOpt, int>, FSharpAsync<Unit>> where TOwner : Window
  {
    public tabblesToAlter tabbles;

    public FSharpFunc<Unit, Unit> close_dialog_if_open;

    /// <summary>
    /// Forwarded as the OwnerWindow of TabbleInfoDialogAsync, deciding between owning the dialog
    /// and centering it.
    /// </summary>
    public FSharpOption<TOwner> mfp2;

    public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

    public FSharpFunc<Unit, Unit> cleanupCode;

    public userData uid;

    public FSharpOption<phTag> isSingleTag;

    public FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles;

    public FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CategoryChangeHandler(tabblesToAlter tabbles, FSharpFunc<Unit, Unit> close_dialog_if_open, FSharpOption<TOwner> mfp2, FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TExtra>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, FSharpFunc<Unit, Unit> cleanupCode, userData uid, FSharpOption<phTag> isSingleTag, FSharpOption<FSharpList<getGroupsThatUserCanAssignToTabbleResult>> groupsThatUserCanAssignToTabbles, FSharpList<getColorsInPaletteOfUserSortedResult> colorsInPaletteOfUserSorted)
    {
      this.tabbles = tabbles;
      this.close_dialog_if_open = close_dialog_if_open;
      this.mfp2 = mfp2;
      this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
      this.cleanupCode = cleanupCode;
      this.uid = uid;
      this.isSingleTag = isSingleTag;
      this.groupsThatUserCanAssignToTabbles = groupsThatUserCanAssignToTabbles;
      this.colorsInPaletteOfUserSorted = colorsInPaletteOfUserSorted;
    }

    /// <summary>
    /// Item1 of the tuple is never read; only the category (Item2) and the int (Item3) are
    /// forwarded to the dialog step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Tuple<categOptWithData, categOpt, int> _arg9)
    {
      // This int becomes the confidLevel argument of TabbleInfoDialogAsync and from there reaches
      // CategoryWindowInit.
      int index = _arg9.Item3;
      categOpt categAttuale = _arg9.Item2;


      // Tabbles_decl.disp() finishes before the dialog is built, so all window work that follows runs after
      // that step.
      return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new mainSplit2.BindDialogStep(Tabbles_decl.disp(), (FSharpFunc<Unit, FSharpAsync<Unit>>)new mainSplit2.TabbleInfoDialogAsync<TOwner, TExtra>(tabbles, close_dialog_if_open, mfp2, onAksModifiedInDbUpdateDesktopAndFps, cleanupCode, uid, isSingleTag, groupsThatUserCanAssignToTabbles, colorsInPaletteOfUserSorted, index, categAttuale)));
    }
  }

  /// <summary>
  /// Passed as argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindCategoryChangeStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Produces the tuple the binder consumes; its type matches the input of CategoryChangeHandler.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpAsync<Tuple<categOptWithData, categOpt, int>> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Tuple<categOptWithData, categOpt, int>, FSharpAsync<Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindCategoryChangeStep(FSharpAsync<Tuple<categOptWithData, categOpt, int>> computation, FSharpFunc<Tuple<categOptWithData, categOpt, int>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// The type arguments are the final result (Unit) and the intermediate tuple: the tuple
    /// computation runs first, its value goes to binder, and binder's Unit async becomes the result
    /// of this step.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Tuple<categOptWithData, categOpt, int>>(ctxt, computation, binder);
    }
  }
}

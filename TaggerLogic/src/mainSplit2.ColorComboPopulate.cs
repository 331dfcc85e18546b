/*
 * Builds the asynchronous workflow that fills the category combo box of a wnd_change_category
 * window with palette colors, as a chain of F# function objects. ComboInitializer composes the
 * flow: it reads the current user, delays ComboItemsLoad and binds that result to ComboPopulator.
 * ComboItemsLoad uses a palette list passed in as an option when one is present, otherwise it
 * fetches the list through progressBar.computeInBg and sqlServerInterop, then binds the list to
 * ComboItemsBinder. ComboPopulator sets the items and checks who owns the one entry in
 * ists_non_neg. It then either selects the current category and refreshes layout, or disables the
 * combo.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Windows.Media;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;


public static partial class mainSplit2
{
  internal sealed partial class ColorPaletteClosure : FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>
  {
    /// <summary>
    /// Runs inside the Delay built by PaletteColorsDelay and passes a DelayColorPaletteFetch built
    /// from uid to sqlServerInterop.ccr_toDel, whose async becomes the palette result.
    /// </summary>
    public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
    {
      return sqlServerInterop.ccr_toDel<FSharpList<getColorsInPaletteOfUserSortedResult>>(new mainSplit2.DelayColorPaletteFetch(uid));
    }
  }

  /// <summary>
  /// Background step handed to progressBar.computeInBg when no palette list was supplied.
  /// </summary>
  [Serializable]
  internal sealed class PaletteColorsDelay : FSharpFunc<CancellationToken, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>
  {
    /// <summary>
    /// User whose palette is fetched, passed unchanged to ColorPaletteClosure.
    /// </summary>
    public userData uid;

    [DebuggerNonUserCode]
    internal PaletteColorsDelay(userData uid)
    {
      this.uid = uid;
    }

    /// <summary>
    /// The cancellation token is not read here; the returned Delay means the fetch starts only when
    /// computeInBg runs the async, not when this function is called.
    /// </summary>
    public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(CancellationToken _arg1)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getColorsInPaletteOfUserSortedResult>>((FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>) new mainSplit2.ColorPaletteClosure(uid));
    }
  }

  /// <summary>
  /// Async body that completes at once with a list already in hand, used when the caller supplied
  /// the palette so that no fetch happens.
  /// </summary>
  [Serializable]
  internal sealed class PaletteColorsResult : FSharpFunc<AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>, AsyncReturn>
  {
    public FSharpList<getColorsInPaletteOfUserSortedResult> Items;

    [DebuggerNonUserCode]
    internal PaletteColorsResult(FSharpList<getColorsInPaletteOfUserSortedResult> Items)
    {
      this.Items = Items;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>> ctxt)
    {
      // Success hands Items straight to the continuation in ctxt, with no query involved.
      return AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>.Success(ctxt, Items);
    }
  }

  /// <summary>
  /// Chooses between the supplied palette list and a background fetch each time the delayed async
  /// starts.
  /// </summary>
  [Serializable]
  internal sealed class PaletteColorsOrCompute : FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>
  {
    /// <summary>
    /// F# option in which null means None, meaning no list was supplied, which forces the fetch
    /// path.
    /// </summary>
    public FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser;
    public userData uid;

    [DebuggerNonUserCode]
    internal PaletteColorsOrCompute(FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser, userData uid)
    {
      this.colorsInPaletteOfUser = colorsInPaletteOfUser;
      this.uid = uid;
    }

    // build the FSharpAsync
    public override FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> Invoke(Unit unitVar)
    {
      // None leads to the background fetch; the two null arguments to computeInBg are passed
      // exactly as written.
      if (this.colorsInPaletteOfUser == null)
        return progressBar.computeInBg<FSharpList<getColorsInPaletteOfUserSortedResult>>(null, null, new mainSplit2.PaletteColorsDelay(uid));
      FSharpList<getColorsInPaletteOfUserSortedResult> c = this.colorsInPaletteOfUser.Value;
      // Some wraps the cached list in an async that succeeds immediately; for example, Some [c1;
      // c2] yields [c1; c2] without touching sqlServerInterop.
      return AsyncPrimitives.MakeAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>((FSharpFunc<AsyncActivation<FSharpList<getColorsInPaletteOfUserSortedResult>>, AsyncReturn>) new mainSplit2.PaletteColorsResult(c));
    }
  }

  /// <summary>
  /// Turns one category option into a combo item made of a filled rectangle and a label that gets
  /// text only when the option carries some. It holds no state, so the single shared Instance is
  /// reused.
  /// </summary>
  [Serializable]
  internal sealed class ComboItemMapper : FSharpFunc<categOptWithData, cat_combo_item_color_option>
  {
    internal static readonly mainSplit2.ComboItemMapper Instance = new mainSplit2.ComboItemMapper();

    [DebuggerNonUserCode]
    internal ComboItemMapper()
    {
    }

    public override cat_combo_item_color_option Invoke(categOptWithData ca_op)
    {
      cat_combo_item_color_option comboItemColorOption = new cat_combo_item_color_option();
      comboItemColorOption.cat = ca_op;
      // Cow_some fills with its Item2 color; any other case gets a SolidColorBrush made with the
      // parameterless constructor.
      comboItemColorOption.rect.Fill = !(ca_op is categOptWithData.Cow_some) ? (Brush) new SolidColorBrush() : (Brush) new SolidColorBrush(((categOptWithData.Cow_some) ca_op).Item2);
      if (ca_op is categOptWithData.Cow_some)
      {
        categOptWithData.Cow_some cowSome = (categOptWithData.Cow_some) ca_op;
        FSharpOption<string> k2 = cowSome.Item3;
        Color color = cowSome.Item2;
        // Item3 is an F# option; null (None) leaves the label text and foreground as the
        // cat_combo_item_color_option constructor set them.
        if (k2 != null)
        {
          string str = k2.Value;
          comboItemColorOption.lbl.Text = str;
          // The label foreground is computed by colors.bianco_o_nero_per_contrastare_con_max from
          // the fill color and 255, so the label color follows the fill color.
          Color color_custom_c_ier_con_max = colors.bianco_o_nero_per_contrastare_con_max(color, (byte) 255);
          comboItemColorOption.lbl.Foreground = (Brush) new SolidColorBrush(color_custom_c_ier_con_max);
        }
      }
      // The returned item keeps the original option in cat, which CategoryMatcher reads when the
      // current category is selected.
      return comboItemColorOption;
    }
  }

  /// <summary>
  /// Async body that completes immediately with a list of combo items.
  /// </summary>
  [Serializable]
  internal sealed class ComboItemsResult : FSharpFunc<AsyncActivation<FSharpList<cat_combo_item_color_option>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<cat_combo_item_color_option> value;

    [DebuggerNonUserCode]
    internal ComboItemsResult(FSharpList<cat_combo_item_color_option> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<cat_combo_item_color_option>> ctxt)
    {
      return AsyncActivation<FSharpList<cat_combo_item_color_option>>.Success(ctxt, value);
    }
  }

  [Serializable]
  internal sealed partial class ComboItemsBinder : FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<FSharpList<cat_combo_item_color_option>>>
  {
    /// <summary>
    /// Stateless shared instance that ComboItemsLoad uses as the binder turning the palette list
    /// into combo items.
    /// </summary>
    internal static readonly mainSplit2.ComboItemsBinder Instance = new mainSplit2.ComboItemsBinder();

    [DebuggerNonUserCode]
    internal ComboItemsBinder()
    {
    }
  }

  /// <summary>
  /// Async body that runs computation, passes its list to binder and completes with the async that
  /// binder returns.
  /// </summary>
  [Serializable]
  internal sealed class ComboItemsBind : FSharpFunc<AsyncActivation<FSharpList<cat_combo_item_color_option>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<FSharpList<cat_combo_item_color_option>>> binder;

    [DebuggerNonUserCode]
    internal ComboItemsBind(FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation, FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<FSharpList<cat_combo_item_color_option>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpList<cat_combo_item_color_option>> ctxt)
    {
      // The continuation in ctxt receives binder's result once both steps have finished.
      return AsyncPrimitives.Bind<FSharpList<cat_combo_item_color_option>, FSharpList<getColorsInPaletteOfUserSortedResult>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Produces the combo item list by getting the palette (supplied or fetched) and then applying
  /// ComboItemsBinder to it.
  /// </summary>
  [Serializable]
  internal sealed class ComboItemsLoad : FSharpFunc<Unit, FSharpAsync<FSharpList<cat_combo_item_color_option>>>
  {
    public FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser;
    public userData uid;

    [DebuggerNonUserCode]
    internal ComboItemsLoad(FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser, userData uid)
    {
      this.colorsInPaletteOfUser = colorsInPaletteOfUser;
      this.uid = uid;
    }

    // build the FSharpAsync
    public override FSharpAsync<FSharpList<cat_combo_item_color_option>> Invoke(Unit unitVar)
    {
      // Delay defers PaletteColorsOrCompute's choice until the async starts, so building this
      // object performs no fetch.
      FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<getColorsInPaletteOfUserSortedResult>>((FSharpFunc<Unit, FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>>>) new mainSplit2.PaletteColorsOrCompute(this.colorsInPaletteOfUser, this.uid));
      FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>, FSharpAsync<FSharpList<cat_combo_item_color_option>>> binder = mainSplit2.ComboItemsBinder.Instance;
      // The result equals binder applied to the palette, sequenced through ComboItemsBind.
      return AsyncPrimitives.MakeAsync<FSharpList<cat_combo_item_color_option>>((FSharpFunc<AsyncActivation<FSharpList<cat_combo_item_color_option>>, AsyncReturn>) new mainSplit2.ComboItemsBind(computation, binder));
    }
  }

  /// <summary>
  /// Predicate used with ListUtils.pick to find the combo item for the window's current category.
  /// </summary>
  [Serializable]
  internal sealed class CategoryMatcher : FSharpFunc<cat_combo_item_color_option, bool>
  {
    public categOpt categAttuale;

    [DebuggerNonUserCode]
    internal CategoryMatcher(categOpt categAttuale)
    {
      this.categAttuale = categAttuale;
    }

    public override bool Invoke(cat_combo_item_color_option ca)
    {
      categOptWithData cat = ca.cat;
      // Drops color and label, so Cow_some with Item1 x becomes Co_some x and every other case
      // becomes Co_none; only the category part is compared.
      categOpt current = !(cat is categOptWithData.Cow_some) ? categOpt.Co_none : categOpt.NewCo_some(((categOptWithData.Cow_some) cat).Item1);
      // Uses structural equality; for example, a categAttuale of Co_none matches every item that
      // is not Cow_some.
      return current.Equals((object) this.categAttuale, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Last step after the selection: forces a layout pass of cmb_cat.
  /// </summary>
  [Serializable]
  internal sealed class ComboRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wnd_change_category wnd;

    [DebuggerNonUserCode]
    internal ComboRefresh(wnd_change_category wnd)
    {
      this.wnd = wnd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // UpdateLayout is a synchronous WPF layout pass and, like any WPF element access, needs the
      // thread that owns the window.
      this.wnd.cmb_cat.UpdateLayout();
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns computation2, letting an async built in advance serve as
  /// the second part of SequencedBind.
  /// </summary>
  [Serializable]
  internal sealed class NextComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal NextComputation(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  /// <summary>
  /// Runs computation1 and then part2 on its unit result; ComboPopulator uses it to run
  /// UpdateLayout after the selection step.
  /// </summary>
  [Serializable]
  internal sealed class SequencedBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequencedBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
  /// Binder that receives the combo items and applies them to the window; ownership rules decide
  /// whether the combo stays usable.
  /// </summary>
  [Serializable]
  internal sealed class ComboPopulator : FSharpFunc<FSharpList<cat_combo_item_color_option>, FSharpAsync<Unit>>
  {
    public wnd_change_category wnd;
    public FSharpList<Misc.AkaEntry> ists_non_neg;
    public categOpt categAttuale;
    public userData uid;

    [DebuggerNonUserCode]
    internal ComboPopulator(wnd_change_category wnd, FSharpList<Misc.AkaEntry> ists_non_neg, categOpt categAttuale, userData uid)
    {
      this.wnd = wnd;
      this.ists_non_neg = ists_non_neg;
      this.categAttuale = categAttuale;
      this.uid = uid;
    }

    // build the FSharpAsync
    public override FSharpAsync<Unit> Invoke(FSharpList<cat_combo_item_color_option> categs)
    {
      // ItemsSource is set before any check, so the items are shown even when the combo gets
      // disabled below.
      this.wnd.cmb_cat.ItemsSource = (IEnumerable) categs;
      bool newFList;

      // Tests that the F# list has exactly one entry: an empty list has a null TailOrNull, and for
      // [x] the tail is the empty list, whose TailOrNull is null. With [a; b] the second test
      // fails and the else branch runs.
      if (this.ists_non_neg.TailOrNull != null && this.ists_non_neg.TailOrNull.TailOrNull == null)
      {
        Misc.AkaEntry item = this.ists_non_neg.HeadOrDefault;
        phTabble tabble = item.Tabble;
        // A where-case counts as editable unless it is an extension filter on a file type owned by
        // another user.
        if (tabble is phTabble.PhysicalWhereCase)
        {
          phTabble.PhysicalWhereCase ptw = (phTabble.PhysicalWhereCase) tabble;
          physicalTabbleWhere.PtwExtensionIs ptwExtensionIs = ptw.Item as physicalTabbleWhere.PtwExtensionIs;
          // Only an extension filter whose type is LftFile carries an owner here; every other
          // where-filter leaves the combo editable.
          if (ptwExtensionIs != null && ptwExtensionIs.Item is logicalFileType.LftFile)
          {
            logicalExt logicalExt = ((logicalFileType.LftFile) ptwExtensionIs.Item).Item;
            // Editable only when the extension's owner id equals the current user's udUid; for
            // example, owner 7 and user 9 give false, which disables the combo.
            newFList = logicalExt.lfeIdUserOwner == this.uid.udUid;
          }
          else
          {
            newFList = true;
          }
        }
        else
        {
          // Every tabble that is not a TabblePhaseWindow is cast to PtsTabble, so any further
          // phTabble case would throw InvalidCastException here.
          phTabble.PhysicalSetCase pts = (phTabble.PhysicalSetCase) tabble;
          physicalTabbleSet.PtsTag ptsTag = pts.Item as physicalTabbleSet.PtsTag;
          if (ptsTag != null)
          {
            phTag phTag = ptsTag.Item;
            // Tag sets follow the same rule using pgIdOwner, and sets that are not tags leave the
            // combo editable.
            newFList = phTag.pgIdOwner == this.uid.udUid;
          }
          else
          {
            newFList = true;
          }
        }
      }
      else
      {
        // Any entry count other than one goes to fail2 with a message, and its bool result becomes
        // newFList if it returns.
        newFList = Tabbles_decl.fail2<bool>("4343sadf-8a prop dialog should have been disabled");
      }
      if (newFList)
      {
        // pick returns the first item matching categAttuale, or None (null); when nothing matches,
        // no item is selected but the layout refresh still runs.
        FSharpOption<cat_combo_item_color_option> fsharpOption = ListUtils.pick<cat_combo_item_color_option>(new CategoryMatcher(this.categAttuale), categs);
        FSharpAsync<Unit> computation2;
        if (fsharpOption == null)
        {
          computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          FSharpOption<cat_combo_item_color_option> k2 = fsharpOption;
          cat_combo_item_color_option comboItemColorOption = k2.Value;
          // The selection is set right away while this binder runs, before the returned async
          // reaches UpdateLayout.
          this.wnd.cmb_cat.SelectedItem = (object) comboItemColorOption;
          computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        FSharpAsync<Unit> asyncBuilder1 = computation2;
        // Delay keeps ComboRefresh from calling UpdateLayout until SequencedBind reaches part2.
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new NextComputation(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new ComboRefresh(this.wnd)));
        return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new SequencedBind(asyncBuilder1, part2));
      }
      // Entry owned by another user: the combo is disabled but still lists the items, and no
      // selection or layout refresh is done.
      this.wnd.cmb_cat.IsEnabled = false;
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Async body that waits for the combo item list and hands it to ComboPopulator.
  /// </summary>
  [Serializable]
  internal sealed class ComboPopulateBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<cat_combo_item_color_option>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<cat_combo_item_color_option>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal ComboPopulateBind(FSharpAsync<FSharpList<cat_combo_item_color_option>> computation, FSharpFunc<FSharpList<cat_combo_item_color_option>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, FSharpList<cat_combo_item_color_option>>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Closure for the whole population; it holds the window, the entries, the current category and
  /// an optional preloaded palette.
  /// </summary>
  [Serializable]
  internal sealed class ComboInitializer : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser;
    public wnd_change_category wnd;
    public FSharpList<Misc.AkaEntry> ists_non_neg;
    public categOpt categAttuale;

    [DebuggerNonUserCode]
    internal ComboInitializer(FSharpOption<FSharpList<getColorsInPaletteOfUserSortedResult>> colorsInPaletteOfUser, wnd_change_category wnd, FSharpList<Misc.AkaEntry> ists_non_neg, categOpt categAttuale)
    {
      this.colorsInPaletteOfUser = colorsInPaletteOfUser;
      this.wnd = wnd;
      this.ists_non_neg = ists_non_neg;
      this.categAttuale = categAttuale;
    }

    // build the FSharpAsync
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // uid is read once here and shared by the fetch in ComboItemsLoad and the ownership checks
      // in ComboPopulator, so both use the same user.
      userData uid = Misc.getUid();
      FSharpAsync<FSharpList<cat_combo_item_color_option>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<cat_combo_item_color_option>>((FSharpFunc<Unit, FSharpAsync<FSharpList<cat_combo_item_color_option>>>) new mainSplit2.ComboItemsLoad(this.colorsInPaletteOfUser, uid));
      FSharpFunc<FSharpList<cat_combo_item_color_option>, FSharpAsync<Unit>> binder = new ComboPopulator(this.wnd, this.ists_non_neg, this.categAttuale, uid);
      // The result runs the load first and then the populator; the palette fetch and combo updates
      // happen only when this async is run.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.ComboPopulateBind(computation, binder));
    }
  }
}

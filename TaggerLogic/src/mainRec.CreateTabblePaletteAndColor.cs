/*
 * Builds the asynchronous steps behind a tabble-creation window as F# function objects. Each class
 * keeps the values it needs in public fields, and its Invoke either builds a nested async or binds
 * one async's result into the next step. One chain loads the user's sorted palette colors and
 * hands them to the window. Another creates a tabble from the window and then reads the last color
 * used for a new tabble. A third awaits Tabbles_decl.disp() and then selects the combo item whose
 * category equals a given number, while small handler types add, remove and adapt left-click
 * handlers on a TextBlock.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using Db;

using userData = Tabbles_decl.userData;

public static partial class mainRec
{
  /// <summary>
  /// Loads the palette colors for uid and applies them to TabbleWindow. Invoke binds a delayed
  /// palette query into ApplyPaletteColorsToWindow, so the window step receives the whole sorted
  /// list once the query finishes.
  /// </summary>
  [Serializable]
  internal sealed class PaletteColorLoader : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    /// <summary>
    /// User whose palette is read; it is passed to a new PaletteColorsQuery on every Invoke.
    /// </summary>
    public userData uid;

    /// <summary>
    /// Window that receives the loaded colors through ApplyPaletteColorsToWindow.
    /// </summary>
    public win_create_tabble TabbleWindow;

    [DebuggerNonUserCode]
    internal PaletteColorLoader(userData uid, win_create_tabble tabbleWindow)
    {
      this.uid = uid;
      this.TabbleWindow = tabbleWindow;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Delay postpones running PaletteColorsQuery until the returned async is started, so calling
      // Invoke alone does not touch the palette data.
      FSharpAsync<FSharpList<getColorsInPaletteOfUserSortedResult>> paletteColors = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainRec.PaletteColorsQuery(uid));
      FSharpFunc<FSharpList<getColorsInPaletteOfUserSortedResult>,FSharpAsync<Unit>> applyColors = new mainRec.ApplyPaletteColorsToWindow(TabbleWindow);

      // When started, this awaits paletteColors, passes the list to applyColors, and finishes when
      // that step finishes.
      return
        AsyncPrimitives.MakeAsync(
          new mainRec.BindPaletteColorsAsync(
            paletteColors, applyColors
          )
        );
    }
  }

  /// <summary>
  /// Completes an async at once with a stored optional color, with no waiting and no change to the
  /// value.
  /// </summary>
  [Serializable]
  internal sealed class ColorResultReturn : FSharpFunc<AsyncActivation<FSharpOption<int>>,AsyncReturn>
  {
    /// <summary>
    /// Value handed back unchanged; a null option here is F#'s None, meaning no color.
    /// </summary>
    public FSharpOption<int> lastColorUsed;

    [DebuggerNonUserCode]
    internal ColorResultReturn(FSharpOption<int> lastColorUsed)
    {
      this.lastColorUsed = lastColorUsed;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt)
    {
      // Success resumes the waiting continuation directly with the stored value.
      return AsyncActivation<FSharpOption<int>>.Success(ctxt, this.lastColorUsed);
    }
  }

  /// <summary>
  /// Binder that turns an already-known optional color back into an async returning the same value,
  /// so the bind below yields the database result unchanged.
  /// </summary>
  [Serializable]
  internal sealed class LastColorWrapper : FSharpFunc<FSharpOption<int>,FSharpAsync<FSharpOption<int>>>
  {
    [DebuggerNonUserCode]
    internal LastColorWrapper()
    {
    }

    public override FSharpAsync<FSharpOption<int>> Invoke(FSharpOption<int> lastColorUsed)
    {
      return
        AsyncPrimitives.MakeAsync(
          new mainRec.ColorResultReturn(
            lastColorUsed)
        );
    }

    /// <summary>
    /// Shared because the type holds no state.
    /// </summary>
    internal static readonly LastColorWrapper Instance = new LastColorWrapper();
  }

  /// <summary>
  /// Runs computation and then feeds its optional color to binder; the async built by binder gives
  /// the final result.
  /// </summary>
  [Serializable]
  internal sealed class BindLastColorAsync : FSharpFunc<AsyncActivation<FSharpOption<int>>,AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpOption<int>> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpOption<int>,FSharpAsync<FSharpOption<int>>> binder;

    [DebuggerNonUserCode]
    internal BindLastColorAsync(FSharpAsync<FSharpOption<int>> computation, FSharpFunc<FSharpOption<int>,FSharpAsync<FSharpOption<int>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt)
    {
      // Under the usual F# async bind rules, binder is reached only if computation succeeds; an
      // exception or cancellation goes to ctxt instead.
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Ignores its unit argument and yields the last color used for a new tabble as read by
  /// dbFunctionsWithTransactions. Some n means a color was found and None means none was.
  /// </summary>
  [Serializable]
  internal sealed class FetchLastColorUsed : FSharpFunc<Unit,FSharpAsync<FSharpOption<int>>>
  {
    [DebuggerNonUserCode]
    internal FetchLastColorUsed()
    {
    }

    public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar)
    {
      // The database async is requested anew on each Invoke, so every run of this step reads the
      // current value.
      FSharpAsync<FSharpOption<int>> computation = dbFunctionsWithTransactions.getLastColorUsedForNewTabble();
      FSharpFunc<FSharpOption<int>,FSharpAsync<FSharpOption<int>>> binder = mainRec.LastColorWrapper.Instance;

      return
        AsyncPrimitives.MakeAsync(
          new mainRec.BindLastColorAsync(
            computation, binder
          )
        );
    }

    /// <summary>
    /// Stateless, so one instance serves every bind that needs it.
    /// </summary>
    internal static readonly FetchLastColorUsed Instance = new FetchLastColorUsed();
  }

  /// <summary>
  /// Sequences a unit-producing async before a step that yields an optional color.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitToColorAsync : FSharpFunc<AsyncActivation<FSharpOption<int>>,AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<FSharpOption<int>>> binder;

    [DebuggerNonUserCode]
    internal BindUnitToColorAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<FSharpOption<int>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Creates the tabble described by TabbleWindow for uid and only afterwards reads the last color
  /// used. Because of that order, the color query sees the state left by the creation.
  /// </summary>
  [Serializable]
  internal sealed class CreateTabbleThenFetchColor : FSharpFunc<Unit,FSharpAsync<FSharpOption<int>>>
  {
    public userData uid;

    public win_create_tabble TabbleWindow;

    [DebuggerNonUserCode]
    internal CreateTabbleThenFetchColor(userData uid, win_create_tabble tabbleWindow)
    {
      this.uid = uid;
      this.TabbleWindow = tabbleWindow;
    }

    public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar)
    {
      // The async from CreateTabbleFromWindow is awaited in full before FetchLastColorUsed runs;
      // if it fails, the color is not fetched.
      FSharpAsync<Unit> computation = mainRec.CreateTabbleFromWindow(uid, TabbleWindow, unitVar);
      FSharpFunc<Unit,FSharpAsync<FSharpOption<int>>> binder = mainRec.FetchLastColorUsed.Instance;

      return
        AsyncPrimitives.MakeAsync(
          new mainRec.BindUnitToColorAsync(
            computation, binder
          )
        );
    }
  }

  /// <summary>
  /// True only when an item's cat equals col. For example, with col = 3, an item with cat 3 matches
  /// and one with cat 4 does not.
  /// </summary>
  [Serializable]
  internal sealed class MatchesCategoryPredicate : FSharpFunc<cat_combo_item_color,bool>
  {
    public int col;

    [DebuggerNonUserCode]
    internal MatchesCategoryPredicate(int col)
    {
      this.col = col;
    }

    public override bool Invoke(cat_combo_item_color cci)
    {
      bool res;

      if (cci.cat == this.col)
      {
        res = true;
      }
      else
      {
        res = false;
      }

      return res;
    }
  }

  /// <summary>
  /// Selects, in ComboBox, the item whose category equals col. If no item matches, the current
  /// selection is left as it is.
  /// </summary>
  [Serializable]
  internal sealed class SelectComboItemByCategory : FSharpFunc<Unit,FSharpAsync<Unit>>
  {
    public int col;

    public ComboBox ComboBox;

    [DebuggerNonUserCode]
    internal SelectComboItemByCategory(int col, ComboBox comboBox)
    {
      this.col = col;
      this.ComboBox = comboBox;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // ItemsSource must hold an FSharpList<cat_combo_item_color>; any other type makes this
      // unboxing throw.
      FSharpList<cat_combo_item_color> items = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<cat_combo_item_color>>(this.ComboBox.ItemsSource);
      FSharpOption<cat_combo_item_color> found = ListUtils.pick(new mainRec.MatchesCategoryPredicate(col), items);

      // A null option is None, meaning no item matched col, so SelectedItem is not set.
      if (found != null)
      {
        this.ComboBox.SelectedItem = found.Value;
      }

      // The selection is already done synchronously above, so an async that completes at once with
      // unit is enough.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Runs computation and then binder, both yielding unit; the pair finishes when binder's async
  /// finishes.
  /// </summary>
  [Serializable]
  internal sealed class BindSelectAsync : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit,FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindSelectAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit,FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Holds a fixed category number and, for each combo box passed in, builds an async that awaits
  /// Tabbles_decl.disp() and then selects the matching item.
  /// </summary>
  [Serializable]
  internal sealed class SelectCategoryInComboAsync : FSharpFunc<ComboBox,FSharpAsync<Unit>>
  {
    public int col;

    [DebuggerNonUserCode]
    internal SelectCategoryInComboAsync(int col)
    {
      this.col = col;
    }

    public override FSharpAsync<Unit> Invoke(ComboBox co)
    {
      // The selection step runs only after this async completes, and a failure here skips the
      // selection.
      FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
      FSharpFunc<Unit,FSharpAsync<Unit>> selectItem = new mainRec.SelectComboItemByCategory(col, co);

      return
        AsyncPrimitives.MakeAsync(
          new mainRec.BindSelectAsync(
            dispatch, selectItem
          )
        );
    }
  }

  /// <summary>
  /// Adds a given handler to one TextBlock's MouseLeftButtonDown event; returning null is F#'s unit
  /// value.
  /// </summary>
  [Serializable]
  internal sealed class AddLeftClickHandler2 : FSharpFunc<MouseButtonEventHandler,Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal AddLeftClickHandler2(TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removes a handler from the same event; only a delegate equal to the one that was added is
  /// removed.
  /// </summary>
  [Serializable]
  internal sealed class RemoveLeftClickHandler2 : FSharpFunc<MouseButtonEventHandler,Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal RemoveLeftClickHandler2(TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Adapts a curried F# callback taking the sender and then the event args to the two-argument
  /// MouseButtonEventHandler signature.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MouseButtonCallbackBridge
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Unit>> callback;

    public MouseButtonCallbackBridge(FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
    {
      // InvokeFast applies both arguments in one call instead of building the partial function
      // first.
      FSharpFunc<object,MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Makes a new delegate around a new bridge on every call, so to detach a handler later the
  /// caller must keep the delegate that was returned.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonHandlerFactory4 : FSharpFunc<FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Unit>>,MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseButtonHandlerFactory4()
    {
    }

    public override MouseButtonEventHandler Invoke(FSharpFunc<object,FSharpFunc<MouseButtonEventArgs,Unit>> callback)
    {
      return new MouseButtonEventHandler(new mainRec.MouseButtonCallbackBridge(callback).Invoke);
    }

    internal static readonly MouseButtonHandlerFactory4 Instance = new MouseButtonHandlerFactory4();
  }

  /// <summary>
  /// Click handler that opens the rules dialog for uid without waiting for it to finish.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RulesDialogOpener
  {
    public userData uid;

    public RulesDialogOpener(userData uid)
    {
      this.uid = uid;
    }

    internal void Invoke(object s, MouseButtonEventArgs ea)
    {
      FSharpAsync<Unit> computation = mainRec.uiOpenRulesDialog(null, this.uid);
      // StartImmediate starts the dialog async on the calling thread; null means no cancellation
      // token is given. The wrapper reports exceptions as crashes, except for cancellation.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// Same add operation as AddLeftClickHandler2, bound to its own TextBlock.
  /// </summary>
  [Serializable]
  internal sealed class AttachMouseLeftHandler : FSharpFunc<MouseButtonEventHandler,Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal AttachMouseLeftHandler(TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Removal counterpart of AttachMouseLeftHandler; it needs the same delegate instance that was
  /// attached.
  /// </summary>
  [Serializable]
  internal sealed class DetachMouseLeftHandler : FSharpFunc<MouseButtonEventHandler, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public TextBlock eventTarget;

    [DebuggerNonUserCode]
    internal DetachMouseLeftHandler(TextBlock eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(MouseButtonEventHandler eventDelegate)
    {
      this.eventTarget.MouseLeftButtonDown -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Same curried-callback adapter as MouseButtonCallbackBridge.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MouseButtonRelay
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

    public MouseButtonRelay(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
    {
      FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Wraps each callback in a new MouseButtonRelay, so each call yields a distinct delegate.
  /// </summary>
  [Serializable]
  internal sealed class MouseButtonRelayFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
  {
    [DebuggerNonUserCode]
    internal MouseButtonRelayFactory()
    {
    }

    public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
    {
      return new MouseButtonEventHandler(new mainRec.MouseButtonRelay(callback).Invoke);
    }

    internal static readonly MouseButtonRelayFactory Instance = new MouseButtonRelayFactory();
  }
  /// <summary>
  /// Completes an async at once with unit; null is F#'s unit value.
  /// </summary>
  [Serializable]
  internal sealed class UnitSuccessReturn2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitSuccessReturn2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    internal static readonly UnitSuccessReturn2 Instance = new UnitSuccessReturn2();
  }

  /// <summary>
  /// Ignores its argument and returns an async that does nothing and finishes immediately, which
  /// makes it usable as a no-op last step in a bind.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory9 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal UnitAsyncFactory9()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      return
        AsyncPrimitives.MakeAsync(
          UnitSuccessReturn2.Instance
        );
    }

    internal static readonly UnitAsyncFactory9 Instance = new UnitAsyncFactory9();
  }

  /// <summary>
  /// Sequences two unit asyncs: computation first, then the async that binder returns.
  /// </summary>
  [Serializable]
  internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
  internal sealed partial class SaveAndContinue : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// User passed along with the window for this step.
    /// </summary>
    public userData uid;

    /// <summary>
    /// Window whose data this step works with.
    /// </summary>
    public win_create_tabble TabbleWindow;

    [DebuggerNonUserCode]
    internal SaveAndContinue(userData uid, win_create_tabble tabbleWindow)
    {
      this.uid = uid;
      this.TabbleWindow = tabbleWindow;
    }
  }
}

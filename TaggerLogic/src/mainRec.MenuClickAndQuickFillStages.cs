/*
 * Wraps WPF Click subscription and two background fill routines as F# function objects that
 * F#-style code can call. For MenuItem and Button, an adder and a remover attach or detach a
 * RoutedEventHandler. A handler factory turns a curried two-argument F# callback into that handler
 * through a small invoker object. For the quick dialog, TreeClosureFactory and ListClosureFactory
 * each start a three-step chain: every step takes a group of arguments, stores them and returns
 * the next step. The last step hands everything to quickFillTreeBg (fifteen arguments) or
 * riempi_lista_tabble_recenti_per_dialog_bg (fourteen arguments) and returns the FSharpAsync that
 * function gives back.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Misc;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class mainRec
{
  internal sealed partial class MenuItemClickAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    /// <summary>
    /// Stores the menu item whose Click event this function subscribes to; the Target member it
    /// writes lives in another part of this partial class.
    /// </summary>
    [DebuggerNonUserCode]
    internal MenuItemClickAdder(MenuItem mi)
    {
      this.Target = mi;
    }

    /// <summary>
    /// Subscribes the given handler and returns the F# unit value, so F# code can call this like
    /// any function of type RoutedEventHandler -&gt; unit.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.Target.Click += eventDelegate;
      // F# represents the unit value as null at run time, so this null is the normal unit result
      // and not a missing value.
      return (Unit) null;
    }
  }

  /// <summary>
  /// Counterpart of MenuItemClickAdder. Removal only works with the same delegate instance that was
  /// added, because -= matches by target object and method.
  /// </summary>
  [Serializable]
  internal sealed class MenuItemClickRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    public MenuItem menuItem;

    [DebuggerNonUserCode]
    internal MenuItemClickRemover(MenuItem mi)
    {
      this.menuItem = mi;
    }

    /// <summary>
    /// MenuHandlerFactory builds a new MenuCallbackInvoker on every call. A handler made by a
    /// second call is a different delegate, so the remover must receive the exact delegate that the
    /// adder got, or nothing is detached.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.menuItem.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Holds an F# callback so that its bound Invoke method can serve as the target of a
  /// RoutedEventHandler delegate; the delegate's sender and args become the callback's two curried
  /// arguments.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class MenuCallbackInvoker
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public MenuCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast applies both arguments in one step when the callback is an optimized two-argument
    /// closure; otherwise it applies sender first and then the event args to the returned function.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Converts a curried F# callback into a RoutedEventHandler by wrapping it in a fresh
  /// MenuCallbackInvoker. Together with the adder and remover above, this gives the create, add and
  /// remove operations for MenuItem.Click.
  /// </summary>
  [Serializable]
  internal sealed class MenuHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.MenuCallbackInvoker(callback).Invoke);
    }

    /// <summary>
    /// The factory keeps no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly mainRec.MenuHandlerFactory Instance = new mainRec.MenuHandlerFactory();

    [DebuggerNonUserCode]
    internal MenuHandlerFactory()
    {
    }
  }

  /// <summary>
  /// Same role as MenuItemClickAdder, but for a Button; the stored button is the only state.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickAdder3 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickAdder3(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Click is declared on ButtonBase and Button inherits it, so this cast always succeeds for a
    /// Button and only names the type that owns the event.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Counterpart of ButtonClickAdder3, with the same rule: only the delegate instance that was
  /// added can be removed.
  /// </summary>
  [Serializable]
  internal sealed class ButtonClickRemover3 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public System.Windows.Controls.Button eventTarget;

    [DebuggerNonUserCode]
    internal ButtonClickRemover3(System.Windows.Controls.Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      ((System.Windows.Controls.Primitives.ButtonBase) this.eventTarget).Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Same shape as MenuCallbackInvoker: it stores the callback so that its Invoke method can be the
  /// target of a RoutedEventHandler.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ButtonCallbackInvoker
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public ButtonCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// The sender and the routed event args are passed on as the two curried arguments of the
    /// stored callback.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Button version of MenuHandlerFactory. Each call creates a new ButtonCallbackInvoker, so each
  /// returned delegate is distinct.
  /// </summary>
  [Serializable]
  internal sealed class ButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainRec.ButtonCallbackInvoker(callback).Invoke);
    }

    internal static readonly mainRec.ButtonHandlerFactory Instance = new mainRec.ButtonHandlerFactory();

    [DebuggerNonUserCode]
    internal ButtonHandlerFactory()
    {
    }
  }

  /// <summary>
  /// First step of the tree fill chain. Applying five arguments returns a TreeQuickFillStage;
  /// applying that five more returns a TreeQuickFillClosure; applying that one the last five runs
  /// quickFillTreeBg.
  /// </summary>
  [Serializable]
  internal sealed class TreeClosureFactory : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, che_cosa_sto_digitando_da_tastiera, suggestedTabblesComputationResult, userData, DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>
  {
    [DebuggerNonUserCode]
    internal TreeClosureFactory()
    {
    }

    /// <summary>
    /// Invoking with all five arguments at once goes straight here. If a caller supplies them one
    /// at a time, the optimized base class builds partial closures until all five have arrived and
    /// then calls this method.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp)
    {
      // Passes itself as the factory so that later steps keep a reference back to the start of the
      // chain.
      return new mainRec.TreeQuickFillStage(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp);
    }

    internal static readonly mainRec.TreeClosureFactory Instance = new mainRec.TreeClosureFactory();
  }

  /// <summary>
  /// Second step of the tree chain: it holds the five values from the factory and waits for the
  /// controls, the typing flag and the pattern string.
  /// </summary>
  [Serializable]
  internal sealed class TreeQuickFillStage : OptimizedClosures.FSharpFunc<TreeView, WrapPanel, uc_quick_tabble_selector, bool, string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>
  {
    /// <summary>
    /// Reference back to the factory that made this step; the stage copies it into the next closure
    /// as well.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.TreeClosureFactory Factory;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public che_cosa_sto_digitando_da_tastiera ccsddt;
    public suggestedTabblesComputationResult treeData;
    public userData uid;
    public DispatcherPriority dp;

    [DebuggerNonUserCode]
    internal TreeQuickFillStage(mainRec.TreeClosureFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.dp = dp;
    }

    /// <summary>
    /// Captures the tree view, tag panel, selector, typing flag and pattern, then returns the last
    /// step, which needs the matching criterion, window, arrange mode, item style and dropdown
    /// setting.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>> Invoke(TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
    {
      // Passes this stage as Stage1 so that the last step reads the first five arguments from here
      // when it finally runs.
      return new mainRec.TreeQuickFillClosure(this.Factory, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.ccsddt, this.treeData, this.uid, this.dp, this, tv, wp_tabbles, ts, ho_digitato_qualcosa, pat);
    }
  }

  /// <summary>
  /// Last step of the tree chain. It holds all ten earlier arguments and needs five more before it
  /// can call quickFillTreeBg.
  /// </summary>
  [Serializable]
  internal sealed class TreeQuickFillClosure : OptimizedClosures.FSharpFunc<matching_criterion, Window, arrange_mode_quick_dialog, Style, QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.TreeClosureFactory Factory;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public che_cosa_sto_digitando_da_tastiera ccsddt;
    public suggestedTabblesComputationResult treeData;
    public userData uid;
    public DispatcherPriority dp;
    /// <summary>
    /// Link to the second step. Invoke reads the five factory arguments through it rather than
    /// through this object's own fields of the same names.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.TreeQuickFillStage Stage1;
    public TreeView tv;
    public WrapPanel wp_tabbles;
    public uc_quick_tabble_selector ts;
    public bool ho_digitato_qualcosa;
    public string pat;

    [DebuggerNonUserCode]
    internal TreeQuickFillClosure(mainRec.TreeClosureFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, che_cosa_sto_digitando_da_tastiera ccsddt, suggestedTabblesComputationResult treeData, userData uid, DispatcherPriority dp, mainRec.TreeQuickFillStage stage1, TreeView tv, WrapPanel wp_tabbles, uc_quick_tabble_selector ts, bool ho_digitato_qualcosa, string pat)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.ccsddt = ccsddt;
      this.treeData = treeData;
      this.uid = uid;
      this.dp = dp;
      this.Stage1 = stage1;
      this.tv = tv;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Argument order matters: the five factory values, then the five stage values, then these
    /// five, so that they line up with quickFillTreeBg's fifteen parameters.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, Style tviStyle, QuickOpenDisableDropDownMenu disableDropdownMenu)
    {
      mainRec.TreeQuickFillStage stage = this.Stage1;
      return quickFillTreeBg(stage.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, stage.ccsddt, stage.treeData, stage.uid, stage.dp, this.tv, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, mc, dialog_win, arm, tviStyle, disableDropdownMenu);
    }
  }

  /// <summary>
  /// First step of the recent-list fill chain, with the same three-step shape as the tree chain,
  /// but the final step takes four arguments, for fourteen in all.
  /// </summary>
  [Serializable]
  internal sealed class ListClosureFactory : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, DispatcherPriority, ListView, bool, WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>>
  {
    [DebuggerNonUserCode]
    internal ListClosureFactory()
    {
    }

    /// <summary>
    /// Captures the five values and returns a ListFillStage; the returned function still needs the
    /// selector, sort, matched items, typing flag and pattern.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<uc_quick_tabble_selector, FSharpFunc<compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
    {
      return new mainRec.ListFillStage(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
    }

    /// <summary>
    /// The factory keeps no state, so a single shared instance serves every caller.
    /// </summary>
    internal static readonly mainRec.ListClosureFactory Instance = new mainRec.ListClosureFactory();
  }

  /// <summary>
  /// Second step of the list chain; it holds the five factory values and adds the next five when
  /// invoked.
  /// </summary>
  [Serializable]
  internal sealed class ListFillStage : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, compact_sort, FSharpList<logicalTabbleWithInitData>, bool, string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.ListClosureFactory Factory;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public DispatcherPriority dp;
    public ListView lv_recenti;
    public bool devoVedereSoloTabbleNormaliLocali;
    public WrapPanel wp_tabbles;

    [DebuggerNonUserCode]
    internal ListFillStage(mainRec.ListClosureFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
    }

    /// <summary>
    /// Returns the final closure. The list passed as aks_che_matchano_col_pat is held by reference
    /// and passed unchanged to the fill routine.
    /// </summary>
    [DebuggerNonUserCode]
    public override FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
    {
      return new mainRec.ListFillClosure(this.Factory, this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.dp, this.lv_recenti, this.devoVedereSoloTabbleNormaliLocali, this.wp_tabbles, this, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
    }
  }

  /// <summary>
  /// Last step of the list chain. Unlike the tree chain, it takes userData here at the end rather
  /// than in the first step.
  /// </summary>
  [Serializable]
  internal sealed class ListFillClosure : OptimizedClosures.FSharpFunc<matching_criterion, Window, arrange_mode_quick_dialog, userData, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.ListClosureFactory Factory;
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public DispatcherPriority dp;
    public ListView lv_recenti;
    public bool devoVedereSoloTabbleNormaliLocali;
    public WrapPanel wp_tabbles;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public mainRec.ListFillStage Stage1;
    public uc_quick_tabble_selector ts;
    public compact_sort cs;
    public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat;
    public bool ho_digitato_qualcosa;
    public string pat;

    [DebuggerNonUserCode]
    internal ListFillClosure(mainRec.ListClosureFactory factory, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, DispatcherPriority dp, ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles, mainRec.ListFillStage stage1, uc_quick_tabble_selector ts, compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat)
    {
      this.Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
      this.Stage1 = stage1;
      this.ts = ts;
      this.cs = cs;
      this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }

    /// <summary>
    /// Reads the first five arguments through Stage1 and adds the captured five and these four, in
    /// the order riempi_lista_tabble_recenti_per_dialog_bg expects: 5 + 5 + 4 = 14 parameters.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, userData uid)
    {
      mainRec.ListFillStage stage = this.Stage1;
      return riempi_lista_tabble_recenti_per_dialog_bg(stage.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, stage.dp, stage.lv_recenti, stage.devoVedereSoloTabbleNormaliLocali, stage.wp_tabbles, this.ts, this.cs, this.aks_che_matchano_col_pat, this.ho_digitato_qualcosa, this.pat, mc, dialog_win, arm, uid);
    }
  }
}

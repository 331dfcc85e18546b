/*
 * Builds two parts of the quick tabble picker's refresh as hand-written F# closures. The
 * recent-tabbles filler is curried in three stages. The shared RecentListFactory.Instance takes
 * five values and returns a RecentListPartial, which takes five more and returns a
 * RecentTabbleBuilder, and that builder's last call hands all fourteen to
 * riempi_lista_tabble_recenti_per_dialog_bg. The refresh pipeline starts at
 * FlatOrderedTabblesStep, which orders tabbles in flat mode, then runs RebuildListStep2, then
 * ShowAndFocusStep, and ends with ResetTabbleInput. BindComputationStep3, BindWithContinuation and
 * SequenceAsyncStep3 each run one async and then its continuation.
 */
using System;

using System.Data.Linq;

using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;


using static Tabbles_decl;
using Db;


using static Misc;
using TaggerLibCSharp;




using  Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using static Misc.QuickOpenDisableDropDownMenu;

public static partial class mainRec {

/// <summary>
/// First stage, holding no state. Invoke stores nothing on the factory and returns a new
/// RecentListPartial on every call, so the single Instance can be shared by every caller.
/// </summary>
[Serializable]
 internal sealed class RecentListFactory : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, System.Windows.Threading.DispatcherPriority, 
System.Windows.Controls.ListView, bool, System.Windows.Controls.WrapPanel, 
FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, 
FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, 
FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>>> {
internal RecentListFactory() { }


/// <summary>
/// Captures the stop callback, the dispatcher priority, the recent-items ListView, the bool flag
/// and the tabble WrapPanel for the later stages. Nothing is drawn at this stage.
/// </summary>
public override FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort, FSharpFunc<FSharpList<logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>>>>>> Invoke(FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, System.Windows.Controls.WrapPanel wp_tabbles) {
return new RecentListPartial(this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
}

/// <summary>
/// Shared instance that RebuildListStep2 passes to onTextChangedInQuickDialog_RebuildList.
/// </summary>
internal static readonly RecentListFactory Instance = new RecentListFactory();
}



/// <summary>
/// Second stage. It keeps the first five arguments in public fields so that the final stage can
/// read them back through ParentBuilder.
/// </summary>
[Serializable]
 internal sealed class RecentListPartial : OptimizedClosures.FSharpFunc<uc_quick_tabble_selector, Tabbles_decl.compact_sort, FSharpList<logicalTabbleWithInitData>, bool, string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>>> {

public mainRec.RecentListFactory Parent;public  FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick; public  System.Windows.Threading.DispatcherPriority Priority; public  ListView lv_recenti; public bool devoVedereSoloTabbleNormaliLocali; public  WrapPanel wp_tabbles;

internal RecentListPartial(mainRec.RecentListFactory parent, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, System.Windows.Controls.WrapPanel wp_tabbles) {
this.Parent = parent;this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;this.Priority = dp;this.lv_recenti = lv_recenti;this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;this.wp_tabbles = wp_tabbles; }



/// <summary>
/// Takes the selector control, the compact sort, the logicalTabbleWithInitData list, the bool and
/// the pattern string. It returns a new RecentTabbleBuilder that carries these, everything captured
/// so far, and this partial as ParentBuilder.
/// </summary>
public override FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<userData, FSharpAsync<Unit>>>>> Invoke(uc_quick_tabble_selector ts, Tabbles_decl.compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat) {
return new RecentTabbleBuilder( Parent, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, Priority, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles, this, ts, cs, aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
}
}



/// <summary>
/// Final stage. Once the matching criterion, window, arrange mode and userData arrive, every
/// argument of riempi_lista_tabble_recenti_per_dialog_bg is known.
/// </summary>
[Serializable]
 internal sealed class RecentTabbleBuilder : 
OptimizedClosures.FSharpFunc<Misc.matching_criterion, Window, arrange_mode_quick_dialog, userData, FSharpAsync<Unit>> {
public mainRec.RecentListFactory Owner;
public  FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick; 
public  System.Windows.Threading.DispatcherPriority Priority; 
public System.Windows.Controls.ListView lv_recenti; 
public bool devoVedereSoloTabbleNormaliLocali; 
public WrapPanel wp_tabbles; 
public mainRec.RecentListPartial ParentBuilder;
public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector; 
public Tabbles_decl.compact_sort CompactSort; 
public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat; 
 public bool ho_digitato_qualcosa; 
public string Pattern;

internal RecentTabbleBuilder(mainRec.RecentListFactory owner, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, System.Windows.Threading.DispatcherPriority dp, System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, WrapPanel wp_tabbles, mainRec.RecentListPartial parentBuilder, uc_quick_tabble_selector ts, Tabbles_decl.compact_sort cs, FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat) {
this.Owner = owner;this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;this.Priority = dp;this.lv_recenti = lv_recenti;this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;this.wp_tabbles = wp_tabbles;this.ParentBuilder = parentBuilder;this.TabbleSelector = ts;this.CompactSort = cs;this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;this.ho_digitato_qualcosa = ho_digitato_qualcosa;this.Pattern = pat; }



/// <summary>
/// The first five arguments are read from ParentBuilder, which holds the values given to
/// RecentListFactory.Invoke. The order is those five, then the five given to
/// RecentListPartial.Invoke, then the four given here.
/// </summary>
public override FSharpAsync<Unit> Invoke(Misc.matching_criterion mc, Window dialog_win, arrange_mode_quick_dialog arm, userData uid) {
return mainRec.riempi_lista_tabble_recenti_per_dialog_bg(ParentBuilder.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
ParentBuilder.Priority, ParentBuilder.lv_recenti, ParentBuilder.devoVedereSoloTabbleNormaliLocali, ParentBuilder.wp_tabbles, TabbleSelector, CompactSort, aks_che_matchano_col_pat
, ho_digitato_qualcosa, Pattern, mc, dialog_win, arm, uid);
}
}

/// <summary>
/// Last step of the refresh. Its work happens inside Invoke itself, at the moment the preceding
/// bind hands over its unit result. Zero is returned only so that the chain can finish.
/// </summary>
[Serializable]
 internal sealed class ResetTabbleInput : FSharpFunc<Unit, FSharpAsync<Unit>> {
public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
internal ResetTabbleInput(TaggerLibCSharp.uc_quick_tabble_selector ts) {
this.TabbleSelector = ts; }

public override FSharpAsync<Unit> Invoke(Unit unitVar) {
// Puts keyboard focus back in the selector's text box, then closes the more-options popup by
// clearing IsOpen.
Tabbles_decl.setFocus(TabbleSelector.txt_tabble);
TabbleSelector.btnMoreOptions.IsOpen = false;
return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
}


/// <summary>
/// Async body that runs computation under the caller's activation context ctxt. When that
/// completes, it calls binder with the unit result and continues with the async that binder
/// returns.
/// </summary>
[Serializable]





internal sealed class BindComputationStep3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    internal BindComputationStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
}

/// <summary>
/// Runs Tabbles_decl.disp first and only then ResetTabbleInput, so the focus and popup changes wait
/// until disp has completed.
/// </summary>
[Serializable]
internal sealed class ShowAndFocusStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;
internal ShowAndFocusStep(TaggerLibCSharp.uc_quick_tabble_selector ts) {
this.TabbleSelector  = ts ; }


public override FSharpAsync<Unit> Invoke(Unit unitVar) {
FSharpAsync<Unit>
  computation1 = Tabbles_decl.disp();
FSharpFunc<Unit, FSharpAsync<Unit>>
part2 =new  ResetTabbleInput(TabbleSelector);
// MakeAsync wraps the bind, so neither disp nor ResetTabbleInput runs until the returned async is
// started.
return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindComputationStep3(computation1, part2));}
}


/// <summary>
/// Same bind shape as BindComputationStep3. RebuildListStep2 uses it to run ShowAndFocusStep after
/// the list rebuild completes.
/// </summary>
[Serializable]
 internal sealed class BindWithContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpAsync<Unit> computation;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    internal BindWithContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
    }
}


/// <summary>
/// Middle step of the pipeline. It rebuilds the picker list for the captured selector, window and
/// arrange mode, then continues with ShowAndFocusStep.
/// </summary>
[Serializable]
 internal sealed class RebuildListStep2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
public TaggerLibCSharp.uc_quick_tabble_selector TabbleSelector;public System.Windows.Window dialog_win;public arrange_mode_quick_dialog DisplayMode;
internal RebuildListStep2(TaggerLibCSharp.uc_quick_tabble_selector ts, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm) {
this.TabbleSelector = ts;this.dialog_win = dialog_win;this.DisplayMode = arm; }



public override FSharpAsync<Unit> Invoke(Unit unitVar) {
// Passes the shared QuickOpenFactory and RecentListFactory instances together with
// Qod_enableDropdownMenu. This step never passes the disabling value.
FSharpAsync<Unit>
  computation1 = mainSplit2.onTextChangedInQuickDialog_RebuildList<Misc.QuickOpenDisableDropDownMenu>(mainRec.QuickOpenFactory.Instance, mainRec.RecentListFactory.Instance, TabbleSelector, dialog_win, DisplayMode, QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu);



FSharpFunc<Unit, FSharpAsync<Unit>>
part2 =new  ShowAndFocusStep(TabbleSelector);
return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindWithContinuation(computation1, part2));}
}


/// <summary>
/// Binder that ignores its unit input and returns a computation fixed at construction. Paired with
/// a bind, this turns "bind" into plain "run this, then that".
/// </summary>
[Serializable]
 internal sealed class ContinueWithComputation2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpAsync<Unit> computation2;
    internal ContinueWithComputation2(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return computation2;
    }
}


/// <summary>
/// Same bind shape again. FlatOrderedTabblesStep pairs it with ContinueWithComputation2 so that the
/// rebuild runs only after the flat-ordering part has completed.
/// </summary>
[Serializable]
 internal sealed class SequenceAsyncStep3 : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpAsync<Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    internal SequenceAsyncStep3(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
}


/// <summary>
/// Entry of the refresh pipeline. The order is flat ordering (flat mode only), then the list
/// rebuild, then disp, then the focus and popup reset.
/// </summary>
[Serializable]
 internal sealed class FlatOrderedTabblesStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
public uc_quick_tabble_selector TabbleSelector;public System.Windows.Window dialog_win;public arrange_mode_quick_dialog DisplayMode;
internal FlatOrderedTabblesStep(uc_quick_tabble_selector ts, System.Windows.Window dialog_win, arrange_mode_quick_dialog arm) {
this.TabbleSelector = ts;this.dialog_win = dialog_win;this.DisplayMode = arm; }




public override FSharpAsync<Unit> Invoke(Unit unitVar) {
FSharpAsync<Unit>
return2;
            // Only the AmqFlat arrange mode orders tabbles, passing its Item together with the uid
            // from Misc.getUid. Every other mode gets Zero, which completes at once with unit, so
            // the rebuild still runs.
            if (DisplayMode is arrange_mode_quick_dialog.AmqFlat flat)
            {
	            var return3 = flat.Item;
	            FSharpAsync<Unit> return4 = mainSplit2.computeOrderedTabblesForQuickFlat(return3, Misc.getUid());
	            FSharpFunc<Unit, FSharpAsync<Unit>> return7 = mainRec.AsyncDoneProvider.Instance;
return2 = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new AsyncBindSequence2(return4, return7));
            }
            else
            {
                return2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpAsync<Unit> return5 = return2;
            // Delay defers calling RebuildListStep2.Invoke until this point of the chain is
            // reached. The rebuild therefore starts after the flat ordering finishes, not while
            // this method is still assembling the chain.
            FSharpAsync<Unit> return6 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RebuildListStep2(TabbleSelector, dialog_win, DisplayMode));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ContinueWithComputation2(return6);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new SequenceAsyncStep3(return5, part2));
}
}
}

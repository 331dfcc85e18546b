/*
 * Closure objects let F# curried functions be built, partly applied and run from C#. The
 * quick-fill closure forwards its captured state to mainRec.quickFillTreeBg.
 * RecentListClosureFactory, RecentListPartialClosure and RecentListFillClosure take the arguments
 * of mainRec.riempi_lista_tabble_recenti_per_dialog_bg in three stages of five, five and four, and
 * pass all fourteen on when the last stage runs. Small singleton closures map a phTabble to its
 * phTag, walk a UIElementCollection through an IEnumerator, call MiscBeforeDb.callRef, and build
 * F# async values. SetOwnerAsyncClosure places a bookmark window against its owner, then chains an
 * empty async step to a delayed bookmark step through the bind closures.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter;
public static partial class mainRec {
  internal sealed partial class QuickFillTreeClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Misc.matching_criterion, global::System.Windows.Window, Tabbles_decl.arrange_mode_quick_dialog,
                                                                                          global::System.Windows.Style, Misc.QuickOpenDisableDropDownMenu,
                                                                                          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Five-argument entry point, so an F# caller that supplies all five arguments at once reaches
    /// this override directly without building intermediate closures. It merges those five with
    /// state captured on this object and returns the async that quickFillTreeBg builds. The async
    /// is only returned here, not started.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(Misc.matching_criterion mc,
                                                                                                            global::System.Windows.Window dialog_win,
                                                                                                            Tabbles_decl.arrange_mode_quick_dialog arm,
                                                                                                            global::System.Windows.Style tviStyle,
                                                                                                            Misc.QuickOpenDisableDropDownMenu disableDropdownMenu) {
      // OpenState is read once into a local, so the five values taken from it
      // (terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, ccsddt, treeData, uid, dp) all come
      // from the same object.
      var openState = OpenState;
      var treeView = tv;
      var tabblesPanel = wp_tabbles;
      var selector = ts;
      var hasTyped = ho_digitato_qualcosa;
      var pattern = pat;
      // Argument order matters: the five OpenState values come first, then the captured controls
      // and typing state, then this call's own five arguments, matching the quickFillTreeBg
      // parameter list.
      return mainRec.quickFillTreeBg(openState.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, openState.ccsddt, openState.treeData,
        openState.uid, openState.dp, treeView, tabblesPanel, selector, hasTyped, pattern, mc, dialog_win, arm,
        tviStyle, disableDropdownMenu);
    }
  }



  /// <summary>
  /// First stage of a three-stage curried function whose final result is the async from
  /// riempi_lista_tabble_recenti_per_dialog_bg. It holds no state, so one shared instance serves
  /// every call.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RecentListClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>,
                                                                                          global::System.Windows.Threading.DispatcherPriority, global::System.Windows.Controls.ListView, bool, global::System.Windows.Controls.WrapPanel,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::TaggerLibCSharp.uc_quick_tabble_selector, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.compact_sort,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData>, global::Microsoft.FSharp.Core.FSharpFunc<bool,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>>>>>> {
    // Single shared instance. The class has no fields, so sharing it across callers is harmless.
    internal static readonly mainRec.RecentListClosureFactory Instance = new mainRec.RecentListClosureFactory();
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RecentListClosureFactory() {
    }
    
    // Stores the first five arguments in a new RecentListPartialClosure and returns it. Nothing
    // runs yet. For example, Invoke(t, dp, lv, true, wp) gives a closure that still waits for
    // selector, sort, tabble list, typed flag and pattern.
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override
      global::Microsoft.FSharp.Core.FSharpFunc<global::TaggerLibCSharp.uc_quick_tabble_selector, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.compact_sort,
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData>, global::Microsoft.FSharp.Core.FSharpFunc<bool,
      global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion,
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
      global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>>>>> Invoke(
    global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, global::System.Windows.Threading.DispatcherPriority dp,
    global::System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali, global::System.Windows.Controls.WrapPanel wp_tabbles) => new
      mainRec.RecentListPartialClosure (this, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles);
  }



  /// <summary>
  /// Second stage. It holds the five first-stage arguments and waits for the next five. F#
  /// OptimizedClosures lets callers supply these five in one Invoke or one at a time through the
  /// inherited curried Invoke.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RecentListPartialClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::TaggerLibCSharp.uc_quick_tabble_selector, Tabbles_decl.compact_sort,
                                                                                          global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData>, bool, string, global::Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>> {
    /// <summary>
    /// Back-reference to the factory that created this stage. It is forwarded to the next stage and
    /// not otherwise read here.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public mainRec.RecentListClosureFactory Factory; 
    
    /// <summary>
    /// This field and the four after it are the first-stage arguments, stored as given and
    /// forwarded unchanged. Their values are not inspected at any stage in this file.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick; 
    
    public global::System.Windows.Threading.DispatcherPriority dp; 
    
    public global::System.Windows.Controls.ListView lv_recenti; 
    
    public bool devoVedereSoloTabbleNormaliLocali; 
    
    public global::System.Windows.Controls.WrapPanel wp_tabbles;
    
    /// <summary>
    /// RecentListClosureFactory.Invoke calls this and passes itself as factory. The constructor
    /// only copies fields and does no checks, so null arguments are stored as they are.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RecentListPartialClosure(mainRec.RecentListClosureFactory factory, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
                 global::System.Windows.Threading.DispatcherPriority dp, global::System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali,
                 global::System.Windows.Controls.WrapPanel wp_tabbles) {
      Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
    }
    
    /// <summary>
    /// Combines the stored first-stage values, this object and the five new arguments into a
    /// RecentListFillClosure. It still runs nothing. Continuing the example, Invoke(ts, cs, list,
    /// false, "ab") yields a closure waiting for matching criterion, window, arrange mode and user
    /// data.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override
      global::Microsoft.FSharp.Core.FSharpFunc<Misc.matching_criterion, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Window, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
      global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>> Invoke(global::TaggerLibCSharp.uc_quick_tabble_selector ts,
                                                                                                                                                                   Tabbles_decl.compact_sort cs, global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat,
                                                                                                                                                                   bool ho_digitato_qualcosa, string pat) => new
      mainRec.RecentListFillClosure (Factory, terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, dp, lv_recenti, devoVedereSoloTabbleNormaliLocali, wp_tabbles, this, ts, cs,
      aks_che_matchano_col_pat, ho_digitato_qualcosa, pat);
  }



  /// <summary>
  /// Third and final stage, holding all ten earlier arguments. Invoking it with the last four
  /// produces the async from riempi_lista_tabble_recenti_per_dialog_bg.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class RecentListFillClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Misc.matching_criterion, global::System.Windows.Window, Tabbles_decl.arrange_mode_quick_dialog,
                                                                                          Tabbles_decl.userData, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Factory reference carried over from the second stage. Invoke does not read it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public mainRec.RecentListClosureFactory Factory; 
    
    /// <summary>
    /// This field and the four after it copy the first-stage values, but Invoke reads those values
    /// from PartialClosure instead. Both copies are set from the same fields in
    /// RecentListPartialClosure.Invoke.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick; 
    
    public global::System.Windows.Threading.DispatcherPriority dp; 
    
    public global::System.Windows.Controls.ListView lv_recenti; 
    
    public bool devoVedereSoloTabbleNormaliLocali; 
    
    public global::System.Windows.Controls.WrapPanel wp_tabbles; 
    
    /// <summary>
    /// The second-stage closure that created this object. Invoke takes the five first-stage values
    /// from it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public mainRec.RecentListPartialClosure PartialClosure; 
    
    /// <summary>
    /// This field and the four after it are the second-stage arguments: selector, sort, matching
    /// tabble list, the typed flag and the pattern.
    /// </summary>
    public global::TaggerLibCSharp.uc_quick_tabble_selector ts; 
    
    public Tabbles_decl.compact_sort cs; 
    
    public global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat; 
    
    public bool ho_digitato_qualcosa; 
    
    public string pat;
    
    /// <summary>
    /// Called from RecentListPartialClosure.Invoke, which passes itself as partialClosure. The
    /// constructor only copies values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RecentListFillClosure(mainRec.RecentListClosureFactory factory, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
                 global::System.Windows.Threading.DispatcherPriority dp, global::System.Windows.Controls.ListView lv_recenti, bool devoVedereSoloTabbleNormaliLocali,
                 global::System.Windows.Controls.WrapPanel wp_tabbles, mainRec.RecentListPartialClosure partialClosure, global::TaggerLibCSharp.uc_quick_tabble_selector ts, Tabbles_decl.compact_sort cs,
                 global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.logicalTabbleWithInitData> aks_che_matchano_col_pat, bool ho_digitato_qualcosa, string pat) {
      Factory = factory;
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.dp = dp;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
      PartialClosure = partialClosure;
      this.ts = ts;
      this.cs = cs;
      this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
    }
    
    /// <summary>
    /// Gathers all fourteen arguments and returns the async built by
    /// riempi_lista_tabble_recenti_per_dialog_bg. In the running example the call receives (t, dp,
    /// lv, true, wp, ts, cs, list, false, "ab", mc, win, arm, uid) in that order.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(Misc.matching_criterion mc, global::System.Windows.Window dialog_win,
                                                                                                            Tabbles_decl.arrange_mode_quick_dialog arm, Tabbles_decl.userData uid) {
      // Stored fields are read into locals before the call. The first five arguments come from the
      // partial closure, the next five from this object's fields.
      var partial = PartialClosure;
      var selector = ts;
      var sort = cs;
      var matchingTabbles = aks_che_matchano_col_pat;
      var hasTyped = ho_digitato_qualcosa;
      var pattern = pat;
      // The returned async is not started here. Starting and awaiting it is up to the caller.
      return mainRec.riempi_lista_tabble_recenti_per_dialog_bg(partial.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, partial.dp,
        partial.lv_recenti, partial.devoVedereSoloTabbleNormaliLocali, partial.wp_tabbles, selector, sort,
        matchingTabbles, hasTyped, pattern, mc, dialog_win, arm, uid);
    }
  }



  /// <summary>
  /// Stateless function from phTabble to phTag. It pulls out the tag only when the tabble is a
  /// physical set whose inner value is the PtsTag case.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class PhysicalTabbleTagMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Tabbles_decl.phTabble, global::Tabbles_decl.phTag> {
    /// <summary>
    /// Shared instance. The mapper has no fields, so one object serves all calls.
    /// </summary>
    internal static readonly mainRec.PhysicalTabbleTagMapper Instance = new mainRec.PhysicalTabbleTagMapper();
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal PhysicalTabbleTagMapper(){
    }
    
    /// <summary>
    /// Two nested checks select the only case that returns a tag: a PhysicalSetCase whose Item has
    /// tag PtsTag. Every other shape of input falls through to fail2.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    public override global::Tabbles_decl.phTag Invoke(global::Tabbles_decl.phTabble tabble) {

      // The type test comes first because only PhysicalSetCase carries a physicalTabbleSet in
      // Item. The cast on the next line is then guaranteed to succeed.
      if (tabble is global::Tabbles_decl.phTabble.PhysicalSetCase) {
        global::Tabbles_decl.phTabble.PhysicalSetCase pts = (global::Tabbles_decl.phTabble.PhysicalSetCase)tabble;
        // The Tag property of the physicalTabbleSet union is compared before casting, so the cast
        // to PtsTag below cannot fail.
        if (pts.Item.Tag==Tabbles_decl.physicalTabbleSet.Tags.PtsTag) {
          global::Tabbles_decl.phTag item = ((global::Tabbles_decl.physicalTabbleSet.PtsTag)pts.Item).Item;
          return item;
        }
      }

      // For any other case of phTabble or physicalTabbleSet, the result is whatever
      // Tabbles_decl.fail2 produces for this message.
      return global::Tabbles_decl.fail2<global::Tabbles_decl.phTag>(":éak,d_:J");
    }
  }



  /// <summary>
  /// Function from unit to a fresh IEnumerator over a captured UIElementCollection. Together with
  /// EnumeratorMoveNext and EnumeratorCurrentElement it supplies the create, advance and read steps
  /// for walking that collection.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class UiElementEnumeratorFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.IEnumerator> {
    /// <summary>
    /// The collection to walk. It is captured by reference, so later changes to the collection are
    /// seen by enumerators created afterwards.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.UIElementCollection inputSequence;
    /// <summary>
    /// Stores the collection without checking it. A null collection only fails when Invoke calls
    /// GetEnumerator.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UiElementEnumeratorFactory(global::System.Windows.Controls.UIElementCollection inputSequence) {
      this.inputSequence = inputSequence;
    }
    
    /// <summary>
    /// Returns a new enumerator on every call, so each walk starts before the first element and is
    /// independent of the others.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::System.Collections.IEnumerator Invoke(global::Microsoft.FSharp.Core.Unit unitVar) => inputSequence.GetEnumerator();
  }



  /// <summary>
  /// Advances a non-generic IEnumerator and reports whether another element exists. It is the step
  /// that must succeed before EnumeratorCurrentElement reads a value.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class EnumeratorMoveNext : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.IEnumerator, bool> {

    /// <summary>
    /// Shared stateless instance. All enumerator state lives in the IEnumerator passed in.
    /// </summary>
    internal static readonly mainRec.EnumeratorMoveNext Instance = new mainRec.EnumeratorMoveNext(); 
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EnumeratorMoveNext() {
    }
    
    /// <summary>
    /// Returns false once the collection is exhausted. Under the IEnumerator contract, changing the
    /// collection during a walk makes this call throw.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Invoke(global::System.Collections.IEnumerator enumerator) => enumerator.MoveNext();
  }

  /// <summary>
  /// Reads the current element of a non-generic enumerator as a UIElement.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class EnumeratorCurrentElement : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.IEnumerator, global::System.Windows.UIElement> {

    /// <summary>
    /// Shared stateless instance.
    /// </summary>
    internal static readonly mainRec.EnumeratorCurrentElement Instance = new mainRec.EnumeratorCurrentElement(); 
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EnumeratorCurrentElement() {
    }
    
    /// <summary>
    /// The cast throws InvalidCastException for an element that is not a UIElement. Calling this
    /// before MoveNext has returned true breaks the IEnumerator contract.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::System.Windows.UIElement Invoke(global::System.Collections.IEnumerator enumerator) =>
      (global::System.Windows.UIElement)enumerator.Current;
  }



  /// <summary>
  /// Stateless adapter that applies MiscBeforeDb.callRef to a ref cell holding an optional curried
  /// function (userData, then a ctInDbFormat list, then a phTag list, giving an async). It returns
  /// that function's type.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class CallRefClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>,
                                                                                          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData,
                                                                                          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>,
                                                                                          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>> {

    /// <summary>
    /// Shared instance, since the closure captures nothing.
    /// </summary>
    internal static readonly mainRec.CallRefClosure Instance = new mainRec.CallRefClosure(); 
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CallRefClosure() {
    }
    
    /// <summary>
    /// Passes the ref cell itself rather than its contents, so callRef reads the cell only at call
    /// time and sees its value then.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerStepThrough]
    public override
      global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>,
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> Invoke(global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<Tabbles_decl.userData,
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.ctInDbFormat>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.phTag>,
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>>>> mf) => MiscBeforeDb.callRef(mf);
  }



  /// <summary>
  /// Async body that completes at once with a unit result on the activation it is given.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncCompleteUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
                                                                           global::Microsoft.FSharp.Control.AsyncReturn> {

    /// <summary>
    /// Shared instance. It captures nothing, so it can be reused by every async built from it.
    /// </summary>
    internal static readonly mainRec.AsyncCompleteUnit Instance = new mainRec.AsyncCompleteUnit(); 
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AsyncCompleteUnit() {
    }
    
    /// <summary>
    /// The F# unit value is represented by null, so Success(ctxt, null) delivers unit to the
    /// success continuation. No work is queued or scheduled first.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
      global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
  }



  /// <summary>
  /// Function from unit to an async that finishes immediately with unit, built on
  /// AsyncCompleteUnit.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncUnitMaker : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {

    /// <summary>
    /// Shared stateless instance.
    /// </summary>
    internal static readonly mainRec.AsyncUnitMaker Instance = new mainRec.AsyncUnitMaker(); 
     
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AsyncUnitMaker() {
    }
    
    /// <summary>
    /// Each call wraps the shared AsyncCompleteUnit body in a new async object. Running any of them
    /// only calls the success continuation.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg) =>
      global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(mainRec.AsyncCompleteUnit.Instance);
  }



  /// <summary>
  /// Async body that runs computation and then the async returned by binder, both on the activation
  /// passed in.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncBindClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
                                                                           global::Microsoft.FSharp.Control.AsyncReturn> {
    /// <summary>
    /// First step, run to completion before binder is called.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation; 
    
    /// <summary>
    /// Receives computation's unit result and returns the async to run next. It is not called if
    /// computation fails or is cancelled.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AsyncBindClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
                 global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    
    /// <summary>
    /// AsyncPrimitives.Bind runs computation and then binder's async with ctxt's continuations, so
    /// an exception or cancellation in either step goes to ctxt.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
      global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
  }



  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed partial class CreateBookmarkAsyncClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// The bookmark window this delayed step works on. SetOwnerAsyncClosure passes the same window
    /// it has just placed.
    /// </summary>
    public global::TaggerLibCSharp.wnd_create_bookmark wnd; 
    
    /// <summary>
    /// User data passed along with the window from SetOwnerAsyncClosure.
    /// </summary>
    public Tabbles_decl.userData uid; 
    
    /// <summary>
    /// Only copies its arguments. SetOwnerAsyncClosure wraps the new object in
    /// DefaultAsyncBuilder.Delay, so its body runs only when the resulting async runs.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CreateBookmarkAsyncClosure(global::TaggerLibCSharp.wnd_create_bookmark wnd, Tabbles_decl.userData uid) {
      this.wnd = wnd;
      this.uid = uid;
    }
  }



  /// <summary>
  /// Function that ignores its unit argument and always returns the same stored async.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class ConstantAsyncClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    
    /// <summary>
    /// The async handed back on every call. It is returned as the same object each time, not
    /// rebuilt.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ConstantAsyncClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
      this.computation2 = computation2;
    }
    
    /// <summary>
    /// Used as the continuation of a bind, so the stored async runs after the first step completes
    /// with unit.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) => computation2;
  }



  /// <summary>
  /// Async body that runs computation1 and then the async from part2, both on the given activation.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class AsyncSequenceClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
                                                                           global::Microsoft.FSharp.Control.AsyncReturn> {
    /// <summary>
    /// First step, awaited before part2 is called.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
    /// <summary>
    /// Continuation called with computation1's unit result. In SetOwnerAsyncClosure it is a
    /// ConstantAsyncClosure that returns the delayed bookmark step.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal AsyncSequenceClosure(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit,
                 global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    
    /// <summary>
    /// Bind passes ctxt's continuations through both steps, so failure or cancellation in either
    /// ends the whole sequence.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) =>
      global::Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
  }



  /// <summary>
  /// Function from unit to async that places a bookmark window against an optional owner and then
  /// returns an async that runs the delayed bookmark step.
  /// </summary>
  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed class SetOwnerAsyncClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// The optional owner window. In F#, None is represented by null, and Invoke tests for null to
    /// choose between centering on screen and setting an owner.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Window> owner; 
    
    /// <summary>
    /// The bookmark window that is positioned here and then handed to CreateBookmarkAsyncClosure.
    /// </summary>
    public global::TaggerLibCSharp.wnd_create_bookmark wnd; 
    
    /// <summary>
    /// User data forwarded to CreateBookmarkAsyncClosure.
    /// </summary>
    public Tabbles_decl.userData uid;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SetOwnerAsyncClosure(global::Microsoft.FSharp.Core.FSharpOption<global::System.Windows.Window> owner, global::TaggerLibCSharp.wnd_create_bookmark wnd, Tabbles_decl.userData uid) {
      this.owner = owner;
      this.wnd = wnd;
      this.uid = uid;
    }
    
    /// <summary>
    /// Window placement happens when this Invoke is called, before the returned async is started.
    /// The bookmark step itself waits until that async runs.
    /// </summary>
    [return: global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg) {
      // No owner: the window is centered on the screen. For example, owner = None sets
      // WindowStartupLocation.CenterScreen and leaves the owner unset.
      if (this.owner == null) {
        this.wnd.WindowStartupLocation = global::System.Windows.WindowStartupLocation.CenterScreen;
      }
      else {
        // With an owner, Misc.setOwnerSafe attaches the window to owner.Value and the startup
        // location is left as it was.
        Misc.setOwnerSafe(this.wnd, this.owner.Value);
      }

      // Both branches give an async that completes at once with unit, so the sequence below goes
      // straight on to bookmarkStep.
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> ownerStep = this.owner == null
        ? global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
        : global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Delay keeps the CreateBookmarkAsyncClosure body from running until this step is reached in
      // the sequence.
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bookmarkStep = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        new mainRec.CreateBookmarkAsyncClosure(this.wnd, this.uid));
      // Wraps bookmarkStep as a continuation that ignores the unit result of ownerStep and returns
      // bookmarkStep.
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> continuation =
        new mainRec.ConstantAsyncClosure(bookmarkStep);
      // The result runs ownerStep, then bookmarkStep, on whatever activation starts it. Nothing in
      // this chain runs until then.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new mainRec.AsyncSequenceClosure(ownerStep, continuation));
    }
  }



  [global::System.Serializable]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  internal sealed partial class AsyncBindStateClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>,
                                                                           global::Microsoft.FSharp.Control.AsyncReturn> {
    /// <summary>
    /// The first async step this closure holds, to be run before binder.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
    /// <summary>
    /// Continuation that takes computation's unit result and returns the next async to run.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
  }
}

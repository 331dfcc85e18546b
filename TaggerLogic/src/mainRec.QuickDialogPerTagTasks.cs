/*
 * Builds the chain of F# async steps that fills the quick tabble dialog, with one step per tabble
 * and a no-match message at the end. ExecuteTabbleTasks pairs each tabble with its index through
 * IndexedTabbleDelay to get a delayed async, runs the list through Misc.execTasks, and binds the
 * result to NoMatchMessageAppender. Each delayed async runs BackgroundLoadStep, which awaits bg()
 * and then QuickDialogRunner. QuickDialogRunner awaits the
 * terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick callback before handing off to
 * LowMemoryTabbleStep. The same dialog controls, pattern, matching criterion and user data are
 * copied unchanged from closure to closure along this path. The remaining small classes are
 * reusable bind, success and equality closures for async workflows.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
  internal sealed partial class QuickDialogRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Last closure built here in the per-tabble chain. It carries the shared dialog state plus
    /// this tabble's index and tabble, and forwards all of them to LowMemoryTabbleStep. A new
    /// captured value must be threaded through every constructor from ExecuteTabbleTasks down to
    /// this one.
    /// </summary>
    [DebuggerNonUserCode]
    internal QuickDialogRunner(
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      ListView lv_recenti,
      Panel wp_tabbles,
      uc_quick_tabble_selector ts,
      bool ho_digitato_qualcosa,
      string pat,
      Misc.matching_criterion mc,
      Window dialog_win,
      arrange_mode_quick_dialog arm,
      userData uid,
      FSharpList<ucTabbleTree> kitsInAtb,
      int indice,
      logicalTabbleWithInitData lti)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.lv_recenti = lv_recenti;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
      this.mc = mc;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.kitsInAtb = kitsInAtb;
      this.indice = indice;
      this.lti = lti;
    }

    /// <summary>
    /// The callback is invoked here, but only to obtain its async. That async is placed as the
    /// first half of a bind, so its work runs before LowMemoryTabbleStep does anything.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg361)
    {
      FSharpAsync<Unit> fsharpAsync = this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick.Invoke((Unit) null);
      // Receives exactly the values this closure was built with, so the tabble and index reaching
      // LowMemoryTabbleStep are the ones chosen by MapIndexed in ExecuteTabbleTasks.
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.LowMemoryTabbleStep(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.lv_recenti, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, this.mc, this.dialog_win, this.arm, this.uid, this.kitsInAtb, this.indice, this.lti);
      // Wraps the pair in a fresh async, so nothing runs until the caller starts or binds the
      // returned value.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.ContinuationBindStep(fsharpAsync, fsharpFunc));
    }
  }

  /// <summary>
  /// Runs computation and then feeds its unit result to binder. BackgroundLoadStep uses it to order
  /// bg() before QuickDialogRunner.
  /// </summary>
  [Serializable]
  internal sealed class BindComputationStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindComputationStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    /// <summary>
    /// AsyncPrimitives.Bind continues with binder only after computation completes.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Body of each delayed per-tabble async. It holds the same state as QuickDialogRunner, including
  /// the index and tabble fixed by IndexedTabbleDelay.
  /// </summary>
  [Serializable]
  internal sealed class BackgroundLoadStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public ListView lv_recenti;
    public Panel wp_tabbles;
    public uc_quick_tabble_selector ts;
    public bool ho_digitato_qualcosa;
    public string pat;
    public Misc.matching_criterion mc;
    public Window dialog_win;
    public arrange_mode_quick_dialog arm;
    public userData uid;
    public FSharpList<ucTabbleTree> kitsInAtb;
    public int indice;
    public logicalTabbleWithInitData lti;

    [DebuggerNonUserCode]
    internal BackgroundLoadStep(
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      ListView lv_recenti,
      Panel wp_tabbles,
      uc_quick_tabble_selector ts,
      bool ho_digitato_qualcosa,
      string pat,
      Misc.matching_criterion mc,
      Window dialog_win,
      arrange_mode_quick_dialog arm,
      userData uid,
      FSharpList<ucTabbleTree> kitsInAtb,
      int indice,
      logicalTabbleWithInitData lti)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.lv_recenti = lv_recenti;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
      this.mc = mc;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.kitsInAtb = kitsInAtb;
      this.indice = indice;
      this.lti = lti;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // bg() is bound first, so QuickDialogRunner, and through it LowMemoryTabbleStep, start only
      // after that async has completed.
      FSharpAsync<Unit> fsharpAsync = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.QuickDialogRunner(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.lv_recenti, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, this.mc, this.dialog_win, this.arm, this.uid, this.kitsInAtb, this.indice, this.lti);
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.BindComputationStep2(fsharpAsync, fsharpFunc));
    }
  }

  /// <summary>
  /// Two-argument closure passed to ListModule.MapIndexed. It receives the zero-based position and
  /// the tabble, and returns one async for that pair.
  /// </summary>
  [Serializable]
  internal sealed class IndexedTabbleDelay : OptimizedClosures.FSharpFunc<int, logicalTabbleWithInitData, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public ListView lv_recenti;
    public Panel wp_tabbles;
    public uc_quick_tabble_selector ts;
    public bool ho_digitato_qualcosa;
    public string pat;
    public Misc.matching_criterion mc;
    public Window dialog_win;
    public arrange_mode_quick_dialog arm;
    public userData uid;
    public FSharpList<ucTabbleTree> kitsInAtb;

    [DebuggerNonUserCode]
    internal IndexedTabbleDelay(
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      ListView lv_recenti,
      Panel wp_tabbles,
      uc_quick_tabble_selector ts,
      bool ho_digitato_qualcosa,
      string pat,
      Misc.matching_criterion mc,
      Window dialog_win,
      arrange_mode_quick_dialog arm,
      userData uid,
      FSharpList<ucTabbleTree> kitsInAtb)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.lv_recenti = lv_recenti;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
      this.mc = mc;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.kitsInAtb = kitsInAtb;
    }

    /// <summary>
    /// Delay postpones creating BackgroundLoadStep's async until the returned async is started.
    /// Mapping the whole tabble list therefore starts no work and touches no control; it only
    /// builds descriptions.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(int indice, logicalTabbleWithInitData lti) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new mainRec.BackgroundLoadStep(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.lv_recenti, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, this.mc, this.dialog_win, this.arm, this.uid, this.kitsInAtb, indice, lti));
  }

  /// <summary>
  /// Runs after all per-tabble tasks have completed. Its list of unit results is ignored; only the
  /// current state of lv_recenti and the pattern matter.
  /// </summary>
  [Serializable]
  internal sealed class NoMatchMessageAppender : FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>
  {
    public ListView lv_recenti;
    public string pat;

    [DebuggerNonUserCode]
    internal NoMatchMessageAppender(ListView lv_recenti, string pat)
    {
      this.lv_recenti = lv_recenti;
      this.pat = pat;
    }

    public override FSharpAsync<Unit> Invoke(FSharpList<Unit> _arg370)
    {
      // The message is added only when nothing was added to the list and a pattern was typed. With
      // pat "abc" and an empty list the hint appears; with an empty pattern and an empty list
      // nothing is added.
      if (((CollectionView) this.lv_recenti.Items).Count == 0 && !string.Equals(this.pat, ""))
      {
        TextBlock textBlock = new TextBlock();
        ((UIElement) textBlock).IsHitTestVisible = false;
        ((FrameworkElement) textBlock).Margin = new Thickness(8.0);
        // Every "{T}" in the localized text is replaced by the pattern. For pat "doc", a template
        // containing "{T}" shows "doc" in its place.
        textBlock.Text = sd(Resource1.noTabbleFoundMatchingText2).Replace("{T}", this.pat);
        textBlock.Foreground = (Brush) new SolidColorBrush(Misc.colorOfPleaseWaitTextInQuickDialog);
        // The index returned by Add is not used; the hint becomes the list's only item.
        int num = this.lv_recenti.Items.Add((object) textBlock);
        // Both branches finish with an empty async, so this step never yields a value of its own.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Same bind shape as BindComputationStep2, but the first computation yields the list of
  /// per-tabble results, which is passed to NoMatchMessageAppender.
  /// </summary>
  [Serializable]
  internal sealed class BindTaskResultsStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Unit>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindTaskResultsStep(FSharpAsync<FSharpList<Unit>> computation, FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, FSharpList<Unit>>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Entry closure for drawing the tabbles in aks. It holds the shared dialog state and the tabble
  /// list, but no index, because indices are assigned here.
  /// </summary>
  [Serializable]
  internal sealed class ExecuteTabbleTasks : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public ListView lv_recenti;
    public Panel wp_tabbles;
    public uc_quick_tabble_selector ts;
    public bool ho_digitato_qualcosa;
    public string pat;
    public Misc.matching_criterion mc;
    public Window dialog_win;
    public arrange_mode_quick_dialog arm;
    public userData uid;
    public FSharpList<ucTabbleTree> kitsInAtb;
    public FSharpList<logicalTabbleWithInitData> aks;

    [DebuggerNonUserCode]
    internal ExecuteTabbleTasks(
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      ListView lv_recenti,
      Panel wp_tabbles,
      uc_quick_tabble_selector ts,
      bool ho_digitato_qualcosa,
      string pat,
      Misc.matching_criterion mc,
      Window dialog_win,
      arrange_mode_quick_dialog arm,
      userData uid,
      FSharpList<ucTabbleTree> kitsInAtb,
      FSharpList<logicalTabbleWithInitData> aks)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.lv_recenti = lv_recenti;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
      this.mc = mc;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
      this.kitsInAtb = kitsInAtb;
      this.aks = aks;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg360)
    {
      FSharpFunc<int, FSharpFunc<logicalTabbleWithInitData, FSharpAsync<Unit>>> fsharpFunc = (FSharpFunc<int, FSharpFunc<logicalTabbleWithInitData, FSharpAsync<Unit>>>) new mainRec.IndexedTabbleDelay(this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick, this.lv_recenti, this.wp_tabbles, this.ts, this.ho_digitato_qualcosa, this.pat, this.mc, this.dialog_win, this.arm, this.uid, this.kitsInAtb);
      // Pairs each tabble with its zero-based position. For aks [a; b; c], IndexedTabbleDelay
      // receives (0, a), (1, b) and (2, c), in that order.
      FSharpList<FSharpAsync<Unit>> asyncs = ListModule.MapIndexed<logicalTabbleWithInitData, FSharpAsync<Unit>>(fsharpFunc, this.aks);
      // Misc.execTasks combines the delayed asyncs into one async returning a list of unit
      // results. The no-match check below runs only after that async completes.
      FSharpAsync<FSharpList<Unit>> fsharpAsync = Misc.execTasks<Unit>(asyncs);
      FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>> fsharpFunc1 = (FSharpFunc<FSharpList<Unit>, FSharpAsync<Unit>>) new mainRec.NoMatchMessageAppender(this.lv_recenti, this.pat);
      // The no-match check is bound after the tasks, so it sees lv_recenti as the tabble steps
      // left it.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainRec.BindTaskResultsStep(fsharpAsync, fsharpFunc1));
    }
  }

  /// <summary>
  /// Plain unit-to-unit bind with the same behaviour as BindComputationStep2: binder runs after
  /// computation completes.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  [Serializable]
  internal sealed partial class MatchingTabblesState : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// State holder for the matching step. Beyond the values passed down the chain, it keeps
    /// devoVedereSoloTabbleNormaliLocali and the list of tabbles matching the pattern.
    /// </summary>
    public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
    public ListView lv_recenti;
    public bool devoVedereSoloTabbleNormaliLocali;
    public Panel wp_tabbles;
    public uc_quick_tabble_selector ts;
    public FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat;
    public bool ho_digitato_qualcosa;
    public string pat;
    public Misc.matching_criterion mc;
    public Window dialog_win;
    public arrange_mode_quick_dialog arm;
    public userData uid;

    [DebuggerNonUserCode]
    internal MatchingTabblesState(
      FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick,
      ListView lv_recenti,
      bool devoVedereSoloTabbleNormaliLocali,
      Panel wp_tabbles,
      uc_quick_tabble_selector ts,
      FSharpList<logicalTabbleWithInitData> aks_che_matchano_col_pat,
      bool ho_digitato_qualcosa,
      string pat,
      Misc.matching_criterion mc,
      Window dialog_win,
      arrange_mode_quick_dialog arm,
      userData uid)
    {
      this.terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick = terminaSeNonHaiPiuIlDirittoDiDisegnareSullaQuick;
      this.lv_recenti = lv_recenti;
      this.devoVedereSoloTabbleNormaliLocali = devoVedereSoloTabbleNormaliLocali;
      this.wp_tabbles = wp_tabbles;
      this.ts = ts;
      this.aks_che_matchano_col_pat = aks_che_matchano_col_pat;
      this.ho_digitato_qualcosa = ho_digitato_qualcosa;
      this.pat = pat;
      this.mc = mc;
      this.dialog_win = dialog_win;
      this.arm = arm;
      this.uid = uid;
    }
  }

  /// <summary>
  /// Predicate that compares each candidate with the captured tabble using F# generic structural
  /// equality, not reference identity.
  /// </summary>
  [Serializable]
  internal sealed class TabbleEqualityPredicate2 : FSharpFunc<phTabble, bool>
  {
    public phTabble Tabble;

    [DebuggerNonUserCode]
    internal TabbleEqualityPredicate2(phTabble Tabble) => this.Tabble = Tabble;

    /// <summary>
    /// x is the receiver, so a null candidate throws instead of returning false.
    /// </summary>
    public override bool Invoke(phTabble x) => x.Equals((object) this.Tabble, LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Stateless step that completes its activation at once with unit. One shared Instance is enough
  /// because it captures nothing.
  /// </summary>
  [Serializable]
  internal sealed class SucceedUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly mainRec.SucceedUnitStep2 Instance = new mainRec.SucceedUnitStep2();

    [DebuggerNonUserCode]
    internal SucceedUnitStep2()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit) null);
  }

  [Serializable]
  internal sealed class EmptyAsyncFactory4 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly mainRec.EmptyAsyncFactory4 Instance = new mainRec.EmptyAsyncFactory4();

    [DebuggerNonUserCode]
    internal EmptyAsyncFactory4()
    {
    }

    /// <summary>
    /// Each call wraps the shared success step in a new async. The result finishes immediately with
    /// unit, which makes it a no-op continuation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg373) => AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) mainRec.SucceedUnitStep2.Instance);
  }

  /// <summary>
  /// Unit-to-unit bind closure with the same ordering rule as the other bind steps: binder starts
  /// only after computation has completed.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAction : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitAction(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Completes an activation immediately with the stored option. A None value ends the async with
  /// None without raising.
  /// </summary>
  [Serializable]
  internal sealed class OptionalTreeItemSuccess : FSharpFunc<AsyncActivation<FSharpOption<TreeViewItem>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<TreeViewItem> value;

    [DebuggerNonUserCode]
    internal OptionalTreeItemSuccess(FSharpOption<TreeViewItem> value) => this.value = value;

    /// <summary>
    /// The captured option is returned as is on every run, so the same TreeViewItem, if any, is
    /// delivered each time this step executes.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TreeViewItem>> ctxt) => AsyncActivation<FSharpOption<TreeViewItem>>.Success(ctxt, this.value);
  }
}

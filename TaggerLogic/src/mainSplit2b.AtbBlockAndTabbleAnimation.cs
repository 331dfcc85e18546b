/*
 * Closure classes behind asynchronous workflows that build tabble controls and show them as
 * atb_block rows in a file panel. A control is made by applying a creation function, read from a
 * shared reference cell through MiscBeforeDb.callRef, to a tabble, placement options, the panel,
 * user data and init data; the resulting async is then bound to a follow-up step.
 * TabbleAnimationFactory yields one delayed step per position and active tabble entry.
 * TabbleSwitchHandler wraps a finished control in a new block, which AddBlockToPanelStep hides,
 * appends to the panel's stack and scrolls to when it is the last entry. The remaining classes
 * enumerate a UIElementCollection, chain async steps with AsyncPrimitives.Bind and attach a
 * handler to an animation's Completed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using static Tabbles_decl;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Media.Animation;


public static partial class mainSplit2b
{
    internal sealed partial class AtbBlockAsyncFunc : FSharpFunc<atb_block, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Recreates the control held by an existing block. The creation function is applied right
        /// away, but the async it returns and the AnimateTabbleMove step run only when the returned
        /// workflow is started.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(atb_block ab)
        {
            // The existing control supplies ak and tcInitTabbleElementData, so the new control is
            // built from the same tabble and the same init data.
            TabbleControl tc = Misc.tcOfAtbBlock(ab);
            // Applies the dereferencer to the gUiCreateTabbleElementOfAk ref cell, then fixes the
            // first four curried arguments: the tabble, no parents for moving, the atb canvas as
            // target, and false. What remains expects the panel, the user data and the init data.
            FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>> createForPanel =
                FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, phTabble>.InvokeFast(
                    (FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>)CallRefFunc.Instance,
                    mainSplit2b.gUiCreateTabbleElementOfAk,
                    tc.ak,
                    labParentsForMoving.LpNotAvailable,
                    what_canvas_to_put_tabble_into.Wctpti_atb,
                    false);
            // Supplies the last three arguments, wrapping the FilePanel field in Some, and yields
            // the async that produces the new TabbleControl.
            FSharpAsync<TabbleControl> computation = FSharpFunc<FSharpOption<wnd_file_panel>, userData>.InvokeFast(createForPanel, FSharpOption<wnd_file_panel>.Some(FilePanel), uid, tc.tcInitTabbleElementData);
            // The binder receives the new control. FilePanel, the block and the old control are
            // captured here because the binder runs later.
            FSharpFunc<TabbleControl, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new AnimateTabbleMove(FilePanel, ab, tc);
            // The create step always completes before the binder is called with its result.
            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindComputation(computation, binder));
        }
    }

    /// <summary>
    /// Returns a new enumerator over the captured child collection on every invocation, so each
    /// enumeration starts again at the first child. MoveNextFunc2 and CurrentElementFunc2 below
    /// take the same non-generic IEnumerator type.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumerator : FSharpFunc<Microsoft.FSharp.Core.Unit, System.Collections.IEnumerator>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public System.Windows.Controls.UIElementCollection inputSequence;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UIElementEnumerator(System.Windows.Controls.UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override System.Collections.IEnumerator Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            return (this.inputSequence).GetEnumerator();
        }
    }

    /// <summary>
    /// Advances the enumerator and reports whether there is a current element; false marks the end
    /// of the children. The class is stateless, so the single Instance can be shared.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunc2 : FSharpFunc<System.Collections.IEnumerator, System.Boolean>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal MoveNextFunc2()
        {
        }

        public override System.Boolean Invoke(System.Collections.IEnumerator enumerator)
        {
            return enumerator.MoveNext();
        }

        internal static readonly MoveNextFunc2 Instance = new MoveNextFunc2();
    }

    /// <summary>
    /// Reads the current item as a UIElement. It is meaningful only after MoveNextFunc2 has
    /// returned true, and the cast throws if the item is not a UIElement.
    /// </summary>
    [Serializable]
    internal sealed class CurrentElementFunc2 : FSharpFunc<System.Collections.IEnumerator, System.Windows.UIElement>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CurrentElementFunc2()
        {
        }

        public override System.Windows.UIElement Invoke(System.Collections.IEnumerator enumerator)
        {
            return (System.Windows.UIElement)enumerator.Current;
        }

        internal static readonly CurrentElementFunc2 Instance = new CurrentElementFunc2();
    }

    /// <summary>
    /// Reads the curried tabble creation function out of a reference cell that holds an optional
    /// function, through MiscBeforeDb.callRef. The cell is read on each call, so whatever function
    /// it holds at that moment is returned.
    /// </summary>
    [Serializable]
    internal sealed class CreateTabbleRefInvoker : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CreateTabbleRefInvoker()
        {
        }

        public override FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> mf)
        {
            return MiscBeforeDb.callRef<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>(mf);
        }

        internal static readonly CreateTabbleRefInvoker Instance = new CreateTabbleRefInvoker();
    }

    /// <summary>
    /// Final step for one row. It appends the prepared block to the panel's atb stack panel and
    /// scrolls to it when the block belongs to the last entry of FilePanel.ats.
    /// </summary>
    [Serializable]
    internal sealed class AddBlockToPanelStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public wnd_file_panel FilePanel;
        public int Index;
        public atb_block Block;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AddBlockToPanelStep(wnd_file_panel filePanel, int index, atb_block block)
        {
            this.FilePanel = filePanel;
            this.Index = index;
            this.Block = block;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            (Block).Visibility = System.Windows.Visibility.Hidden;
            System.Int32 res__token0;
            // Add appends to the end of Children, so blocks appear in the order the steps run.
            // Because the block was set to Hidden rather than Collapsed, it still takes its layout
            // space. The index that Add returns is not used.
            res__token0=((FilePanel.sp_atb).Children.Add(Block));
            (Block).UpdateLayout();
            // The UpdateLayout call above forces measure and arrange now, so BringIntoView works
            // with current bounds. Example: with three entries in ats, only Index 2 scrolls. With
            // an empty ats the comparison is against -1 and never holds. Both branches end with an
            // empty async.
            if ((Index) == ((FilePanel.ats).Length - 1))
            {
                ((System.Windows.FrameworkElement)Block).BringIntoView();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            } else {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the computation captured at
    /// construction, so a bind can run that computation after a first one.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ReturnComputationFunc(FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Body for MakeAsync. Within the given activation context it runs computation1, then calls
    /// part2 and continues with the async that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindComputationStep(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Continuation run with a newly created TabbleControl. It wraps the control's element in a new
    /// atb_block, sets the block's plus and minus state for the animation duration, and returns an
    /// async that adds the block to the panel.
    /// </summary>
    [Serializable]
    internal sealed class TabbleSwitchHandler : FSharpFunc<TabbleControl, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public wnd_file_panel FilePanel;
        public Duration durata_animaz;
        public int Index;
        public activeTabbleAndData ActiveTabbleData;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TabbleSwitchHandler(wnd_file_panel filePanel, Duration durata_animaz, int index, activeTabbleAndData activeTabbleData)
        {
            this.FilePanel = filePanel;
            this.durata_animaz = durata_animaz;
            this.Index = index;
            this.ActiveTabbleData = activeTabbleData;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(TabbleControl nuovo_tab)
        {
            atb_block nuovo_atb_block = new atb_block();
            System.Int32 res__token_sublog;
            // The control's uiel becomes the block's content before any marker handling takes
            // place.
            res__token_sublog=(nuovo_atb_block.sp.Children.Add(nuovo_tab.uiel));
            Misc.ab_set_plus_or_minus(nuovo_atb_block,durata_animaz);
            // Only the first row has its markers reconsidered. They stay when the active tabble is
            // a PhysicalWhereCase whose Item.Tag is 2, 3 or 4, and are collapsed in every other
            // case, including any current tab of another kind. Example: Index 0 with Tag 1 hides
            // minus, plus and arrow; Index 1 leaves them as ab_set_plus_or_minus set them.
            if (Index == 0)
            {
                Tabbles_decl.phTabble.PhysicalWhereCase phaseWindow = ActiveTabbleData.atdAt.CurrentTab as Tabbles_decl.phTabble.PhysicalWhereCase;
                bool keepMarkers = phaseWindow != null && (phaseWindow.Item.Tag == 2 || phaseWindow.Item.Tag == 3 || phaseWindow.Item.Tag == 4);
                if (!keepMarkers)
                {
                    // Collapsed, unlike Hidden, gives up the markers' layout space.
                    nuovo_atb_block.img_minus.Visibility = System.Windows.Visibility.Collapsed;
                    nuovo_atb_block.img_plus.Visibility = System.Windows.Visibility.Collapsed;
                    nuovo_atb_block.pathRightArrow.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            // An empty first step is bound to a continuation that returns the delayed add. As a
            // result, AddBlockToPanelStep runs only when the workflow executes, not when Invoke
            // returns.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation_bis = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AddBlockToPanelStep(FilePanel,Index,nuovo_atb_block));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> computation2 = new ReturnComputationFunc(computation);
            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindComputationStep(computation_bis,computation2));
        }
    }

    /// <summary>
    /// Body for MakeAsync that runs an async producing a TabbleControl and passes the control to
    /// binder. The binder's type matches TabbleSwitchHandler, and its async becomes the rest of the
    /// workflow.
    /// </summary>
    [Serializable]
    internal sealed class BindTabbleStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpAsync<TabbleControl> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpFunc<TabbleControl, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindTabbleStep(FSharpAsync<TabbleControl> computation, FSharpFunc<TabbleControl, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, TabbleControl>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class TabbleAnimationStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// State for one delayed step built by TabbleAnimationFactory: the panel, the user data,
        /// the animation duration, the entry's position and its active tabble data. All of it is
        /// set once in the constructor.
        /// </summary>
        public wnd_file_panel FilePanel;
        public userData uid;
        public Duration durata_animaz;
        public int Index;
        public activeTabbleAndData ActiveTabbleData;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TabbleAnimationStep(wnd_file_panel filePanel, userData uid, Duration durata_animaz, int index, activeTabbleAndData activeTabbleData)
        {
            this.FilePanel = filePanel;
            this.uid = uid;
            this.durata_animaz = durata_animaz;
            this.Index = index;
            this.ActiveTabbleData = activeTabbleData;
        }
    }

    /// <summary>
    /// Two-argument closure that maps a position and an active tabble entry to a delayed async.
    /// Deriving from OptimizedClosures lets both arguments be passed in a single call. The panel,
    /// user data and duration are shared by every step it creates, while i and at change per call.
    /// </summary>
    [Serializable]
    internal sealed class TabbleAnimationFactory : OptimizedClosures.FSharpFunc<System.Int32, Tabbles_decl.activeTabbleAndData, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public wnd_file_panel FilePanel;
        public userData uid;
        public Duration durata_animaz;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TabbleAnimationFactory(wnd_file_panel filePanel, userData uid, Duration durata_animaz)
        {
            this.FilePanel = filePanel;
            this.uid = uid;
            this.durata_animaz = durata_animaz;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Int32 i, Tabbles_decl.activeTabbleAndData at)
        {
            // Delay postpones the step's work until the async is started, so creating steps for
            // many entries does no UI work by itself.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new TabbleAnimationStep(FilePanel,uid,durata_animaz,i,at));
        }
    }

    /// <summary>
    /// Performs the same dereference as CreateTabbleRefInvoker for the same ref-cell type:
    /// MiscBeforeDb.callRef reads the cell's current content on each call.
    /// </summary>
    [Serializable]
    internal sealed class CreateTabbleRefFunc : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>>, FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CreateTabbleRefFunc()
        {
        }

        public override FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>> mf)
        {
            return MiscBeforeDb.callRef<FSharpFunc<phTabble, FSharpFunc<labParentsForMoving, FSharpFunc<what_canvas_to_put_tabble_into, FSharpFunc<bool, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<userData, FSharpFunc<initTabbleElementData, FSharpAsync<TabbleControl>>>>>>>>>(mf);
        }

        internal static readonly CreateTabbleRefFunc Instance = new CreateTabbleRefFunc();
    }

    /// <summary>
    /// Adds the given EventHandler to the animation's Completed event. It only subscribes and never
    /// removes the handler.
    /// </summary>
    [Serializable]
    internal sealed class AnimationCompletedSubscriber : FSharpFunc<System.EventHandler, Microsoft.FSharp.Core.Unit>
    {
        public System.Windows.Media.Animation.DoubleAnimation anim;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AnimationCompletedSubscriber(System.Windows.Media.Animation.DoubleAnimation anim)
        {
            this.anim = anim;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.EventHandler eventDelegate)
        {
            ((System.Windows.Media.Animation.Timeline)anim).Completed += eventDelegate;
            // null is how F# represents the unit value returned here.
            return null;
        }
    }
}

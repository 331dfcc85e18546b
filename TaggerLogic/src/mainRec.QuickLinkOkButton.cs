/*
 * Opens the quick tag dialog through a chain of F# async steps, each a closure class whose Invoke
 * returns the next computation. ResetDialogAsyncStep awaits disp(). ResetQuickDialogStep then
 * clears the dialog and sets its icon, SetTagLabelStep sets the label, and TagStateData stores the
 * request in quickTagRequest and loads the items' common tags. The Bind classes hand a first
 * computation and a continuation to AsyncPrimitives.Bind, and the Return classes ignore their unit
 * argument and hand back a computation built earlier. The OK button body reads quickTagRequest
 * back, so it acts on whatever the dialog was last opened for.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Misc;
using static MiscBeforeDb;
using static Tabbles_decl;
using static Tabbles_decl.ctInDbFormat;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class mainRec
{
    internal sealed partial class AsyncBindHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Runs computation first and, once it completes, calls binder with its unit result in the
        /// same async context ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that awaits disp() and then goes on with ContinueQuickTagStep for the same
    /// window.
    /// </summary>
    [Serializable]
    internal sealed class QuickTagStartStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Window handed unchanged to ContinueQuickTagStep.
        /// </summary>
        public wnd_add_or_combine_tabbles wnd;

        internal QuickTagStartStep(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg114)
        {
            FSharpAsync<Unit> computation = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ContinueQuickTagStep(wnd);

            // MakeAsync only wraps the bind, so neither disp() nor the next step runs until the
            // returned async is started.
            return AsyncPrimitives.MakeAsync(new AsyncBindHolder(computation, binder));
        }
    }

    /// <summary>
    /// Pairs a computation with the continuation that receives its result; BindPartStep,
    /// BindTagLabelStep, BindTagResetStep and BindResetDialogStep have the same body under other
    /// names.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Rebuilds the quick dialog's list from the window's ts selector, with the quick tag arrange
    /// mode and the dropdown menu enabled, then continues with QuickTagStartStep.
    /// </summary>
    [Serializable]
    internal sealed class RebuildListStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        internal RebuildListStep(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = mainSplit2.onTextChangedInQuickDialog_RebuildList(QuickFillState.Instance, RecentTabbleListBuilder.Instance, wnd.ts, wnd, gArrangeModeQuickTag, QuickOpenDisableDropDownMenu.Qod_enableDropdownMenu);
            // The binder gets control only after the rebuild completes, so QuickTagStartStep
            // always sees the rebuilt list.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new QuickTagStartStep(wnd);

            return AsyncPrimitives.MakeAsync(new BindAsyncContinuation(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns a computation built in advance, used
    /// as the second half of a bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputationStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2 with its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindPartStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindPartStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class TagStateData : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Items the dialog acts on; copied into quickTagRequest when Invoke runs.
        /// </summary>
        public FSharpList<ctInDbFormat> cts2;

        public whoCalledQuickCategorize whoCalledQuickCategorize;

        /// <summary>
        /// True when the dialog removes tags rather than adding them.
        /// </summary>
        public bool uncategorizing;

        /// <summary>
        /// User passed on to QuickTagCommonState.
        /// </summary>
        public userData uid;

        public wnd_add_or_combine_tabbles wnd;

        internal TagStateData(FSharpList<ctInDbFormat> cts2, whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, userData uid, wnd_add_or_combine_tabbles wnd)
        {
            this.cts2 = cts2;
            this.whoCalledQuickCategorize = whoCalledQuickCategorize;
            this.uncategorizing = uncategorizing;
            this.uid = uid;
            this.wnd = wnd;
        }

        /// <summary>
        /// Records what the dialog is opened for, so its OK button acts on these items, then
        /// reads the tags the items have in common and goes on with QuickTagCommonState.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Overwrites any earlier request, so after several openings the OK button acts only on
            // the latest items and mode.
            quickTagRequest = Tuple.Create(cts2, uncategorizing);
            // Merged tags of every item in cts2, fetched under the label uiQuickTagOrUntagCts; the
            // result reaches QuickTagCommonState as commonL.
            FSharpAsync<FSharpList<phTag>> common = dbFunctionsWithTransactions.getTagsOfCtsMerged("uiQuickTagOrUntagCts", cts2);
            // Delay builds QuickTagCommonState only once the tag list has arrived.
            return DefaultAsyncBuilder.Bind(common, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>.FromConverter(commonL => DefaultAsyncBuilder.Delay(new QuickTagCommonState(cts2, uid, wnd, commonL))));
        }
    }

    /// <summary>
    /// The items the quick tag dialog was last opened for, and whether their tags are removed
    /// instead of added. Its OK button applies to them.
    /// </summary>
    internal static Tuple<FSharpList<ctInDbFormat>, bool> quickTagRequest = Tuple.Create(FSharpList<ctInDbFormat>.Empty, false);

    /// <summary>
    /// Body of on_ok_button_pressed_in_wnd_quick_link: hides the quick tag dialog and adds the tags
    /// chosen in it to the items it was opened for, or removes them when it was opened to untag.
    /// </summary>
    [Serializable]
    internal sealed class QuickLinkOkButtonBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool secondaryButtonPressed;

        /// <summary>
        /// User passed to the tag or untag call.
        /// </summary>
        public userData uid;

        internal QuickLinkOkButtonBody(bool secondaryButtonPressed, userData uid)
        {
            this.secondaryButtonPressed = secondaryButtonPressed;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reads the global dialog rather than a captured window, so it uses whichever instance
            // Misc.gWndQuickTag holds when OK is pressed.
            wnd_add_or_combine_tabbles wnd = Misc.gWndQuickTag;
            FSharpList<phTag> akStrL = FSharpList<phTag>.Empty;
            // Walks the chosen tags from last to first and conses each onto the front, which keeps
            // panel order: children A, B, C give the list A, B, C.
            for (int i = wnd.ts.wp_tabbles.Children.Count - 1; i >= 0; i--)
            {
                // Skips children that are not ucTabbleTree and those whose m_ak is not a tag set.
                if (wnd.ts.wp_tabbles.Children[i] is ucTabbleTree kit && kit.m_ak is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsTag tag)
                {
                    akStrL = FSharpList<phTag>.Cons(tag.Item, akStrL);
                }
            }
            // Hides before the checks, so the dialog closes even when nothing is applied.
            wnd.Hide();
            FSharpList<ctInDbFormat> cts = quickTagRequest.Item1;
            // No chosen tags or no stored items leaves nothing to do; Zero returns an async that
            // completes at once.
            if (akStrL.IsEmpty || cts.IsEmpty)
            {
                return DefaultAsyncBuilder.Zero();
            }
            // Item2 is the uncategorizing flag that TagStateData stored.
            if (quickTagRequest.Item2)
            {
                return mainRec.untagCtsMaybeRecursiveAndPopup(cts, akStrL, wnd, uid);
            }
            // Applies the curried tagging function to the user, then the items, then the tags.
            return gTagCtsMaybeRecursiveAndCreateRulesAndPopup.Value.Value.Invoke(uid).Invoke(cts).Invoke(akStrL);
        }
    }

    /// <summary>
    /// Returns the delayed TagStateData computation as the second half of the label bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTagLabelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnTagLabelStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2; in SetTagLabelStep computation1 is a no-op Zero.
    /// </summary>
    [Serializable]
    internal sealed class BindTagLabelStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindTagLabelStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Sets the dialog's label to the untag or tag text, then continues with TagStateData.
    /// </summary>
    [Serializable]
    internal sealed class SetTagLabelStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts2;

        public whoCalledQuickCategorize whoCalledQuickCategorize;

        public bool uncategorizing;

        public userData uid;

        public wnd_add_or_combine_tabbles wnd;

        internal SetTagLabelStep(FSharpList<ctInDbFormat> cts2, whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, userData uid, wnd_add_or_combine_tabbles wnd)
        {
            this.cts2 = cts2;
            this.whoCalledQuickCategorize = whoCalledQuickCategorize;
            this.uncategorizing = uncategorizing;
            this.uid = uid;
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The label follows the same flag that QuickLinkOkButtonBody later reads to choose
            // untagging or tagging.
            if (uncategorizing)
            {
                wnd.lblTag.Text = sd(Resource1.untag);
            }
            else
            {
                wnd.lblTag.Text = sd(Resource1.tagVerb2);
            }

            // The label is set synchronously in Invoke, while TagStateData, wrapped in Delay
            // behind this Zero, starts only when the bind runs.
            FSharpAsync<Unit> item = DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay(new TagStateData(cts2, whoCalledQuickCategorize, uncategorizing, uid, wnd));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ReturnTagLabelStep(computation2);

            return AsyncPrimitives.MakeAsync(new BindTagLabelStep(item, part));
        }
    }

    /// <summary>
    /// Returns the delayed SetTagLabelStep computation once the icon step has finished.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTagResetStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnTagResetStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the icon step, then the label step.
    /// </summary>
    [Serializable]
    internal sealed class BindTagResetStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindTagResetStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Resets the quick tag dialog for a new request, sets its icon, and continues with
    /// SetTagLabelStep.
    /// </summary>
    [Serializable]
    internal sealed class ResetQuickDialogStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts2;

        public whoCalledQuickCategorize whoCalledQuickCategorize;

        public bool uncategorizing;

        public userData uid;

        internal ResetQuickDialogStep(FSharpList<ctInDbFormat> cts2, whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, userData uid)
        {
            this.cts2 = cts2;
            this.whoCalledQuickCategorize = whoCalledQuickCategorize;
            this.uncategorizing = uncategorizing;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg99)
        {
            wnd_add_or_combine_tabbles gWndQuickTag = Misc.gWndQuickTag;
            // Keeps the dialog on top, then empties both tag panels, disables the OK and menu
            // buttons and clears the search text, so nothing from an earlier request remains.
            gWndQuickTag.Topmost = true;

            ((Panel)gWndQuickTag.ts.wp_tabbles).Children.Clear();
            ((Panel)gWndQuickTag.wpAlreadyInTabbles).Children.Clear();

            ((UIElement)gWndQuickTag.ts.btn_ok).IsEnabled = false;
            ((UIElement)gWndQuickTag.ts.btn_menu).IsEnabled = false;

            gWndQuickTag.ts.txt_tabble.Clear();
            // Assigned only on the single-file path below.
            ctInDbFormat.CtFile cntOfFirstSelectedTabble;
            FSharpAsync<Unit> item;

            FSharpList<ctInDbFormat> cts = cts2;

            // A non-empty F# list has a non-null TailOrNull, while the empty list's is null, so
            // this separates [] from the rest.
            if (cts.TailOrNull != null)
            {
                FSharpList<ctInDbFormat> cts3 = cts;
                if (cts3.HeadOrDefault is CtFile)
                {
                    cntOfFirstSelectedTabble = (CtFile)cts3.HeadOrDefault;
                    // True when cts has exactly one element: [file] takes the icon path, while
                    // [file, file], [] or a non-file head fall back to FallbackIconStep.
                    if (cts3.TailOrNull.TailOrNull is null)
                    {
                        fileInDbFormat item2 = cntOfFirstSelectedTabble.Item;
                        // Small icon of the lone file; ApplyFileIconStep receives the image and
                        // flag pair.
                        FSharpAsync<Tuple<ImageSource, bool>> computation = iconOfFileAux(item2, iconSize.Small, false, false);

                        FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> part2 = new ApplyFileIconStep(gWndQuickTag);
                        item = AsyncPrimitives.MakeAsync(new IconFetchBindStep(computation, part2));
                    }
                    else
                    {
                        // More than one item awaits disp() and then uses FallbackIconStep.
                        FSharpAsync<Unit> computation2 = disp();
                        FSharpFunc<Unit, FSharpAsync<Unit>> part3 = new FallbackIconStep(gWndQuickTag);
                        item = AsyncPrimitives.MakeAsync(new DisposeThenFallbackStep(computation2, part3));
                    }
                }
                else
                {
                    FSharpAsync<Unit> computation = disp();
                    FSharpFunc<Unit, FSharpAsync<Unit>> part3 = new FallbackIconStep(gWndQuickTag);
                    item = AsyncPrimitives.MakeAsync(new DisposeThenFallbackStep(computation, part3));
                }
            }
            else
            {
                FSharpAsync<Unit> computation = disp();
                FSharpFunc<Unit, FSharpAsync<Unit>> part4 = new FallbackIconStep(gWndQuickTag);
                item = AsyncPrimitives.MakeAsync(new DisposeThenFallbackStep(computation, part4));
            }

            // Icon step first, then the label step, which Delay builds only when the bind reaches
            // it.
            FSharpAsync<Unit> computation4 = item;
            FSharpAsync<Unit> computation3 = DefaultAsyncBuilder.Delay(new SetTagLabelStep(cts2, whoCalledQuickCategorize, uncategorizing, uid, gWndQuickTag));
            FSharpFunc<Unit, FSharpAsync<Unit>> part5 = new ReturnTagResetStep(computation3);

            return AsyncPrimitives.MakeAsync(new BindTagResetStep(computation4, part5));
        }
    }

    /// <summary>
    /// Runs disp() and then the dialog reset.
    /// </summary>
    [Serializable]
    internal sealed class BindResetDialogStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindResetDialogStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Start of the opening chain: awaits disp() before ResetQuickDialogStep touches the window.
    /// </summary>
    [Serializable]
    internal sealed class ResetDialogAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts2;

        public whoCalledQuickCategorize whoCalledQuickCategorize;

        public bool uncategorizing;

        public userData uid;

        internal ResetDialogAsyncStep(FSharpList<ctInDbFormat> cts2, whoCalledQuickCategorize whoCalledQuickCategorize, bool uncategorizing, userData uid)
        {
            this.cts2 = cts2;
            this.whoCalledQuickCategorize = whoCalledQuickCategorize;
            this.uncategorizing = uncategorizing;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ResetQuickDialogStep(cts2, whoCalledQuickCategorize, uncategorizing, uid);

            return AsyncPrimitives.MakeAsync(new BindResetDialogStep(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class QuickTagDispatchClosure : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, che_cosa_sto_digitando_da_tastiera, suggestedTabblesComputationResult, userData, DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<bool, FSharpFunc<string, FSharpFunc<matching_criterion, FSharpFunc<Window, FSharpFunc<arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpAsync<Unit>>>>>>>>>>>>
    {
        /// <summary>
        /// The constructor captures no values, so every argument reaches the closure only when it
        /// is called.
        /// </summary>
        internal QuickTagDispatchClosure()
        {
        }
    }
}

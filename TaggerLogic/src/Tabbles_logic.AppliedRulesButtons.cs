/*
 * Wires the buttons of the applied-rules window (MiscAfterDb.gWndAppliedRules) as F# function
 * objects. Each group of types pairs Button.Click subscribe and unsubscribe objects with a factory
 * that turns a curried F# callback into a RoutedEventHandler. The click handlers do three things:
 * one clears the rule list, one undoes the automatic tagging of every selected entry, and one
 * opens Explorer on each selected entry's file. Both handlers that work on selected entries start
 * their async loop on the calling thread with StartImmediate. They also wrap the loop in
 * Misc.catchAsyncExcAndShowCrashExceptCanceled first.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;

public static partial class Tabbles_logic
{
    internal sealed partial class ButtonClickHolder : FSharpFunc<RoutedEventHandler, Unit>
    {
        /// <summary>
        /// Adds the given handler to the button's Click event; F# represents unit as null, so null
        /// is the unit result.
        /// </summary>
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from the same button. A delegate comes off only if it equals one already
    /// added, so callers must pass the very RoutedEventHandler instance they subscribed; a freshly
    /// built one from the factory would not match.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickUnsubscribe : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickUnsubscribe(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback (sender, then event args) so that its Invoke method can serve as
    /// the target of a RoutedEventHandler delegate.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the closure supports two-argument
            // application, instead of building the intermediate partial function.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Stateless converter from an F# callback to a WPF RoutedEventHandler, shared through the
    /// static Instance.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory2()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new invoker, so two calls with the same callback give
        /// delegates that are not equal and cannot unsubscribe each other.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactory2 Instance = new RoutedEventHandlerFactory2();
    }

    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ClearAppliedRulesHandler
    {
        /// <summary>
        /// Empties the Items collection of the rule list box in the global applied-rules window;
        /// sender and args are ignored.
        /// </summary>
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            MiscAfterDb.gWndAppliedRules.lbRules.Items.Clear();
        }
    }

    /// <summary>
    /// Second subscribe/unsubscribe pair; like the first pair, it adds or removes a Click handler
    /// on the captured button.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscribeSecond : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickSubscribeSecond(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class ButtonClickUnsubscribeSecond : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickUnsubscribeSecond(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as RoutedEventCallbackInvoker, used by the second factory.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackInvokerSecond
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackInvokerSecond(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Second handler factory; it builds delegates over RoutedEventCallbackInvokerSecond and is
    /// shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactorySecond : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactorySecond()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackInvokerSecond(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactorySecond Instance = new RoutedEventHandlerFactorySecond();
    }

    /// <summary>
    /// Function from unit to the async returned by Misc.noActionA, shared through the static
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsync Instance = new NoActionAsync();
    }

    [Serializable]
    internal sealed class QuotedPgNameSelector : FSharpFunc<Tabbles_decl.logicalTagWithColor, string>
    {
        [DebuggerNonUserCode]
        internal QuotedPgNameSelector()
        {
        }

        public override string Invoke(Tabbles_decl.logicalTagWithColor x)
        {
            // Wraps the tag's pgName in double quotes, e.g. a tag named Work becomes "Work" with
            // the quote characters included.
            return "\"" + x.ltcLt.pgName + "\"";
        }

        internal static readonly QuotedPgNameSelector Instance = new QuotedPgNameSelector();
    }

    /// <summary>
    /// Continuation run after the untag succeeded; it tells the user which tags were taken off
    /// which file.
    /// </summary>
    [Serializable]
    internal sealed class UndoneAutoTaggingPopup : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped AppliedRuleGroup;

        [DebuggerNonUserCode]
        internal UndoneAutoTaggingPopup(Tabbles_decl.appliedRuleGrouped ar)
        {
            this.AppliedRuleGroup = ar;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg144)
        {
            // Only the file name is shown, e.g. a path C:\docs\a.txt gives a.txt.
            string strFn = Path.GetFileName(this.AppliedRuleGroup.argFi.fiPath);
            string str = ListUtils.aggregateStringList(", ", ListModule.Map<Tabbles_decl.logicalTagWithColor, string>(QuotedPgNameSelector.Instance, this.AppliedRuleGroup.argAddedSytador));
            // The resource text has its (F) placeholder replaced by the file name and its (T)
            // placeholder by the tag list; the empty list means the popup gets no extra entries.
            popup.showPopup(Tabbles_decl.sd(TaggerLibCSharp.Resource1.undone), (Tabbles_decl.sd(TaggerLibCSharp.Resource1.autoTaggingUndone_2).Replace("(F)", strFn)).Replace("(T)", str), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
            // Zero is the async that completes at once with unit, ending this step.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Sequences two async steps. When started in an activation context, it runs computation first
    /// and then feeds its unit result to binder in that same context.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation of the untag call for one applied rule; it keeps the rule group for the popup
    /// text and the untagged tags for the refresh afterwards.
    /// </summary>
    [Serializable]
    internal sealed class UntagResultHandler : FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>>
    {
        public Tabbles_decl.appliedRuleGrouped AppliedRuleGroup;
        public FSharpList<Tabbles_decl.phTag> ltagsAdded;

        [DebuggerNonUserCode]
        internal UntagResultHandler(Tabbles_decl.appliedRuleGrouped ar, FSharpList<Tabbles_decl.phTag> ltagsAdded)
        {
            this.AppliedRuleGroup = ar;
            this.ltagsAdded = ltagsAdded;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.untagResultSingleFile res)
        {
            // UrNoPermission is tested first, because it carries the name of the tag that blocked
            // the untag and gets its own message.
            if (!(res is dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission))
            {
                // A general lack of untag permission shows a fixed error popup; any other result
                // is handled as success.
                if (!(res is dbFunctionsWithTransactions.untagResultSingleFile._UrNoPermissionToUntagInGeneral))
                {
                    // The refresh runs with DoNotUpdateAks over just the tags that were removed.
                    FSharpAsync<Unit> computation = MiscAfterDb.afterUntagTaggables(Misc.recalculateSuggestedAndUpdateAks.DoNotUpdateAks, this.ltagsAdded);
                    FSharpFunc<Unit, FSharpAsync<Unit>> binder = new UndoneAutoTaggingPopup(this.AppliedRuleGroup);
                    // The refresh finishes before the success popup is shown, because the popup is
                    // the binder of the refresh computation.
                    return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(computation, binder));
                }
                popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.untaggingNotDoneYouDontHavePermissionToUntagFiles), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The cast cannot fail here, since the type test above has already matched this case.
            dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission permission = (dbFunctionsWithTransactions.untagResultSingleFile.UrNoPermission) res;
            string tagForWhichYouDontHavePermission = permission._tagForWhichYouDontHavePermission;
            // The {T} placeholder in the message is replaced by the tag name carried in the
            // result.
            popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.untaggingNotDoneInsufficientPermissions2).Replace("{T}", tagForWhichYouDontHavePermission), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same bind pattern as AsyncBindContinuation, except that the first step yields an untag
    /// result and the binder receives that result.
    /// </summary>
    [Serializable]
    internal sealed class UntagResultBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation;
        public FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UntagResultBindContinuation(FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> computation, FSharpFunc<dbFunctionsWithTransactions.untagResultSingleFile, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.untagResultSingleFile>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Loop body for the undo button; it captures the selected-items list and is called once per
    /// index.
    /// </summary>
    [Serializable]
    internal sealed class SelectedRuleLoopBody : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public System.Collections.IList selItems;

        [DebuggerNonUserCode]
        internal SelectedRuleLoopBody(System.Collections.IList selItems)
        {
            this.selItems = selItems;
        }

        /// <summary>
        /// Undoes the automatic tagging of the i-th selected entry of the applied-rules window:
        /// the tags the rule added are taken off the file again.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(int i)
        {
            FSharpOption<Tabbles_decl.appliedRuleGrouped> applied = ((TaggerLibCSharp.ucRuleListItem)selItems[i]).AppliedRule;
            // An F# None option is null, so an entry without an applied rule is skipped and the
            // loop moves on to the next index.
            if (applied == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            Tabbles_decl.appliedRuleGrouped ar = applied.Value;
            // Each tag added by the rule is mapped to its ltcLt, which is the tag list that is
            // untagged and later passed to the refresh.
            FSharpList<Tabbles_decl.phTag> ltagsAdded = ListModule.Map(FSharpFunc<Tabbles_decl.logicalTagWithColor, Tabbles_decl.phTag>.FromConverter(t => t.ltcLt), ar.argAddedSytador);
            // The untag targets a one-element list holding only this rule's file, so each selected
            // entry gets its own database call.
            FSharpAsync<dbFunctionsWithTransactions.untagResultSingleFile> untag = dbFunctionsWithTransactions.untagCtsInDbAndQueueForRemovingMetadata(ltagsAdded, FSharpList<Tabbles_decl.ctInDbFormat>.Cons(Tabbles_decl.ctInDbFormat.NewCtFile(ar.argFi), FSharpList<Tabbles_decl.ctInDbFormat>.Empty));
            // The untag runs first, and its result then goes to UntagResultHandler, which picks
            // the popup or the refresh.
            return AsyncPrimitives.MakeAsync<Unit>(new UntagResultBindContinuation(untag, new UntagResultHandler(ar, ltagsAdded)));
        }
    }

    /// <summary>
    /// Builds the undo loop over the indexes of the currently selected entries; the stored list
    /// object is the one the body indexes later.
    /// </summary>
    [Serializable]
    internal sealed class SelectedRulesLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SelectedRulesLoop()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.Collections.IList selItems = MiscAfterDb.gWndAppliedRules.lbRules.SelectedItems;
            // Builds the inclusive range 0 to Count - 1, e.g. three selected entries give [0; 1;
            // 2]; with nothing selected the range 0..-1 is empty and the loop does nothing.
            FSharpList<int> list = SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 0x1, selItems.Count - 1)));
            // The async For runs the bodies one after another, so each file's untag, refresh and
            // popup finish before the next index starts.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(list, new SelectedRuleLoopBody(selItems));
        }

        internal static readonly SelectedRulesLoop Instance = new SelectedRulesLoop();
    }

    /// <summary>
    /// Click handler of the undo button; Delay defers building the loop until the computation is
    /// started.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class RunSelectedRulesLoopHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(SelectedRulesLoop.Instance);
            // StartImmediate begins the loop on the calling thread, which reads the selection at
            // click time; the wrapper sits around the whole loop, so it wraps every iteration's
            // untag and refresh.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Third subscribe/unsubscribe pair for another button; it adds or removes Click handlers the
    /// same way as the first two.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscribeThird : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickSubscribeThird(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class ButtonClickUnsubscribeThird : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickUnsubscribeThird(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Third copy of the callback adapter, used by RoutedEventHandlerFactoryThird.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventCallbackInvokerThird
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackInvokerThird(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Third handler factory, building delegates over RoutedEventCallbackInvokerThird and shared
    /// through Instance.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactoryThird : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactoryThird()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackInvokerThird(callback).Invoke);
        }

        internal static readonly RoutedEventHandlerFactoryThird Instance = new RoutedEventHandlerFactoryThird();
    }

    /// <summary>
    /// Loop body for the Explorer button; for the i-th selected entry it starts Explorer with that
    /// entry's file selected.
    /// </summary>
    [Serializable]
    internal sealed class OpenInExplorerAction : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public System.Collections.IList selItems;

        [DebuggerNonUserCode]
        internal OpenInExplorerAction(System.Collections.IList selItems)
        {
            this.selItems = selItems;
        }

        public override FSharpAsync<Unit> Invoke(int i)
        {
            // A selected item that is not a ucRuleListItem makes this cast throw, so the loop
            // stops at that index.
            FSharpOption<Tabbles_decl.appliedRuleGrouped> appliedRule = ((ucRuleListItem) this.selItems[i]).AppliedRule;
            Tabbles_decl.appliedRuleGrouped grouped;
            if (appliedRule != null)
            {
                grouped = appliedRule.Value;
            }
            else
            {
                // Unlike the undo loop, an entry without an applied rule is not skipped; it is
                // handed to Tabbles_decl.fail2 with a fixed string.
                grouped = Tabbles_decl.fail2<Tabbles_decl.appliedRuleGrouped>("vfrf9usdsds38jfixc");
            }
            // The /select, switch makes Explorer open the containing folder with the file
            // highlighted; the path is quoted so spaces in it stay part of one argument.
            string str = "explorer /select,\"" + grouped.argFi.fiPath + "\"";
            // Shell starts the process without waiting (false, -1) and returns its process ID,
            // which is not used; each selected entry starts its own Explorer process.
            int shell = Interaction.Shell(str, AppWinStyle.NormalFocus, false, -1);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Builds the Explorer loop over the selected entries with the same 0 to Count - 1 range as the
    /// undo loop, so an empty selection opens nothing.
    /// </summary>
    [Serializable]
    internal sealed class SelectedRulesLoopSecond : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SelectedRulesLoopSecond()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.Collections.IList selItems = MiscAfterDb.gWndAppliedRules.lbRules.SelectedItems;
            FSharpList<int> list = SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 0x1, selItems.Count - 1)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(list, new OpenInExplorerAction(selItems));
        }

        internal static readonly SelectedRulesLoopSecond Instance = new SelectedRulesLoopSecond();
    }

    /// <summary>
    /// Click handler of the Explorer button; it is started and wrapped the same way as the undo
    /// handler.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), Serializable, SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class RunSelectedRulesLoopSecondHandler
    {
        internal static void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(SelectedRulesLoopSecond.Instance);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Fourth Click subscribe object; it adds the handler to its captured button and returns the
    /// unit value null.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickSubscribeFourth : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickSubscribeFourth(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.eventTarget.Click += eventDelegate;
            return null;
        }
    }
}

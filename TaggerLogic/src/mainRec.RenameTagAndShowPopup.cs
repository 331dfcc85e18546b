/*
 * Renames a tag in the database and, when the rename goes through, refreshes the file panels that
 * show it, as a chain of F# async closures in which each class builds one step and names the next.
 * RenameTagAndShowPopupBody runs dbRenameTag and passes its result tuple to TabbleFlagsReader,
 * which shows either an error popup or a confirmation followed by updatePanelsAfterRenameTabble.
 * For a tabble that is a tag set, CheckTabbleStateAndLock splits the open panels into two lists.
 * SplitPanelLists runs disp, ClosePanelsAndRefresh closes one list, disables the other and
 * refreshes the global cache, and ActivatePanelsStep creates or activates the user's panel before
 * RenameTabbleAndRebuild. The Bind classes pair a computation with its continuation, so each step
 * starts only after the previous one completes; the aka entry, user data and new name travel from
 * closure to closure.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class ActivatePanelsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ActivatePanelsStep(Misc.AkaEntry aka, Tabbles_decl.userData uid, string nome_des, FSharpList<wnd_file_panel> fpsToKeep)
        {
            this.AkaInfo = aka;
            this.uid = uid;
            this.nome_des = nome_des;
            this.fpsToKeep = fpsToKeep;
        }

        /// <summary>
        /// Runs createOrActivateFp(uid) first, and only when it completes runs
        /// RenameTabbleAndRebuild with the same aka entry, new name and kept-panel list that
        /// reached this step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            FSharpAsync<Unit> computation = mainRec.createOrActivateFp(this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.RenameTabbleAndRebuild(this.AkaInfo, this.uid, this.nome_des, this.fpsToKeep);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindAsyncStepAlt(computation, binder));
        }
    }

    /// <summary>
    /// Activation body that runs computation in the caller's async context and feeds its unit
    /// result to binder; wrapped by MakeAsync it becomes one sequenced async. Here it orders the
    /// global cache refresh ahead of ActivatePanelsStep.
    /// </summary>
    [Serializable]
    internal sealed class BindThenRun : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindThenRun(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // F# Bind calls binder only when computation succeeds; an exception or cancellation
            // goes to the context's own continuations, so later steps are skipped.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation that runs after disp: it applies the panel changes, then chains the cache
    /// refresh and the activation step.
    /// </summary>
    [Serializable]
    internal sealed class ClosePanelsAndRefresh : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ClosePanelsAndRefresh(Misc.AkaEntry aka, Tabbles_decl.userData uid, string nome_des, FSharpList<wnd_file_panel> fpsToKeep, FSharpList<wnd_file_panel> fpsToClose)
        {
            this.AkaInfo = aka;
            this.uid = uid;
            this.nome_des = nome_des;
            this.fpsToKeep = fpsToKeep;
            this.fpsToClose = fpsToClose;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            // Closing runs before disabling. Both happen synchronously when this binder is called,
            // which is after disp has completed and before the cache refresh below has started.
            ListUtils.iter2<wnd_file_panel>(this.fpsToClose, mainRec.ClosePanelAction.Instance);
            ListUtils.iter2<wnd_file_panel>(this.fpsToKeep, mainRec.DisablePanelAction.Instance);
            // The refresh is only built here and runs when the returned async runs; if it fails,
            // ActivatePanelsStep is never reached.
            FSharpAsync<Unit> computation = MiscAfterDb.aggiornaCacheGlobaleDiTuttiITabbleELeLoroRelazioni("updatePanelsAfterRenameTabble");
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.ActivatePanelsStep(this.AkaInfo, this.uid, this.nome_des, this.fpsToKeep);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindThenRun(computation, binder));
        }
        /// <summary>
        /// Captured state. fpsToClose is used only in this step, while fpsToKeep is passed on to
        /// ActivatePanelsStep.
        /// </summary>
        public Misc.AkaEntry AkaInfo;
        public Tabbles_decl.userData uid;
        public string     nome_des;
        public FSharpList<wnd_file_panel> fpsToKeep;
        public FSharpList<wnd_file_panel> fpsToClose;
    }

    /// <summary>
    /// Same bind shape as BindThenRun, used to put Tabbles_decl.disp() ahead of
    /// ClosePanelsAndRefresh.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterDispose : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterDispose(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that receives the pair of panel lists produced by the partition step.
    /// </summary>
    [Serializable]
    internal sealed class SplitPanelLists : FSharpFunc<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SplitPanelLists(Misc.AkaEntry aka, Tabbles_decl.userData uid, string nome_des)
        {
            this.AkaInfo = aka;
            this.uid = uid;
            this.nome_des = nome_des;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>> _arg1)
        {
            // Item2 becomes the kept list and Item1 the closed list, so swapping them would close
            // the panels meant to stay. For example, a partition of ([p1], [p2, p3]) closes p1 and
            // disables p2 and p3.
            FSharpList<wnd_file_panel> item = _arg1.Item2;
            FSharpList<wnd_file_panel> item2 = _arg1.Item1;
            // disp completes before any panel is touched, because ClosePanelsAndRefresh is its
            // continuation.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainRec.ClosePanelsAndRefresh(this.AkaInfo, this.uid, this.nome_des, item, item2);
            return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindAfterDispose(computation, binder));
        }
        public Misc.AkaEntry AkaInfo;
        public Tabbles_decl.userData uid;
        public string     nome_des;
    }

    /// <summary>
    /// Bind over the tuple-returning partition: the pair computed inside critSec becomes the
    /// argument passed to SplitPanelLists.
    /// </summary>
    [Serializable]
    internal sealed class BindSplitPanels : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSplitPanels(FSharpAsync<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>> computation, FSharpFunc<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Decides from the aka entry's tabble whether the panels need updating at all, and if so
    /// starts the partition-close-refresh chain.
    /// </summary>
    [Serializable]
    internal sealed class CheckTabbleStateAndLock : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CheckTabbleStateAndLock(Misc.AkaEntry aka, Tabbles_decl.userData uid, string nome_des)
        {
            this.AkaInfo = aka;
            this.uid = uid;
            this.nome_des = nome_des;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Tabbles_decl.phTabble aeda = this.AkaInfo.Tabble;
            Tabbles_decl.phTabble.PhysicalSetCase pts = aeda as Tabbles_decl.phTabble.PhysicalSetCase;
            bool flag;
            // A physical set tagged PtsTag sets the flag, and one tagged PtsFolder clears it.
            // Anything else, meaning a non-PhysicalSetCase tabble or another tag, goes to fail2
            // with a marker string, and its returned value becomes the flag.
            if (pts != null && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsTag)
            {
                flag = true;
            }
            else if (pts != null && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsFolder)
            {
                flag = false;
            }
            else
            {
                flag = Tabbles_decl.fail2<bool>("134bg89utkeksmnxcncbnerbfc");
            }
            if (flag)
            {
                // PartitionPanelsByTabble is given the aka entry and run through critSec. It
                // yields the pair whose Item1 SplitPanelLists closes and whose Item2 it keeps.
                FSharpAsync<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>> computation = Tabbles_decl.critSec<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>>(new mainRec.PartitionPanelsByTabble(this.AkaInfo));
                FSharpFunc<Tuple<FSharpList<wnd_file_panel>, FSharpList<wnd_file_panel>>, FSharpAsync<Unit>> binder = new mainRec.SplitPanelLists(this.AkaInfo, this.uid, this.nome_des);
                return AsyncPrimitives.MakeAsync<Unit>(new mainRec.BindSplitPanels(computation, binder));
            }
            // Folder case: an async that completes at once with unit and leaves every panel as it
            // is.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        public Misc.AkaEntry AkaInfo;
        public Tabbles_decl.userData uid;
        public string     nome_des;
    }

    /// <summary>
    /// Singleton continuation that ignores its unit input and returns Misc.noActionA(). NoOpAsyncB
    /// through NoOpAsyncE below have the same code.
    /// </summary>
    [Serializable]
    internal sealed class NoOpAsyncA : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncA()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly NoOpAsyncA Instance = new NoOpAsyncA();
    }

    /// <summary>
    /// Same behavior as NoOpAsyncA.
    /// </summary>
    [Serializable]
    internal sealed class NoOpAsyncB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncB()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly NoOpAsyncB Instance = new NoOpAsyncB();
    }

    [Serializable]
    internal sealed class NoOpAsyncC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncC()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly NoOpAsyncC Instance = new NoOpAsyncC();
    }

    [Serializable]
    internal sealed class NoOpAsyncD : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncD()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly NoOpAsyncD Instance = new NoOpAsyncD();
    }

    [Serializable]
    internal sealed class NoOpAsyncE : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoOpAsyncE()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }
        internal static readonly NoOpAsyncE Instance = new NoOpAsyncE();
    }

    /// <summary>
    /// Activation body that completes immediately with unit. From C#, F# unit is passed as null.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitFirst()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly SucceedUnitFirst Instance = new SucceedUnitFirst();
    }

    /// <summary>
    /// Wraps SucceedUnitFirst in an async, giving a continuation that finishes straight away
    /// without scheduling any work.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitAsyncFirst : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitAsyncFirst()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainRec.SucceedUnitFirst.Instance);
        }
        internal static readonly SucceedUnitAsyncFirst Instance = new SucceedUnitAsyncFirst();
    }

    /// <summary>
    /// Unit-to-unit bind with the same behavior as BindThenRun: binder runs only after computation
    /// succeeds.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Same immediate unit success as SucceedUnitFirst.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitSecond()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly SucceedUnitSecond Instance = new SucceedUnitSecond();
    }

    /// <summary>
    /// Same as SucceedUnitAsyncFirst, built on SucceedUnitSecond.
    /// </summary>
    [Serializable]
    internal sealed class SucceedUnitAsyncSecond : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SucceedUnitAsyncSecond()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg9)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainRec.SucceedUnitSecond.Instance);
        }
        internal static readonly SucceedUnitAsyncSecond Instance = new SucceedUnitAsyncSecond();
    }

    /// <summary>
    /// Another unit-to-unit bind, identical in behavior to BindUnitStep.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    [Serializable]
    internal sealed partial class TabbleFlagsReader : FSharpFunc<Tuple<bool?, bool?, int?, int?>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal TabbleFlagsReader(Tabbles_decl.phTag ltOld, string nome_des, Misc.AkaEntry aka, Tabbles_decl.userData uid)
        {
            this.ltOld = ltOld;
            this.nome_des = nome_des;
            this.AkaInfo = aka;
            this.uid = uid;
        }
        /// <summary>
        /// Captured when RenameTagAndShowPopupBody builds the reader, so the popup text and panel
        /// update use the values that were sent to dbRenameTag.
        /// </summary>
        public Tabbles_decl.phTag ltOld;
        public string nome_des;
        public Misc.AkaEntry AkaInfo;
        public Tabbles_decl.userData uid;

        /// <summary>
        /// Receives (tag not found, name already taken, no permission, confidentiality level)
        /// from dbRenameTag. A refusal is shown in a popup; a rename that went through is
        /// confirmed and the panels showing the tag are updated.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<bool?, bool?, int?, int?> res)
        {
            // The checks run in a fixed priority. A non-zero permission code wins over "does not
            // exist", which wins over "name taken", so at most one refusal is shown; for example
            // (true, true, 3, x) shows the no-permission text.
            string refusal = null;
            // A null or zero Item3 counts as permitted.
            if (res.Item3.HasValue && res.Item3.Value != 0)
            {
                refusal = Tabbles_decl.sd(TaggerLibCSharp.Resource1.noPermissionToPerformAction);
            }
            else if (res.Item1 == true)
            {
                // Comparing a bool? with true treats null as false, so a missing flag never
                // produces a refusal.
                refusal = Tabbles_decl.sd(TaggerLibCSharp.Resource1.someTabbleDoesNotExistAnymore2);
            }
            else if (res.Item2 == true)
            {
                // The "[1]" placeholder in the resource text is replaced by the requested name, so
                // the message names what was refused.
                refusal = Tabbles_decl.sd(TaggerLibCSharp.Resource1.cannotCreateTabble2).Replace("[1]", this.nome_des);
            }
            if (refusal != null)
            {
                popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), refusal, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError);
                // After a refusal the chain ends here and no panel is updated.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The confirmation is shown before the panel update starts. The returned async carries
            // that update, so whoever awaits this step also waits for the panels.
            popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.changesApplied), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            return mainRec.updatePanelsAfterRenameTabble(this.AkaInfo, this.uid, this.nome_des);
        }
    }

    /// <summary>
    /// Body of renameTagAndShowPopup: renames the tag in the database, then hands the outcome to
    /// TabbleFlagsReader.
    /// </summary>
    [Serializable]
    internal sealed class RenameTagAndShowPopupBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.phTag ltOld;
        public string nome_des;
        public Misc.AkaEntry aka;
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal RenameTagAndShowPopupBody(Tabbles_decl.phTag ltOld, string nome_des, Misc.AkaEntry aka, Tabbles_decl.userData uid)
        {
            this.ltOld = ltOld;
            this.nome_des = nome_des;
            this.aka = aka;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The database call must complete before TabbleFlagsReader runs; if it fails, the
            // reader is not called and no popup is shown.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(dbFunctionsWithTransactions.dbRenameTag(this.ltOld, this.nome_des), new TabbleFlagsReader(this.ltOld, this.nome_des, this.aka, this.uid));
        }
    }
}

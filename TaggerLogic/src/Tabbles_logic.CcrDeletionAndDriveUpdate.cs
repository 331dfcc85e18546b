/*
 * Wraps F# async steps and callbacks as reusable function objects so other code can pass them
 * around as F# values. It covers four areas: a repeating loop that runs sqlServerInterop.ccr_toDel
 * followed by a further step; thin adapters that forward their arguments to mainRec, mainSplit1
 * and removeElementForDrive; a drive-list filter and an update of the shared
 * DriveLogger.gConnectedDrives table keyed by drive letter; and an async chain that builds an
 * element for a path and hands back its optional result. Stateless adapters expose one shared
 * instance through a static readonly field, while the closures keep their captured arguments in
 * fields until Invoke runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Db;
using System.Windows;
using TaggerLibCSharp;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

public static partial class Tabbles_logic
{
    /// <summary>
    /// One pass of the repeating work: the async from sqlServerInterop.ccr_toDel, then the async
    /// produced by CcrDeletionStep.HeartbeatStepInstance. Each call to Invoke builds a new async
    /// value, and nothing runs until that value is started.
    /// </summary>
    [System.Serializable]
    internal sealed class CcrDeletionWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CcrDeletionWorkflow()
        {

        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ccr_toDel receives the shared DelayPurgeInstance as its source and returns an async
            // that has not started yet.
            FSharpAsync<Unit> first = sqlServerInterop.ccr_toDel<Unit>(Tabbles_logic.CcrDeletionSource.DelayPurgeInstance);
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = Tabbles_logic.CcrDeletionStep.HeartbeatStepInstance;
            // The first async and the follow-up step go to BindSequenceTail, and MakeAsync turns
            // that into an async value, so the whole pass starts only when the caller runs the
            // returned async.
            return (FSharpAsync<Unit>)AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindSequenceTail((FSharpAsync<Unit>)first, fSharpFunc));
        }

        /// <summary>
        /// The class keeps no state, so this single instance is shared by CcrDeletionLoop and any
        /// other user.
        /// </summary>
        internal static readonly Tabbles_logic.CcrDeletionWorkflow CcrDeletionInstance = new Tabbles_logic.CcrDeletionWorkflow();
    }

    /// <summary>
    /// Repeats CcrDeletionWorkflow for as long as the AlwaysTrueInstance condition returns true. An
    /// exception thrown inside a pass leaves the async While, which ends the loop and passes the
    /// failure to whoever runs it.
    /// </summary>
    [System.Serializable]
    internal sealed class CcrDeletionLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CcrDeletionLoop()
        {

        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay makes the loop call CcrDeletionInstance.Invoke again on each turn, so every
            // turn gets a fresh ccr_toDel async instead of reusing one built in advance.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.While((FSharpFunc<Unit, bool>)Tabbles_logic.AlwaysTrue4.AlwaysTrueInstance, (FSharpAsync<Unit>)ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)Tabbles_logic.CcrDeletionWorkflow.CcrDeletionInstance));
        }

        /// <summary>
        /// Shared instance; running the async it returns starts one independent loop each time.
        /// </summary>
        internal static readonly Tabbles_logic.CcrDeletionLoop CcrDeletionLoopInstance = new Tabbles_logic.CcrDeletionLoop();
    }

    /// <summary>
    /// Three-argument adapter for mainRec.onAksModifiedInDbUpdateDesktopAndFps. Deriving from
    /// OptimizedClosures.FSharpFunc lets F# callers supply all three arguments in one call, while
    /// curried callers still work.
    /// </summary>
    [System.Serializable]
    internal sealed class AksModifiedHandler : OptimizedClosures.FSharpFunc<Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AksModifiedHandler()
        {

        }

        public override FSharpAsync<Unit> Invoke(Misc.aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni primaRicalcolaTuttiITabbleELeLoroRelazioni, 
            FSharpList<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> aksActions, Tabbles_decl.userData uid)
        {
            // All three arguments go through unchanged and in the same order, and the async is
            // returned without being started.
            return mainRec.onAksModifiedInDbUpdateDesktopAndFps(primaRicalcolaTuttiITabbleELeLoroRelazioni, aksActions, uid);
        }

        /// <summary>
        /// Stateless, so one shared instance is enough.
        /// </summary>
        internal static readonly Tabbles_logic.AksModifiedHandler AksModifiedInstance = new Tabbles_logic.AksModifiedHandler();
    }

    /// <summary>
    /// Adapter that hands an optional userData to mainSplit1.saveDbBlocking. In C#, a None option
    /// shows up as null, and it is passed along as is.
    /// </summary>
    [System.Serializable]
    internal sealed class SaveDbHandler : FSharpFunc<FSharpOption<Tabbles_decl.userData>, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal SaveDbHandler()
        {

        }

        public override FSharpAsync<bool> Invoke(FSharpOption<Tabbles_decl.userData> ud)
        {
            // What the bool result means, and whether the save blocks, is decided entirely by
            // saveDbBlocking; the result is returned untouched.
            return mainSplit1.saveDbBlocking(ud);
        }

        internal static readonly Tabbles_logic.SaveDbHandler SaveDbInstance = new Tabbles_logic.SaveDbHandler();
    }

    /// <summary>
    /// Four-argument adapter for Tabbles_logic.removeElementForDrive, usable as a single F#
    /// function value.
    /// </summary>
    [System.Serializable]
    internal sealed class RemoveDriveElementHandler : OptimizedClosures.FSharpFunc<string, string, string, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal RemoveDriveElementHandler()
        {

        }

        public override FSharpAsync<Unit> Invoke(string machineName, string path, string driveLetter, Tabbles_decl.userData uid)
        {
            // The argument order machineName, path, driveLetter, uid must match
            // removeElementForDrive; a swap between the three strings would not be caught at
            // compile time.
            return Tabbles_logic.removeElementForDrive(machineName, path, driveLetter, uid);
        }

        internal static readonly Tabbles_logic.RemoveDriveElementHandler RemoveDriveInstance = new Tabbles_logic.RemoveDriveElementHandler();
    }

    /// <summary>
    /// Partial application of mainRec.uiQuickOpenTabbles: given the first five arguments, it
    /// returns a function that still needs the userData. Nothing happens to any dialog until that
    /// function is called with a uid and its async is run.
    /// </summary>
    [System.Serializable]
    internal sealed class QuickOpenDialogFactory2 : OptimizedClosures.FSharpFunc<FSharpOption<string>, FSharpOption<Window>, FSharpOption<wnd_file_panel>, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>, Misc.QuickOpenDisableDropDownMenu, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal QuickOpenDialogFactory2()
        {

        }

        [DebuggerNonUserCode]
        public override FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>> Invoke(FSharpOption<string> prefill, FSharpOption<Window> parent, 
            FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, 
            FSharpFunc<wnd_quick_combine, 
            FSharpFunc<FSharpOption<wnd_file_panel>, 
            FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, 
            Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            // The five arguments, plus this factory, are captured in a new
            // QuickOpenDialogInvoker2. Each call therefore gives an independent closure.
            return (FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>)new Tabbles_logic.QuickOpenDialogInvoker2(this, prefill, parent, mfp, 
                continuationAfterUserClosesDialog, disableDropdownMenu);
        }

        /// <summary>
        /// Shared factory instance; the state lives in the invokers it creates, not here.
        /// </summary>
        internal static readonly Tabbles_logic.QuickOpenDialogFactory2 QuickOpenFactoryInstance = new Tabbles_logic.QuickOpenDialogFactory2();
    }

    /// <summary>
    /// Closure returned by QuickOpenDialogFactory2. It holds the five captured arguments and
    /// supplies the sixth, uid, when Invoke is called.
    /// </summary>
    [System.Serializable]
    internal sealed class QuickOpenDialogInvoker2 : FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tabbles_logic.QuickOpenDialogFactory2 QuickOpenFactory;
        /// <summary>
        /// Optional text passed through to uiQuickOpenTabbles; None arrives as null.
        /// </summary>
        public FSharpOption<string> prefill;
        public FSharpOption<Window> parent;
        public FSharpOption<wnd_file_panel> mfp;
        /// <summary>
        /// Curried callback taking the dialog result reference, the quick-combine window, an
        /// optional file panel and the userData. ContinueAfterQuickOpenHandler has exactly this
        /// shape, so its shared instance can be used here.
        /// </summary>
        public FSharpFunc<FSharpRef<Misc.quick_dialog_result>, 
            FSharpFunc<wnd_quick_combine, 
            FSharpFunc<FSharpOption<wnd_file_panel>, 
            FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog;
        public Misc.QuickOpenDisableDropDownMenu disableDropdownMenu;
        [DebuggerNonUserCode]
        internal QuickOpenDialogInvoker2(Tabbles_logic.QuickOpenDialogFactory2 factory, FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, 
            FSharpFunc<FSharpRef<Misc.quick_dialog_result>, 
            FSharpFunc<wnd_quick_combine, 
            FSharpFunc<FSharpOption<wnd_file_panel>, 
            FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, 
            Misc.QuickOpenDisableDropDownMenu disableDropdownMenu)
        {
            this.QuickOpenFactory = factory;
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
        }

        /// <summary>
        /// Each call forwards the stored values together with the given uid, so one closure can
        /// serve several users' data.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tabbles_decl.userData uid)
        {
            return mainRec.uiQuickOpenTabbles(this.prefill, this.parent, this.mfp, this.continuationAfterUserClosesDialog, 
                this.disableDropdownMenu, uid);
        }
    }

    /// <summary>
    /// Four-argument adapter for mainRec.continueAfterQuickOpen. Its type matches the continuation
    /// parameter of QuickOpenDialogFactory2 and QuickOpenDialogInvoker2.
    /// </summary>
    [System.Serializable]
    internal sealed class ContinueAfterQuickOpenHandler : OptimizedClosures.FSharpFunc<FSharpRef<Misc.quick_dialog_result>, wnd_quick_combine, FSharpOption<wnd_file_panel>, Tabbles_decl.userData, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ContinueAfterQuickOpenHandler()
        {

        }

        public override FSharpAsync<Unit> Invoke(FSharpRef<Misc.quick_dialog_result> result, wnd_quick_combine wnd, 
            FSharpOption<wnd_file_panel> mfp, Tabbles_decl.userData uid)
        {
            // The generic parameter is fixed to wnd_file_panel, which matches the type of the
            // optional panel argument.
            return mainRec.continueAfterQuickOpen<wnd_file_panel>(result, wnd, mfp, uid);
        }

        /// <summary>
        /// Stateless, so one shared instance is enough.
        /// </summary>
        internal static readonly Tabbles_logic.ContinueAfterQuickOpenHandler ContinueAfterQuickOpenInstance = new Tabbles_logic.ContinueAfterQuickOpenHandler();
    }

    [System.Serializable]
    internal sealed class DriveInfoListProvider : FSharpFunc<Unit, FSharpList<DriveInfo>>
    {
        [DebuggerNonUserCode]
        internal DriveInfoListProvider()
        {

        }

        /// <summary>
        /// The drives that are ready now; a drive without a medium is left out.
        /// </summary>
        public override FSharpList<DriveInfo> Invoke(Unit unitVar0)
        {
            // The list keeps the order DriveInfo.GetDrives returns. IsReady is read once at this
            // moment, so a drive can become ready or unready right after the list is built.
            return ListModule.Filter(FSharpFunc<DriveInfo, bool>.FromConverter(d => d.IsReady), ListModule.OfArray(DriveInfo.GetDrives()));
        }

        /// <summary>
        /// Stateless shared instance; each call queries the system again.
        /// </summary>
        internal static readonly Tabbles_logic.DriveInfoListProvider DriveInfoListInstance = new Tabbles_logic.DriveInfoListProvider();
    }

    /// <summary>
    /// Closure that records the state of one drive in DriveLogger.gConnectedDrives. It merges an
    /// optional new handle with any handles already stored for the same drive letter.
    /// </summary>
    [System.Serializable]
    internal sealed class LockedDriveUpdate : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Source of the network flag written into the table entry.
        /// </summary>
        public DriveInfo dinfo;
        /// <summary>
        /// Newly obtained handle, if there is one; None is represented as null in C#, which the
        /// checks in Invoke rely on.
        /// </summary>
        public FSharpOption<nint> maybeDriveHandle;
        /// <summary>
        /// Key into DriveLogger.gConnectedDrives.
        /// </summary>
        public string driveLetter;
        [DebuggerNonUserCode]
        internal LockedDriveUpdate(DriveInfo dinfo, FSharpOption<nint> maybeDriveHandle, string driveLetter)
        {
            this.dinfo = dinfo;
            this.maybeDriveHandle = maybeDriveHandle;
            this.driveLetter = driveLetter;
        }

        /// <summary>
        /// Merge rules. If the stored entry is HandleCreationOk [h1; h2] and the new handle is Some
        /// h3, the result is HandleCreationOk [h3; h1; h2]; with None it stays HandleCreationOk
        /// [h1; h2]. If the entry is missing or not HandleCreationOk, Some h gives HandleCreationOk
        /// [h] and None gives HandleCreationFailed.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            DriveLogger.handleCreation newCreation;
            DriveLogger.connectedDriveInfo connectedDriveInfo;
            DriveLogger.handleCreation handleCreation2;
            DriveLogger.handleCreation.HandleCreationOk handleCreationOk;
            FSharpOption<nint> fSharpOption;
            FSharpList<nint> fSharpList;
            nint p0;
            DriveLogger.handleCreation handleCreation;
            // The existence check and the indexer read below are two separate lookups on the
            // shared table.
            bool flag = DriveLogger.gConnectedDrives.ContainsKey(driveLetter);
            if (flag)
            {
                connectedDriveInfo = DriveLogger.gConnectedDrives[driveLetter];
                handleCreation2 = connectedDriveInfo.handle;
                // Only an Ok entry has a handle list to keep. Any other case of the stored value
                // is treated like a missing entry.
                bool flag2 = handleCreation2 is DriveLogger.handleCreation.HandleCreationOk;
                if (flag2)
                {
                    handleCreationOk = (DriveLogger.handleCreation.HandleCreationOk)(object)handleCreation2;
                    FSharpOption<nint> fSharpOption2 = maybeDriveHandle;
                    // A null option means no new handle, so the stored list is carried over
                    // unchanged inside a new Ok value.
                    if (fSharpOption2 == null)
                    {
                        fSharpList = handleCreationOk.item;
                        handleCreation = DriveLogger.handleCreation.NewHandleCreationOk(fSharpList);
                    }
                    else
                    {
                        fSharpOption = fSharpOption2;
                        fSharpList = handleCreationOk.item;
                        p0 = fSharpOption.Value;
                        // Cons puts the new handle at the front, so the newest handle always comes
                        // first in the list.
                        handleCreation = DriveLogger.handleCreation.NewHandleCreationOk(FSharpList<nint>.Cons(p0, fSharpList));
                    }
                }
                else
                {
                    FSharpOption<nint> fSharpOption2 = maybeDriveHandle;
                    if (fSharpOption2 == null)
                    {
                        // A failed state is kept only when there is no earlier Ok entry and no new
                        // handle.
                        handleCreation = DriveLogger.handleCreation.HandleCreationFailed;
                    }
                    else
                    {
                        p0 = fSharpOption2.Value;
                        // A non-Ok earlier state is dropped, and the list starts again with just
                        // the new handle.
                        handleCreation = DriveLogger.handleCreation.NewHandleCreationOk(FSharpList<nint>.Cons(p0, FSharpList<nint>.Empty));
                    }
                }
            }
            else
            {
                FSharpOption<nint> fSharpOption2 = maybeDriveHandle;
                if (fSharpOption2 == null)
                {
                    // For a drive letter not seen before, the lack of a handle is recorded as a
                    // failure rather than leaving the drive out.
                    handleCreation = DriveLogger.handleCreation.HandleCreationFailed;
                }
                else
                {
                    fSharpOption = fSharpOption2;
                    p0 = fSharpOption.Value;
                    // First entry for this drive letter: a one-element list.
                    handleCreation = DriveLogger.handleCreation.NewHandleCreationOk(FSharpList<nint>.Cons(p0, FSharpList<nint>.Empty));
                }
            }
            newCreation = handleCreation;
            // The entry is replaced as a whole, never changed in place. The network flag is
            // recomputed from dinfo on every call, overwriting the previous one.
            DriveLogger.gConnectedDrives[driveLetter] = new DriveLogger.connectedDriveInfo(newCreation, dinfo.DriveType == DriveType.Network);
            // Null is the value of F# Unit as seen from C#.
            return null;
        }
    }

    /// <summary>
    /// Completes an async at once with the captured option, without waiting and without side
    /// effects.
    /// </summary>
    [System.Serializable]
    internal sealed class AkRebuildSuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>, AsyncReturn>
    {
        /// <summary>
        /// The value delivered by Success; None is passed along just like Some.
        /// </summary>
        public FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> akToRebuildLater;
        [DebuggerNonUserCode]
        internal AkRebuildSuccessReturn(FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> akToRebuildLater)
        {
            this.akToRebuildLater = akToRebuildLater;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>.Success(ctxt, this.akToRebuildLater);
        }
    }

    /// <summary>
    /// Continuation that turns an option into an async returning that same option. Binding with it
    /// passes a result through unchanged.
    /// </summary>
    [System.Serializable]
    internal sealed class AkRebuildAsyncFactory : FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, 
                                           FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>>
    {
        [DebuggerNonUserCode]
        internal AkRebuildAsyncFactory()
        {

        }

        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> Invoke(
            FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>> akToRebuildLater)
        {
            // Each call wraps its argument in a new AkRebuildSuccessReturn, so the async returns
            // exactly the value given here.
            return (FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>)AsyncPrimitives.MakeAsync
                <FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>(
                    (FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, 
                        FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>, AsyncReturn>)
                        new Tabbles_logic.AkRebuildSuccessReturn(akToRebuildLater));
        }

        /// <summary>
        /// Stateless shared instance, used by LoadTabbleForPath as its binder.
        /// </summary>
        internal static readonly Tabbles_logic.AkRebuildAsyncFactory AkRebuildAsyncInstance = new Tabbles_logic.AkRebuildAsyncFactory();
    }

    /// <summary>
    /// Runs computation and passes its result to binder through AsyncPrimitives.Bind, within the
    /// same async context, so cancellation and error handling carry over.
    /// </summary>
    [System.Serializable]
    internal sealed class AkRebuildBinder : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, 
              FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>> binder;
        [DebuggerNonUserCode]
        internal AkRebuildBinder(FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> computation, 
            FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, 
                FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> ctxt)
        {
            // Both type arguments are the same option type, because the binder here returns the
            // same kind of value it is given.
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, 
                FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>(ctxt, 
                    this.computation, this.binder);
        }
    }

    /// <summary>
    /// Deferred load for one path. On Invoke it describes pathFull as a file on the current machine
    /// and asks wndInvisible to build the element for the drive, then binds the result to
    /// AkRebuildAsyncInstance, which hands the option back unchanged.
    /// </summary>
    [System.Serializable]
    internal sealed class LoadTabbleForPath : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>>
    {
        public Tabbles_decl.userData uid;
        public string pathFull;
        public string letter;
        [DebuggerNonUserCode]
        internal LoadTabbleForPath(Tabbles_decl.userData uid, string pathFull, string letter)
        {
            this.uid = uid;
            this.pathFull = pathFull;
            this.letter = letter;
        }

        public override FSharpAsync<
                           FSharpOption<
                                 Tuple<Tabbles_decl.phTabble, 
                                       FSharpOption<Tabbles_decl.phTabble>, 
                                       Misc.bringIntoView>>> Invoke(Unit _arg32)
        {
            // The captured fields are copied into locals before the async is built.
            Tabbles_decl.userData uid = this.uid;
            string pathFull = this.pathFull;
            string letter = this.letter;
            int udOrganization = uid.udOrganization;
            // Environment.MachineName is read when Invoke runs, so the record names the machine
            // running this code. The organization comes from uid.udOrganization.
            Tabbles_decl.fileInDbFormat fileInDbFormat3 = new Tabbles_decl.fileInDbFormat(pathFull, System.Environment.MachineName, udOrganization, true);
            // Only creates the async; the work behind
            // build_element_for_new_drive_if_needed_and_show_popup_SLOW begins when the returned
            // async is run.
            FSharpAsync<
                 FSharpOption<
                      Tuple<Tabbles_decl.phTabble, 
                            FSharpOption<Tabbles_decl.phTabble>, 
                            Misc.bringIntoView>>> computation = wndInvisible.build_element_for_new_drive_if_needed_and_show_popup_SLOW
                <bool, Tabbles_decl.phTabble>(fileInDbFormat3, false, letter, true, uid);
            // Because this binder just returns what it receives, the caller gets the build result,
            // Some or None, exactly as produced.
            FSharpFunc<FSharpOption<
                          Tuple<Tabbles_decl.phTabble, 
                                FSharpOption<Tabbles_decl.phTabble>, 
                                Misc.bringIntoView>>, 
                       FSharpAsync<
                             FSharpOption<
                                   Tuple<Tabbles_decl.phTabble, 
                                         FSharpOption<Tabbles_decl.phTabble>, 
                                         Misc.bringIntoView>>>> binder = Tabbles_logic.AkRebuildAsyncFactory.AkRebuildAsyncInstance;
            // MakeAsync over AkRebuildBinder gives the caller a single async that runs the build
            // and then the pass-through step.
            return (FSharpAsync<
                         FSharpOption<
                              Tuple<Tabbles_decl.phTabble, 
                                    FSharpOption<Tabbles_decl.phTabble>, 
                                    Misc.bringIntoView>>>)AsyncPrimitives.
                    MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>((
                        FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>, 
                        AsyncReturn>)new Tabbles_logic.AkRebuildBinder(computation, binder));
        }
    }

    /// <summary>
    /// Runs a unit-valued async first, then calls binder with unit and continues with the
    /// option-valued async it returns. The binder has the same type as LoadTabbleForPath.
    /// </summary>
    [System.Serializable]
    internal sealed class SequenceDispAndLoad : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>> binder;
        [DebuggerNonUserCode]
        internal SequenceDispAndLoad(FSharpAsync<Unit> computation, 
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>> ctxt)
        {
            // The result type comes first and the type of the first step second, as
            // AsyncPrimitives.Bind expects; the second async starts only after computation
            // completes successfully.
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>, Unit>(
                ctxt, this.computation, this.binder);
        }
    }

    [System.Serializable]
    internal sealed partial class LoadTabbleAfterDisplay : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<Tabbles_decl.phTabble>, Misc.bringIntoView>>>>
    {
        /// <summary>
        /// Holds the same three captured values as LoadTabbleForPath: the user data, the full path,
        /// and the drive letter.
        /// </summary>
        public Tabbles_decl.userData uid;
        public string pathFull;
        public string letter;
    }
}

/*
 * Handles a failed query to remove a drive, found through a closed handle. When
 * fsWatcher.gDriveLetterOfClosedHandle maps the handle to a drive letter, the code rebuilds the UI
 * element and watcher for that drive. If that rebuild returns an item, the code refreshes it
 * against the database, then runs disp and logs the letter. The nested classes are F# async
 * closures: binder classes chain one async computation into the next step, factory classes produce
 * async values, and holder classes carry captured values. Control runs HandleCloseWatcher,
 * BindOptionalTabbleAsync, QuickOpenRemoveHandler, SequenceUnitAsync, ContinueWithComputation,
 * DriveRemoveAsync, BindUnitAsyncStep and then LogQueryRemoveFailure. Nothing runs until the
 * returned async is started, and each step starts only after the previous one completes.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using TaggerLibCSharp;
using static Misc;
using static Tabbles_decl;

public static partial class wndInvisible
{
    internal sealed partial class AsyncBindTabbleList<a> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBindTabbleList(FSharpAsync<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>> computation, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation to get the list of tabble tuples and hands that list to binder; ctxt
        /// receives the unit result of the async binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class TabbleUpdateClosure<a> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried as refresh mode, then the items to refresh, then the user, giving an async;
        /// QuickOpenRemoveHandler calls a function of this shape with the SLOW_ mode and a one-item
        /// list.
        /// </summary>
        public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

        public userData uid;

        public nint hwnd;

        /// <summary>
        /// Drive letters captured together with the callback, user and window handle.
        /// </summary>
        public FSharpList<string> drive_letters;

        [DebuggerNonUserCode]
        internal TabbleUpdateClosure(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, userData uid, nint hwnd, FSharpList<string> drive_letters)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.uid = uid;
            this.hwnd = hwnd;
            this.drive_letters = drive_letters;
        }
    }

    [Serializable]
    internal sealed class IdentityFunction : FSharpFunc<string, string>
    {
        /// <summary>
        /// The function holds no state, so this single instance is shared by all callers.
        /// </summary>
        internal static readonly IdentityFunction IdentityInstance;

        [DebuggerNonUserCode]
        internal IdentityFunction()
        {
        }

        public override string Invoke(string x)
        {
            // Returns its argument unchanged: "abc" in gives "abc" out.
            return x;
        }

        static IdentityFunction()
        {
            IdentityInstance = new IdentityFunction();
        }
    }

    [Serializable]
    internal sealed class UnitAsyncStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitAsyncStart UnitAsyncStartInstance;

        [DebuggerNonUserCode]
        internal UnitAsyncStart()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is how F# represents the unit value, so this completes the async immediately
            // with unit and without any further work.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static UnitAsyncStart()
        {
            UnitAsyncStartInstance = new UnitAsyncStart();
        }
    }

    [Serializable]
    internal sealed class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsyncFactory EmptyAsyncFactoryInstance;

        [DebuggerNonUserCode]
        internal EmptyAsyncFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Each call yields an async that finishes at once with unit; QuickOpenRemoveHandler
            // binds it after the refresh so that branch ends in unit.
            return AsyncPrimitives.MakeAsync(UnitAsyncStart.UnitAsyncStartInstance);
        }

        static EmptyAsyncFactory()
        {
            EmptyAsyncFactoryInstance = new EmptyAsyncFactory();
        }
    }

    [Serializable]
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Standard F# bind: binder is called with computation's unit result only after
            // computation succeeds, and ctxt receives what binder's async produces.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class LogQueryRemoveFailure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string driveLetter;

        [DebuggerNonUserCode]
        internal LogQueryRemoveFailure(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reached only after disp's async has completed, so the log line marks the end of the
            // removal step for this drive letter.
            DriveLogger.printDrivesToLog("query remove failed: rebuilt all for letter " + driveLetter);
            // Zero is an async that does nothing, ending the chain.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class BindUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Chains disp's async into LogQueryRemoveFailure, so the log is written after disp
            // finishes.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DriveRemoveAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string driveLetter;

        [DebuggerNonUserCode]
        internal DriveRemoveAsync(string driveLetter)
        {
            this.driveLetter = driveLetter;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // disp() is called only when Invoke runs; because QuickOpenRemoveHandler wraps this
            // object in Delay, that happens after the optional refresh step has finished.
            FSharpAsync<Unit> computation = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new LogQueryRemoveFailure(driveLetter);
            return AsyncPrimitives.MakeAsync(new BindUnitAsyncStep(computation, binder));
        }
    }

    [Serializable]
    internal sealed class ContinueWithComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ContinueWithComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores the unit result of the previous step and returns the stored computation, so
        /// computation2 starts only once computation1 has completed.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation1 first, then the async part2 returns, giving a plain "do A then B"
            // sequence.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class QuickOpenRemoveHandler<a> : FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpAsync<Unit>>
    {
        public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

        public userData uid;

        public string driveLetter;

        [DebuggerNonUserCode]
        internal QuickOpenRemoveHandler(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, userData uid, string driveLetter)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.uid = uid;
            this.driveLetter = driveLetter;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>> mAkToRebuildLater)
        {
            FSharpAsync<Unit> computation;
            // A null FSharpOption is None; a value means the rebuild in HandleCloseWatcher
            // returned an item to refresh.
            if (mAkToRebuildLater != null)
            {
                FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>> fSharpOption = mAkToRebuildLater;
                Tuple<phTabble, FSharpOption<a>, bringIntoView> value = fSharpOption.Value;
                // Builds, without starting, the refresh: the SLOW_ mode that reads the database
                // and rebuilds the tabble and relation tree first, a list holding only this one
                // item, and the user.
                FSharpAsync<Unit> computation2 = onAksModifiedInDbUpdateDesktopAndFps.Invoke(aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni.SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni).Invoke(FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>.Cons(value, FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>.Empty)).Invoke(uid);
                FSharpFunc<Unit, FSharpAsync<Unit>> binder2 = EmptyAsyncFactory.EmptyAsyncFactoryInstance;
                // Binding to EmptyAsyncFactory ends the refresh with a plain unit result.
                computation = AsyncPrimitives.MakeAsync(new BindUnitAsync2(computation2, binder2));
            }
            else
            {
                // With None there is nothing to refresh, but the drive removal below still runs.
                computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation1 = computation;
            // Delay defers DriveRemoveAsync.Invoke, and with it the call to disp(), until this
            // step is reached instead of while the chain is being built.
            FSharpAsync<Unit> driveRemoval = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DriveRemoveAsync(driveLetter));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ContinueWithComputation(driveRemoval);
            // The refresh (or Zero) runs first and the delayed drive removal second; this order
            // means disp always runs after any refresh of the rebuilt item.
            return AsyncPrimitives.MakeAsync(new SequenceUnitAsync(computation1, binder));
        }
    }

    [Serializable]
    internal sealed class BindOptionalTabbleAsync<a> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindOptionalTabbleAsync(FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>> computation, FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs the rebuild and passes its optional item to binder, which is
            // QuickOpenRemoveHandler when built by HandleCloseWatcher.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class HandleCloseWatcher<a> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

        public userData uid;

        public nint hwnd;

        public nint handle;

        [DebuggerNonUserCode]
        internal HandleCloseWatcher(FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps, userData uid, nint hwnd, nint handle)
        {
            this.onAksModifiedInDbUpdateDesktopAndFps = onAksModifiedInDbUpdateDesktopAndFps;
            this.uid = uid;
            this.hwnd = hwnd;
            this.handle = handle;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only handles that have a recorded drive letter are handled; for any other handle the
            // async does nothing and nothing is logged.
            if (fsWatcher.gDriveLetterOfClosedHandle.ContainsKey(handle))
            {
                string sourceDriveLetter = fsWatcher.gDriveLetterOfClosedHandle[handle];
                myLog.logPrint("query remove failed called - handle. drive letter = " + sourceDriveLetter, null, false);
                // Rebuilds the element and watcher for the drive with false as the first argument
                // and the captured window handle; the result is an optional item to refresh.
                FSharpAsync<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>> computation = buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup_SLOW<bool, a>(false, sourceDriveLetter, hwnd);
                // The handler keeps the drive letter read from the map, so the later log and disp
                // step refer to the same drive.
                FSharpFunc<FSharpOption<Tuple<phTabble, FSharpOption<a>, bringIntoView>>, FSharpAsync<Unit>> binder = new QuickOpenRemoveHandler<a>(onAksModifiedInDbUpdateDesktopAndFps, uid, sourceDriveLetter);
                return AsyncPrimitives.MakeAsync(new BindOptionalTabbleAsync<a>(computation, binder));
            }
            // Unknown handle: returns an async that completes without doing anything.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class QuickOpenState<TOption, TParent, TContinuation>
    {
        /// <summary>
        /// Holds values captured together; TOption fills the same place in the tabble tuple that a
        /// fills in the classes above, so this callback has the same shape as theirs.
        /// </summary>
        public FSharpFunc<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni, FSharpFunc<FSharpList<Tuple<phTabble, FSharpOption<TOption>, bringIntoView>>, FSharpFunc<userData, FSharpAsync<Unit>>>> onAksModifiedInDbUpdateDesktopAndFps;

        /// <summary>
        /// Takes an optional user and produces an async bool.
        /// </summary>
        public FSharpFunc<FSharpOption<userData>, FSharpAsync<bool>> saveDbBlocking;

        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<userData, FSharpAsync<Unit>>>>> removeElementForDrive;

        /// <summary>
        /// Curried over an optional parent, an optional window, an optional file panel, a
        /// continuation, a drop-down menu setting and the user, giving an async.
        /// </summary>
        public FSharpFunc<FSharpOption<TParent>, FSharpFunc<FSharpOption<System.Windows.Window>, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<TContinuation, FSharpFunc<QuickOpenDisableDropDownMenu, FSharpFunc<userData, FSharpAsync<Unit>>>>>>> uiQuickOpenTabbles;

        /// <summary>
        /// Has type TContinuation, the type uiQuickOpenTabbles takes as its fourth argument, so it
        /// can be passed straight to that function.
        /// </summary>
        public TContinuation continueAfterQuickOpen;

        public userData uid;
    }
}

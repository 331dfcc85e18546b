/*
 * Sets up a newly added drive as an F# async workflow. The workflow yields an optional tuple of a
 * tabble, an optional value and bring-into-view data. DriveSetupWorkflow is the entry point: it
 * rejects drive names that are not one letter, runs the DriveWatchStarter step on the drive root,
 * and binds that step's bool to BuildSkipDispatch. BuildSkipDispatch delays DriveBuildWorkflow and
 * passes its result through AsyncOptionWrapper, which returns it unchanged. The continuation
 * classes hold a computation and a binder, or a constant value, and hand them to the F# async
 * primitives when the runtime invokes them with an activation context. The last group adapts
 * curried F# callbacks into WPF KeyEventHandler delegates and attaches them to, or detaches them
 * from, a global search window's KeyDown event.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Windows;
using TaggerLibCSharp;

public static partial class wndInvisible
{
    internal sealed partial class AsyncBindContinuation<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
    {
        /// <summary>
        /// Stores the build computation and the finishing binder so that nothing runs until the
        /// async runtime invokes this continuation.
        /// </summary>
        [DebuggerNonUserCode]
        internal AsyncBindContinuation(FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation, FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Starts the stored computation in the given context and feeds its option result to the
        /// binder. Input and output types are the same option tuple, so the binder can reshape the
        /// result but keeps its type. DriveBuildWorkflow uses this to chain the element build into
        /// ElementBuildFinisher.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Completes an async at once with a fixed value and does no work. The skip path of
    /// DriveBuildWorkflow uses it with None.
    /// </summary>
    [Serializable]
    internal sealed class AsyncConstantContinuation<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncConstantContinuation(FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
        {
            // Success hands the stored value straight to the context's continuation, so the caller
            // sees a finished result without any suspension.
            return AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>.Success(ctxt, this.value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> value;
    }

    /// <summary>
    /// Holds the values captured for the build step. Invoke runs only when the delayed async
    /// created by BuildSkipDispatch is started.
    /// </summary>
    [Serializable]
    internal sealed class DriveBuildWorkflow<a, b> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>>
    {
        public a driveJustAdded;
        public string driveLetter;
        public string path;
        public Tabbles_decl.userData UserData;
        /// <summary>
        /// True here comes from the bool result of the watch step and means the element build is
        /// skipped.
        /// </summary>
        public bool skipBuildElement;

        [DebuggerNonUserCode]
        internal DriveBuildWorkflow(a driveJustAdded, string driveLetter, string path, Tabbles_decl.userData ud, bool skipBuildElement)
        {
            this.driveJustAdded = driveJustAdded;
            this.driveLetter = driveLetter;
            this.path = path;
            this.UserData = ud;
            this.skipBuildElement = skipBuildElement;
        }

        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> result;
            // The skip branch yields None, and in F# a null option value is None. Callers
            // therefore get no tabble tuple for this drive.
            if (this.skipBuildElement)
            {
                FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> noElement = null;
                result = AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.AsyncConstantContinuation<b>(noElement));
            }
            else
            {
                // Describes the drive root as a file record. It uses the root path (for drive D
                // this is D:\), the local machine name and the user's organization from the user
                // data captured earlier.
                Tabbles_decl.fileInDbFormat driveFile = new Tabbles_decl.fileInDbFormat(this.path, Environment.MachineName, this.UserData.udOrganization, true);
                FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation = wndInvisible.build_element_for_new_drive_if_needed_and_show_popup_SLOW<a, b>(driveFile, this.driveJustAdded, this.driveLetter, false, this.UserData);
                // The finisher binder runs after the slow build finishes and decides the final
                // option that is returned.
                FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder = wndInvisible.ElementBuildFinisher<b>.OptionAsyncInstance;
                result = AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.AsyncBindContinuation<b>(computation, binder));
            }
            return result;
        }
    }

    /// <summary>
    /// Completes with the option value captured at construction. AsyncOptionWrapper creates one of
    /// these for each value it wraps.
    /// </summary>
    [Serializable]
    internal sealed class AsyncOptionReturn<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
    {
        public FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> akToUpdateLater;

        [DebuggerNonUserCode]
        internal AsyncOptionReturn(FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> akToUpdateLater)
        {
            this.akToUpdateLater = akToUpdateLater;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>.Success(ctxt, this.akToUpdateLater);
        }
    }

    /// <summary>
    /// Acts as an async return: it turns an option value into an async that yields that same value,
    /// with no other effect.
    /// </summary>
    [Serializable]
    internal sealed class AsyncOptionWrapper<b> : FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>>
    {
        [DebuggerNonUserCode]
        internal AsyncOptionWrapper()
        {
        }

        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> Invoke(FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> akToUpdateLater)
        {
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.AsyncOptionReturn<b>(akToUpdateLater));
        }

        /// <summary>
        /// A single shared instance is enough because the wrapper captures no state.
        /// </summary>
        internal static readonly wndInvisible.AsyncOptionWrapper<b> Instance = new wndInvisible.AsyncOptionWrapper<b>();
    }

    /// <summary>
    /// Has the same bind shape as AsyncBindContinuation, but with its fields declared here.
    /// BuildSkipDispatch uses it to bind the delayed build workflow to AsyncOptionWrapper.
    /// </summary>
    [Serializable]
    internal sealed class AsyncChainedBind<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncChainedBind(FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation, FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder;
    }

    /// <summary>
    /// Acts as the binder for the watch step's bool. It captures the drive, the letter, the root
    /// path and the user data so that the build step sees the same values the watch step used.
    /// </summary>
    [Serializable]
    internal sealed class BuildSkipDispatch<a, b> : FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>>
    {
        public a driveJustAdded;
        public string driveLetter;
        public string path;
        public Tabbles_decl.userData UserData;

        [DebuggerNonUserCode]
        internal BuildSkipDispatch(a driveJustAdded, string driveLetter, string path, Tabbles_decl.userData ud)
        {
            this.driveJustAdded = driveJustAdded;
            this.driveLetter = driveLetter;
            this.path = path;
            this.UserData = ud;
        }

        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> Invoke(bool skipBuildElement)
        {
            // Delay defers construction of DriveBuildWorkflow's body until the returned async
            // actually runs, not when this dispatch is invoked.
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.DriveBuildWorkflow<a, b>(this.driveJustAdded, this.driveLetter, this.path, this.UserData, skipBuildElement));
            FSharpFunc<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder = wndInvisible.AsyncOptionWrapper<b>.Instance;
            // Binding to the wrapper leaves the build result unchanged, so the overall result
            // equals what DriveBuildWorkflow produced.
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.AsyncChainedBind<b>(computation, binder));
        }
    }

    /// <summary>
    /// Binds a bool-returning computation to a binder that produces the option tuple. It links the
    /// watch step to the build step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBoolBind<b> : FSharpFunc<AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal AsyncBoolBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>, bool>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder;
    }

    /// <summary>
    /// Acts as the outer workflow body for a newly added drive. It captures the drive object, its
    /// letter and a window handle, and starts no work until the delayed async is run.
    /// </summary>
    [Serializable]
    internal sealed class DriveSetupWorkflow<a, b> : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>>
    {
        public a driveJustAdded;
        public string driveLetter;
        public IntPtr hwnd;

        [DebuggerNonUserCode]
        internal DriveSetupWorkflow(a driveJustAdded, string driveLetter, IntPtr hwnd)
        {
            this.driveJustAdded = driveJustAdded;
            this.driveLetter = driveLetter;
            this.hwnd = hwnd;
        }

        public override FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> Invoke(Unit unitVar)
        {
            // Logs every call, accepted or skipped, with the raw drive letter.
            myLog.logPrint("buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup  called with drive letter " + this.driveLetter, null, false);
            // Only a one-character letter passes. For example, "E" is accepted, while "E:" fails
            // on length and "7" fails IsLetter. IsLetter also accepts non-Latin Unicode letters.
            bool flag = this.driveLetter.Length == 1 && char.IsLetter(this.driveLetter[0]);
            FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>> result;
            if (!flag)
            {
                myLog.logPrint(">> buildUiElementAndSetFsWatcherAndSetHandleAndShowPopup : skipped drive because it is not letter: " + this.driveLetter, null, false);
                FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>> tmp = null;
                // A rejected drive finishes with None (null) and never reaches the watch or build
                // steps.
                result = AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.SkippedDriveResult<b>(tmp));
            }
            else
            {
                // Builds the root path from the letter: "E" becomes "E:\".
                string directory = this.driveLetter + ":\\";
                // The user data is read once here and passed to both the watch step and the build
                // step, so both work with the same user and organization.
                Tabbles_decl.userData ud = Misc.getUid();
                FSharpAsync<bool> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new wndInvisible.DriveWatchStarter(this.driveLetter, this.hwnd, directory, ud));
                FSharpFunc<bool, FSharpAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>> binder = new wndInvisible.BuildSkipDispatch<a, b>(this.driveJustAdded, this.driveLetter, directory, ud);
                // The watch step runs first, and its bool then selects whether the element build
                // runs, in that order.
                result = AsyncPrimitives.MakeAsync<FSharpOption<Tuple<Tabbles_decl.phTabble, FSharpOption<b>, Misc.bringIntoView>>>(new wndInvisible.AsyncBoolBind<b>(computation, binder));
            }
            return result;
        }
    }

    /// <summary>
    /// Adds a KeyEventHandler to the captured search window's KeyDown event. It returns null, which
    /// is F# unit.
    /// </summary>
    [Serializable]
    internal sealed class SearchKeyDownSubscriber : FSharpFunc<KeyEventHandler, Unit>
    {
        public wndGlobalSearch wndSearch;

        [DebuggerNonUserCode]
        internal SearchKeyDownSubscriber(wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            this.wndSearch.KeyDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from KeyDown. Removal only takes effect for the same delegate instance
    /// that was added, so callers must keep the delegate they subscribed.
    /// </summary>
    [Serializable]
    internal sealed class SearchKeyDownUnsubscriber : FSharpFunc<KeyEventHandler, Unit>
    {
        public wndGlobalSearch wndSearch;

        [DebuggerNonUserCode]
        internal SearchKeyDownUnsubscriber(wndGlobalSearch wndSearch)
        {
            this.wndSearch = wndSearch;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            this.wndSearch.KeyDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback that takes a sender and then key event args, so that it can be
    /// exposed as a delegate target.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class KeyEventCallbackInvoker
    {
        public KeyEventCallbackInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, KeyEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call instead of first producing the
            // intermediate partially applied function.
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;
    }

    [Serializable]
    internal sealed class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        [DebuggerNonUserCode]
        internal KeyEventHandlerFactory()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new invoker and a new delegate. Two calls with the
        /// same callback therefore give delegates that are not equal, which matters when pairing
        /// subscribe with unsubscribe.
        /// </summary>
        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            return new KeyEventHandler(new wndInvisible.KeyEventCallbackInvoker(callback).Invoke);
        }

        /// <summary>
        /// This shared instance is reused because the factory captures no state.
        /// </summary>
        internal static readonly wndInvisible.KeyEventHandlerFactory Instance = new wndInvisible.KeyEventHandlerFactory();
    }

    [Serializable]
    internal sealed partial class CurriedHandlerFactory : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>, FSharpFunc<FSharpOption<string>, FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, FSharpFunc<Tabbles_decl.TabOrigin, FSharpFunc<FSharpOption<Misc.ctToHighlight>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>
    {
        /// <summary>
        /// Takes a reference cell holding an optional curried handler and yields that handler's
        /// function type. The handler takes an optional string, a tabble with init data, an origin,
        /// an optional highlight and user data, and returns an async unit. The constructor captures
        /// nothing.
        /// </summary>
        [DebuggerNonUserCode]
        internal CurriedHandlerFactory()
        {
        }
    }
}

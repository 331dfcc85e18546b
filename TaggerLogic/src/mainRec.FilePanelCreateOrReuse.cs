/*
 * Builds, as chained F# async steps, a workflow that either reuses a file panel found for a list
 * of active tabbles or creates and sets up a new one, and returns the panel paired with a bool.
 * Each step is an FSharpFunc whose Invoke returns an async made by AsyncPrimitives.MakeAsync over
 * a small Bind class, which runs one computation and hands its result to the next step object.
 * Control starts at LookupPanelInCriticalSection, which finds the panel through critSec.
 * DisposeThenResolvePanel then awaits disp(), and ResolvePanelOrCreate either returns the found
 * panel or creates one and passes it through CriticalSectionThenInit and FilePanelInitAsync. The
 * ats list and uid are copied into each step's fields, so later steps work on the same values. The
 * ShadowFileAppender classes instead add a file to a shared ref list when an awaited bool comes
 * back false.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    internal sealed partial class FilePanelInitAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        /// <summary>
        /// Last step of the creation path: it runs the panel initializer for the new panel and this
        /// user, then lets ReturnFilePanelAsync produce the final optional result for the same fp.
        /// </summary>
        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(Unit _arg421)
        {
            // InvokeFast applies the curried FilePanelInitializers.Instance to three arguments in
            // one call: the gFilePanelInit ref cell (which holds an optional initializer
            // function), the panel and the user data. The result is the unit async to await.
            FSharpAsync<Unit> computation = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<wnd_file_panel, FSharpFunc<userData, FSharpAsync<Unit>>>>>, wnd_file_panel>.InvokeFast<userData, FSharpAsync<Unit>>(FilePanelInitializers.Instance, gFilePanelInit, fp, uid);
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder = new ReturnFilePanelAsync(fp);
            // Nothing runs when this is built; the initializer async starts only when the returned
            // async is itself started and bound.
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new AsyncBindFirst3(computation, binder));
        }
    }

    /// <summary>
    /// Bind adapter: when the async runs, it starts computation and, on success, passes its unit
    /// result to binder in the same activation, so cancellation and exceptions flow through one
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFirst3 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>, AsyncReturn>
    {
        internal AsyncBindFirst3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<wnd_file_panel, bool>>, Unit>(ctxt, this.computation, this.binder);
        }

        /// <summary>
        /// Hidden from debugger views; both fields are set once in the constructor and read only by
        /// Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder;
    }

    /// <summary>
    /// Middle step of the creation path for a freshly constructed panel, run after the panel has
    /// gone through InitializeFilePanel.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionThenInit : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        internal CriticalSectionThenInit(FSharpList<activeTabbleAndData> ats, userData uid, wnd_file_panel fp)
        {
            this.ats = ats;
            this.uid = uid;
            this.fp = fp;
        }

        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(Unit _arg420)
        {
            // Fills the new panel from the active tabbles inside critSec before the initializer
            // runs, so the initializer sees a panel that already holds the tabbles' files.
            FSharpAsync<Unit> computation = critSec<Unit>(new SyncTabbleFilesToPanel(ats, fp));
            // The same fp instance is handed on, so the initializer works on the panel that was
            // just filled.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder = new FilePanelInitAsync(uid, fp);
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new AsyncBindFirst3(computation, binder));
        }

        public FSharpList<activeTabbleAndData> ats;

        public userData uid;

        public wnd_file_panel fp;
    }

    /// <summary>
    /// Same bind pattern as AsyncBindFirst3; ResolvePanelOrCreate uses it for the first step of
    /// creating a panel.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindSecond4 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>, AsyncReturn>
    {
        internal AsyncBindSecond4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<wnd_file_panel, bool>>, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder;
    }

    /// <summary>
    /// Completes the activation at once with a value fixed at construction, with no further async
    /// work; used when an existing panel is reused.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResult : FSharpFunc<AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>, AsyncReturn>
    {
        internal SuccessResult(FSharpOption<Tuple<wnd_file_panel, bool>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>.Success(ctxt, this.value);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<wnd_file_panel, bool>> value;
    }

    /// <summary>
    /// Decision point: turns the looked-up optional panel into the workflow's result, either at
    /// once or through the full creation chain.
    /// </summary>
    [Serializable]
    internal sealed class ResolvePanelOrCreate : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        internal ResolvePanelOrCreate(FSharpList<activeTabbleAndData> ats, userData uid, FSharpOption<wnd_file_panel> mfp)
        {
            this.ats = ats;
            this.uid = uid;
            this.mfp = mfp;
        }

        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(Unit _arg419)
        {
            wnd_file_panel panel;
            FSharpAsync<Unit> computation;
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder;
            // An F# None option is represented as null, so this branch runs when the lookup found
            // no panel.
            if (mfp == null)
            {
                // The panel is constructed only when this async step runs, not when the step
                // object is built.
                panel = new wnd_file_panel();
                // The new panel goes through InitializeFilePanel inside critSec before any tabble
                // data is added to it.
                computation = critSec<Unit>(new InitializeFilePanel(panel));
                // After that, CriticalSectionThenInit fills the panel and runs the initializer;
                // the flag in the final result for this path comes from ReturnFilePanelAsync.
                binder = new CriticalSectionThenInit(ats, uid, panel);
                return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new AsyncBindSecond4(computation, binder));
            }
            // Reuse path: with mfp = Some p, the result is Some (p, false), and no critSec, fill
            // or initializer step runs for p.
            FSharpOption<wnd_file_panel> fsharpOption = mfp;
            panel = fsharpOption.Value;
            Tuple<wnd_file_panel, bool> value = new Tuple<wnd_file_panel, bool>(panel, false);
            FSharpOption<Tuple<wnd_file_panel, bool>> value2 = FSharpOption<Tuple<wnd_file_panel, bool>>.Some(value);
            // SuccessResult completes synchronously inside the async, so the caller still gets an
            // FSharpAsync on both branches.
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new SuccessResult(value2));
        }

        public FSharpList<activeTabbleAndData> ats;

        public userData uid;

        public FSharpOption<wnd_file_panel> mfp;
    }

    [Serializable]
    internal sealed class AsyncBindThird4 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>, AsyncReturn>
    {
        internal AsyncBindThird4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<wnd_file_panel, bool>>, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder;
    }

    /// <summary>
    /// Second step: runs after the lookup and receives its optional panel; ats and uid are carried
    /// along for the creation path.
    /// </summary>
    [Serializable]
    internal sealed class DisposeThenResolvePanel : FSharpFunc<FSharpOption<wnd_file_panel>, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        internal DisposeThenResolvePanel(FSharpList<activeTabbleAndData> ats, userData uid)
        {
            this.ats = ats;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(FSharpOption<wnd_file_panel> mfp)
        {
            // disp() is awaited before the panel decision, whatever the lookup returned; its unit
            // result is dropped.
            FSharpAsync<Unit> computation = disp();
            // mfp is captured as it is, so ResolvePanelOrCreate decides with the lookup's result
            // even though disp() ran in between.
            FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder = new ResolvePanelOrCreate(ats, uid, mfp);
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new AsyncBindThird4(computation, binder));
        }

        public FSharpList<activeTabbleAndData> ats;

        public userData uid;
    }

    /// <summary>
    /// Bind adapter whose computation yields an optional panel instead of unit; used only between
    /// the lookup and DisposeThenResolvePanel.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindOptionalPanel : FSharpFunc<AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>>, AsyncReturn>
    {
        internal AsyncBindOptionalPanel(FSharpAsync<FSharpOption<wnd_file_panel>> computation, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<wnd_file_panel, bool>>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpOption<wnd_file_panel>>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<wnd_file_panel>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<wnd_file_panel>, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder;
    }

    /// <summary>
    /// Entry step of the chain, applied to unit: it holds the tabbles to look up and the user data
    /// needed if a new panel must be initialized.
    /// </summary>
    [Serializable]
    internal sealed class LookupPanelInCriticalSection : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>>
    {
        internal LookupPanelInCriticalSection(FSharpList<activeTabbleAndData> ats, userData uid)
        {
            this.ats = ats;
            this.uid = uid;
        }

        public override FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> Invoke(Unit unitVar)
        {
            // The panel search over ats runs inside critSec, and its optional result is the input
            // of the next step.
            FSharpAsync<FSharpOption<wnd_file_panel>> computation = critSec<FSharpOption<wnd_file_panel>>(new FindPanelForTabbles(ats));
            FSharpFunc<FSharpOption<wnd_file_panel>, FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>> binder = new DisposeThenResolvePanel(ats, uid);
            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<wnd_file_panel, bool>>>(new AsyncBindOptionalPanel(computation, binder));
        }

        public FSharpList<activeTabbleAndData> ats;

        public userData uid;
    }

    /// <summary>
    /// Continuation for an awaited bool: when it is false, fi is added to the shared
    /// shadowFilesInFolder list, and when it is true nothing changes.
    /// </summary>
    [Serializable]
    internal sealed class ShadowFileAppender : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        internal ShadowFileAppender(FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, fileInDbFormat fi)
        {
            this.shadowFilesInFolder = shadowFilesInFolder;
            this.fi = fi;
        }

        public override FSharpAsync<Unit> Invoke(bool diresi)
        {
            // Both branches end in the same empty async; the bool only decides whether the list
            // changes.
            if (!diresi)
            {
                // Cons puts fi at the head, so after files a then b are added in that order the
                // list reads b, a; readers that care about order must reverse it. The list is
                // reassigned through the ref cell, so every holder of the same FSharpRef sees the
                // change.
                this.shadowFilesInFolder.contents = FSharpList<fileInDbFormat>.Cons(this.fi, this.shadowFilesInFolder.contents);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

        public fileInDbFormat fi;
    }

    /// <summary>
    /// Binds an async bool to a bool-to-unit continuation such as ShadowFileAppender, so the bool
    /// is awaited before the list is updated.
    /// </summary>
    [Serializable]
    internal sealed class AwaitBoolThenContinue : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AwaitBoolThenContinue(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Same rule as ShadowFileAppender, with the awaited bool named fil: fi is prepended to the
    /// shared list only when the bool is false.
    /// </summary>
    [Serializable]
    internal sealed class ShadowFileFilterAppender : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        internal ShadowFileFilterAppender(FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder, fileInDbFormat fi)
        {
            this.shadowFilesInFolder = shadowFilesInFolder;
            this.fi = fi;
        }

        /// <summary>
        /// A true result leaves shadowFilesInFolder untouched; only false adds fi.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(bool fil)
        {
            if (!fil)
            {
                this.shadowFilesInFolder.contents = FSharpList<fileInDbFormat>.Cons(this.fi, this.shadowFilesInFolder.contents);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        public FSharpRef<FSharpList<fileInDbFormat>> shadowFilesInFolder;

        public fileInDbFormat fi;
    }

    /// <summary>
    /// Same bind pattern as AwaitBoolThenContinue: it awaits a bool computation and then runs the
    /// given bool continuation in the same activation.
    /// </summary>
    [Serializable]
    internal sealed class AwaitBoolBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal AwaitBoolBindStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;
    }
}

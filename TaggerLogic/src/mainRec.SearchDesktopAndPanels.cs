/*
 * Closure classes that make up asynchronous workflows for opening the desktop search view and
 * bringing an open file panel to the front. LoadFilePanels reads the shared panel list Misc.g_fps
 * through Tabbles_decl.critSec and hands it to FpsHandler, which awaits Tabbles_decl.disp() and
 * then OpenOrActivateFps. With no panels, OpenOrActivateFps starts mainRec.activateSearchDesktop
 * on the user's workspace tabble; otherwise it restores the first panel from minimized and
 * activates it. SearchDesktopAsync records a tabble in the visited-locations history before
 * continuing with LoadTabbleStep. Each Bind class runs one async and passes its result to the next
 * closure in the same activation context, so nothing runs until the outer async is started.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;
using TaggerLibCSharp;
using System.Windows;

public static partial class mainRec
{
    /// <summary>
    /// Body of a desktop-search async. The five fields are the captured arguments, and they are
    /// passed unchanged to LoadTabbleStep.
    /// </summary>
    [Serializable]
    internal sealed class SearchDesktopAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<string> mPrefillSearch;
        public Tabbles_decl.logicalTabbleWithInitData Tabble;
        public Tabbles_decl.TabOrigin htwa;
        public FSharpOption<Misc.ctToHighlight> ctToHighlight;
        public Tabbles_decl.userData uid;

        internal SearchDesktopAsync(FSharpOption<string> mPrefillSearch, Tabbles_decl.logicalTabbleWithInitData tabble, Tabbles_decl.TabOrigin htwa, FSharpOption<Misc.ctToHighlight> ctToHighlight, Tabbles_decl.userData uid)
        {
            this.mPrefillSearch = mPrefillSearch;
            this.Tabble = tabble;
            this.htwa = htwa;
            this.ctToHighlight = ctToHighlight;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The tabble is wrapped in the NewFkdTabble formula case before it goes into the
            // history. This only builds the async; it runs once the step below executes it.
            FSharpAsync<Unit> history = Misc.updateVisitedLocationsHistory(Tabbles_decl.formulaWithData.NewFkdTabble(Tabble));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new LoadTabbleStep(mPrefillSearch, Tabble, htwa, ctToHighlight, uid);
            // The history async and the LoadTabbleStep continuation are handed to TailBindStep
            // together, history first.
            return AsyncPrimitives.MakeAsync<Unit>(new TailBindStep(history, next));
        }
    }

    /// <summary>
    /// Returns the current shared panel list, and is run only through Tabbles_decl.critSec in
    /// LoadFilePanels. F# lists are immutable, so the caller keeps a snapshot that a later
    /// reassignment of Misc.g_fps does not change.
    /// </summary>
    [Serializable]
    internal sealed class ReadFilePanels : FSharpFunc<Unit, FSharpList<wnd_file_panel>>
    {
        internal static readonly ReadFilePanels Instance = new ReadFilePanels();

        public override FSharpList<wnd_file_panel> Invoke(Unit unitVar)
        {
            return Misc.g_fps;
        }
    }

    /// <summary>
    /// Completes the activation at once with the unit result, which is represented by null.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccess Instance = new AsyncSuccess();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns an async that finishes immediately. It
    /// lets the empty-list branch of OpenOrActivateFps end with unit after the search view is
    /// started.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsync Instance = new EmptyAsync();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(AsyncSuccess.Instance);
        }
    }

    /// <summary>
    /// Runs computation, then calls binder with its unit result, and the activation continues with
    /// binder's async. Used for the search-desktop branch of OpenOrActivateFps.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Last step for an existing panel: it activates the window captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class ActivateWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        internal ActivateWindow(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A false result from Activate is only logged. The async still completes normally, so
            // callers never see a failure here.
            if (!fp.Activate())
            {
                myLog.logPrint("debug: Window not activated! createOrActivateFp", null, false);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Ignores the unit result of the previous step and returns the async captured at construction.
    /// This turns "run a, then b" into a bind.
    /// </summary>
    [Serializable]
    internal sealed class SecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal SecondComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then part2, used to order the restore step before the delayed
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceBind2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceBind2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Puts a panel back on screen, then activates it.
    /// </summary>
    [Serializable]
    internal sealed class RestoreMinimizedWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        internal RestoreMinimizedWindow(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Only a minimized window is changed, so a maximized or normal window keeps its state.
            // This check runs when the bind calls Invoke, before either async built below.
            if (fp.WindowState == WindowState.Minimized)
            {
                fp.WindowState = WindowState.Normal;
            }
            FSharpAsync<Unit> restore = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay defers ActivateWindow until the Zero step has completed, so activation always
            // follows the state change.
            FSharpAsync<Unit> activate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ActivateWindow(fp));
            FSharpFunc<Unit, FSharpAsync<Unit>> rest = new SecondComputation(activate);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceBind2(restore, rest));
        }
    }

    /// <summary>
    /// Runs the dispatch async and then RestoreMinimizedWindow for the first panel.
    /// </summary>
    [Serializable]
    internal sealed class BindRestore : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindRestore(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Picks between starting a new search view and reusing the first open panel, based on the list
    /// read under critSec.
    /// </summary>
    [Serializable]
    internal sealed class OpenOrActivateFps : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;
        public FSharpList<wnd_file_panel> fps;

        internal OpenOrActivateFps(Tabbles_decl.userData uid, FSharpList<wnd_file_panel> fps)
        {
            this.uid = uid;
            this.fps = fps;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // With no open panel, a search view is started on the user's workspace tabble instead
            // of activating a window.
            if (fps.IsEmpty)
            {
                Tabbles_decl.TabOrigin groundFloor = Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none);
                FSharpOption<string> label = FSharpOption<string>.Some("--ws");
                Tabbles_decl.color color = uid.udColorGeneric;
                string userName = uid.udUserName;
                // Init data for the workspace tabble carries the label "--ws" together with the
                // user's generic color and user name.
                Tabbles_decl.initTabbleElementData initData = new Tabbles_decl.initTabbleElementData("--unused-c90rif9ko4", label, false, true, color, false, FSharpOption<string>.Some(userName), false, null);
                // Passes None for both the prefill search and the item to highlight; the origin is
                // the ground floor with Htwagf_none.
                FSharpAsync<Unit> search = mainRec.activateSearchDesktop(null, new Tabbles_decl.logicalTabbleWithInitData(uid.udWorkspaceTabble, initData), groundFloor, null, uid);
                return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(search, EmptyAsync.Instance));
            }
            // Only the head of the list is restored and activated, and other panels are left as
            // they are. The list is non-empty here, so HeadOrDefault yields a real panel.
            wnd_file_panel first = fps.HeadOrDefault;
            // Tabbles_decl.disp() is awaited again, before the window state is read or changed.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> restore = new RestoreMinimizedWindow(first);
            return AsyncPrimitives.MakeAsync<Unit>(new BindRestore(dispatch, restore));
        }
    }

    /// <summary>
    /// Runs the dispatch async and then OpenOrActivateFps with the captured panel list.
    /// </summary>
    [Serializable]
    internal sealed class BindDisplay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindDisplay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Receives the panel list read under critSec and awaits Tabbles_decl.disp() before deciding
    /// what to do with it.
    /// </summary>
    [Serializable]
    internal sealed class FpsHandler : FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal FpsHandler(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<wnd_file_panel> fps)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new OpenOrActivateFps(uid, fps);
            return AsyncPrimitives.MakeAsync<Unit>(new BindDisplay(dispatch, next));
        }
    }

    /// <summary>
    /// Same bind pattern as the others, except the intermediate result passed to the binder is the
    /// panel list.
    /// </summary>
    [Serializable]
    internal sealed class BindFilePanels : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<wnd_file_panel>> computation;
        public FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder;

        internal BindFilePanels(FSharpAsync<FSharpList<wnd_file_panel>> computation, FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<wnd_file_panel>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the panel chain: it reads the panel list, then runs FpsHandler.
    /// </summary>
    [Serializable]
    internal sealed class LoadFilePanels : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData uid;

        internal LoadFilePanels(Tabbles_decl.userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The list is read inside Tabbles_decl.critSec. It reaches FpsHandler only after that
            // async has completed, so the handler's work is not part of it.
            FSharpAsync<FSharpList<wnd_file_panel>> readPanels = Tabbles_decl.critSec<FSharpList<wnd_file_panel>>(ReadFilePanels.Instance);
            FSharpFunc<FSharpList<wnd_file_panel>, FSharpAsync<Unit>> handler = new FpsHandler(uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFilePanels(readPanels, handler));
        }
    }

    /// <summary>
    /// Choose function that returns Some(file) for a CtFile whose fiIsDir is true, and None (null)
    /// for anything else. For example, a CtFile directory yields Some, while a plain CtFile file or
    /// a non-file item yields None.
    /// </summary>
    [Serializable]
    internal sealed class SelectDirectory : FSharpFunc<Tabbles_decl.ctInDbFormat, FSharpOption<Tabbles_decl.fileInDbFormat>>
    {
        internal static readonly SelectDirectory Instance = new SelectDirectory();

        public override FSharpOption<Tabbles_decl.fileInDbFormat> Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            if (!(ct is Tabbles_decl.ctInDbFormat.CtFile))
            {
                return null;
            }
            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item;
            if (file.fiIsDir)
            {
                return FSharpOption<Tabbles_decl.fileInDbFormat>.Some(file);
            }
            return null;
        }
    }

    /// <summary>
    /// Exact complement of SelectDirectory: it returns true wherever that returns None, and false
    /// wherever it returns Some. Filtering with this and choosing with that therefore splits a list
    /// with no overlap and nothing lost.
    /// </summary>
    [Serializable]
    internal sealed class IsNotDirectory : FSharpFunc<Tabbles_decl.ctInDbFormat, bool>
    {
        internal static readonly IsNotDirectory Instance = new IsNotDirectory();

        public override bool Invoke(Tabbles_decl.ctInDbFormat ct)
        {
            if (!(ct is Tabbles_decl.ctInDbFormat.CtFile))
            {
                return true;
            }
            Tabbles_decl.fileInDbFormat file = ((Tabbles_decl.ctInDbFormat.CtFile)ct).Item;
            return !file.fiIsDir;
        }
    }

    /// <summary>
    /// Completes at once with the five-list tuple captured at construction, and does no work when
    /// run.
    /// </summary>
    [Serializable]
    internal sealed class AsyncResultTuple : FSharpFunc<AsyncActivation<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>>, AsyncReturn>
    {
        public Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>> value;

        internal AsyncResultTuple(Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>> ctxt)
        {
            return AsyncActivation<Tuple<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<string>, FSharpList<Tabbles_decl.fileInDbFormat>, FSharpList<Tabbles_decl.ctInDbFormat>, FSharpList<Tabbles_decl.fileInDbFormat>>>.Success(ctxt, value);
        }
    }
}

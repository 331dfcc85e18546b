/*
 * Builds the chain of F# async steps that opens an image viewer for a file item and refreshes the
 * picture shown in it. ChooseViewerPathStep picks a path from the item's content type. A file item
 * is sent, as a one-item list, to mainSplit1.wrapper_file_inesistenti together with
 * ShowShadowFilesStep as its controller, and that controller later loads the picture through
 * LoadPictureStep. URL and generic items call UpdatePicInViewerAsync directly.
 * DisplayThenShowViewer and ShowImageViewerStep order Tabbles_decl.disp, the creation of a
 * wnd_image_viewer and Tabbles_decl.bg, then hand that window to ShowImageViewerContinuation. The
 * Bind step classes join each computation to the binder after it, the Return singletons end a
 * chain with unit, and every stateful step carries the same file item, panel and curried
 * picture-update function.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    /// <summary>
    /// Binder that runs after Tabbles_decl.disp() completes. It holds no window of its own: each
    /// Invoke builds a new wnd_image_viewer, so starting the chain twice opens two windows.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowImageViewerStep<f> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        /// <summary>
        /// Curried update function that takes a content type, an optional f, a dock panel, a scroll
        /// viewer and an optional window, and returns unit. It is passed on unchanged to the next
        /// step.
        /// </summary>
        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        [DebuggerNonUserCode]
        internal ShowImageViewerStep(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        /// <summary>
        /// _arg396 is the unit result of disp() and is not read.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg396)
        {
            // Creating the window here places its construction after disp() has finished and
            // before bg() starts, an order that moving this line would change.
            wnd_image_viewer wnd = new wnd_image_viewer();
            global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // The continuation captures this same wnd, so the steps after bg() work on the window
            // built just above.
            FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder = new ShowImageViewerContinuation<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer, wnd);
            // MakeAsync only wraps the bind, so nothing runs until the returned async is started.
            // bg() then runs first, and its unit result is fed to the continuation.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindStep3(computation, binder));
        }
    }

    /// <summary>
    /// Activation body that sequences two unit asyncs. BindAsyncStep4, BindFilesStep and
    /// BindViewerStep have the same body and differ only in which step creates them.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindStep3 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindStep3(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation under ctxt and, when it succeeds, calls binder with its unit
            // result. An exception or cancellation goes to ctxt's continuations instead, and
            // binder never runs.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step for opening the viewer. It runs disp() first, then passes control to
    /// ShowImageViewerStep with the same item, panel and update function.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DisplayThenShowViewer<f> : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        [DebuggerNonUserCode]
        internal DisplayThenShowViewer(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // disp() is called inside Invoke, so each start of the delayed async gets its own
            // computation.
            global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder = new ShowImageViewerStep<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindStep3(computation, binder));
        }
    }

    /// <summary>
    /// Terminal activation that completes its context with unit, which F# represents as null, and
    /// does no other work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Shared instance. The step holds no state, so one object serves every chain that ends
        /// with ReturnUnitAsync5.
        /// </summary>
        internal static readonly ReturnUnitStep ReturnUnitInstance = new ReturnUnitStep();

        [DebuggerNonUserCode]
        internal ReturnUnitStep()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that finishes at once with unit. It
    /// ends LoadPictureStep's chain.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitAsync5 : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync5 ReturnUnitAsyncInstance = new ReturnUnitAsync5();

        [DebuggerNonUserCode]
        internal ReturnUnitAsync5()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg400)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(ReturnUnitStep.ReturnUnitInstance);
        }
    }

    /// <summary>
    /// Same bind body as BindStep3. Only LoadPictureStep builds it, pairing UpdatePicInViewerAsync
    /// with ReturnUnitAsync5.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindAsyncStep4 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsyncStep4(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body built by ShowShadowFilesStep. It refreshes the picture for the stored file item
    /// after the file wrapper has handed control back.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadPictureStep<f> : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        [DebuggerNonUserCode]
        internal LoadPictureStep(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Same call as the URL and generic branch of ChooseViewerPathStep, with the trailing
            // argument also null.
            global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation = UpdatePicInViewerAsync<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer, null);
            global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder = ReturnUnitAsync5.ReturnUnitAsyncInstance;
            // UpdatePicInViewerAsync runs first, and its unit result goes to the shared
            // ReturnUnitAsync5, which completes the chain.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindAsyncStep4(computation, binder));
        }
    }

    /// <summary>
    /// Controller that ChooseViewerPathStep gives to wrapper_file_inesistenti. It has a unit-async
    /// result, so the wrapper can chain on what it returns.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowShadowFilesStep<f> : global::Microsoft.FSharp.Core.FSharpFunc<FSharpList<fileInDbFormat>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        [DebuggerNonUserCode]
        internal ShowShadowFilesStep(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
        }

        /// <summary>
        /// files is never read. The picture is refreshed from FileItem, not from the list the
        /// wrapper passes in.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> files)
        {
            // Delay defers building LoadPictureStep's async until the returned async is started.
            // Merely invoking the controller therefore does not call UpdatePicInViewerAsync.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadPictureStep<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer));
        }
    }

    /// <summary>
    /// Terminal activation that completes with unit. It is reached only through ReturnSuccessAsync
    /// at the end of the file-item branch.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnSuccessStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        internal static readonly ReturnSuccessStep ReturnSuccessInstance = new ReturnSuccessStep();

        [DebuggerNonUserCode]
        internal ReturnSuccessStep()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that follows wrapper_file_inesistenti on the file-item branch. It discards that unit
    /// result and returns an async that finishes immediately.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnSuccessAsync : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        internal static readonly ReturnSuccessAsync ReturnSuccessAsyncInstance = new ReturnSuccessAsync();

        [DebuggerNonUserCode]
        internal ReturnSuccessAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg401)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(ReturnSuccessStep.ReturnSuccessInstance);
        }
    }

    /// <summary>
    /// Same bind body as BindStep3. It joins the file wrapper's async to ReturnSuccessAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindFilesStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindFilesStep(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Terminal activation that completes with unit. It ends the URL and generic branch through
    /// ReturnCompletedAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnCompletedStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        internal static readonly ReturnCompletedStep ReturnCompletedInstance = new ReturnCompletedStep();

        [DebuggerNonUserCode]
        internal ReturnCompletedStep()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that follows UpdatePicInViewerAsync on the URL and generic branch. It ignores its
    /// input and finishes with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnCompletedAsync : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        internal static readonly ReturnCompletedAsync ReturnCompletedAsyncInstance = new ReturnCompletedAsync();

        [DebuggerNonUserCode]
        internal ReturnCompletedAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit _arg402)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(ReturnCompletedStep.ReturnCompletedInstance);
        }
    }

    /// <summary>
    /// Same bind body as BindStep3. It joins the direct picture update to ReturnCompletedAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindViewerStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindViewerStep(global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation, FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that picks how the picture is loaded, based on the case of FileItem.ifi_ct. Both
    /// branches return an async built with MakeAsync, so no work starts until the caller starts it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ChooseViewerPathStep<f> : global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>>
    {
        public i_file_item FileItem;

        public wnd_file_panel FilePanel;

        public FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer;

        /// <summary>
        /// Passed straight through to wrapper_file_inesistenti and never called by this step
        /// itself.
        /// </summary>
        public FSharpFunc<FSharpList<fileInDbFormat>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles;

        [DebuggerNonUserCode]
        internal ChooseViewerPathStep(i_file_item ifi, wnd_file_panel fp, FSharpFunc<ctInDbFormat, FSharpFunc<FSharpOption<f>, FSharpFunc<DockPanel, FSharpFunc<ScrollViewer, FSharpFunc<FSharpOption<Window>, Unit>>>>> aggiorna_pic_nel_viewer, FSharpFunc<FSharpList<fileInDbFormat>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> showDialogWhichDisplaysAndSolvesShadowFiles)
        {
            this.FileItem = ifi;
            this.FilePanel = fp;
            this.aggiorna_pic_nel_viewer = aggiorna_pic_nel_viewer;
            this.showDialogWhichDisplaysAndSolvesShadowFiles = showDialogWhichDisplaysAndSolvesShadowFiles;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The controller is built before the branch. Only the file-item branch uses it, and
            // the URL and generic branch leaves it unused.
            FSharpFunc<FSharpList<fileInDbFormat>, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> controller = new ShowShadowFilesStep<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer);
            ctInDbFormat ifi_ct = FileItem.ifi_ct;

            ctInDbFormat ctInDbFormat = ifi_ct;
            // Every case other than CtUrl and CtGen takes this branch, and the cast below expects
            // that case to be CtFile. For example, an item whose ifi_ct is CtUrl skips the wrapper
            // and goes straight to the update below.
            if (!(ctInDbFormat is ctInDbFormat.CtUrl) && !(ctInDbFormat is ctInDbFormat.CtGen))
            {
                // The CtFile payload is consed onto an empty list, giving a one-element list. The
                // panel is wrapped in Some, so the wrapper always receives a panel here.
                global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation = mainSplit1.wrapper_file_inesistenti(FSharpOption<wnd_file_panel>.Some(FilePanel), FSharpList<fileInDbFormat>.Cons(((ctInDbFormat.CtFile)(object)ifi_ct).Item, FSharpList<fileInDbFormat>.Empty), controller, showDialogWhichDisplaysAndSolvesShadowFiles);
                // Whatever the wrapper's async produces is dropped, and the chain ends with unit
                // via the shared binder.
                global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder = ReturnSuccessAsync.ReturnSuccessAsyncInstance;
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindFilesStep(computation, binder));
            }

            // URL and generic items bypass the file wrapper and its controller, so no shadow-file
            // dialog function is involved on this path.
            global::Microsoft.FSharp.Control.FSharpAsync<Unit> computation2 = UpdatePicInViewerAsync<f>(FileItem, FilePanel, aggiorna_pic_nel_viewer, null);
            global::Microsoft.FSharp.Core.FSharpFunc<Unit, global::Microsoft.FSharp.Control.FSharpAsync<Unit>> binder2 = ReturnCompletedAsync.ReturnCompletedAsyncInstance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new BindViewerStep(computation2, binder2));
        }
    }

    [global::System.Serializable]
    internal sealed partial class UpdateViewerPictureFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<ctInDbFormat, FSharpOption<TextBlock>, DockPanel, ScrollViewer, FSharpOption<Window>, Unit>
    {
        [DebuggerNonUserCode]
        internal UpdateViewerPictureFunc()
        {
        }

        /// <summary>
        /// Takes all five arguments at once. When a caller applies the arguments one at a time as a
        /// curried function, the optimized-closure base collects them and then calls this overload.
        /// This type fixes f to TextBlock, so an instance can fill the curried
        /// aggiorna_pic_nel_viewer fields of steps built with TextBlock.
        /// </summary>
        public override Unit Invoke(ctInDbFormat ct, FSharpOption<TextBlock> txtToNeverRemoveFromDp, DockPanel dp, ScrollViewer sv, FSharpOption<Window> windowForTitle)
        {
            // Forwards every argument unchanged to comments.aggiorna_pic_nel_viewer and adds no
            // logic of its own.
            comments.aggiorna_pic_nel_viewer(ct, txtToNeverRemoveFromDp, dp, sv, windowForTitle);
            // null is the unit value returned to the caller.
            return null;
        }
    }
}

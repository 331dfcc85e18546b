/*
 * Builds the continuation objects behind several asynchronous workflows in the tagging UI: pasting
 * the tabbles held on the clipboard, showing or hiding a file icon in the add-or-combine window,
 * and attaching or detaching a left-click handler. Each workflow is a chain of FSharpFunc
 * subclasses: MakeAsync or Delay wraps a bind step, and that step feeds its computation's result
 * into a binder that decides what runs next. For paste, PasteAsyncFunc fetches the selected files,
 * then PasteTabblesAsyncFunc either tags those files or drops the clipboard tabbles onto the last
 * tabble in its captured list. For the icon, ApplyFileIconStep awaits Tabbles_decl.disp() before
 * ShowIconFunc writes to the image control, while FallbackIconStep only hides that control.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainRec
{
    internal sealed partial class RefCallFunc : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>>, FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>
    {
        /// <summary>
        /// Returns the curried function (user data, then file list, then tag list, giving an async)
        /// that MiscBeforeDb.callRef produces from the reference cell; what happens when the cell
        /// holds None is left to callRef.
        /// </summary>
        public override FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>> mf)
        {
            return MiscBeforeDb.callRef<FSharpFunc<userData, FSharpFunc<FSharpList<ctInDbFormat>, FSharpFunc<FSharpList<phTag>, FSharpAsync<Unit>>>>>(mf);
        }

        /// <summary>
        /// The class has no fields, so this one shared instance serves every call.
        /// </summary>
        internal static readonly RefCallFunc RefCallInstance = new RefCallFunc();
    }

    [Serializable]
    internal sealed class SuccessAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessAsyncFunc()
        {
        }

        /// <summary>
        /// Completes the activation at once with unit, so an async built from it finishes without
        /// doing any work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly SuccessAsyncFunc SuccessAsyncInstance = new SuccessAsyncFunc();
    }

    [Serializable]
    internal sealed class MakeUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal MakeUnitAsyncFunc()
        {
        }

        /// <summary>
        /// Ignores its unit argument and returns a new async that succeeds immediately, which suits
        /// a binder for a step with nothing left to do.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg97)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessAsyncFunc.SuccessAsyncInstance);
        }

        internal static readonly MakeUnitAsyncFunc MakeUnitAsyncInstance = new MakeUnitAsyncFunc();
    }

    /// <summary>
    /// One bind step: when started, it runs computation in the caller's activation and passes its
    /// unit result to binder, whose async then continues that same activation. BindUnitAsyncFunc,
    /// BindShowIconAsyncFunc and DisposeThenFallbackStep repeat this shape for unit results.
    /// </summary>
    [Serializable]
    internal sealed class BindAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Public and mutable; replacing it after construction changes what the step runs when
        /// started.
        /// </summary>
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncFunc(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Predicate for filtering tabbles: true when Misc.folderTabbleIsParentOfTabble reports
    /// ParentFolder as the parent of the tabble passed in.
    /// </summary>
    [Serializable]
    internal sealed class ParentFolderFilter : FSharpFunc<phTabble, bool>
    {
        /// <summary>
        /// The folder every tested tabble is compared against; set once by the constructor.
        /// </summary>
        public logicalFolderShortcut ParentFolder;

        internal ParentFolderFilter(logicalFolderShortcut ParentFolder)
        {
            this.ParentFolder = ParentFolder;
        }

        public override bool Invoke(phTabble ak2)
        {
            return Misc.folderTabbleIsParentOfTabble(ParentFolder, ak2);
        }
    }

    /// <summary>
    /// Same behaviour as SuccessAsyncFunc: succeeds at once with unit, and is the step
    /// MakeZeroAsyncFunc wraps.
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SuccessUnitAsyncFunc()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly SuccessUnitAsyncFunc SuccessUnitAsyncInstance = new SuccessUnitAsyncFunc();
    }

    [Serializable]
    internal sealed class MakeZeroAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal MakeZeroAsyncFunc()
        {
        }

        /// <summary>
        /// Returns an async that completes immediately with unit, the same result as
        /// DefaultAsyncBuilder.Zero().
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg98)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitAsyncFunc.SuccessUnitAsyncInstance);
        }

        internal static readonly MakeZeroAsyncFunc MakeZeroAsyncInstance = new MakeZeroAsyncFunc();
    }

    /// <summary>
    /// Identical bind step for unit results: computation runs first, then binder receives its unit.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsyncFunc(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class NoActionAsyncFunc2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal NoActionAsyncFunc2()
        {
        }

        /// <summary>
        /// Delegates to Misc.noActionA(); the argument is not used.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsyncFunc2 NoActionAsyncInstance = new NoActionAsyncFunc2();
    }

    /// <summary>
    /// Binder that receives the optional list of selected files and chooses between pasting onto
    /// those files and dropping onto a tabble.
    /// </summary>
    [Serializable]
    internal sealed class PasteTabblesAsyncFunc : FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Target tabbles; when no files are selected, only the last one receives the clipboard
        /// contents.
        /// </summary>
        public FSharpList<phTabble> Tabbles;
        public userData uid;

        internal PasteTabblesAsyncFunc(FSharpList<phTabble> Tabbles, userData uid)
        {
            this.Tabbles = Tabbles;
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpList<ctInDbFormat>> cts)
        {
            // F# represents None as null, so a non-null option means files were selected; the
            // tabbles are then pasted onto those files through PasteOnSelectedFiles, with null as
            // its last argument.
            if (cts != null)
            {
                return mainRec.PasteOnSelectedFiles(this.Tabbles, this.uid, cts, null);
            }
            else
            {
                // An F# list's TailOrNull is null only for the empty list, so this branch means
                // the clipboard holds no tabbles; the user sees an info popup with an empty action
                // list and the workflow ends with unit.
                if (Misc.clipboardTabbles.l.TailOrNull == null)
                {
                    popup.showPopup(Tabbles_decl.sd(Resource1.infoLong), Tabbles_decl.sd(Resource1.clip_empty_2), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else if (Tabbles.TailOrNull == null)
                {
                    // Reached when the clipboard has tabbles but the captured target list is
                    // empty; fail2 is called with the code "t5rd" and, if it returns, the workflow
                    // ends with unit.
                    Tabbles_decl.fail2<Unit>("t5rd");
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    // With Tabbles = [a; b; c], c is the drop target and a and b are not used.
                    phTabble ak = ListUtils.lastElement<phTabble>(Tabbles);
                    Misc.copyOrMove m;
                    // Union tag 1 of the clipboard's cm field maps to move; any other tag becomes
                    // copy.
                    if (Misc.clipboardTabbles.cm.Tag == 1)
                        m = Misc.copyOrMove.CmMove;
                    else
                        m = Misc.copyOrMove.CmCopy;
                    // Runs the same path as dropping the clipboard tabbles onto ak, in the chosen
                    // copy or move mode.
                    FSharpAsync<Unit> element = mainRec.onAksDroppedOnAk(ak, Misc.clipboardTabbles.l, m, uid);
                    FSharpFunc<Unit, FSharpAsync<Unit>> binder = ReturnUnitAsync5.ReturnUnitAsyncInstance;
                    // The drop async is bound to ReturnUnitAsync5's binder, so this branch yields
                    // unit only after the drop has finished.
                    return AsyncPrimitives.MakeAsync<Unit>(new BindAsyncFunc(element, binder));
                }
            }
        }
    }

    /// <summary>
    /// Bind step whose computation yields the optional selected-file list instead of unit; binder
    /// receives that option.
    /// </summary>
    [Serializable]
    internal sealed class BindPasteOptionAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> computation;

        public FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<Unit>> binder;

        internal BindPasteOptionAsyncFunc(FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> computation, FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpList<ctInDbFormat>>>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class PasteAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<phTabble> Tabbles;
        public userData uid;

        internal PasteAsyncFunc(FSharpList<phTabble> Tabbles, userData uid)
        {
            this.Tabbles = Tabbles;
            this.uid = uid;
        }

        /// <summary>
        /// Entry of the paste workflow: Delay means GetSelectedFilesFunc runs only when the
        /// returned async is started, not while Invoke builds it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpOption<FSharpList<ctInDbFormat>>> element = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpList<ctInDbFormat>>>(new GetSelectedFilesFunc(this.uid));
            // A new binder per invocation carries this call's Tabbles and uid into the branch
            // logic of PasteTabblesAsyncFunc.
            FSharpFunc<FSharpOption<FSharpList<ctInDbFormat>>, FSharpAsync<Unit>> binder = new PasteTabblesAsyncFunc(this.Tabbles, this.uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindPasteOptionAsyncFunc(element, binder));
        }
    }

    /// <summary>
    /// Final icon step: assigns the fetched ImageSource and makes imgIconFile visible;
    /// ApplyFileIconStep arranges for it to run only after Tabbles_decl.disp() completes.
    /// </summary>
    [Serializable]
    internal sealed class ShowIconFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;
        public ImageSource IconSource;

        internal ShowIconFunc(wnd_add_or_combine_tabbles wnd, System.Windows.Media.ImageSource IconSource)
        {
            this.wnd = wnd;
            this.IconSource = IconSource;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg101)
        {
            wnd.imgIconFile.Source = this.IconSource;
            wnd.imgIconFile.Visibility = Visibility.Visible;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class BindShowIconAsyncFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindShowIconAsyncFunc(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder for the icon fetch result: only Item1, the image, is used, and the bool in the tuple
    /// is ignored.
    /// </summary>
    [Serializable]
    internal sealed class ApplyFileIconStep : FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        internal ApplyFileIconStep(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Tuple<ImageSource, bool> _arg100)
        {
            System.Windows.Media.ImageSource ic = _arg100.Item1;
            // disp() is awaited first and its unit result is discarded; ShowIconFunc then applies
            // ic to wnd.
            FSharpAsync<Unit> element = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowIconFunc(wnd, ic);
            return AsyncPrimitives.MakeAsync<Unit>(new BindShowIconAsyncFunc(element, binder));
        }
    }

    /// <summary>
    /// Bind step that runs the icon computation and passes its (image, flag) tuple to binder.
    /// </summary>
    [Serializable]
    internal sealed class IconFetchBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<ImageSource, bool>> computation;

        public FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder;

        internal IconFetchBindStep(FSharpAsync<Tuple<ImageSource, bool>> computation, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<ImageSource, bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Other icon outcome: hides imgIconFile without clearing its Source, so an earlier image stays
    /// attached while hidden.
    /// </summary>
    [Serializable]
    internal sealed class FallbackIconStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_add_or_combine_tabbles wnd;

        internal FallbackIconStep(wnd_add_or_combine_tabbles wnd)
        {
            this.wnd = wnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg102)
        {
            // Hidden keeps the control's layout space, unlike Collapsed, so surrounding elements
            // do not move.
            wnd.imgIconFile.Visibility = Visibility.Hidden;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same unit bind shape as BindAsyncFunc; only the computation and binder handed to the
    /// constructor give it meaning.
    /// </summary>
    [Serializable]
    internal sealed class DisposeThenFallbackStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DisposeThenFallbackStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class ShowSubordinateTagsFunc : FSharpFunc<Unit, bool>
    {
        internal ShowSubordinateTagsFunc()
        {
        }

        public override bool Invoke(Unit unitVar0)
        {
            // Reads the global flag on every call instead of capturing it, so later changes to
            // Misc.gShowTagsOfSubordinateUsers are seen.
            return Misc.gShowTagsOfSubordinateUsers;
        }

        internal static readonly ShowSubordinateTagsFunc ShowSubordinateTagsInstance = new ShowSubordinateTagsFunc();
    }

    [Serializable]
    internal sealed class AddMouseDownFunc : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public tabble_text_for_file_item but;

        internal AddMouseDownFunc(tabble_text_for_file_item but)
        {
            this.but = but;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Subscribes the handler and returns unit, which compiled F# represents as null;
            // RemoveMouseDownFunc must receive an equal delegate to detach it.
            but.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RemoveMouseDownFunc : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public tabble_text_for_file_item but;

        internal RemoveMouseDownFunc(tabble_text_for_file_item but)
        {
            this.but = but;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Removal affects only a delegate equal to one added earlier; an unknown delegate
            // leaves the event unchanged.
            but.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }
}

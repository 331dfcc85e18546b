/*
 * Supplies the small F# function values that a quick-dialog flow and its unit-returning async code
 * are built from. The state holder's Invoke runs the async obtained from Tabbles_decl.disp and
 * only then the step that creates the dialog. It passes along the prefill, parent window, file
 * panel, dropdown option, user data and the continuation to run once the user closes the dialog.
 * Tabble entries are paired with a fixed ground-floor origin, tested for the tag set kind and
 * turned into dialog list entries. Enumerator helpers walk a UIElementCollection as UIElements,
 * and trios of success, deferred and bind steps run one async computation and then a continuation.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    internal sealed partial class QuickDialogStateHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Keeps all six values so the dialog-creation step receives them unchanged; the
        /// continuation is curried and takes the result cell, the dialog window, the optional panel
        /// and the user data, in that order.
        /// </summary>
        internal QuickDialogStateHolder(FSharpOption<string> prefill, FSharpOption<Window> parent, FSharpOption<wnd_file_panel> mfp, FSharpFunc<FSharpRef<Misc.quick_dialog_result>, FSharpFunc<wnd_quick_combine, FSharpFunc<FSharpOption<wnd_file_panel>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>> continuationAfterUserClosesDialog, Misc.QuickOpenDisableDropDownMenu disableDropdownMenu, Tabbles_decl.userData uid)
        {
            this.prefill = prefill;
            this.parent = parent;
            this.mfp = mfp;
            this.continuationAfterUserClosesDialog = continuationAfterUserClosesDialog;
            this.disableDropdownMenu = disableDropdownMenu;
            this.uid = uid;
        }

        /// <summary>
        /// Tabbles_decl.disp() is called here only to obtain its async; neither that async nor the
        /// dialog step runs until the returned FSharpAsync is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> createDialog = new QuickDialogCreateStep(prefill, parent, mfp, continuationAfterUserClosesDialog, disableDropdownMenu, uid);
            // The bind runs the dispatch async first and calls createDialog with its unit result
            // only after it succeeds; if the dispatch fails or is cancelled, no dialog is created.
            return AsyncPrimitives.MakeAsync<Unit>(new GenericBindStep(dispatch, createDialog));
        }
    }

    [Serializable]
    internal sealed class PairWithEmptyTabbleState : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>>
    {
        internal PairWithEmptyTabbleState()
        {
        }

        public override Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin> Invoke(Tabbles_decl.logicalTabbleWithInitData ak)
        {
            // Every tabble gets the same origin, Htwa_from_ground_floor with Htwagf_none, and the
            // input value is passed through unchanged as Item1.
            return new Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>(ak, Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none));
        }

        /// <summary>
        /// Stateless, so one shared instance serves every caller.
        /// </summary>
        internal static readonly PairWithEmptyTabbleState Instance = new PairWithEmptyTabbleState();
    }

    [Serializable]
    internal sealed class ChildEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator>
    {
        public UIElementCollection inputSequence;

        internal ChildEnumeratorFactory2(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            // Each call returns a fresh enumerator positioned before the first child, so every
            // walk starts from the beginning.
            return inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class EnumeratorMoveNext3 : FSharpFunc<IEnumerator, bool>
    {
        internal EnumeratorMoveNext3()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            // Returns false once the children are used up, and returns false at once for an empty
            // collection, which ends the walk.
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNext3 Instance = new EnumeratorMoveNext3();
    }

    [Serializable]
    internal sealed class EnumeratorCurrentElement3 : FSharpFunc<IEnumerator, UIElement>
    {
        internal EnumeratorCurrentElement3()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // Current is only valid after MoveNext has returned true; the cast holds because a
            // UIElementCollection contains UIElements.
            return (UIElement)enumerator.Current;
        }

        internal static readonly EnumeratorCurrentElement3 Instance = new EnumeratorCurrentElement3();
    }

    [Serializable]
    internal sealed class SucceedAsyncUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsyncUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation at once with unit (null) and does no other work.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsyncUnit Instance = new SucceedAsyncUnit();
    }

    [Serializable]
    internal sealed class StartSucceedAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal StartSucceedAsyncUnit()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // The success step is shared, but each call wraps it in a new FSharpAsync that, when
            // started, just returns unit.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedAsyncUnit.Instance);
        }

        internal static readonly StartSucceedAsyncUnit Instance = new StartSucceedAsyncUnit();
    }

    [Serializable]
    internal sealed class BindAsyncStep6 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncStep6(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation to completion and passes its unit result to binder, then continues
            // with the async that binder returns; if computation throws or is cancelled, binder is
            // never called.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class SucceedWithUnit3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedWithUnit3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedWithUnit3 Instance = new SucceedWithUnit3();
    }

    [Serializable]
    internal sealed class DeferredSucceedWithUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal DeferredSucceedWithUnit()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Same shape as StartSucceedAsyncUnit: each call yields a new async that succeeds
            // immediately with unit.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedWithUnit3.Instance);
        }

        internal static readonly DeferredSucceedWithUnit Instance = new DeferredSucceedWithUnit();
    }

    [Serializable]
    internal sealed class BindWithComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindWithComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Same sequencing as BindAsyncStep6: binder runs only after computation succeeds.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class SucceedAsyncVoid : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsyncVoid()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsyncVoid Instance = new SucceedAsyncVoid();
    }

    [Serializable]
    internal sealed class DeferredAsyncVoid : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal DeferredAsyncVoid()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Another deferred async that completes immediately with unit.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedAsyncVoid.Instance);
        }

        internal static readonly DeferredAsyncVoid Instance = new DeferredAsyncVoid();
    }

    [Serializable]
    internal sealed class BindAsyncVoid : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncVoid(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation and then binder, as in BindAsyncStep6.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class CreateAttachmentFromTabble : FSharpFunc<Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin>, Misc.AkaEntry>
    {
        internal CreateAttachmentFromTabble()
        {
        }

        public override Misc.AkaEntry Invoke(Tuple<Tabbles_decl.logicalTabbleWithInitData, Tabbles_decl.TabOrigin> tupledArg)
        {
            // Only Item1 is read, so the TabOrigin in Item2 has no effect on the entry; an entry
            // made from a PairWithEmptyTabbleState pair matches one made from any other origin.
            Tabbles_decl.logicalTabbleWithInitData tabbleData = tupledArg.Item1;
            // The entry always targets the dialog canvas, with ListItemOrigin.AkpOther and false
            // as the last argument; only the tabble (ltiLt) and its init data (ltiDat) vary with
            // the input.
            return new Misc.AkaEntry(tabbleData.ltiLt, Tabbles_decl.what_canvas_to_put_tabble_into.Wctpti_dialog, Misc.ListItemOrigin.AkpOther, tabbleData.ltiDat, false);
        }

        internal static readonly CreateAttachmentFromTabble Instance = new CreateAttachmentFromTabble();
    }

    [Serializable]
    internal sealed class SucceedAsyncNoOp : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal SucceedAsyncNoOp()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SucceedAsyncNoOp Instance = new SucceedAsyncNoOp();
    }

    [Serializable]
    internal sealed class DeferredAsyncNoOp : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal DeferredAsyncNoOp()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitArg)
        {
            // Deferred no-op async: each call builds a new async that succeeds with unit.
            return AsyncPrimitives.MakeAsync<Unit>(SucceedAsyncNoOp.Instance);
        }

        internal static readonly DeferredAsyncNoOp Instance = new DeferredAsyncNoOp();
    }

    [Serializable]
    internal sealed class BindAsyncNoOp : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindAsyncNoOp(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Sequencing identical to the other bind steps: computation first, then binder with
            // its unit result.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class QuickDialogClosureState<TPanel> : FSharpFunc<Unit, FSharpAsync<Unit>> where TPanel : wnd_file_panel
    {
        /// <summary>
        /// Ref cell for the dialog outcome; anyone holding the same FSharpRef sees a value written
        /// into it.
        /// </summary>
        public FSharpRef<Misc.quick_dialog_result> result;
        public wnd_quick_combine wnd;
        public FSharpOption<TPanel> mfp;
        public Tabbles_decl.userData uid;

        internal QuickDialogClosureState(FSharpRef<Misc.quick_dialog_result> result, wnd_quick_combine wnd, FSharpOption<TPanel> mfp, Tabbles_decl.userData uid)
        {
            this.result = result;
            this.wnd = wnd;
            this.mfp = mfp;
            this.uid = uid;
        }
    }

    [Serializable]
    internal sealed class ChildEnumeratorSource : FSharpFunc<Unit, IEnumerator>
    {
        public UIElementCollection inputSequence;

        internal ChildEnumeratorSource(UIElementCollection inputSequence)
        {
            this.inputSequence = inputSequence;
        }

        public override IEnumerator Invoke(Unit unitVar)
        {
            // Same as ChildEnumeratorFactory2: a new enumerator over the children on each call.
            return inputSequence.GetEnumerator();
        }
    }

    [Serializable]
    internal sealed class EnumeratorMoveNextCheck : FSharpFunc<IEnumerator, bool>
    {
        internal EnumeratorMoveNextCheck()
        {
        }

        public override bool Invoke(IEnumerator enumerator)
        {
            // False ends the walk, including at once when there are no children.
            return enumerator.MoveNext();
        }

        internal static readonly EnumeratorMoveNextCheck Instance = new EnumeratorMoveNextCheck();
    }

    [Serializable]
    internal sealed class EnumeratorCurrentUIElement : FSharpFunc<IEnumerator, UIElement>
    {
        internal EnumeratorCurrentUIElement()
        {
        }

        public override UIElement Invoke(IEnumerator enumerator)
        {
            // Valid only after a true MoveNext; the cast relies on the collection holding
            // UIElements.
            return (UIElement)enumerator.Current;
        }

        internal static readonly EnumeratorCurrentUIElement Instance = new EnumeratorCurrentUIElement();
    }

    [Serializable]
    internal sealed class IsTagTabbleWithInitData : FSharpFunc<Tabbles_decl.logicalTabbleWithInitData, bool>
    {
        internal IsTagTabbleWithInitData()
        {
        }

        public override bool Invoke(Tabbles_decl.logicalTabbleWithInitData ak)
        {
            Tabbles_decl.phTabble tabble = ak.ltiLt;
            // Both checks must hold: the tabble must be the physical-set case, and the set inside
            // it must carry the PtsTag tag. Any other union case, any other set kind, or a null
            // ltiLt fails the pattern and gives false.
            if (tabble is Tabbles_decl.phTabble.PhysicalSetCase pts && pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsTag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stateless predicate, so a single shared instance is enough.
        /// </summary>
        internal static readonly IsTagTabbleWithInitData Instance = new IsTagTabbleWithInitData();
    }

    [Serializable]
    internal sealed partial class AsyncThunk2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal AsyncThunk2()
        {
        }
    }
}

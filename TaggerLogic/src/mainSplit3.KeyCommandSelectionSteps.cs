/*
 * Builds the small function objects that F# async workflows and sequence operations need around a
 * file panel's selection. The async pieces either chain one step after another through
 * AsyncPrimitives.Bind or produce steps that finish at once with unit. A factory, a MoveNext
 * function and a Current function fit together as the three parts of a loop over a WPF
 * UIElementCollection: the factory yields a fresh enumerator, MoveNext advances it, Current reads
 * and casts the element. Predicates compare file items' ifi_ct values with the panel's
 * selected_cts, and a final action writes the panel's tabble selections into the shared
 * Misc.clipboardTabbles in copy mode.
 */
using System;
using System.Collections.Generic;
using static Tabbles_decl;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using TaggerLibCSharp;
using Microsoft.FSharp.Collections;

public static partial class mainSplit3
    {
    /// <summary>
    /// Async step that runs computation and then the async produced by binder, handing
    /// AsyncPrimitives.Bind the caller's activation context so success, failure and cancellation
    /// flow through that context's continuations; if computation fails, binder is never called.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        /// <summary>
        /// Runs first; its Unit result is the argument later given to binder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Called only after computation succeeds; the async it returns decides the result of the
        /// whole step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            // Bind is given ctxt unchanged, so the chained pair shares the caller's cancellation
            // token and continuations rather than starting a separate workflow.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            }
        }
    /// <summary>
    /// Continuation that ignores its Unit argument and returns whatever Misc.noActionA() gives,
    /// asking for it again on every call rather than caching it.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly NoActionAsyncFactory NoActionInstance = new NoActionAsyncFactory();

        [DebuggerNonUserCode]
        internal NoActionAsyncFactory()
            {
            }
        public override FSharpAsync<Unit> Invoke(Unit a)
            {
            return Misc.noActionA();
            }
        }
    /// <summary>
    /// Produces an enumerator over a captured UIElementCollection each time it is invoked, so every
    /// run of the loop restarts at the first child instead of resuming where an earlier run
    /// stopped.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactoryA : FSharpFunc<Unit, System.Collections.IEnumerator>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.UIElementCollection inputSequence;

        [DebuggerNonUserCode]
        internal UIElementEnumeratorFactoryA(System.Windows.Controls.UIElementCollection inputSequence)
            {
            this.inputSequence = inputSequence;
            }
        public override System.Collections.IEnumerator Invoke(Unit unitVar)
            {
            return inputSequence.GetEnumerator();
            }
        }
    /// <summary>
    /// Advances the enumerator it is given and reports whether an element is available; false once
    /// the last child has been passed, and for an empty collection on the first call.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextA : FSharpFunc<System.Collections.IEnumerator, bool>
        {
        /// <summary>
        /// The position lives inside the enumerator passed in, not in this object, so a single
        /// shared instance can serve loops over any number of collections.
        /// </summary>
        internal static readonly EnumeratorMoveNextA MoveNextFnA = new EnumeratorMoveNextA();

        [DebuggerNonUserCode]
        internal EnumeratorMoveNextA()
            {
            }
        public override bool Invoke(System.Collections.IEnumerator enumerator)
            {
            return enumerator.MoveNext();
            }
        }
    [Serializable]
    internal sealed class EnumeratorCurrentElementA : FSharpFunc<System.Collections.IEnumerator, UIElement>
        {
        internal static readonly EnumeratorCurrentElementA CurrentElementFnA = new EnumeratorCurrentElementA();

        [DebuggerNonUserCode]
        internal EnumeratorCurrentElementA()
            {
            }
        /// <summary>
        /// Must be called only after MoveNext has returned true; the hard cast throws rather than
        /// yielding null if the current item is not a UIElement.
        /// </summary>
        public override UIElement Invoke(System.Collections.IEnumerator enumerator)
            {
            return (UIElement)enumerator.Current;
            }
        }
    /// <summary>
    /// Predicate over ct values: true when the given ct equals the captured item's ifi_ct,
    /// comparing through the Equals overload that takes F#'s generic equality comparer instead of
    /// by reference.
    /// </summary>
    [Serializable]
    internal sealed class ItemCtMatchFirst : FSharpFunc<ctInDbFormat, bool>
        {
        public i_file_item FileItem;

        [DebuggerNonUserCode]
        internal ItemCtMatchFirst(i_file_item fileItem)
            {
            this.FileItem = fileItem;
            }
        public override bool Invoke(ctInDbFormat ct)
            {
            // The captured item's ifi_ct is read on every call, so the item must be non-null and
            // later changes to it are reflected.
            return FileItem.ifi_ct.Equals(ct, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    /// <summary>
    /// Predicate over file items: true when the item's ifi_ct appears among the captured panel's
    /// selected_cts. For an empty selected_cts it is false for every item.
    /// </summary>
    [Serializable]
    internal sealed class FileSelectionExistsFirst : FSharpFunc<i_file_item, bool>
        {
        public wnd_file_panel FilePanel;

        [DebuggerNonUserCode]
        internal FileSelectionExistsFirst(wnd_file_panel filePanel)
            {
            this.FilePanel = filePanel;
            }
        public override bool Invoke(i_file_item ifi1)
            {
            // selected_cts is read at each call, so the current selection is used; a new matcher
            // is built per item, and the scan stops at the first equal ct, e.g. with three
            // selected cts where the second matches, the third is never compared.
            return SeqModule.Exists(new ItemCtMatchFirst(ifi1), this.FilePanel.selected_cts);
            }
        }
    /// <summary>
    /// Opposite direction to ItemCtMatchFirst: the ct is fixed and file items are tested against
    /// it, so it can pick out the items that carry one given ct.
    /// </summary>
    [Serializable]
    internal sealed class ItemCtEqualsFirst : FSharpFunc<i_file_item, bool>
        {
        public ctInDbFormat Format;

        [DebuggerNonUserCode]
        internal ItemCtEqualsFirst(ctInDbFormat ct)
            {
            this.Format = ct;
            }
        public override bool Invoke(i_file_item ifi1)
            {
            return ifi1.ifi_ct.Equals(this.Format, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    /// <summary>
    /// Async body that completes immediately with unit, never suspending and never failing.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessUnitA : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        internal static readonly AsyncSuccessUnitA SuccessUnitFnA = new AsyncSuccessUnitA();

        [DebuggerNonUserCode]
        internal AsyncSuccessUnitA()
            {
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            // Unit's single value is represented as null on the C# side, so null here is the ()
            // result, not a missing value.
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }
    /// <summary>
    /// Binder that ignores its argument and returns an async that succeeds at once; each call wraps
    /// the same shared body in a new FSharpAsync.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactoryA : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        internal static readonly AsyncUnitFactoryA UnitAsyncFactoryA = new AsyncUnitFactoryA();

        [DebuggerNonUserCode]
        internal AsyncUnitFactoryA()
            {
            }
        public override FSharpAsync<Unit> Invoke(Unit _arg40)
            {
            return AsyncPrimitives.MakeAsync(AsyncSuccessUnitA.SuccessUnitFnA);
            }
        }
    /// <summary>
    /// Same chaining as AsyncBindFirst: computation runs first, then the async returned by binder,
    /// all under the given ctxt.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            // If computation throws or is cancelled, Bind routes that to ctxt and binder is
            // skipped.
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            }
        }
    /// <summary>
    /// Same as UIElementEnumeratorFactoryA: a new enumerator over the captured collection on every
    /// invoke.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactoryB : FSharpFunc<Unit, System.Collections.IEnumerator>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.UIElementCollection inputSequence;

        [DebuggerNonUserCode]
        internal UIElementEnumeratorFactoryB(System.Windows.Controls.UIElementCollection inputSequence)
            {
            this.inputSequence = inputSequence;
            }
        public override System.Collections.IEnumerator Invoke(Unit unitVar)
            {
            return inputSequence.GetEnumerator();
            }
        }
    /// <summary>
    /// Advances the supplied enumerator; all position state is inside that enumerator.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextB : FSharpFunc<System.Collections.IEnumerator, bool>
        {
        internal static readonly EnumeratorMoveNextB MoveNextFnB = new EnumeratorMoveNextB();

        [DebuggerNonUserCode]
        internal EnumeratorMoveNextB()
            {
            }
        public override bool Invoke(System.Collections.IEnumerator enumerator)
            {
            return enumerator.MoveNext();
            }
        }
    /// <summary>
    /// Reads the enumerator's current item with a hard cast to UIElement; valid only after MoveNext
    /// returned true.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentElementB : FSharpFunc<System.Collections.IEnumerator, UIElement>
        {
        internal static readonly EnumeratorCurrentElementB CurrentElementFnB = new EnumeratorCurrentElementB();

        [DebuggerNonUserCode]
        internal EnumeratorCurrentElementB()
            {
            }
        public override UIElement Invoke(System.Collections.IEnumerator enumerator)
            {
            return (UIElement)enumerator.Current;
            }
        }
    /// <summary>
    /// Same ct predicate as ItemCtMatchFirst, captured around another file item.
    /// </summary>
    [Serializable]
    internal sealed class ItemCtMatchSecond : FSharpFunc<ctInDbFormat, bool>
        {
        public i_file_item FileItemB;

        [DebuggerNonUserCode]
        internal ItemCtMatchSecond(i_file_item fileItem)
            {
            this.FileItemB = fileItem;
            }
        public override bool Invoke(ctInDbFormat ct)
            {
            return FileItemB.ifi_ct.Equals(ct, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    /// <summary>
    /// Same membership test as FileSelectionExistsFirst: an item passes when its ifi_ct is among
    /// the captured panel's selected_cts at the moment of the call.
    /// </summary>
    [Serializable]
    internal sealed class FileSelectionExistsSecond : FSharpFunc<i_file_item, bool>
        {
        public wnd_file_panel FilePanelB;

        [DebuggerNonUserCode]
        internal FileSelectionExistsSecond(wnd_file_panel filePanel)
            {
            this.FilePanelB = filePanel;
            }
        public override bool Invoke(i_file_item ifi1)
            {
            // A fresh matcher per item keeps each test bound to that item's own ifi_ct.
            return SeqModule.Exists(new ItemCtMatchSecond(ifi1), this.FilePanelB.selected_cts);
            }
        }
    /// <summary>
    /// Fixed-ct predicate over file items, as in ItemCtEqualsFirst.
    /// </summary>
    [Serializable]
    internal sealed class ItemCtEqualsSecond : FSharpFunc<i_file_item, bool>
        {
        public ctInDbFormat FormatB;

        [DebuggerNonUserCode]
        internal ItemCtEqualsSecond(ctInDbFormat ct)
            {
            this.FormatB = ct;
            }
        public override bool Invoke(i_file_item ifi1)
            {
            return ifi1.ifi_ct.Equals(this.FormatB, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    /// <summary>
    /// Async body that finishes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessUnitB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        internal static readonly AsyncSuccessUnitB SuccessUnitFnB = new AsyncSuccessUnitB();

        [DebuggerNonUserCode]
        internal AsyncSuccessUnitB()
            {
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }
    /// <summary>
    /// Binder returning an immediately successful unit async, a new wrapper around one shared body
    /// per call.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactoryB : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        internal static readonly AsyncUnitFactoryB UnitAsyncFactoryB = new AsyncUnitFactoryB();

        [DebuggerNonUserCode]
        internal AsyncUnitFactoryB()
            {
            }
        public override FSharpAsync<Unit> Invoke(Unit _arg41)
            {
            return AsyncPrimitives.MakeAsync(AsyncSuccessUnitB.SuccessUnitFnB);
            }
        }
    /// <summary>
    /// Chains computation and then binder's async under the caller's context, like AsyncBindFirst.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindThird : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindThird(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            }
        }
    /// <summary>
    /// Fresh enumerator over the captured UIElementCollection on every invoke.
    /// </summary>
    [Serializable]
    internal sealed class UIElementEnumeratorFactoryC : FSharpFunc<Unit, System.Collections.IEnumerator>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Windows.Controls.UIElementCollection inputSequence;

        [DebuggerNonUserCode]
        internal UIElementEnumeratorFactoryC(System.Windows.Controls.UIElementCollection inputSequence)
            {
            this.inputSequence = inputSequence;
            }
        public override System.Collections.IEnumerator Invoke(Unit unitVar)
            {
            return inputSequence.GetEnumerator();
            }
        }
    /// <summary>
    /// Advances the enumerator passed to it; false when no further child exists.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNextC : FSharpFunc<System.Collections.IEnumerator, bool>
        {
        internal static readonly EnumeratorMoveNextC MoveNextFnC = new EnumeratorMoveNextC();

        [DebuggerNonUserCode]
        internal EnumeratorMoveNextC()
            {
            }
        public override bool Invoke(System.Collections.IEnumerator enumerator)
            {
            return enumerator.MoveNext();
            }
        }
    /// <summary>
    /// Casts the current item to UIElement; throws if read before the first successful MoveNext or
    /// if the item is not a UIElement.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorCurrentElementC : FSharpFunc<System.Collections.IEnumerator, UIElement>
        {
        internal static readonly EnumeratorCurrentElementC CurrentElementFnC = new EnumeratorCurrentElementC();

        [DebuggerNonUserCode]
        internal EnumeratorCurrentElementC()
            {
            }
        public override UIElement Invoke(System.Collections.IEnumerator enumerator)
            {
            return (UIElement)enumerator.Current;
            }
        }
    /// <summary>
    /// Same predicate shape as ItemCtMatchFirst: captures a file item and tests ct values against
    /// its ifi_ct with the generic equality comparer.
    /// </summary>
    [Serializable]
    internal sealed class ItemCtEqualsThird : FSharpFunc<ctInDbFormat, bool>
        {
        public i_file_item FileItemC;

        [DebuggerNonUserCode]
        internal ItemCtEqualsThird(i_file_item fileItem)
            {
            this.FileItemC = fileItem;
            }
        public override bool Invoke(ctInDbFormat ct)
            {
            return FileItemC.ifi_ct.Equals(ct, LanguagePrimitives.GenericEqualityComparer);
            }
        }
    /// <summary>
    /// Takes a list of files-in-db records labelled files_not_found and hands it to
    /// MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles, returning the async that call
    /// produces so it can be bound into a larger workflow.
    /// </summary>
    [Serializable]
    internal sealed class ShowShadowFilesDialog : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
        {
        internal static readonly ShowShadowFilesDialog ShowShadowDialogFn = new ShowShadowFilesDialog();

        [DebuggerNonUserCode]
        internal ShowShadowFilesDialog()
            {
            }
        public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> files_not_found)
            {
            return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
            }
        }
    /// <summary>
    /// Async body that completes immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessUnitC : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        internal static readonly AsyncSuccessUnitC SuccessUnitFnC = new AsyncSuccessUnitC();

        [DebuggerNonUserCode]
        internal AsyncSuccessUnitC()
            {
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }
    /// <summary>
    /// Binder that returns an async succeeding at once with unit, ignoring its argument.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactoryC : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        internal static readonly AsyncUnitFactoryC UnitAsyncFactoryC = new AsyncUnitFactoryC();

        [DebuggerNonUserCode]
        internal AsyncUnitFactoryC()
            {
            }
        public override FSharpAsync<Unit> Invoke(Unit _arg42)
            {
            return AsyncPrimitives.MakeAsync(AsyncSuccessUnitC.SuccessUnitFnC);
            }
        }
    /// <summary>
    /// Async step that runs computation, then binder's async, forwarding the activation context so
    /// the pair behaves as one step.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFourth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFourth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            }
        }
    /// <summary>
    /// Completes the given context with unit right away.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessUnitD : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        internal static readonly AsyncSuccessUnitD SuccessUnitFnD = new AsyncSuccessUnitD();

        [DebuggerNonUserCode]
        internal AsyncSuccessUnitD()
            {
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }
    /// <summary>
    /// Returns a new async around the shared immediate-unit body on every call.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactoryD : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        internal static readonly AsyncUnitFactoryD UnitAsyncFactoryD = new AsyncUnitFactoryD();

        [DebuggerNonUserCode]
        internal AsyncUnitFactoryD()
            {
            }
        public override FSharpAsync<Unit> Invoke(Unit _arg43)
            {
            return AsyncPrimitives.MakeAsync(AsyncSuccessUnitD.SuccessUnitFnD);
            }
        }
    /// <summary>
    /// Chains computation and binder through AsyncPrimitives.Bind; binder runs only after
    /// computation succeeds.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindFifth : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindFifth(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
            }
        }
    /// <summary>
    /// Converts one tabble selection into an akAndParent built from its sa_ak, the parent of its
    /// sa_ist and that sa_ist's ist_dat.
    /// </summary>
    [Serializable]
    internal sealed class AkAndParentMapper : FSharpFunc<TabbleSelection, akAndParent>
        {
        internal static readonly AkAndParentMapper SaToAkAndParentFn = new AkAndParentMapper();

        [DebuggerNonUserCode]
        internal AkAndParentMapper()
            {
            }
        public override akAndParent Invoke(TabbleSelection sa)
            {
            // Reads through sa_ist twice, so every selection passed in must have a non-null
            // sa_ist.
            return new akAndParent(sa.sa_ak, sa.sa_ist.istParent, sa.sa_ist.ist_dat);
            }
        }
    /// <summary>
    /// Action that copies the captured panel's current tabble selections onto the shared clipboard
    /// and marks the clipboard as a copy.
    /// </summary>
    [Serializable]
    internal sealed class ClipboardCopyAction : FSharpFunc<Unit, Unit>
        {
        public wnd_file_panel FilePanel;

        [DebuggerNonUserCode]
        internal ClipboardCopyAction(wnd_file_panel filePanel)
            {
            this.FilePanel = filePanel;
            }
        public override Unit Invoke(Unit unitVar0)
            {
            // Map keeps the order of sas and builds a new immutable list, so the clipboard holds
            // the selection as it is now; reassigning sas later does not change it. An empty sas
            // gives an empty list.
            FSharpList<akAndParent> tabbles = ListModule.Map(AkAndParentMapper.SaToAkAndParentFn, this.FilePanel.sas);
            // Misc.clipboardTabbles is static state shared by every panel, so this replaces
            // whatever any earlier copy stored.
            Misc.clipboardTabbles.l = tabbles;
            // The stored list and this mode together describe the pending paste; setting the
            // ComCopy case marks it as a copy even when the list is empty.
            Misc.clipboardTabbles.cm = Misc.clipboardTabbles.copyOrMove.ComCopy;
            // Unit result, represented as null.
            return null;
            }
        }
    } 

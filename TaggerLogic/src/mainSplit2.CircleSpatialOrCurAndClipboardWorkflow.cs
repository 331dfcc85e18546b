/*
 * Holds small value types and function objects for the tagging UI: a circle record of center and
 * radius, a two-case spatial_or_cur choice, a clipboard copy-or-move workflow, enumerator helpers
 * over WPF collections, a tab filter and adapters that attach and detach a wizard window's Closed
 * handler. The clipboard workflow builds an asynchronous pipeline in which a loop over the
 * selected items fills a shared StringCollection, after which a delayed step receives that same
 * collection with a DataObject and a stream. The enumerator helpers come in factory, MoveNext and
 * Current groups: the factory yields a fresh enumerator, then MoveNext and Current are applied to
 * it in turn. The record and union types supply structural equality and hashing, and the union
 * also orders its values by case tag.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2 {
  /// <summary>
  /// Record pairing a center Point with a radius, read through ci_center and ci_radius; equality
  /// and hashing cover both fields, so two circles built from equal values compare equal and hash
  /// alike.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class circle : IEquatable<circle>, IStructuralEquatable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Point center;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double radius;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Point ci_center {
      [DebuggerNonUserCode]
      get {
        return this.center;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public double ci_radius {
      [DebuggerNonUserCode]
      get {
        return this.radius;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(circle))]
    public circle(Point ci_center, double ci_radius) {
      this.center = ci_center;
      this.radius = ci_radius;
    }

    /// <summary>
    /// Formats with the F# %+A structured printer, so the text shows both field names and values.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<circle, string>>(
      new PrintfFormat<FSharpFunc<circle, string>, Unit, string, string, circle>("%+A")).Invoke(
      this);
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        // The radius hash is taken first and folded into the center hash with shifts by 6 and 2,
        // so the result depends on field order; with num starting at 0 this first step reduces to
        // the constant plus the radius hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.radius) + ((num << 6) + (num >> 2)));
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.center) + ((num << 6) + (num >> 2)));
      }
      return 0;
    }

    public override sealed int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The center goes through the supplied comparer but the radius through plain ==, so on this
    /// path a NaN radius never equals another NaN radius.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        circle circle = obj as circle;
        if (circle != null)
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.center, circle.center)
          ? this.radius == circle.radius
          : false;
        return false;
      }
      return obj == null;
    }

    public bool Equals(circle obj) {
      if (this != null) {
        if (obj != null) {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.center, obj.center)) {
            double num = this.radius;
            double num1 = obj.radius;
            // Equal radii give true; otherwise, when this radius is NaN (num != num), the result
            // is true only if the other radius is NaN too, e.g. NaN vs NaN gives true while NaN vs
            // 1.0 and 2.0 vs 3.0 give false.
            return num == num1 ? true : num != num ? num1 != num1 : false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// A null or non-circle argument yields false rather than throwing.
    /// </summary>
    public override sealed bool Equals(object obj) {
      circle circle = obj as circle;
      if (circle != null)
        return this.Equals(circle);
      return false;
    }
  }

  /// <summary>
  /// Two-case choice with no payload; each case has one shared instance, so every value of a case
  /// is the same object and the tag alone decides equality, hashing and order.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class spatial_or_cur : IEquatable<spatial_or_cur>, IStructuralEquatable, IComparable<spatial_or_cur>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly spatial_or_cur _unique_Soc_spatial = new spatial_or_cur(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly spatial_or_cur _unique_SocCur = new spatial_or_cur(1);

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(spatial_or_cur))]
    [DebuggerNonUserCode]
    internal spatial_or_cur(int _tag) {
      this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static spatial_or_cur Soc_spatial {
      [CompilationMapping(SourceConstructFlags.UnionCase,
      0)]
      get {
        return _unique_Soc_spatial;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSoc_spatial {
      [DebuggerNonUserCode]
      get {
        return Tag == 0;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static spatial_or_cur SocCur {
      [CompilationMapping(SourceConstructFlags.UnionCase,
      1)]
      get {
        return _unique_SocCur;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSocCur {
      [DebuggerNonUserCode]
      get {
        return Tag == 1;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return _tag;
      }
    }

    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<spatial_or_cur, string>>(
      new PrintfFormat<FSharpFunc<spatial_or_cur, string>, Unit, string, string, string>("%+0.8A")).Invoke(
      this);
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<spatial_or_cur, string>>(
      new PrintfFormat<FSharpFunc<spatial_or_cur, string>, Unit, string, string, spatial_or_cur>("%+A")).Invoke(
      this);
    }

    /// <summary>
    /// Orders by tag, so Soc_spatial sorts before SocCur: comparing them gives 0 - 1 = -1, the
    /// reverse gives 1, and a null argument sorts below any case.
    /// </summary>
    public int CompareTo(spatial_or_cur obj) {
      if (this != null) {
        if (obj != null) {
          int num = this._tag;
          int num1 = obj._tag;
          return num == num1 ? 0 : num - num1;
        }
        return 1;
      }
      return obj == null ? 0 : -1;
    }

    public int CompareTo(object obj) {
      // The cast throws InvalidCastException when obj is another type; a null obj passes the cast
      // and compares below this.
      return this.CompareTo((spatial_or_cur)obj);
    }

    /// <summary>
    /// The comparer is not consulted, since ordering needs only the tags.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      spatial_or_cur spatial_or_cur = (spatial_or_cur)obj;
      if (this != null) {
        if ((spatial_or_cur)obj != null) {
          int num = this._tag;
          int item = spatial_or_cur._tag;
          return num == item ? 0 : num - item;
        }
        return 1;
      }
      return (spatial_or_cur)obj == null ? 0 : -1;
    }

    public int GetHashCode(IEqualityComparer comp) {
      // The hash is the tag itself, 0 or 1, consistent with tag-only equality.
      if (this != null)
        return this._tag;
      return 0;
    }

    public override sealed int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        spatial_or_cur spatial_or_cur = obj as spatial_or_cur;
        if (spatial_or_cur != null) {
          int num = this._tag;
          int num1 = spatial_or_cur._tag;
          return num == num1;
        }
        return false;
      }
      return obj == null;
    }

    public bool Equals(spatial_or_cur obj) {
      if (this != null) {
        if (obj != null) {
          int num = this._tag;
          int num1 = obj._tag;
          return num == num1;
        }
        return false;
      }
      return obj == null;
    }

    public override sealed bool Equals(object obj) {
      spatial_or_cur spatial_or_cur = obj as spatial_or_cur;
      if (spatial_or_cur != null)
        return this.Equals(spatial_or_cur);
      return false;
    }
  }

  internal sealed partial class ParallelComputationPair : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    /// <summary>
    /// Runs computation1 and continues with part2 once it completes, so the two steps execute in
    /// that order inside the given activation context.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  /// <summary>
  /// Captures the selected items and whether the operation is a move or a copy, and builds an async
  /// that puts their files on the clipboard.
  /// </summary>
  [Serializable]
  internal sealed class ClipboardCopyWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpList<ctInDbFormat> CtItems;

    public bool move;

    [DebuggerNonUserCode]
    internal ClipboardCopyWorkflow(FSharpList<ctInDbFormat> cts, bool move) {
      this.CtItems = cts;
      this.move = move;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      byte[] dstEffect;
      // The four-byte buffer depends only on the move flag and is handed to the clipboard step
      // wrapped in a MemoryStream.
      if (move)
        dstEffect = new byte[] { 2, 0, 0, 0 };
      else
        dstEffect = new byte[] { 5, 0, 0, 0 };
      MemoryStream memoryStream = new MemoryStream(dstEffect);
      // Each item goes through FileOnlySelector into an option of fileInDbFormat before selsom is
      // applied.
      FSharpList<FSharpOption<fileInDbFormat>> fileInDbReps = ListModule.Map<ctInDbFormat,
      FSharpOption<fileInDbFormat>>(mainSplit2.FileOnlySelector.Instance, this.CtItems);
      // TailOrNull is null only for the empty F# list, so this branch runs when selsom yields no
      // entries; an error popup is shown and an async that does nothing is returned, leaving the
      // clipboard untouched.
      if (selsom<fileInDbFormat>(fileInDbReps).TailOrNull == null) {
        popup.showPopup3(sd(Resource1.error), sd(Resource1.cannotMoveUrls_2w), FSharpList<Tuple<string,
        FSharpAsync<Unit>>>.Empty, popupKind.PkNormal, Misc.popupColor.PopupColorError,
        null, FSharpList<phTag>.Empty, mainSplit2.NoOpAsyncUnitA.Instance);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      DataObject dataObject = new DataObject();
      StringCollection stringCollection = new StringCollection();
      // This only describes the loop over CtItems; CollectFilePaths holds the same
      // stringCollection that is later passed to CopyFilesToClipboard, which is why the loop must
      // run first.
      FSharpAsync<Unit> sOpForDeleteOrMove =
      ExtraTopLevelOperators.DefaultAsyncBuilder.For<ctInDbFormat>(CtItems,
      new CollectFilePaths(stringCollection));
      // Delay defers building the clipboard step until the async runs, which is after the loop has
      // completed.
      FSharpAsync<Unit> actionPerCt = ExtraTopLevelOperators.DefaultAsyncBuilder
      .Delay<Unit>(new CopyFilesToClipboard(CtItems, memoryStream, dataObject, stringCollection));
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new SecondComputation(actionPerCt);
      // The result runs the path loop first and the clipboard step second; nothing happens until
      // the caller starts the returned async.
      return AsyncPrimitives.MakeAsync<Unit>(new ParallelComputationPair(sOpForDeleteOrMove, part2));
    }
  }

  /// <summary>
  /// Each Invoke asks the UIElementCollection for a new enumerator, so a sequence built on it
  /// restarts from the first element every time it is enumerated.
  /// </summary>
  [Serializable]
  internal sealed class UIElementEnumeratorFactory : FSharpFunc<Unit, IEnumerator> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public UIElementCollection inputSequence;

    [DebuggerNonUserCode]
    internal UIElementEnumeratorFactory(UIElementCollection inputSequence) {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar) {
      return this.inputSequence.GetEnumerator();
    }
  }

  [Serializable]
  internal sealed class UIElementMoveNext : FSharpFunc<IEnumerator, bool> {
    [DebuggerNonUserCode]
    internal UIElementMoveNext() {
    }

    public override bool Invoke(IEnumerator enumerator) {
      return enumerator.MoveNext();
    }

    internal static readonly UIElementMoveNext Instance = new UIElementMoveNext();
  }

  [Serializable]
  internal sealed class UIElementCurrent : FSharpFunc<IEnumerator, UIElement> {
    [DebuggerNonUserCode]
    internal UIElementCurrent() {
    }

    /// <summary>
    /// Each item is cast to UIElement; an item of another type throws InvalidCastException.
    /// </summary>
    public override UIElement Invoke(IEnumerator enumerator) {
      return (UIElement)enumerator.Current;
    }

    internal static readonly UIElementCurrent Instance = new UIElementCurrent();
  }

  /// <summary>
  /// Same role as the UIElement factory but over any non-generic IEnumerable, yielding items as
  /// plain objects through EnumeratorCurrent2.
  /// </summary>
  [Serializable]
  internal sealed class EnumerableEnumeratorFactory2 : FSharpFunc<Unit, IEnumerator> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable inputSequence;

    [DebuggerNonUserCode]
    internal EnumerableEnumeratorFactory2(IEnumerable inputSequence) {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar) {
      return this.inputSequence.GetEnumerator();
    }
  }

  [Serializable]
  internal sealed class EnumerableMoveNext : FSharpFunc<IEnumerator, bool> {
    [DebuggerNonUserCode]
    internal EnumerableMoveNext() {
    }

    public override bool Invoke(IEnumerator enumerator) {
      return enumerator.MoveNext();
    }

    internal static readonly EnumerableMoveNext Instance = new EnumerableMoveNext();
  }

  [Serializable]
  internal sealed class EnumeratorCurrent2 : FSharpFunc<IEnumerator, object> {
    [DebuggerNonUserCode]
    internal EnumeratorCurrent2() {
    }

    public override object Invoke(IEnumerator enumerator) {
      return enumerator.Current;
    }

    internal static readonly EnumeratorCurrent2 Instance = new EnumeratorCurrent2();
  }

  /// <summary>
  /// Another non-generic IEnumerable factory, used with SourceMoveNext and SourceCurrent.
  /// </summary>
  [Serializable]
  internal sealed class SourceEnumeratorFactory : FSharpFunc<Unit, IEnumerator> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable inputSequence;

    [DebuggerNonUserCode]
    internal SourceEnumeratorFactory(IEnumerable inputSequence) {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar) {
      return this.inputSequence.GetEnumerator();
    }
  }

  [Serializable]
  internal sealed class SourceMoveNext : FSharpFunc<IEnumerator, bool> {
    [DebuggerNonUserCode]
    internal SourceMoveNext() {
    }

    public override bool Invoke(IEnumerator enumerator) {
      return enumerator.MoveNext();
    }

    internal static readonly SourceMoveNext Instance = new SourceMoveNext();
  }

  [Serializable]
  internal sealed class SourceCurrent : FSharpFunc<IEnumerator, object> {
    [DebuggerNonUserCode]
    internal SourceCurrent() {
    }

    public override object Invoke(IEnumerator enumerator) {
      return enumerator.Current;
    }

    internal static readonly SourceCurrent Instance = new SourceCurrent();
  }

  [Serializable]
  internal sealed class ItemCollectionEnumeratorFactory : FSharpFunc<Unit, IEnumerator> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ItemCollection inputSequence;

    [DebuggerNonUserCode]
    internal ItemCollectionEnumeratorFactory(ItemCollection inputSequence) {
      this.inputSequence = inputSequence;
    }

    public override IEnumerator Invoke(Unit unitVar) {
      // ItemCollection is cast to IEnumerable so the non-generic enumerator is used, matching the
      // IEnumerator expected by ItemsMoveNext and ItemsCurrent.
      return ((IEnumerable)this.inputSequence).GetEnumerator();
    }
  }

  [Serializable]
  internal sealed class ItemsMoveNext : FSharpFunc<IEnumerator, bool> {
    [DebuggerNonUserCode]
    internal ItemsMoveNext() {
    }

    public override bool Invoke(IEnumerator enumerator) {
      return enumerator.MoveNext();
    }

    internal static readonly ItemsMoveNext Instance = new ItemsMoveNext();
  }

  [Serializable]
  internal sealed class ItemsCurrent : FSharpFunc<IEnumerator, object> {
    [DebuggerNonUserCode]
    internal ItemsCurrent() {
    }

    public override object Invoke(IEnumerator enumerator) {
      return enumerator.Current;
    }

    internal static readonly ItemsCurrent Instance = new ItemsCurrent();
  }

  [Serializable]
  internal sealed class ExcludePtwTabbles : FSharpFunc<activeTabbleAndData, bool> {
    [DebuggerNonUserCode]
    internal ExcludePtwTabbles() {
    }

    /// <summary>
    /// True when the tabble's current tab is any case other than PhysicalWhereCase, so as a filter
    /// predicate it drops exactly those whose current tab is that case.
    /// </summary>
    public override bool Invoke(activeTabbleAndData at) {
      return at.atdAt.CurrentTab is phTabble.PhysicalWhereCase == false;
    }

    internal static readonly ExcludePtwTabbles Instance = new ExcludePtwTabbles();
  }

  /// <summary>
  /// Subscribes a handler to the wizard window's Closed event; returning null supplies the F# unit
  /// value.
  /// </summary>
  [Serializable]
  internal sealed class AddClosedHandler : FSharpFunc<EventHandler, Unit> {
    public wndWizard2 wndFirstTimeW;

    [DebuggerNonUserCode]
    internal AddClosedHandler(wndWizard2 wndFirstTimeW) {
      this.wndFirstTimeW = wndFirstTimeW;
    }

    public override Unit Invoke(EventHandler eventDelegate) {
      this.wndFirstTimeW.Closed += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Unsubscribes from Closed; removal only takes effect for a delegate equal to one added earlier,
  /// so the caller must pass back the same EventHandler instance it subscribed.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClosedHandler : FSharpFunc<EventHandler, Unit> {
    public wndWizard2 wndFirstTimeW;

    [DebuggerNonUserCode]
    internal RemoveClosedHandler(wndWizard2 wndFirstTimeW) {
      this.wndFirstTimeW = wndFirstTimeW;
    }

    public override Unit Invoke(EventHandler eventDelegate) {
      this.wndFirstTimeW.Closed -= eventDelegate;
      return null;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ClosedCallbackAdapter {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

    public ClosedCallbackAdapter(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, EventArgs delegateArg1) {
      // InvokeFast applies both curried arguments in one call instead of building the intermediate
      // function.
      FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  [Serializable]
  internal sealed class ClosedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> {
    [DebuggerNonUserCode]
    internal ClosedHandlerFactory() {
    }

    /// <summary>
    /// Each call wraps the callback in a new adapter, so two calls with the same callback give
    /// delegates with different targets that do not compare equal and cannot remove each other.
    /// </summary>
    public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
      return new EventHandler(new ClosedCallbackAdapter(callback).Invoke);
    }

    internal static readonly ClosedHandlerFactory Instance = new ClosedHandlerFactory();
  }
}

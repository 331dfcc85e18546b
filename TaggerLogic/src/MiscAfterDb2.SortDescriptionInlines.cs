/*
 * Builds lists of WPF Inline elements that spell out a rule as labelled text, and tests phTabble
 * values by their case. PrefixedInlinesAsync, AggregateInlinesAsync and AggregateInlinesAltAsync
 * take inline lists. They put a label Run in front and the shared sort_string list at the end, and
 * return an async that completes at once with the result. The Bind and Rebind classes join a
 * computation to such a binder through AsyncPrimitives.Bind, so the binder runs only after the
 * computation's result is ready. The predicate classes hold no state and each exposes one static
 * instance. IsUrlAtom and IsNotUrlAtom form a complementary pair, as do IsPtwFolderExtension and
 * IsNotPtwFolderExtension.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb2 {
  
  internal partial class AsyncInlineBind : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    /// <summary>
    /// The async that runs first; its list of inlines becomes the argument passed to binder.
    /// </summary>
    public FSharpAsync<FSharpList<Inline>> computation;
    /// <summary>
    /// Turns the computation's list into the next async, whose result becomes the result of this
    /// activation.
    /// </summary>
    public FSharpFunc<FSharpList<Inline>,FSharpAsync<FSharpList<Inline>>> binder;
    [DebuggerNonUserCode()]
    internal AsyncInlineBind(FSharpAsync<FSharpList<Inline>> computation, FSharpFunc<FSharpList<Inline>,FSharpAsync<FSharpList<Inline>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    /// <summary>
    /// Bind starts computation under ctxt and, when it succeeds, calls binder with the list and
    /// goes on with the async that binder returns. If computation fails or is cancelled, binder is
    /// never called.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncPrimitives.Bind<FSharpList<Inline>,FSharpList<Inline>>(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// When invoked, completes the activation with the stored list without waiting; wrapped by
  /// MakeAsync it gives an async that returns value as soon as it starts.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineSuccess : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
    
    [DebuggerNonUserCode()]
    internal AsyncInlineSuccess(FSharpList<Inline> value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncActivation<FSharpList<Inline>>.Success(ctxt, this.value);
    }
  }
  
  /// <summary>
  /// Behaves exactly like AsyncInlineSuccess; PrefixedInlinesAsync wraps its result in this type.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineSuccessCopy : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
    
    [DebuggerNonUserCode()]
    internal AsyncInlineSuccessCopy(FSharpList<Inline> value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncActivation<FSharpList<Inline>>.Success(ctxt, this.value);
    }
  }
  
  /// <summary>
  /// Binder that turns one inline list into a labelled description followed by the sort text.
  /// </summary>
  [Serializable()]
  internal class PrefixedInlinesAsync : FSharpFunc<FSharpList<Inline>,FSharpAsync<FSharpList<Inline>>> {
    /// <summary>
    /// Appended after every result; op_Append copies only its left list, so this same list object
    /// ends up as the tail of each result.
    /// </summary>
    public FSharpList<Inline> sort_string;
    
    [DebuggerNonUserCode()]
    internal PrefixedInlinesAsync(FSharpList<Inline> sort_string) {
      this.sort_string = sort_string;
    }
    
    public override FSharpAsync<FSharpList<Inline>> Invoke(FSharpList<Inline> inl) {
      // A one-element list holding the label Run; the trailing space keeps the label from touching
      // the first inline that follows.
      FSharpList<Inline> contents = FSharpList<Inline>.Cons(new Run(Tabbles_decl.sd(TaggerLibCSharp.Resource1.String3) + " "), FSharpList<Inline>.Empty);
      // Order is label, then inl, then sort_string; for example label [L], inl [a; b] and
      // sort_string [s] give [L; a; b; s].
      FSharpList<Inline> conts = Operators.op_Append<Inline>(contents, Operators.op_Append<Inline>(inl, this.sort_string));
      // No async work is left, so the result is wrapped in an activation that succeeds at once.
      return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineSuccessCopy(conts));
    }
  }
  
  /// <summary>
  /// Same Bind wrapper as AsyncInlineBind, for the same inline-list types.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineRebind : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<Inline>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<Inline>,FSharpAsync<FSharpList<Inline>>> binder;
    [DebuggerNonUserCode()]
    internal AsyncInlineRebind(FSharpAsync<FSharpList<Inline>> computation, FSharpFunc<FSharpList<Inline>,FSharpAsync<FSharpList<Inline>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncPrimitives.Bind<FSharpList<Inline>,FSharpList<Inline>>(ctxt, this.computation, this.binder);
    }
  }
  
  /// <summary>
  /// Completes the activation immediately with the stored list, as AsyncInlineSuccess does.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineResult : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
    
    [DebuggerNonUserCode()]
    internal AsyncInlineResult(FSharpList<Inline> value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncActivation<FSharpList<Inline>>.Success(ctxt, this.value);
    }
  }
  
  [Serializable()]
  internal class IsTaggedAtom : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsTaggedAtom() {
    }
    
    /// <summary>
    /// True only for a Pts whose case is PtsIsTagged.
    /// </summary>
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      // IsSet is checked before the cast because casting any other case to PhysicalSetCase would
      // throw.
      if (tabble.IsSet) {
        Tabbles_decl.phTabble.PhysicalSetCase pts = ((Tabbles_decl.phTabble.PhysicalSetCase)tabble);
        // Compared with the literal 3, not a named tag; IsTaggedAtomCopy uses the same literal, so
        // both must be changed together.
        if ((pts.Item.Tag == 3)) {
          return true;
        }
      }
      // Values that are not Pts, and Pts of any other case, give false.
      return false;
    }
    
    /// <summary>
    /// One stateless instance is enough, since Invoke reads only its argument.
    /// </summary>
    internal static readonly IsTaggedAtom TaggedAtomFilter = new IsTaggedAtom();
  }
  
  /// <summary>
  /// Runs the same test as IsTaggedAtom, so it gives the same answer for every input.
  /// </summary>
  [Serializable()]
  internal class IsTaggedAtomCopy : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsTaggedAtomCopy() {
    }
    
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      if (tabble.IsSet) {
        Tabbles_decl.phTabble.PhysicalSetCase pts = ((Tabbles_decl.phTabble.PhysicalSetCase)tabble);
        if ((pts.Item.Tag == 3)) {
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Shared stateless instance of the copy predicate.
    /// </summary>
    internal static readonly IsTaggedAtomCopy TaggedAtomFilterCopy = new IsTaggedAtomCopy();
  }
  
  [Serializable()]
  internal class IsUrlAtom : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsUrlAtom() {
    }
    
    /// <summary>
    /// True only for a Pts whose case is PtsIsUrl.
    /// </summary>
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      if (tabble.IsSet) {
        Tabbles_decl.phTabble.PhysicalSetCase pts = ((Tabbles_decl.phTabble.PhysicalSetCase)tabble);
        // Uses the named tag constant, so it follows the case even if the tag numbers change.
        if ((pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsIsUrl)) {
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Shared stateless instance of the URL predicate.
    /// </summary>
    internal static readonly IsUrlAtom UrlAtomFilter = new IsUrlAtom();
  }
  
  [Serializable()]
  internal class IsPtwFolderExtension : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsPtwFolderExtension() {
    }
    
    /// <summary>
    /// True only for a Ptw whose case is PtwExtensionIs and whose item IsLftFolder. Every other shape gives
    /// false.
    /// </summary>
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      // IsFilter guards the cast to PhysicalWhereCase in the same way that IsSet guards the Pts
      // cast.
      if (tabble.IsFilter) {
        Tabbles_decl.phTabble.PhysicalWhereCase ptw = ((Tabbles_decl.phTabble.PhysicalWhereCase)tabble);
        if ((ptw.Item.Tag == Tabbles_decl.physicalTabbleWhere.Tags.PtwExtensionIs)) {
          // This cast is valid only because PtwExtensionIs was checked just above. Reordering these tests
          // would make it throw for other cases.
          Tabbles_decl.physicalTabbleWhere.PtwExtensionIs ext = ((Tabbles_decl.physicalTabbleWhere.PtwExtensionIs)(ptw.Item));
          // Example: a Ptw of case PtwExtensionIs whose item has IsLftFolder true returns true;
          // the same case with a non-folder item falls through to false.
          if (ext.Item.IsLftFolder) {
            return true;
          }
        }
      }
      return false;
    }
    
    /// <summary>
    /// Shared stateless instance of the folder-extension predicate.
    /// </summary>
    internal static readonly IsPtwFolderExtension PtwFolderFilter = new IsPtwFolderExtension();
  }
  
  /// <summary>
  /// A two-argument closure; because it derives from OptimizedClosures it is also a curried
  /// FSharpFunc, the type that the concatWithAnd fields expect.
  /// </summary>
  [Serializable()]
  internal class JoinInlinesWithAnd : OptimizedClosures.FSharpFunc<FSharpList<Inline>,FSharpList<Inline>,FSharpList<Inline>> {
    /// <summary>
    /// Inserted exactly as given: no spaces are added around it, so any spacing has to be part of
    /// the string.
    /// </summary>
    public string strAnd;
    
    [DebuggerNonUserCode()]
    internal JoinInlinesWithAnd(string strAnd) {
      this.strAnd = strAnd;
    }
    
    public override FSharpList<Inline> Invoke(FSharpList<Inline> l1, FSharpList<Inline> l2) {
      // A new Run is built on every call, so each join gets its own separator element instead of
      // sharing one.
      FSharpList<Inline> and2 = FSharpList<Inline>.Cons(new Run(this.strAnd), FSharpList<Inline>.Empty);
      // Example: l1 [a] and l2 [b] give [a; Run strAnd; b]; l1 is copied and l2 becomes the shared
      // tail.
      return Operators.op_Append<Inline>(l1, Operators.op_Append<Inline>(and2, l2));
    }
  }
  
  [Serializable()]
  internal class IsNotUrlAtom : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsNotUrlAtom() {
    }
    
    /// <summary>
    /// Exact complement of IsUrlAtom. Values that are not Pts always pass. Used together, the two
    /// split a list with no overlap and no gaps.
    /// </summary>
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      // Same guarded cast as in IsUrlAtom, with the results inverted.
      if (tabble.IsSet) {
        Tabbles_decl.phTabble.PhysicalSetCase pts = ((Tabbles_decl.phTabble.PhysicalSetCase)tabble);
        if ((pts.Item.Tag == Tabbles_decl.physicalTabbleSet.Tags.PtsIsUrl)) {
          return false;
        }
      }
      // Any value that is not Pts, and Pts of any non-URL case, passes.
      return true;
    }
    
    /// <summary>
    /// Shared stateless instance of the non-URL predicate.
    /// </summary>
    internal static readonly IsNotUrlAtom NotUrlAtomFilter = new IsNotUrlAtom();
  }
  
  /// <summary>
  /// Completes the activation at once with the stored list; AggregateInlinesAsync wraps its result
  /// in this type.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineValue : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
    
    [DebuggerNonUserCode()]
    internal AsyncInlineValue(FSharpList<Inline> value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncActivation<FSharpList<Inline>>.Success(ctxt, this.value);
    }
  }
  
  /// <summary>
  /// Binder that merges a list of inline lists into one labelled description followed by the sort
  /// text.
  /// </summary>
  [Serializable()]
  internal class AggregateInlinesAsync : FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> {
    public FSharpList<Inline> sort_string;
    /// <summary>
    /// Curried joiner that ListUtils.aggrega applies to the inner lists; a JoinInlinesWithAnd
    /// instance fits this type.
    /// </summary>
    public FSharpFunc<FSharpList<Inline>,FSharpFunc<FSharpList<Inline>,FSharpList<Inline>>> concatWithAnd;
    
    [DebuggerNonUserCode()]
    internal AggregateInlinesAsync(FSharpList<Inline> sort_string, FSharpFunc<FSharpList<Inline>,FSharpFunc<FSharpList<Inline>,FSharpList<Inline>>> concatWithAnd) {
      this.sort_string = sort_string;
      this.concatWithAnd = concatWithAnd;
    }
    
    public override FSharpAsync<FSharpList<Inline>> Invoke(FSharpList<FSharpList<Inline>> inlines) {
      // Combines the inner lists through concatWithAnd; what an empty outer list produces depends
      // on aggrega.
      FSharpList<Inline> l_block_and_words = ListUtils.aggrega<FSharpList<Inline>>(this.concatWithAnd, inlines);
      // Label Run built from String18, with a space after it so the label stays apart from the
      // combined inlines.
      FSharpList<Inline> block_and_words = FSharpList<Inline>.Cons(new Run(Tabbles_decl.sd(TaggerLibCSharp.Resource1.String18) + " "), FSharpList<Inline>.Empty);
      // Result order is label, then the combined inlines, then sort_string; only the first two
      // lists are copied.
      FSharpList<Inline> ccc = Operators.op_Append<Inline>(block_and_words, Operators.op_Append<Inline>(l_block_and_words, this.sort_string));
      // The description is already complete, so the async succeeds at once with ccc.
      return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineValue(ccc));
    }
  }
  
  /// <summary>
  /// Bind wrapper whose computation yields a list of inline lists, for use with the aggregating
  /// binders.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineListsBind : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<FSharpList<Inline>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> binder;
    [DebuggerNonUserCode()]
    internal AsyncInlineListsBind(FSharpAsync<FSharpList<FSharpList<Inline>>> computation, FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      // The first type argument is the final result type and the second is the type the
      // computation produces.
      return AsyncPrimitives.Bind<FSharpList<Inline>,FSharpList<FSharpList<Inline>>>(ctxt, this.computation, this.binder);
    }
  }
  
  [Serializable()]
  internal class IsNotPtwFolderExtension : FSharpFunc<Tabbles_decl.phTabble,bool> {
    
    [DebuggerNonUserCode()]
    internal IsNotPtwFolderExtension() {
    }
    
    /// <summary>
    /// Exact complement of IsPtwFolderExtension. Anything other than a Ptw whose case is PtwExtensionIs with
    /// a folder item passes.
    /// </summary>
    public override bool Invoke(Tabbles_decl.phTabble tabble) {
      // IsFilter is checked before the cast to PhysicalWhereCase, and the tag before the cast to
      // PtwExtensionIs.
      if (tabble.IsFilter) {
        Tabbles_decl.phTabble.PhysicalWhereCase ptw = ((Tabbles_decl.phTabble.PhysicalWhereCase)tabble);
        if ((ptw.Item.Tag == Tabbles_decl.physicalTabbleWhere.Tags.PtwExtensionIs)) {
          Tabbles_decl.physicalTabbleWhere.PtwExtensionIs ext = ((Tabbles_decl.physicalTabbleWhere.PtwExtensionIs)(ptw.Item));
          if (ext.Item.IsLftFolder) {
            // Only the folder case is rejected; an extension filter on a non-folder item passes.
            return false;
          }
        }
      }
      return true;
    }
    
    /// <summary>
    /// Shared stateless instance of the complement predicate.
    /// </summary>
    internal static readonly IsNotPtwFolderExtension NotPtwFolderFilter = new IsNotPtwFolderExtension();
  }
  
  /// <summary>
  /// Completes the activation at once with the stored list; AggregateInlinesAltAsync wraps its
  /// result in this type.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineSuccessTwo : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
    
    [DebuggerNonUserCode()]
    internal AsyncInlineSuccessTwo(FSharpList<Inline> value) {
      this.value = value;
    }
    
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncActivation<FSharpList<Inline>>.Success(ctxt, this.value);
    }
  }
  
  /// <summary>
  /// Works like AggregateInlinesAsync, but its label comes from String19 and its result is wrapped
  /// in AsyncInlineSuccessTwo.
  /// </summary>
  [Serializable()]
  internal class AggregateInlinesAltAsync : FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> {
    public FSharpList<Inline> sort_string;
    public FSharpFunc<FSharpList<Inline>,FSharpFunc<FSharpList<Inline>,FSharpList<Inline>>> concatWithAnd;
    
    [DebuggerNonUserCode()]
    internal AggregateInlinesAltAsync(FSharpList<Inline> sort_string, FSharpFunc<FSharpList<Inline>,FSharpFunc<FSharpList<Inline>,FSharpList<Inline>>> concatWithAnd) {
      this.sort_string = sort_string;
      this.concatWithAnd = concatWithAnd;
    }
    
    public override FSharpAsync<FSharpList<Inline>> Invoke(FSharpList<FSharpList<Inline>> inlines) {
      // Inner lists are combined through concatWithAnd in the same way as in
      // AggregateInlinesAsync.
      FSharpList<Inline> l_block_documents = ListUtils.aggrega<FSharpList<Inline>>(this.concatWithAnd, inlines);
      // Label Run with a trailing space, built from String19.
      FSharpList<Inline> block_documents = FSharpList<Inline>.Cons(new Run(Tabbles_decl.sd(TaggerLibCSharp.Resource1.String19) + " "), FSharpList<Inline>.Empty);
      // Label first, then the combined inlines, then the shared sort_string tail.
      FSharpList<Inline> ccc = Operators.op_Append<Inline>(block_documents, Operators.op_Append<Inline>(l_block_documents, this.sort_string));
      return AsyncPrimitives.MakeAsync<FSharpList<Inline>>(new AsyncInlineSuccessTwo(ccc));
    }
  }
  
  /// <summary>
  /// Same Bind wrapper over a list-of-lists computation as AsyncInlineListsBind.
  /// </summary>
  [Serializable()]
  internal class AsyncInlineListsRebind : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<FSharpList<FSharpList<Inline>>> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> binder;
    [DebuggerNonUserCode()]
    internal AsyncInlineListsRebind(FSharpAsync<FSharpList<FSharpList<Inline>>> computation, FSharpFunc<FSharpList<FSharpList<Inline>>,FSharpAsync<FSharpList<Inline>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }
    public override AsyncReturn Invoke(AsyncActivation<FSharpList<Inline>> ctxt) {
      return AsyncPrimitives.Bind<FSharpList<Inline>,FSharpList<FSharpList<Inline>>>(ctxt, this.computation, this.binder);
    }
  }
  
  [Serializable()]
  internal partial class InlineListHolder : FSharpFunc<AsyncActivation<FSharpList<Inline>>,AsyncReturn> {
    /// <summary>
    /// The list this activation function carries; the class is partial, and this declaration adds
    /// only the field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<Inline> value;
  }
}

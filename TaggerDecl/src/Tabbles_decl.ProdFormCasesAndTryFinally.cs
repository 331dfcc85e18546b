/*
 * Defines prodForm, a two-case union whose cases PfConfid and PfTabbles each carry one int. Its
 * equality, ordering and hashing first split on the case and then look at the int, and it also has
 * debugger views and printf-based text. The file also holds the closures behind an async
 * try/finally: TryFinallyAsync wraps the body in Async.Catch, CatchBind hands the caught Choice to
 * FinallyContinuation, and FinallyContinuation runs the finalizer through FinallyBind.
 * RethrowOrReturn then either returns the body's value or records its stack trace and rethrows.
 * StringConcatFunc joins two strings, and IndentedLinesSequence is a restartable state machine
 * that yields each line of an array indented by twenty spaces and followed by a newline string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;

public static partial class Tabbles_decl
{
    public abstract partial class prodForm : IEquatable<prodForm>, IStructuralEquatable, IComparable<prodForm>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case with tag 0; it sorts before every PfTabbles, and two PfConfid values are equal or
        /// ordered purely by their item.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(prodForm.ConfidentialFormDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PfConfid : prodForm
        {
            /// <summary>
            /// The single payload; it is readonly, so a case value never changes after
            /// construction, which keeps its hash stable while it is used as a dictionary key.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;
            [DebuggerNonUserCode]
            internal PfConfid(int item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger type proxy named by PfConfid's DebuggerTypeProxy attribute, so while debugging
        /// the watch window shows this object's Item instead of the raw field.
        /// </summary>
        [SpecialName]
        internal class ConfidentialFormDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PfConfid _obj;

            [DebuggerNonUserCode]
            public ConfidentialFormDebugView(PfConfid obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Plain type test against PfConfid; note that Tag instead returns 0 for anything that is
        /// not PfTabbles.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsPfConfid
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is prodForm.PfConfid);
            }
        }

        /// <summary>
        /// Case with tag 1; it is compared and hashed the same way as PfConfid but is always
        /// ordered after it.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(prodForm.TabbleFormDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PfTabbles : prodForm
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item;
            [DebuggerNonUserCode]
            internal PfTabbles(int item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger type proxy for PfTabbles, exposing only Item in the watch window.
        /// </summary>
        [SpecialName]
        internal class TabbleFormDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PfTabbles _obj;

            [DebuggerNonUserCode]
            public TabbleFormDebugView(PfTabbles obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public int Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Factory for the PfTabbles case; its constructor is internal, so code outside the
        /// assembly builds this case through here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static prodForm NewPfTabbles(int item)
        {
            return new prodForm.PfTabbles(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsPfTabbles
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is prodForm.PfTabbles);
            }
        }

        /// <summary>
        /// Case number used by comparison, equality and hashing: 1 for PfTabbles, 0 for any other
        /// instance. Changing these numbers changes sort order, since CompareTo subtracts them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int tag;
                if (this is prodForm.PfTabbles)
                {
                    tag = 1;
                }
                else
                {
                    tag = 0;
                }
                return tag;
            }
        }

        /// <summary>
        /// Target of the DebuggerDisplay attribute on both cases; it formats the value with the
        /// %+0.8A printf pattern so the debugger shows the case name with its item.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<prodForm, string>>(new PrintfFormat<FSharpFunc<prodForm, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses %+A structured printing, so a PfTabbles carrying 7 prints as its case name followed
        /// by 7.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<prodForm, string>>(new PrintfFormat<FSharpFunc<prodForm, string>, Unit, string, string, prodForm>("%+A")).Invoke(this);
        }


        /// <summary>
        /// Orders first by case tag and then by item. Example: PfConfid 9 against PfTabbles 2 gives
        /// tags 0 and 1, so the result is 0 - 1 = -1 whatever the items are; PfTabbles 2 against
        /// PfTabbles 9 has equal tags, and 2 &lt; 9 gives -1. A null argument compares below any
        /// value.
        /// </summary>
        public int CompareTo(prodForm obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    int num;
                    prodForm obj2 = this;
                    int num4;
                    if (obj2 is prodForm.PfTabbles)
                    {
                        num4 = 1;
                    }
                    else
                    {
                        num4 = 0;
                    }
                    num = num4;
                    int num2;
                    prodForm obj3 = obj;
                    int num5;
                    if (obj3 is prodForm.PfTabbles)
                    {
                        num5 = 1;
                    }
                    else
                    {
                        num5 = 0;
                    }
                    num2 = num5;
                    // Same case on both sides, so the casts below cannot fail. Items are compared
                    // with < and > rather than by subtraction, which avoids int overflow when the
                    // items are far apart.
                    if ((num == num2))
                    {
                        prodForm.PfConfid confid;
                        prodForm.PfConfid confid2;
                        IComparer withType;
                        int item;
                        int num3;
                        if (this is prodForm.PfConfid)
                        {
                            confid = (PfConfid) this;
                            confid2 = (PfConfid) obj;
                            withType = LanguagePrimitives.GenericComparer;
                            item = confid.item;
                            num3 = confid2.item;
                            return ((item < num3) ? (-1) : ((item > num3) ? 1 : 0));
                        }
                        prodForm.PfTabbles tabbles = (PfTabbles) this;
                        prodForm.PfTabbles tabbles2 = (PfTabbles) obj;
                        withType = LanguagePrimitives.GenericComparer;
                        item = tabbles.item;
                        num3 = tabbles2.item;
                        return ((item < num3) ? (-1) : ((item > num3) ? 1 : 0));
                    }
                    // Tags are only 0 or 1, so this difference is exactly -1 or 1 and cannot
                    // overflow.
                    return (num - num2);
                }
                return 1;
            }
            if ((obj != null))
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Non-generic IComparable entry; a non-prodForm argument throws InvalidCastException from
        /// the cast, while null passes through and compares as smaller.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((prodForm) obj);
        }
        /// <summary>
        /// IStructuralComparable entry used when a containing value is compared structurally; it
        /// follows the same tag-then-item rule as CompareTo(prodForm), and a non-prodForm argument
        /// also fails at the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            prodForm obj2 = (prodForm) obj;
            if ((this != null))
            {
                if (((prodForm) obj != null))
                {
                    int num;
                    prodForm obj3 = this;
                    int num4;
                    if (obj3 is prodForm.PfTabbles)
                    {
                        num4 = 1;
                    }
                    else
                    {
                        num4 = 0;
                    }
                    num = num4;
                    int num2;
                    prodForm obj4 = obj2;
                    int num5;
                    if (obj4 is prodForm.PfTabbles)
                    {
                        num5 = 1;
                    }
                    else
                    {
                        num5 = 0;
                    }
                    num2 = num5;
                    if ((num == num2))
                    {
                        prodForm.PfConfid confid;
                        prodForm.PfConfid confid2;
                        int item;
                        int num3;
                        if (this is prodForm.PfConfid)
                        {
                            confid = (PfConfid) this;
                            confid2 = (PfConfid) obj2;
                            item = confid.item;
                            num3 = confid2.item;
                            return ((item < num3) ? (-1) : ((item > num3) ? 1 : 0));
                        }
                        prodForm.PfTabbles tabbles = (PfTabbles) this;
                        prodForm.PfTabbles tabbles2 = (PfTabbles) obj2;
                        item = tabbles.item;
                        num3 = tabbles2.item;
                        return ((item < num3) ? (-1) : ((item > num3) ? 1 : 0));
                    }
                    return (num - num2);
                }
                return 1;
            }
            if (((prodForm) obj != null))
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Hash starts from the case tag and mixes in the item, so the same item under different
        /// cases hashes differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if ((this != null))
            {
                prodForm.PfConfid confid;
                int hash;
                if (this is prodForm.PfConfid)
                {
                    confid = (PfConfid) this;
                    hash = 0;
                    // With hash 0 the shifts add nothing: for item 5 the result is -1640531527 + 5
                    // = -1640531522.
                    hash = -1640531527 + (confid.item + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                prodForm.PfTabbles tabbles = (PfTabbles) this;
                hash = 1;
                // With hash 1, (1 << 6) + (1 >> 2) = 64 + 0 = 64, so item 5 gives -1640531527 + 69
                // = -1640531458.
                hash = -1640531527 + (tabbles.item + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }
        /// <summary>
        /// Sealed so that derived cases cannot break the rule that equal values hash equally;
        /// Equals(object) is sealed alongside it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Structural equality: false for any non-prodForm argument or for differing cases,
        /// otherwise equality of the items.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if ((this != null))
            {
                prodForm form = obj as prodForm;
                if ((form != null))
                {
                    int num;
                    prodForm obj2 = this;
                    int num4;
                    if (obj2 is prodForm.PfTabbles)
                    {
                        num4 = 1;
                    }
                    else
                    {
                        num4 = 0;
                    }
                    num = num4;
                    int num2;
                    prodForm obj3 = form;
                    int num5;
                    if (obj3 is prodForm.PfTabbles)
                    {
                        num5 = 1;
                    }
                    else
                    {
                        num5 = 0;
                    }
                    num2 = num5;
                    // Differing cases are never equal even when their items match, e.g. PfConfid 3
                    // and PfTabbles 3.
                    if ((num == num2))
                    {
                        prodForm.PfConfid confid;
                        prodForm.PfConfid confid2;
                        if (this is prodForm.PfConfid)
                        {
                            confid = (PfConfid) this;
                            confid2 = (PfConfid) form;
                            return confid.item == confid2.item;
                        }
                        prodForm.PfTabbles tabbles = (PfTabbles) this;
                        prodForm.PfTabbles tabbles2 = (PfTabbles) form;
                        return tabbles.item == tabbles2.item;
                    }
                    return false;
                }
                return false;
            }
            return obj==null;
        }
        /// <summary>
        /// Typed equality used by Equals(object); two values are equal exactly when CompareTo
        /// between them returns 0.
        /// </summary>
        public bool Equals(prodForm obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    int num;
                    prodForm obj2 = this;
                    int num6;
                    if (obj2 is prodForm.PfTabbles)
                    {
                        num6 = 1;
                    }
                    else
                    {
                        num6 = 0;
                    }
                    num = num6;
                    int num2;
                    prodForm obj3 = obj;
                    int num7;
                    if (obj3 is prodForm.PfTabbles)
                    {
                        num7 = 1;
                    }
                    else
                    {
                        num7 = 0;
                    }
                    num2 = num7;
                    if ((num == num2))
                    {
                        prodForm.PfConfid confid;
                        prodForm.PfConfid confid2;
                        if (this is prodForm.PfConfid)
                        {
                            confid = (PfConfid) this;
                            confid2 = (PfConfid) obj;
                            return confid.item == confid2.item;
                        }
                        prodForm.PfTabbles tabbles = (PfTabbles) this;
                        prodForm.PfTabbles tabbles2 = (PfTabbles) obj;
                        return tabbles.item == tabbles2.item;
                    }
                    return false;
                }
                return false;
            }
            return obj==null;
        }
        /// <summary>
        /// null and non-prodForm objects yield false before the typed overload is reached.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            prodForm form = obj as prodForm;
            if ((form != null))
            {
                return this.Equals(form);
            }
            return false;
        }
    }
    /// <summary>
    /// Activation function for an async that completes at once with the stored value, by calling
    /// the success continuation of whatever context it is started in.
    /// </summary>
    [Serializable]
    internal sealed class SuccessContinuation<x> : FSharpFunc<AsyncActivation<x>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public x value;
        [DebuggerNonUserCode]
        internal SuccessContinuation(x value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<x> ctxt)
        {
            return ctxt.OnSuccess(value);
        }
    }
    /// <summary>
    /// Runs after the finalizer with the outcome the body produced: Choice1Of2 carries a result,
    /// and Choice2Of2 carries the exception caught from the body.
    /// </summary>
    [Serializable]
    internal sealed class RethrowOrReturn<x> : FSharpFunc<Unit, FSharpAsync<x>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<x, Exception> _arg1;

        [DebuggerNonUserCode]
        internal RethrowOrReturn(FSharpChoice<x, Exception> _arg1)
        {
            this._arg1 = _arg1;
        }

        public override FSharpAsync<x> Invoke(Unit _arg2)
        {
            x item;
            if (_arg1 is FSharpChoice<x, Exception>.Choice2Of2)
            {
                FSharpChoice<x, Exception>.Choice2Of2 choice22;
                choice22 = (FSharpChoice<x, Exception>.Choice2Of2) _arg1;
                Exception exn = choice22.Item;
                // throw exn below replaces the exception's StackTrace with this throw site, so the
                // trace from where the body failed is saved first in gStacktraceOfExc, keyed by
                // the exception object. Any failure while saving is swallowed, so the body's
                // exception, not a bookkeeping error, is the one that propagates.
                try
                {
                    Tabbles_decl.gStacktraceOfExc[exn] = exn.StackTrace;
                }
                catch (Exception)
                {}
                throw exn;
            }
            item = ((FSharpChoice<x, Exception>.Choice1Of2) _arg1).Item;
            // The success path rewraps the value as an async instead of returning it directly,
            // because this binder must produce an FSharpAsync.
            return AsyncPrimitives.MakeAsync<x>(new SuccessContinuation<x>(item));
        }
    }
    /// <summary>
    /// Starts the finalizer in the given context and, when it completes with unit, passes that unit
    /// to binder, so the body's outcome is released only after finalization finishes.
    /// </summary>
    [Serializable]
    internal sealed class FinallyBind<x> : FSharpFunc<AsyncActivation<x>, AsyncReturn>
    {
        public FSharpAsync<Unit> finalize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<x>> binder;

        [DebuggerNonUserCode]
        internal FinallyBind(FSharpAsync<Unit> finalize, FSharpFunc<Unit, FSharpAsync<x>> binder)
        {
            this.finalize = finalize;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<x> ctxt)
        {
            return AsyncPrimitives.Bind<x, Unit>(ctxt, this.finalize, this.binder);
        }
    }
    /// <summary>
    /// Receives the body's caught outcome and builds the async that first runs finalize and then
    /// replays that outcome through RethrowOrReturn; nothing runs until the returned async is
    /// started.
    /// </summary>
    [Serializable]
    internal sealed class FinallyContinuation<x> : FSharpFunc<FSharpChoice<x, Exception>, FSharpAsync<x>>
    {
        public FSharpAsync<Unit> finalize;
        [DebuggerNonUserCode]
        internal FinallyContinuation(FSharpAsync<Unit> finalize)
        {
            this.finalize = finalize;
        }

        public override FSharpAsync<x> Invoke(FSharpChoice<x, Exception> _arg1)
        {
            FSharpFunc<Unit, FSharpAsync<x>> binder = new RethrowOrReturn<x>(_arg1);
            return AsyncPrimitives.MakeAsync<x>(new FinallyBind<x>(this.finalize, binder));
        }
    }
    /// <summary>
    /// Runs the caught body computation, which yields a Choice instead of throwing, and feeds that
    /// Choice to binder; binding on the Choice is what lets the finalizer path be reached whether
    /// the body succeeded or failed.
    /// </summary>
    [Serializable]
    internal sealed class CatchBind<x> : FSharpFunc<AsyncActivation<x>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpChoice<x, Exception>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpChoice<x, Exception>, FSharpAsync<x>> binder;
        [DebuggerNonUserCode]
        internal CatchBind(FSharpAsync<FSharpChoice<x, Exception>> computation, FSharpFunc<FSharpChoice<x, Exception>, FSharpAsync<x>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<x> ctxt)
        {
            return AsyncPrimitives.Bind<x, FSharpChoice<x, Exception>>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Builds the try/finally async when invoked, as Catch(body), then CatchBind, then
    /// FinallyContinuation, then FinallyBind(finalize), then RethrowOrReturn. Each Invoke makes a
    /// new chain, and body and finalize start only when the resulting async runs.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyAsync<x> : FSharpFunc<Unit, FSharpAsync<x>>
    {
        public FSharpAsync<Unit> finalize;
        public FSharpAsync<x> body;

        [DebuggerNonUserCode]
        internal TryFinallyAsync(FSharpAsync<Unit> finalize, FSharpAsync<x> body)
        {
            this.finalize = finalize;
            this.body = body;
        }

        public override FSharpAsync<x> Invoke(Unit unitVar)
        {
            // Catch turns an exception from body into Choice2Of2, so that exception cannot skip
            // the finalizer.
            FSharpAsync<FSharpChoice<x, Exception>> computation = FSharpAsync.Catch<x>(this.body);
            FSharpFunc<FSharpChoice<x, Exception>, FSharpAsync<x>> binder = new FinallyContinuation<x>(this.finalize);
            return AsyncPrimitives.MakeAsync<x>(new CatchBind<x>(computation, binder));
        }
    }
    /// <summary>
    /// Two-argument closure that concatenates x then y; under C# string concatenation a null
    /// argument acts as an empty string.
    /// </summary>
    [Serializable]
    internal sealed class StringConcatFunc : OptimizedClosures.FSharpFunc<string, string, string>
    {
        [DebuggerNonUserCode]
        internal StringConcatFunc()
        {}

        public override string Invoke(string x, string y)
        {
            return x + y;
        }
    }
    /// <summary>
    /// Lazy sequence over lines, driven by state: 0 not started, 1 enumerator just opened, 2 after
    /// yielding a line, 3 finished. Each element is twenty spaces, then the line, then newLine.
    /// </summary>
    [Serializable]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IndentedLinesSequence : GeneratedSequenceBase<string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string newLine;
        public string[] lines;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<string> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string current;

        /// <summary>
        /// GetFreshEnumerator calls this with a null enumerator, state 0 and null current; any
        /// other state makes the instance resume from that point.
        /// </summary>
        public IndentedLinesSequence(
            string newLine,
            string[] lines,
            IEnumerator<string> @enum,
            int state,
            string current
        ) : 
            base()
        {
            this.newLine = newLine;
            this.lines = lines;
            this.@enum = @enum;
            this.state = state;
            this.current = current;
        }


        /// <summary>
        /// Returns 1 when current holds a new element and 0 when the lines are exhausted. Example
        /// with lines {"a","b"} and newLine "\n": the first call opens the enumerator and sets
        /// current to twenty spaces plus "a\n"; the second, in state 2, reuses the enumerator for
        /// "b"; the third finds MoveNext false, falls through to state 3, disposes and returns 0,
        /// as every later call does.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<string> next)
        {
            if (this.state == 3)
            {
                this.current = null;
                return 0;
            }
            if (this.state != 1)
            {
                if (this.state != 2)
                {
                    // The enumerator is opened on the first call, so building the sequence does
                    // not touch lines; a null lines array fails here rather than at construction.
                    this.@enum = ((IEnumerable<string>)lines).GetEnumerator();
                    this.state = 1;
                }
                if (this.@enum.MoveNext())
                {
                    string line = this.@enum.Current;
                    this.state = 2;
                    this.current = (("                    " + line) + newLine);
                    return 1;
                }
            }
            // Reached when MoveNext returns false; state 3 is set before disposing so that a
            // throwing Dispose still leaves the sequence finished.
            this.state = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
            this.@enum = null;
            this.current = null;
            return 0;
        }


        /// <summary>
        /// Handles early termination of an enumeration. State becomes 3 before Dispose, so the loop
        /// ends after one pass even if Dispose throws, and that exception is rethrown after the
        /// loop; in state 0 no enumerator exists and nothing is disposed.
        /// </summary>
        public override void Close()
        {
            Exception savedExn = null;
            while (this.state != 3)
            {
                try
                {
                    if (this.state != 0)
                    {
                        this.state = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                    }
                    this.state = 3;
                    this.current = null;
                }
                catch (Exception exn)
                {
                    savedExn = exn;
                }
            }
            if (savedExn != null)
            {
                throw savedExn;
            }
        }


        /// <summary>
        /// True only while an enumerator may be open (states 1 and 2), telling the base class that
        /// Close has work to do.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (this.state)
                {
                    case 0:
                    case 3:
                        return false;
                    default:
                        return true;
                }
            }
        }


        /// <summary>
        /// Holds current from the latest GenerateNext that returned 1; it is null before the first
        /// element and after completion.
        /// </summary>
        [DebuggerNonUserCode]
        public override string LastGenerated
        {
            get
            {
                return this.current;
            }
        }


        /// <summary>
        /// Each enumeration gets a new instance in state 0 that shares the same lines array, so
        /// changes to that array between enumerations show up in later ones.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<string> GetFreshEnumerator()
        {
            return new IndentedLinesSequence(this.newLine, this.lines, null, 0, null);
        }
    }
}

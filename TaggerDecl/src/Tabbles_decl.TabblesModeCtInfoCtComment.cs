/*
 * Defines the value types `tabblesMode` and `ctInfo`, which hold a list of tags and a list of
 * `ctComment` records, plus four small function objects that build or chain F# async computations.
 * The three data types share one scheme for equality, ordering and hashing: a null check first,
 * then fields compared or hashed in a fixed order, stopping at the first difference. `ctInfo`
 * ordering relies on `ctComment` ordering, because list comparison falls through to each element's
 * comparer. `AsyncDelayStep` builds an `AsyncBindStep`, which waits for a sleep and then hands
 * control to its binder; `AsyncDelayFactory` and `AsyncBindContinuation` are a second, separate
 * pair of async building blocks.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class Tabbles_decl
{
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed partial class tabblesMode : IEquatable<tabblesMode>, IStructuralEquatable, IComparable<tabblesMode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number shared by all comparison and hashing below: 0 for TmCloud, 1 for TmLan, 2
        /// for TmLocal.
        /// </summary>
        internal readonly int _tag;

        public int Tag => _tag;

        /// <summary>
        /// Each case is a single shared instance created once, so instances made only through these
        /// properties can be told apart by their tag alone.
        /// </summary>
        internal static readonly tabblesMode _unique_TmCloud = new tabblesMode(0);
        public static tabblesMode TmCloud
        {
            get
            {
                return _unique_TmCloud;
            }
        }

        /// <summary>
        /// The Is* checks read the tag, not object identity, so an instance built through the
        /// internal constructor with tag 0 also counts as TmCloud.
        /// </summary>
        public bool IsTmCloud => Tag == 0;

        internal static readonly tabblesMode _unique_TmLan = new tabblesMode(1);
        public static tabblesMode TmLan
        {
            get
            {
                return _unique_TmLan;
            }
        }

        public bool IsTmLan => Tag == 1;

        internal static readonly tabblesMode _unique_TmLocal = new tabblesMode(2);
        public static tabblesMode TmLocal
        {
            get
            {
                return _unique_TmLocal;
            }
        }

        public bool IsTmLocal => Tag == 2;

        /// <summary>
        /// Internal, so outside code can reach the three cases only through the static properties;
        /// any tag other than 0 to 2 would still compare and hash by its number.
        /// </summary>
        internal tabblesMode(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Backs the DebuggerDisplay attribute, whose nq option shows this F# %A structured text in
        /// the debugger without surrounding quotes.
        /// </summary>
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<tabblesMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# %A structured formatting, so the printed text is whatever that formatter
        /// produces for the case.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<tabblesMode, string>, Unit, string, string, tabblesMode>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Null sorts before any instance, and two nulls are equal; otherwise cases order by tag.
        /// </summary>
        public int CompareTo(tabblesMode obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tag1 = this._tag;
                    var tag2 = obj._tag;

                    if (tag1 == tag2)
                    {
                        return 0;
                    }
                    else
                    {
                        // Returns the tag difference, not just -1 or 1; for example TmCloud
                        // against TmLocal gives 0 - 2 = -2, so callers should test only the sign.
                        return tag1 - tag2;
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// A null argument casts to null and gives 1; an object of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((tabblesMode)obj);
        }

        /// <summary>
        /// The comparer argument is unused because tags are plain integers; the result matches the
        /// typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before any null check, so a non-null object of another type throws
            // here.
            var objTyped = (tabblesMode)obj;

            if (this != null)
            {
                if (obj != null)
                {
                    var tag1 = this._tag;
                    var tag2 = objTyped._tag;

                    if (tag1 == tag2)
                    {
                        return 0;
                    }
                    else
                    {
                        return tag1 - tag2;
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// The hash is the tag itself, so the three cases hash to 0, 1 and 2.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return this != null ? _tag : 0;
        }
    }

    /// <summary>
    /// A function from unit to an async computation; each call builds a fresh computation that
    /// sleeps and then continues with returnUnitDelayed.
    /// </summary>
    [Serializable]
    internal sealed class AsyncDelayStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncDelayStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            // The pause is 1000 ms. returnUnitDelayed runs only after it ends.
            var computation = FSharpAsync.Sleep(1000);
            // The binder is called with the unit result of the sleep and supplies the async that
            // runs next.
            var binder = new returnUnitDelayed();
            // MakeAsync wraps the bind step so that nothing runs until the returned async is
            // started.
            return AsyncPrimitives.MakeAsync(
              new AsyncBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Holds one async computation and the function that continues after it; the pair is fixed at
    /// construction and both fields are public and mutable.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind starts the computation within the caller's activation context and, when it yields
        /// unit, calls the binder and runs the async it returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Immutable pair of a tag list and a comment list; equality, ordering and hashing all use both
    /// lists, tags first except in the hash.
    /// </summary>
    [Serializable]
    public sealed class ctInfo : IEquatable<ctInfo>, IStructuralEquatable, IComparable<ctInfo>, IComparable, IStructuralComparable
    {
        internal readonly FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> tags;

        internal readonly FSharpList<ctComment> comments;

        public FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> ctiTags => this.tags;

        public FSharpList<ctComment> ctiComments => this.comments;

        /// <summary>
        /// The lists are stored as given; a null list would make the comparison, equality and
        /// hashing methods below throw.
        /// </summary>
        public ctInfo(FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt> ctiTags, FSharpList<ctComment> ctiComments)
        {
            this.tags = ctiTags;
            this.comments = ctiComments;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ctInfo, string>, Unit, string, string, ctInfo>("%+A")).Invoke(this);
        }

        public int CompareTo(ctInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Tags decide the order; comments are looked at only when the tag lists
                    // compare equal.
                    int num = this.tags.CompareTo(obj.tags, LanguagePrimitives.GenericComparer);

                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        var ctiCom1 = this.comments;
                        var ctiCom2 = obj.comments;

                        // With equal tag lists, the comment lists decide, element by element
                        // through each `ctComment`'s own CompareTo.
                        return ctiCom1.CompareTo(ctiCom2, LanguagePrimitives.GenericComparer);
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// A null argument casts to null and gives 1; a different type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ctInfo)obj);
        }

        /// <summary>
        /// Same order as the typed CompareTo, but passes the given comparer down to both list
        /// comparisons instead of the generic one.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var objTyped = (ctInfo)obj;

            if (this != null)
            {
                if (obj != null)
                {
                    var num = this.tags.CompareTo(objTyped.tags, comp);

                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        var ctiCom1 = this.comments;
                        var ctiCom2 = objTyped.comments;

                        return ctiCom1.CompareTo(ctiCom2, comp);
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// Mixes the two list hashes into one number; a null instance hashes to 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // Starting from 0, the shift terms add nothing, so after this step num equals the
                // constant plus the comments hash.
                num = -1640531527 + (this.comments.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The previous value is shifted left 6 and right 2 and added in, so swapping these
                // two steps would change every hash value.
                num = -1640531527 + (this.tags.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            else
                return 0;
        }

        /// <summary>
        /// Delegates to the generic comparer so that it agrees with the structural Equals below.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Any object that is not a `ctInfo`, including null, gives false; two nulls give true.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var objCast = obj as ctInfo;

                if (objCast != null)
                {
                    // Tags are checked first, and comments only when the tags match.
                    if (this.tags.Equals(objCast.tags, comp))
                    {
                        return this.comments.Equals(objCast.comments, comp);
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj != null ? false : true;
        }

        /// <summary>
        /// Uses F# generic equality on both lists, so elements are compared through their own
        /// Equals.
        /// </summary>
        public bool Equals(ctInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.tags, obj.tags))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.comments, obj.comments);
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj != null ? false : true;
        }

        /// <summary>
        /// A null or foreign argument yields false without reaching the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var objCast = obj as ctInfo;

            if (objCast != null)
                return this.Equals(objCast);
            else
                return false;
        }
    }

    /// <summary>
    /// Each call returns the async builder's Zero, an async that finishes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncDelayFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncDelayFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same shape as `AsyncBindStep`: one stored computation and the function that continues after
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the computation, then passes its unit result to the binder and continues with the
        /// async the binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Immutable record of one comment: its text, its id, the user's name and id, created and
    /// modified times, and a third id; all seven fields take part in equality.
    /// </summary>
    [Serializable]
    public sealed class ctComment : IEquatable<ctComment>, IStructuralEquatable, IComparable<ctComment>, IComparable, IStructuralComparable
    {
        internal readonly string textTrunc;

        internal readonly int idComment;

        internal readonly string username;

        internal readonly int idUser;

        internal readonly DateTime dateCreated;

        internal readonly DateTime dateModified;

        internal readonly int idCt;

        public string ccoTextTrunc => this.textTrunc;

        public int ccoIdComment => this.idComment;

        public string ccoUsername => this.username;

        public int ccoIdUser => this.idUser;

        public DateTime ccoDateCreated => this.dateCreated;

        public DateTime ccoDateModified => this.dateModified;

        public int ccoIdCt => this.idCt;

        /// <summary>
        /// Stores the arguments as given, without checks, so null strings are kept as they are.
        /// </summary>
        public ctComment(string ccoTextTrunc, int ccoIdComment, string ccoUsername, int ccoIdUser, DateTime ccoDateCreated, DateTime ccoDateModified, int ccoIdCt)
        {
            this.textTrunc = ccoTextTrunc;
            this.idComment = ccoIdComment;
            this.username = ccoUsername;
            this.idUser = ccoIdUser;
            this.dateCreated = ccoDateCreated;
            this.dateModified = ccoDateModified;
            this.idCt = ccoIdCt;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ctComment, string>, Unit, string, string, ctComment>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering goes by text, then comment id, then user name, stopping at the first field that
        /// differs; null sorts first.
        /// </summary>
        public int CompareTo(ctComment obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var c1 = this.ccoTextTrunc;
                    var c2 = obj.ccoTextTrunc;
                    // Ordinal comparison uses raw character codes, so the case and the current
                    // culture do not change the order; for example "B" sorts before "a".
                    var num = string.CompareOrdinal(c1, c2);

                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        // The comment id is checked only when the texts are identical.
                        var num3 = this.ccoIdComment.CompareTo(obj.ccoIdComment);

                        if (num3 < 0)
                        {
                            return num3;
                        }
                        else if (num3 > 0)
                        {
                            return num3;
                        }
                        else
                        {
                            // A negative user name result is returned at once; a zero or positive
                            // result goes to `CompareCommentRest` together with both comments.
                            var num5 = string.CompareOrdinal(this.ccoUsername, obj.ccoUsername);

                            if (num5 < 0)
                            {
                                return num5;
                            }
                            else
                            {
                                // The username result is passed along, so `CompareCommentRest`
                                // supplies the value returned in this case.
                                return Tabbles_decl.CompareCommentRest(this, obj, num5, null);
                            }
                        }
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// A null argument gives 1; a non-`ctComment` argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ctComment)obj);
        }

        /// <summary>
        /// Same field order as the typed CompareTo; the comparer reaches only
        /// `CompareCommentRestWith`, while text, id and name are compared directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var objTyped = (ctComment)obj;

            if (this != null)
            {
                if (obj != null)
                {
                    var result1 = string.CompareOrdinal(this.ccoTextTrunc, objTyped.ccoTextTrunc);

                    if (result1 < 0)
                    {
                        return result1;
                    }
                    else if (result1 > 0)
                    {
                        return result1;
                    }
                    else
                    {
                        int num = this.ccoIdComment;
                        int num2 = objTyped.ccoIdComment;
                        int result2;

                        // Turns the id comparison into -1, 0 or 1; for example 5 against 9 gives
                        // -1.
                        if (num < num2)
                        {
                            result2 = -1;
                        }
                        else if (num > num2)
                        {
                            result2 = 1;
                        }
                        else
                        {
                            result2 = 0;
                        }

                        var result = result2;

                        if (result < 0)
                        {
                            return result;
                        }
                        else if (result > 0)
                        {
                            return result;
                        }
                        else
                        {
                            var result3 = string.CompareOrdinal(this.ccoUsername, objTyped.ccoUsername);

                            if (result3 < 0)
                            {
                                return result3;
                            }
                            else
                            {
                                // Reached when text and id match and the user name result is zero
                                // or positive; the helper gets the comparer, both comments and
                                // that result.
                                return Tabbles_decl.CompareCommentRestWith(comp, this, objTyped, result3, null);
                            }
                        }
                    }
                }
                else
                    return 1;
            }
            else
                return obj != null ? -1 : 0;
        }

        /// <summary>
        /// Hashing is left to `HashComment`; a null instance hashes to 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return this != null ? Tabbles_decl.HashComment(comp, this, null) : 0;
        }

        /// <summary>
        /// Uses the generic comparer so that it agrees with the structural Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks all seven fields in order and stops at the first mismatch; strings are compared
        /// ordinally, the two DateTime fields through the given comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var objCast = obj as ctComment;

                if (objCast != null)
                {
                    // string.Equals counts two null strings as equal and a null against a non-null
                    // string as different.
                    if (string.Equals(this.ccoTextTrunc, objCast.ccoTextTrunc))
                    {
                        if (this.ccoIdComment == objCast.ccoIdComment)
                        {
                            if (string.Equals(this.ccoUsername, objCast.ccoUsername))
                            {
                                if (this.ccoIdUser == objCast.ccoIdUser)
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ccoDateCreated, objCast.ccoDateCreated))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ccoDateModified, objCast.ccoDateModified))
                                        {
                                            return this.ccoIdCt == objCast.ccoIdCt;
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj != null ? false : true;
        }

        /// <summary>
        /// Same seven checks as the structural Equals, but the DateTime fields use F# generic
        /// equality instead of a passed comparer.
        /// </summary>
        public bool Equals(ctComment obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.ccoTextTrunc, obj.ccoTextTrunc))
                    {
                        if (this.ccoIdComment == obj.ccoIdComment)
                        {
                            if (string.Equals(this.ccoUsername, obj.ccoUsername))
                            {
                                if (this.ccoIdUser == obj.ccoIdUser)
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ccoDateCreated, obj.ccoDateCreated))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ccoDateModified, obj.ccoDateModified))
                                        {
                                            return this.ccoIdCt == obj.ccoIdCt;
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj != null ? false : true;
        }

        /// <summary>
        /// Anything that is not a `ctComment`, including null, yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var objCast = obj as ctComment;

            if (objCast != null)
                return this.Equals(objCast);
            else
                return false;
        }
    }
}

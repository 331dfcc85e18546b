/*
 * Defines structural equality and hashing for ruPattern, plus two F# record types, logicalRule and
 * xmlRule. The records hold a rule's path, regular expression, tags, include and exclude patterns,
 * and optional date parts. Each record value sits in an internal field that the constructor sets
 * once and a read-only property returns, in the order given by its CompilationMapping index.
 * logicalRule holds two ruPattern values, so its hashing and equality call ruPattern's GetHashCode
 * and Equals, and any change to ruPattern's fields flows into logicalRule's results. Hashing folds
 * fields with one shared shift-and-add step, and equality joins field tests with short-circuit &&
 * so the first mismatch ends the check.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class Tabbles_decl
{
    public sealed partial class ruPattern : IEquatable<ruPattern>, IStructuralEquatable, IComparable<ruPattern>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Folds the four flags and then the patterns into one value, using the same shift-and-add
        /// step for each field. Each step is num = -1640531527 + (fieldHash + (num &lt;&lt; 6) +
        /// (num &gt;&gt; 2)). Overflow wraps in C#'s default unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            ruPattern ruPattern = this;
            if (ruPattern != null)
            {
                // num is the running accumulator. Each line feeds the previous num back through
                // the shifts, so the order of fields matters. For example, content true with name
                // false hashes differently from content false with name true, even though the same
                // two flag values are present.
                int num = 0;
                // With num = 0 and _rpnSearchInContent true, this gives -1640531527 + 1 =
                // -1640531526. A false flag gives -1640531527. Each later step feeds this value back
                // into the shifts.
                num = -1640531527 + ((ruPattern._rpnSearchInContent ? 1 : 0) + ((num << 6) + (num >> 2)));
                // Worked step with a small accumulator: if num were 8, (8 << 6) + (8 >> 2) = 512 +
                // 2 = 514, so a true flag gives -1640531527 + 515. On a negative num, >> is an
                // arithmetic shift, so -8 >> 2 is -2 and the sign carries into the next step.
                num = -1640531527 + ((ruPattern._rpnSearchInName ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((ruPattern._rpnSearchInPath ? 1 : 0) + ((num << 6) + (num >> 2)));
                // _rpnWholeWord is the last flag folded in before the pattern list, which goes
                // through the final step below.
                num = -1640531527 + ((ruPattern._rpnWholeWord ? 1 : 0) + ((num << 6) + (num >> 2)));
                // _rpnPatterns must not be null, because its GetHashCode is called directly.
                return -1640531527 + (ruPattern._rpnPatterns.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }
            // The null branch yields 0 as the hash.
            return 0;
        }

        /// <summary>
        /// The parameterless hash passes F#'s generic equality comparer down to the list hash. All
        /// five ruPattern fields are both hashed and compared, so patterns that are equal under
        /// Equals get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality with a caller-supplied comparer, which logicalRule.Equals(object,
        /// comp) uses for its two pattern fields. The list is compared first through its own Equals
        /// with the same comparer, then the four flags are compared as plain bools.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            bool result;
            ruPattern ruPattern = this;
            if (ruPattern != null)
            {
                // The as-cast yields null for an object of another type, so comparing against a
                // string or a logicalRule returns false rather than throwing.
                ruPattern obj2 = obj as ruPattern;
                // Example: two patterns with the same list whose _rpnWholeWord flags differ fail
                // at the _rpnWholeWord test and return false without reading the three search
                // flags.
                result = (obj2 != null && ruPattern._rpnPatterns.Equals(obj2._rpnPatterns, comp) && ruPattern._rpnWholeWord == obj2._rpnWholeWord && ruPattern._rpnSearchInPath == obj2._rpnSearchInPath && ruPattern._rpnSearchInName == obj2._rpnSearchInName && ruPattern._rpnSearchInContent == obj2._rpnSearchInContent);
            }
            else
            {
                // When the local is null, equality holds only against a null obj.
                result = (obj == null);
            }
            return result;
        }

        /// <summary>
        /// Typed equality, reached through IEquatable&lt;ruPattern&gt; and the object override. It
        /// checks the same five fields in the same order as Equals(object, comp), but compares the
        /// list with ER generic equality instead of a passed comparer.
        /// </summary>
        public bool Equals(ruPattern obj)
        {
            bool result;
            ruPattern ruPattern = this;
            if (ruPattern != null)
            {
                // GenericEqualityERIntrinsic compares the _rpnPatterns list element by element with
                // F# equality, not by reference.
                result = (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(ruPattern._rpnPatterns, obj._rpnPatterns) && ruPattern._rpnWholeWord == obj._rpnWholeWord && ruPattern._rpnSearchInPath == obj._rpnSearchInPath && ruPattern._rpnSearchInName == obj._rpnSearchInName && ruPattern._rpnSearchInContent == obj._rpnSearchInContent);
            }
            else
            {
                result = (obj == null);
            }
            return result;
        }

        /// <summary>
        /// Every object comparison goes to the typed overload. An argument that is not a ruPattern
        /// becomes null through the cast, so a non-null instance returns false for it.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as ruPattern);
        }
    }

    /// <summary>
    /// Immutable record for a rule with sixteen values: an owner id, an optional path and regular
    /// expression, a tag list, positive and negative patterns, and an optional pattern end. It also
    /// holds a popup flag, an optional name, an optional regExpInContent flag, and optional start
    /// and end year, month and day. Fields are internal and hidden from the debugger, and the
    /// public properties expose them.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class logicalRule : IEquatable<logicalRule>, IStructuralEquatable
    {
        /// <summary>
        /// The owner id is compared first in both Equals overloads and folded last into the hash,
        /// so it forms the final step of GetHashCode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ownerId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<rulePath> path;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> regExp;
        /// <summary>
        /// An empty F# list is a real object, so an empty tag list works here. A null reference
        /// does not, because hashing calls tags.GetHashCode(comp) directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<logicalTagWithColor> tags;
        /// <summary>
        /// Must be non-null, because hashing and both Equals overloads call this pattern's methods
        /// directly. The same holds for patternsNeg below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ruPattern patterns;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ruPattern patternsNeg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> patternEnd;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool showPopup;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> regExpInContent;
        /// <summary>
        /// The constructor stores the six date parts as given, so each one may be None on its own,
        /// such as a start year with no start month.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> startYear;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> startMonth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> startDay;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> endYear;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> endMonth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> endDay;

        /// <summary>
        /// Each property returns its field unchanged. The CompilationMapping indices 0 to 15 give
        /// each field's place in the record and match the constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int ruIdUserOwner
        {
            get
            {
                return this.ownerId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<rulePath> ruPath
        {
            get
            {
                return this.path;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> ruRegExp
        {
            get
            {
                return this.regExp;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<logicalTagWithColor> ruTags
        {
            get
            {
                return this.tags;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public ruPattern ruPatterns
        {
            get
            {
                return this.patterns;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public ruPattern ruPatternsNeg
        {
            get
            {
                return this.patternsNeg;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> ruPatternEnd
        {
            get
            {
                return this.patternEnd;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public bool ruShowPopup
        {
            get
            {
                return this.showPopup;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<string> ruName
        {
            get
            {
                return this.name;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<bool> ruRegExpInContent
        {
            get
            {
                return this.regExpInContent;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public FSharpOption<int> ruStartYear
        {
            get
            {
                return this.startYear;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public FSharpOption<int> ruStartMonth
        {
            get
            {
                return this.startMonth;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public FSharpOption<int> ruStartDay
        {
            get
            {
                return this.startDay;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public FSharpOption<int> ruEndYear
        {
            get
            {
                return this.endYear;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public FSharpOption<int> ruEndMonth
        {
            get
            {
                return this.endMonth;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 15)]
        public FSharpOption<int> ruEndDay
        {
            get
            {
                return this.endDay;
            }
        }

        /// <summary>
        /// Assigns each parameter to its field in order and does nothing else. The record keeps the
        /// caller's references to the tag list and the two ruPattern instances.
        /// </summary>
        public logicalRule(int ruIdUserOwner, FSharpOption<rulePath> ruPath, FSharpOption<string> ruRegExp, FSharpList<logicalTagWithColor> ruTags, ruPattern ruPatterns, ruPattern ruPatternsNeg, FSharpOption<string> ruPatternEnd, bool ruShowPopup, FSharpOption<string> ruName, FSharpOption<bool> ruRegExpInContent, FSharpOption<int> ruStartYear, FSharpOption<int> ruStartMonth, FSharpOption<int> ruStartDay, FSharpOption<int> ruEndYear, FSharpOption<int> ruEndMonth, FSharpOption<int> ruEndDay)
        {
            this.ownerId = ruIdUserOwner;
            this.path = ruPath;
            this.regExp = ruRegExp;
            this.tags = ruTags;
            this.patterns = ruPatterns;
            this.patternsNeg = ruPatternsNeg;
            this.patternEnd = ruPatternEnd;
            this.showPopup = ruShowPopup;
            this.name = ruName;
            this.regExpInContent = ruRegExpInContent;
            this.startYear = ruStartYear;
            this.startMonth = ruStartMonth;
            this.startDay = ruStartDay;
            this.endYear = ruEndYear;
            this.endMonth = ruEndMonth;
            this.endDay = ruEndDay;
        }

        /// <summary>
        /// Formats the record with F#'s "%+A" structured printing, which writes each field with its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<logicalRule, string>>(new PrintfFormat<FSharpFunc<logicalRule, string>, Unit, string, string, logicalRule>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds all sixteen fields, from endDay back to ownerId, which is the reverse of
        /// declaration order. Options and the path go through F#'s generic hash with comp, the tags
        /// list and both patterns through their own GetHashCode(comp), and showPopup as 0 or 1.
        /// Records that are equal under Equals(object, comp) need equal hashes, so a field added to
        /// equality must be folded in here too.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            logicalRule logicalRule = this;
            int result;
            if (logicalRule != null)
            {
                // Starting from 0, both shifts of num are 0, so the first step gives -1640531527
                // plus the hash of endDay.
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.endDay) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.endMonth) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.endYear) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.startDay) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.startMonth) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, logicalRule.startYear) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, logicalRule.regExpInContent) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, logicalRule.name) + ((num << 6) + (num >> 2)));
                // showPopup adds exactly 1 or 0, in the same way as the ruPattern flags.
                num = -1640531527 + ((logicalRule.showPopup ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, logicalRule.patternEnd) + ((num << 6) + (num >> 2)));
                // patternsNeg is folded before patterns, so swapping a rule's include and exclude
                // patterns changes the input order of the fold.
                num = -1640531527 + (logicalRule.patternsNeg.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (logicalRule.patterns.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (logicalRule.tags.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, logicalRule.regExp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<rulePath>>(comp, logicalRule.path) + ((num << 6) + (num >> 2)));
                // ownerId is added as its raw int. Two rules that differ only in owner, such as 1
                // and 2, share every earlier step and so end with hashes exactly one apart.
                result = -1640531527 + (logicalRule.ownerId + ((num << 6) + (num >> 2)));
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Dictionary and HashSet lookups call this overload, which passes F#'s generic equality
        /// comparer down to every field hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-based structural equality. The same comp is passed to the path, regExp, tags,
        /// both patterns and patternEnd comparisons, and to EqualsLogicalRuleRestWithComparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            bool result;
            logicalRule logicalRule = this;
            if (logicalRule != null)
            {
                logicalRule obj2 = obj as logicalRule;
                // Cheap checks (null, then ownerId) come first, so a mismatch stops before the
                // lists and patterns are walked. name, regExpInContent and the six date parts are
                // not compared in this expression. The result is also false whenever EqualsLogicalRuleRestWithComparer returns
                // false.
                result = (obj2 != null && logicalRule.ownerId == obj2.ownerId && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<rulePath>>(comp, logicalRule.path, obj2.path) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, logicalRule.regExp, obj2.regExp) && logicalRule.tags.Equals(obj2.tags, comp) && logicalRule.patterns.Equals(obj2.patterns, comp) && logicalRule.patternsNeg.Equals(obj2.patternsNeg, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, logicalRule.patternEnd, obj2.patternEnd) && logicalRule.showPopup == obj2.showPopup && Tabbles_decl.EqualsLogicalRuleRestWithComparer(logicalRule, obj2, comp, null));
            }
            else
            {
                // When the local is null, equality holds only against a null obj.
                result = (obj == null);
            }
            return result;
        }

        /// <summary>
        /// Typed equality uses ER generic equality for path, regExp and tags, and typed
        /// ruPattern.Equals for both patterns. Unlike Equals(object, comp), this expression does
        /// not itself compare patternEnd or showPopup. Whether they affect the result rests with
        /// EqualsLogicalRuleRest.
        /// </summary>
        public bool Equals(logicalRule obj)
        {
            bool result;
            logicalRule logicalRule = this;
            if (logicalRule != null)
            {
                // ownerId is checked before the list and pattern comparisons. The result is false
                // whenever EqualsLogicalRuleRest returns false.
                result = (obj != null && logicalRule.ownerId == obj.ownerId && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<rulePath>>(logicalRule.path, obj.path) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(logicalRule.regExp, obj.regExp) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<logicalTagWithColor>>(logicalRule.tags, obj.tags) && logicalRule.patterns.Equals(obj.patterns) && logicalRule.patternsNeg.Equals(obj.patternsNeg) && Tabbles_decl.EqualsLogicalRuleRest(logicalRule, obj, null));
            }
            else
            {
                // When the local is null, equality holds only against a null obj.
                result = (obj == null);
            }
            return result;
        }

        /// <summary>
        /// Object equality goes to the typed overload, so a call through object uses the ER path
        /// rather than Equals(object, comp). A non-logicalRule argument gives false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as logicalRule);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class xmlRule : IEquatable<xmlRule>, IStructuralEquatable, IComparable<xmlRule>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Fields of the xmlRule record, which holds fifteen values and has no owner id. Its tag
        /// list holds plain strings rather than logicalTagWithColor values. The constructor writes
        /// each field once, and exactly one property reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> Name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> IsEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<rulePath> Path;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> Description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<string> Tags;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ruPattern IncludePattern;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ruPattern ExcludePattern;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> Prefix;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IgnoreCase;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> StartLine;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> EndLine;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> StartColumn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> EndColumn;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> StartOffset;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> EndOffset;

        /// <summary>
        /// Each property returns the field that the constructor filled from the parameter of the
        /// same name. Field names do not match property names: for example, xruRegexpInContent is
        /// kept in IsEnabled and xruRegExp in Description. When tracing a value, follow the
        /// constructor rather than the field name.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> xruName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// This optional bool sits at index 1 here, while logicalRule keeps its regExpInContent at
        /// index 9. Mapping between the two records by position gives wrong values.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<bool> xruRegexpInContent
        {
            get
            {
                return this.IsEnabled;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<rulePath> xruPath
        {
            get
            {
                return this.Path;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<string> xruRegExp
        {
            get
            {
                return this.Description;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpList<string> xruTags
        {
            get
            {
                return this.Tags;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public ruPattern xruPatterns
        {
            get
            {
                return this.IncludePattern;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public ruPattern xruPatternsNeg
        {
            get
            {
                return this.ExcludePattern;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> xruPatternEnd
        {
            get
            {
                return this.Prefix;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public bool xruShowPopup
        {
            get
            {
                return this.IgnoreCase;
            }
        }

        /// <summary>
        /// The date properties run month, day, year by index, 9 to 14, unlike logicalRule's year,
        /// month, day order. A caller building an xmlRule positionally passes start month, start
        /// day, start year, end month, end day, end year.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<int> xruStartMonth
        {
            get
            {
                return this.StartLine;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public FSharpOption<int> xruStartDay
        {
            get
            {
                return this.EndLine;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public FSharpOption<int> xruStartYear
        {
            get
            {
                return this.StartColumn;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public FSharpOption<int> xruEndMonth
        {
            get
            {
                return this.EndColumn;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public FSharpOption<int> xruEndDay
        {
            get
            {
                return this.StartOffset;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public FSharpOption<int> xruEndYear
        {
            get
            {
                return this.EndOffset;
            }
        }

        /// <summary>
        /// Stores each parameter in one field, in declaration order, without checks. For example,
        /// xruStartMonth goes to StartLine and is read back by xruStartMonth.
        /// </summary>
        public xmlRule(FSharpOption<string> xruName, FSharpOption<bool> xruRegexpInContent, FSharpOption<rulePath> xruPath, FSharpOption<string> xruRegExp, FSharpList<string> xruTags, ruPattern xruPatterns, ruPattern xruPatternsNeg, FSharpOption<string> xruPatternEnd, bool xruShowPopup, FSharpOption<int> xruStartMonth, FSharpOption<int> xruStartDay, FSharpOption<int> xruStartYear, FSharpOption<int> xruEndMonth, FSharpOption<int> xruEndDay, FSharpOption<int> xruEndYear)
        {
            this.Name = xruName;
            this.IsEnabled = xruRegexpInContent;
            this.Path = xruPath;
            this.Description = xruRegExp;
            this.Tags = xruTags;
            this.IncludePattern = xruPatterns;
            this.ExcludePattern = xruPatternsNeg;
            this.Prefix = xruPatternEnd;
            this.IgnoreCase = xruShowPopup;
            this.StartLine = xruStartMonth;
            this.EndLine = xruStartDay;
            this.StartColumn = xruStartYear;
            this.EndColumn = xruEndMonth;
            this.StartOffset = xruEndDay;
            this.EndOffset = xruEndYear;
        }

        /// <summary>
        /// Formats the record with F#'s "%+A" structured printing, which writes each field with its
        /// name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<xmlRule, string>>(new PrintfFormat<FSharpFunc<xmlRule, string>, Unit, string, string, xmlRule>("%+A")).Invoke(this);
        }
    }
}

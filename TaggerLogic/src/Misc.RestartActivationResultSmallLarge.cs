/*
 * Defines three closed sets of named cases: restartOrShutdown with two, activationResult with
 * eleven and smallLarge with two, each an immutable class holding a single integer _tag as its
 * case index. FSharp.Core CompilationMapping attributes mark the classes as sum types and each
 * static getter as a union case whose index equals that tag, so F# code sees ordinary union cases.
 * Callers get a value from a static property, which hands back a shared object kept in a static
 * readonly field, then test it with Tag or an Is… property. In restartOrShutdown and
 * activationResult, equality, hashing and ordering all reduce to comparing _tag, and text comes
 * from F# %A structured formatting.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Concurrent;

using global::System.Collections.Generic;
using global::System.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;

public static partial class Misc{
    public sealed partial class restartOrShutdown:IEquatable<restartOrShutdown>,
                     IStructuralEquatable,
                     IComparable<restartOrShutdown>, IComparable,
                     IStructuralComparable{
        /// <summary>
        /// When trimming keeps this constructor, the attribute also keeps the type's public and
        /// non-public fields, nested types and properties, which the reflection-based %A formatting
        /// in ToString and __DebugDisplay reads to find the case.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,typeof(restartOrShutdown))]
        [System.Diagnostics.DebuggerNonUserCode()]
        internal restartOrShutdown(int _tag)
        {
            // The tag is fixed at construction and is the only state compared by the members
            // below; only code inside this assembly can call this constructor, and nothing here
            // checks that the tag is 0 or 1.
            this._tag = _tag;
        }

        /// <summary>
        /// Reading this property returns the object stored in _unique_RosRestart instead of
        /// allocating, so repeated reads give the same reference; Equals compares tags, so it does
        /// not depend on that shared identity.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static restartOrShutdown RosRestart
        {
            // Index 0 ties this getter to the first union case and has to agree with the 0 that
            // IsRosRestart tests.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get
            {
                return restartOrShutdown._unique_RosRestart;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsRosRestart
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Goes through Tag rather than _tag; for the two shared values exactly one of
                // IsRosRestart and IsRosShutdown is true.
                return Tag == 0;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static restartOrShutdown RosShutdown
        {
            // Index 1 ties this getter to the second union case and has to agree with the 1 that
            // IsRosShutdown tests.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get
            {
                // Same sharing as RosRestart: every read yields the object held in
                // _unique_RosShutdown.
                return restartOrShutdown._unique_RosShutdown;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsRosShutdown
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // A value whose tag is neither 0 nor 1 would make both Is… properties false, since
                // they test exact tags.
                return Tag == 1;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Public view of the case index, 0 for RosRestart and 1 for RosShutdown; the Is…
                // properties read it.
                return _tag;
            }
        }

        [System.Runtime.CompilerServices.SpecialName()]
        [System.Diagnostics.DebuggerNonUserCode()]
        internal object __DebugDisplay()
        {
            // Builds display text with the F# %+0.8A format, the same structured printing ToString
            // uses, and DebuggerNonUserCode keeps the debugger from stepping into it.
            return
                ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<restartOrShutdown,string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // A case without fields prints under %A as its case name, so RosShutdown.ToString()
            // gives "RosShutdown".
            return
                ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<restartOrShutdown,string>, Unit, string, string, restartOrShutdown>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders values by case index, so RosRestart sorts before RosShutdown; a null argument
        /// sorts below any value, so the result is 1.
        /// </summary>
        public int CompareTo(restartOrShutdown obj)
        {
            if (this == null)
            {
                if (obj == null)
                    return 0;
                return -1;
            }
            else
            {
                if (obj == null)
                    return 1;
                int thisTag = _tag;
                int otherTag = obj._tag;
                if (thisTag == otherTag)
                    return 0;
                // Tags are 0 or 1, so the subtraction cannot overflow: RosRestart compared with
                // RosShutdown gives 0 − 1 = −1 and the reverse gives 1; callers should use only
                // the sign.
                return thisTag - otherTag;
            }
        }

        public int CompareTo(object obj)
        {
            // The explicit cast throws InvalidCastException when obj is another type; a null obj
            // casts to null and so compares as smaller, giving 1.
            return CompareTo((restartOrShutdown)
                             obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer comp is never consulted, so this overload returns the same result as
            // CompareTo(restartOrShutdown), including the cast exception for a foreign type.
            restartOrShutdown other = (restartOrShutdown)
                                      obj;
            if (this == null)
            {
                if (other == null)
                    return 0;
                return -1;
            }
            else
            {
                if (other == null)
                    return 1;
                int thisTag = _tag;
                int otherTag = other._tag;
                if (thisTag == otherTag)
                    return 0;
                return thisTag - otherTag;
            }
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            // The hash is the tag itself, 0 or 1, and comp is ignored, so values with equal tags
            // hash alike, as Equals requires.
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            // Passing GenericEqualityComparer only fills the parameter; the overload ignores it
            // and the result is still the tag.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            // The as cast yields null for both a null obj and a foreign type, so both return false
            // here instead of throwing as CompareTo(object) does.
            restartOrShutdown other = obj as restartOrShutdown;
            if (other == null)
                return false;
            {
                int thisTag = _tag;
                int otherTag = other._tag;
                // Equality rests on the tag alone, so two separate instances of the same case are
                // equal.
                return thisTag == otherTag;
            }
        }

        public bool Equals(restartOrShutdown obj)
        {
            if (this == null)
                return obj == null;
            if (obj == null)
                return false;
            {
                int thisTag = _tag;
                int otherTag = obj._tag;
                // Same tag test as the structural overload, without the type check, because obj is
                // already typed.
                return thisTag == otherTag;
            }
        }

        public sealed override bool Equals(object obj)
        {
            // Routes to the typed Equals after the as cast; with GetHashCode also sealed and
            // tag-based, equal values always share a hash code.
            restartOrShutdown other = obj as restartOrShutdown;
            if (other != null)
                return Equals(other);
            return false;
        }

    }

    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed partial class activationResult:IEquatable<activationResult>,
                     IStructuralEquatable,
                     IComparable<activationResult>, IComparable,
                     IStructuralComparable{
        /// <summary>
        /// Case index from 0 to 10, set once by the constructor; every Is… property, comparison,
        /// hash and equality test below reads it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// One shared instance per case is created during type initialization with its index; the
        /// static properties return these fields.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult _unique_ArsFreeNotNeeded = new Misc.activationResult(0);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult _unique_ArsOkResponsePresentAndValid = new Misc.activationResult(1);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult _unique_ArsOkActivationSucceeded = new Misc.activationResult(2);

        /// <summary>
        /// Indices follow declaration order, which also fixes CompareTo's order: ArsFreeNotNeeded
        /// (0) first, then the two Ok cases (1 and 2), then the Fail cases from 3 to 10.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailSerialAlreadyUsedBySomeoneElse = new Misc.activationResult(3);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailTriedToUseMoreThanOneMachineWithSerial = new Misc.activationResult(4);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailTriedToUseMoreThan3MachinesWithSerial = new Misc.activationResult(5);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult _unique_ArsFailLicenseTypeNotManaged = new Misc.activationResult(6);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailPressedQuitOnManualActivation = new Misc.activationResult(7);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailTooLateToActivateThisSerial = new Misc.activationResult(8);

        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailTooSoonToActivateThisSerial = new Misc.activationResult(9);

        /// <summary>
        /// 10 is the highest index; a new case needs a new index together with a matching shared
        /// field, property, Is… test and CompilationMapping index.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly activationResult
            _unique_ArsFailOnlineActivationIsDisabledForThisSerial = new Misc.activationResult(10);

        /// <summary>
        /// Keeps the type's fields, nested types and properties from being trimmed whenever this
        /// constructor is kept, so reflection-driven %A printing still finds the cases.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,typeof(activationResult))]
        [System.Diagnostics.DebuggerNonUserCode()]
        internal activationResult(int _tag)
        {
            // Only code in this assembly can build a value; the tag is stored as given, without
            // range checking.
            this._tag = _tag;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFreeNotNeeded
        {
            // Each getter's CompilationMapping index matches the integer its shared instance
            // carries and the number its Is… property tests; here that is 0.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get
            {
                // Returns the same object on every read instead of allocating a new one.
                return activationResult._unique_ArsFreeNotNeeded;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFreeNotNeeded
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Tests Tag for 0; exactly one Is… property is true for each of the eleven shared
                // values.
                return Tag == 0;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsOkResponsePresentAndValid
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get
            {
                return activationResult._unique_ArsOkResponsePresentAndValid;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsOkResponsePresentAndValid
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 1, the first Ok case.
                return Tag == 1;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsOkActivationSucceeded
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            get
            {
                return activationResult._unique_ArsOkActivationSucceeded;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsOkActivationSucceeded
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 2, the second and last Ok case; a test for any Ok result must check both 1
                // and 2.
                return Tag == 2;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailSerialAlreadyUsedBySomeoneElse
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
            get
            {
                return activationResult._unique_ArsFailSerialAlreadyUsedBySomeoneElse;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailSerialAlreadyUsedBySomeoneElse
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 3, the first Fail case; indices 3 to 10 are all Fail cases.
                return Tag == 3;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailTriedToUseMoreThanOneMachineWithSerial
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
            get
            {
                return activationResult._unique_ArsFailTriedToUseMoreThanOneMachineWithSerial;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailTriedToUseMoreThanOneMachineWithSerial
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 4; a distinct case from index 5, although both concern the number of
                // machines.
                return Tag == 4;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailTriedToUseMoreThan3MachinesWithSerial
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
            get
            {
                return activationResult._unique_ArsFailTriedToUseMoreThan3MachinesWithSerial;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailTriedToUseMoreThan3MachinesWithSerial
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 5, tested exactly, not as a range.
                return Tag == 5;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailLicenseTypeNotManaged
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
            get
            {
                return activationResult._unique_ArsFailLicenseTypeNotManaged;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailLicenseTypeNotManaged
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 6.
                return Tag == 6;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailPressedQuitOnManualActivation
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
            get
            {
                return activationResult._unique_ArsFailPressedQuitOnManualActivation;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailPressedQuitOnManualActivation
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 7.
                return Tag == 7;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailTooLateToActivateThisSerial
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
            get
            {
                return activationResult._unique_ArsFailTooLateToActivateThisSerial;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailTooLateToActivateThisSerial
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 8; compares greater than the Ok cases and less than index 9 under
                // CompareTo.
                return Tag == 8;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailTooSoonToActivateThisSerial
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
            get
            {
                return activationResult._unique_ArsFailTooSoonToActivateThisSerial;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailTooSoonToActivateThisSerial
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 9.
                return Tag == 9;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static activationResult ArsFailOnlineActivationIsDisabledForThisSerial
        {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
            get
            {
                return activationResult._unique_ArsFailOnlineActivationIsDisabledForThisSerial;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsArsFailOnlineActivationIsDisabledForThisSerial
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Index 10, the largest tag, so this case sorts after every other.
                return Tag == 10;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Public read of the case index; the Is… properties go through it rather than the
                // field.
                return _tag;
            }
        }

        [System.Runtime.CompilerServices.SpecialName()]
        [System.Diagnostics.DebuggerNonUserCode()]
        internal object __DebugDisplay()
        {
            // The class's DebuggerDisplay attribute calls this method, and its nq option shows the
            // returned text without quotes, so a watch window shows the bare case name.
            return
                ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<activationResult,string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Fieldless cases print under %A as their names, so
            // ArsFailTooSoonToActivateThisSerial.ToString() gives
            // "ArsFailTooSoonToActivateThisSerial".
            return
                ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<activationResult,string>, Unit, string, string, activationResult>("%+A")).Invoke(this);
        }

        public int CompareTo(activationResult obj)
        {
            // Orders values by case index only; a null argument sorts below any value, giving 1.
            if (this == null)
            {
                if (obj == null)
                    return 0;
                return -1;
            }
            else
            {
                if (obj == null)
                    return 1;
                int thisTag = _tag;
                int otherTag = obj._tag;
                if (thisTag == otherTag)
                    return 0;
                // Tags lie in 0–10, so the difference stays between −10 and 10:
                // ArsOkActivationSucceeded (2) against ArsFailTooLateToActivateThisSerial (8)
                // gives −6; only the sign carries meaning.
                return thisTag - otherTag;
            }
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for a foreign type; null becomes a null
            // activationResult and compares as smaller.
            return CompareTo((activationResult)
                             obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // comp is not used, so the ordering always matches the typed CompareTo.
            activationResult other = (activationResult)
                                     obj;
            if (this == null)
            {
                if (other == null)
                    return 0;
                return -1;
            }
            else
            {
                if (other == null)
                    return 1;
                int thisTag = _tag;
                int otherTag = other._tag;
                if (thisTag == otherTag)
                    return 0;
                return thisTag - otherTag;
            }
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            // The tag doubles as the hash, so the eleven cases map to hash codes 0 to 10 without
            // collisions; comp is ignored.
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            // The comparer argument only fills the parameter, so the result is the tag.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            // A foreign type or null makes other null, so the method returns false rather than
            // throwing.
            activationResult other = obj as activationResult;
            if (other == null)
                return false;
            {
                int thisTag = _tag;
                int otherTag = other._tag;
                // Two instances with the same tag are equal even when they are different objects.
                return thisTag == otherTag;
            }
        }

        public bool Equals(activationResult obj)
        {
            if (this == null)
                return obj == null;
            if (obj == null)
                return false;
            {
                int thisTag = _tag;
                int otherTag = obj._tag;
                // The typed path skips the type test and compares tags directly.
                return thisTag == otherTag;
            }
        }

        public sealed override bool Equals(object obj)
        {
            // A null or foreign obj returns false; otherwise the typed Equals decides, keeping the
            // result in line with the tag-based hash.
            activationResult other = obj as activationResult;
            if (other != null)
                return Equals(other);
            return false;
        }

    }

    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed partial class smallLarge:IEquatable<smallLarge>,
                     IStructuralEquatable,
                     IComparable<smallLarge>, IComparable,
                     IStructuralComparable{
        /// <summary>
        /// Case index of this two-case type: 0 for Small, 1 for Large.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Shared instance for tag 0, built once during type initialization.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly smallLarge _unique_Small = new Misc.smallLarge(0);

        /// <summary>
        /// Shared instance for tag 1; being the larger tag, it orders after Small under a tag-based
        /// comparison.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly smallLarge _unique_Large = new Misc.smallLarge(1);
    }
}

/*
 * Four cases, named Move, Rename, New and Delete, make up a closed set, and each case carries one
 * payload object. The set gets full value semantics: ordering, equality and hashing. Every one of
 * those routines first looks at the integer tag that each nested case class fixes in its
 * constructor. Values with different tags are ordered or told apart by tag alone, and only values
 * with the same tag pass the work on to their payloads. Callers build values through the static
 * NewEop* factories. The explorerOpNew payload gets equality and hashing based on its Text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

public static partial class MiscBeforeDb
{
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class explorerOp: IEquatable<explorerOp>, IStructuralEquatable, IComparable<explorerOp>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case index, fixed once by the case class constructor: 0 for EopMove, 1 for EopRename, 2
        /// for EopNew, 3 for EopDelete. It is readonly, so a value never changes case, and every
        /// comparison reads it before touching a payload.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Internal, so only types in this assembly can derive from the class. The nested case
        /// classes pass their fixed tag here.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(explorerOp))]
        [DebuggerNonUserCode]
        internal explorerOp(int _tag)
        {
            this._tag = _tag;
        }
        /// <summary>
        /// Wraps the payload in an EopMove with tag 0. The item is stored as given, with no null
        /// check.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static explorerOp NewEopMove(explorerOpMove item) => new EopMove(item);
        /// <summary>
        /// Reads the tag only, so it needs no type test. Each Is* property below works the same way
        /// against its own tag value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public bool IsEopMove => _tag == 0;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static explorerOp NewEopRename(explorerOpRename item) => new EopRename(item);
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public bool IsEopRename => _tag == 1;

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static explorerOp NewEopNew(explorerOpNew item) => new EopNew(item);
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public bool IsEopNew => _tag == 2;

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static explorerOp NewEopDelete(explorerOpDelete item) => new EopDelete(item);
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public bool IsEopDelete => _tag == 3;
        /// <summary>
        /// Exposes the raw 0–3 case index. The comparison and hashing switches below branch on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
        public int Tag => _tag;
        /// <summary>
        /// Used by the DebuggerDisplay attributes on this class and on every case class. It formats
        /// through F# printf with a format string that differs from the one ToString uses.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<explorerOp, string>>(new PrintfFormat<FSharpFunc<explorerOp, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Structured "%+A" formatting, so the printed text shows the case name and the payload's
        /// contents.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<explorerOp, string>>(new PrintfFormat<FSharpFunc<explorerOp, string>, Unit, string, string, explorerOp>("%+A")).Invoke(this);
        }
    
        /// <summary>
        /// Orders first by tag, then by payload. A null argument makes this value greater (1). When
        /// this value and the argument are both null the result is 0.
        /// </summary>
        public int CompareTo(explorerOp obj)
        {
            if (this != null)
                if (!(obj is null))
                {
                    int tag1 = _tag;
                    int tag2 = obj._tag;
                    // Different tags decide the result alone. For example, EopRename (1) against
                    // EopDelete (3) gives 1 - 3 = -2. Tags stay within 0..3, so the subtraction
                    // cannot overflow, but callers should rely only on its sign.
                    if (tag1 == tag2)
                    {
                        switch(this.Tag)
                        {
                            // Tag 0 lands here. Each shown case class passes its own distinct tag
                            // to the base constructor, so equal tags mean both sides are the same
                            // case class and the casts succeed.
                            default:
                                MiscBeforeDb.explorerOp.EopMove objEopMove = (MiscBeforeDb.explorerOp.EopMove)(object)this;
                                MiscBeforeDb.explorerOp.EopMove objEopMove1 = (MiscBeforeDb.explorerOp.EopMove)(object)obj;
                                // The payload comparison gets the F# generic comparer, so nested
                                // payload fields compare structurally.
                                IComparer gcomp = LanguagePrimitives.GenericComparer;
                                explorerOpMove x = objEopMove.item;
                                explorerOpMove y = objEopMove1.item;
                                return x.CompareTo((object)y, gcomp);

                            case 1:
                                MiscBeforeDb.explorerOp.EopRename objEopRename = (MiscBeforeDb.explorerOp.EopRename)(object)this;
                                MiscBeforeDb.explorerOp.EopRename objEopRename1 = (MiscBeforeDb.explorerOp.EopRename)(object)obj;
                                gcomp = LanguagePrimitives.GenericComparer;
                                explorerOpRename x1 = objEopRename.item;
                                explorerOpRename y1 = objEopRename1.item;
                                return x1.CompareTo((object)y1, gcomp);
                            case 2:
                                MiscBeforeDb.explorerOp.EopNew objEopNew = (MiscBeforeDb.explorerOp.EopNew)(object)this;
                                MiscBeforeDb.explorerOp.EopNew objEopNew1 = (MiscBeforeDb.explorerOp.EopNew)(object)obj;
                                gcomp = LanguagePrimitives.GenericComparer;
                                explorerOpNew x2 = objEopNew.item;
                                explorerOpNew y2 = objEopNew1.item;
                                return x2.CompareTo((object)y2, gcomp);

                            case 3:
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete = (MiscBeforeDb.explorerOp.EopDelete)(object)this;
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete1 = (MiscBeforeDb.explorerOp.EopDelete)(object)obj;
                                gcomp = LanguagePrimitives.GenericComparer;
                                explorerOpDelete x3 = objEopDelete.item;
                                explorerOpDelete y3 = objEopDelete1.item;
                                return x3.CompareTo((object)y3, gcomp);
                        }
                    }
                    else
                        return tag1 - tag2;
                }
                else return 1;
            else
                if (!(obj is null))
                    return -1;
                else return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any argument that is not an explorerOp. A null
        /// argument passes the cast and compares as null, which gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((MiscBeforeDb.explorerOp)obj);
        }

        /// <summary>
        /// Same ordering as the typed CompareTo, except that the caller's comparer goes down into
        /// the payload comparison instead of the generic one. IStructuralComparable uses this
        /// overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast happens before any comparison, so an argument of the wrong type throws
            // right away instead of returning a result.
            MiscBeforeDb.explorerOp objTyped = (MiscBeforeDb.explorerOp)obj;
            if (this != null)
                if (!((MiscBeforeDb.explorerOp)obj is null))
                {
                    int tag1 = _tag;
                    int tag2 = objTyped._tag;
                    if (tag1 == tag2)
                    {
                        switch(this.Tag)
                        {
                            default:
                                MiscBeforeDb.explorerOp.EopMove objEopMove = (MiscBeforeDb.explorerOp.EopMove)(object)this;
                                MiscBeforeDb.explorerOp.EopMove objEopMove1 = (MiscBeforeDb.explorerOp.EopMove)(object)objTyped;
                                explorerOpMove x = objEopMove.item;
                                explorerOpMove y = objEopMove1.item;
                                return x.CompareTo((object)y, comp);

                            case 1:
                                MiscBeforeDb.explorerOp.EopRename objEopRename = (MiscBeforeDb.explorerOp.EopRename)(object)this;
                                MiscBeforeDb.explorerOp.EopRename objEopRename1 = (MiscBeforeDb.explorerOp.EopRename)(object)objTyped;
                                explorerOpRename x1 = objEopRename.item;
                                explorerOpRename y1 = objEopRename1.item;
                                return x1.CompareTo((object)y1, comp);
                            case 2:
                                MiscBeforeDb.explorerOp.EopNew objEopNew = (MiscBeforeDb.explorerOp.EopNew)(object)this;
                                MiscBeforeDb.explorerOp.EopNew objEopNew1 = (MiscBeforeDb.explorerOp.EopNew)(object)objTyped;
                                explorerOpNew x2 = objEopNew.item;
                                explorerOpNew y2 = objEopNew1.item;
                                return x2.CompareTo((object)y2, comp);

                            case 3:
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete = (MiscBeforeDb.explorerOp.EopDelete)(object)this;
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete1 = (MiscBeforeDb.explorerOp.EopDelete)(object)objTyped;
                                explorerOpDelete x3 = objEopDelete.item;
                                explorerOpDelete y3 = objEopDelete1.item;
                                return x3.CompareTo((object)y3, comp);
                        }
                    }
                    else
                        return tag1 - tag2;
                }
                else return 1;
            else
                if (!((MiscBeforeDb.explorerOp)obj is null))
                    return -1;
                else return 0;
        }

        /// <summary>
        /// Mixes the tag into the payload's hash, so equal payloads under different cases usually
        /// hash apart. Worked example for EopRename: num = 1, and (1 &lt;&lt; 6) + (1 &gt;&gt; 2) =
        /// 64 + 0 = 64, so the result is -1640531527 + itemHash + 64. For EopMove num is 0 and that
        /// term adds nothing. Ints wrap on overflow in the default unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // Each branch resets num to its own tag before mixing, so the starting value 0
                // matters only to the tag-0 branch.
                switch(this.Tag)
                {
                    default:
                        MiscBeforeDb.explorerOp.EopMove objEopMove = (MiscBeforeDb.explorerOp.EopMove)(object)this;
                        num = 0;
                        num = -1640531527 + (objEopMove.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;

                    case 1:
                        MiscBeforeDb.explorerOp.EopRename objEopRename = (MiscBeforeDb.explorerOp.EopRename)(object)this;
                        num = 1;
                        num = -1640531527 + (objEopRename.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                    case 2:
                        MiscBeforeDb.explorerOp.EopNew objEopNew = (MiscBeforeDb.explorerOp.EopNew)(object)this;
                        num = 2;
                        num = -1640531527 + (objEopNew.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;

                    case 3:
                        MiscBeforeDb.explorerOp.EopDelete objEopDelete = (MiscBeforeDb.explorerOp.EopDelete)(object)this;
                        num = 3;
                        num = -1640531527 + (objEopDelete.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                }
            }
            else return 0;
        }

        /// <summary>
        /// Sealed, so every case class shares this hash. It passes the F# generic equality comparer
        /// down to the payload hash.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// An argument that is not an explorerOp, including null, gives false. Different tags give
        /// false without reading the payloads. Equal tags hand the decision to the payload's Equals
        /// together with the caller's comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
                if (obj is explorerOp obj1)
                {
                    int tag1 = this._tag;
                    int tag2 = obj1._tag;
                    if (tag1 == tag2)
                    {
                        switch(this.Tag)
                        {
                            default:
                                MiscBeforeDb.explorerOp.EopMove objEopMove = (MiscBeforeDb.explorerOp.EopMove)(object)this;
                                MiscBeforeDb.explorerOp.EopMove objEopMove1 = (MiscBeforeDb.explorerOp.EopMove)(object)obj1;
                                explorerOpMove x = objEopMove.item;
                                explorerOpMove y = objEopMove1.item;
                                return x.Equals((object)y, comp);

                            case 1:
                                MiscBeforeDb.explorerOp.EopRename objEopRename = (MiscBeforeDb.explorerOp.EopRename)(object)this;
                                MiscBeforeDb.explorerOp.EopRename objEopRename1 = (MiscBeforeDb.explorerOp.EopRename)(object)obj1;
                                explorerOpRename x1 = objEopRename.item;
                                explorerOpRename y1 = objEopRename1.item;
                                return x1.Equals((object)y1, comp);
                            case 2:
                                MiscBeforeDb.explorerOp.EopNew objEopNew = (MiscBeforeDb.explorerOp.EopNew)(object)this;
                                MiscBeforeDb.explorerOp.EopNew objEopNew1 = (MiscBeforeDb.explorerOp.EopNew)(object)obj1;
                                explorerOpNew x2 = objEopNew.item;
                                explorerOpNew y2 = objEopNew1.item;
                                return x2.Equals((object)y2, comp);

                            case 3:
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete = (MiscBeforeDb.explorerOp.EopDelete)(object)this;
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete1 = (MiscBeforeDb.explorerOp.EopDelete)(object)obj1;
                                explorerOpDelete x3 = objEopDelete.item;
                                explorerOpDelete y3 = objEopDelete1.item;
                                return x3.Equals((object)y3, comp);
                        }
                    }
                    else
                        return false;
                }
                else return false;
            else
                return obj is null;
        }

        /// <summary>
        /// Same shape as the comparer overload, but same-tag values call the payload's typed Equals
        /// with no comparer. A null argument gives false.
        /// </summary>
        public bool Equals(explorerOp obj)
        {
            if (this != null)
                if (!(obj is null))
                {
                    int tag1 = this._tag;
                    int tag2 = obj._tag;
                    if (tag1 == tag2)
                    {
                        switch(this.Tag)
                        {
                            default:
                                MiscBeforeDb.explorerOp.EopMove objEopMove = (MiscBeforeDb.explorerOp.EopMove)(object)this;
                                MiscBeforeDb.explorerOp.EopMove objEopMove1 = (MiscBeforeDb.explorerOp.EopMove)(object)obj;
                                return objEopMove.item.Equals(objEopMove1.item);

                            case 1:
                                MiscBeforeDb.explorerOp.EopRename objEopRename = (MiscBeforeDb.explorerOp.EopRename)(object)this;
                                MiscBeforeDb.explorerOp.EopRename objEopRename1 = (MiscBeforeDb.explorerOp.EopRename)(object)obj;
                                return objEopRename.item.Equals(objEopRename1.item);
                            case 2:
                                MiscBeforeDb.explorerOp.EopNew objEopNew = (MiscBeforeDb.explorerOp.EopNew)(object)this;
                                MiscBeforeDb.explorerOp.EopNew objEopNew1 = (MiscBeforeDb.explorerOp.EopNew)(object)obj;
                                return objEopNew.item.Equals(objEopNew1.item);

                            case 3:
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete = (MiscBeforeDb.explorerOp.EopDelete)(object)this;
                                MiscBeforeDb.explorerOp.EopDelete objEopDelete1 = (MiscBeforeDb.explorerOp.EopDelete)(object)obj;
                                return objEopDelete.item.Equals(objEopDelete1.item);
                        }
                    }
                    else
                        return false;
                }
                else return false;
            else
                return obj is null;
        }

        /// <summary>
        /// Sends explorerOp arguments to the typed Equals. Null and objects of other types give
        /// false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is explorerOp obj1)
                return Equals(obj1);
            else return false;
        }
        /// <summary>
        /// Case class for tag 0. Its payload sits in a readonly field and is exposed through Item,
        /// so a built value cannot be changed through this type.
        /// </summary>
        [Serializable]
        [SpecialName, DebuggerTypeProxy(typeof(MiscBeforeDb.explorerOp.EopMoveDebugView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EopMove : explorerOp
        {
            /// <summary>
            /// Read directly by the base class comparison and hashing code and by the debug view,
            /// which bypasses the Item property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly explorerOpMove item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            internal EopMove(explorerOpMove item) : base(0)
            { this.item = item; }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public explorerOpMove Item => item;
        }
        /// <summary>
        /// Case class for tag 1. It has the same shape as EopMove, with an explorerOpRename
        /// payload.
        /// </summary>
        [Serializable]
        [SpecialName, DebuggerTypeProxy(typeof(MiscBeforeDb.explorerOp.EopRenameDebugView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EopRename : explorerOp
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly explorerOpRename item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            internal EopRename(explorerOpRename item) : base(1)
            { this.item = item; }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
            public explorerOpRename Item => item;
        }
        /// <summary>
        /// Case class for tag 2, holding an explorerOpNew payload. That payload's equality and hash
        /// come from the explorerOpNew code below.
        /// </summary>
        [Serializable]
        [SpecialName, DebuggerTypeProxy(typeof(MiscBeforeDb.explorerOp.EopNewDebugView)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EopNew : explorerOp
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly explorerOpNew item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            internal EopNew(explorerOpNew item) : base(2)
            { this.item = item; }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
            public explorerOpNew Item => item;
        }
        /// <summary>
        /// Case class for tag 3, holding an explorerOpDelete payload.
        /// </summary>
        [Serializable]
        [SpecialName, DebuggerTypeProxy(typeof(MiscBeforeDb.explorerOp.DeleteOpCase)), DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EopDelete : explorerOp
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly explorerOpDelete item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            internal EopDelete(explorerOpDelete item) : base(3)
            { this.item = item; }
            [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
            public explorerOpDelete Item => item;
        }
        /// <summary>
        /// Debugger proxy for EopMove that shows only the payload as Item and hides the stored case
        /// object.
        /// </summary>
        [SpecialName]
        internal class EopMoveDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal explorerOp.EopMove _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            public EopMoveDebugView(explorerOp.EopMove obj)
            { _obj = obj; }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
            public explorerOpMove Item => _obj.item;
        }
        [SpecialName]
        internal partial class EopRenameDebugView
        {
            /// <summary>
            /// Holds the EopRename being inspected. The constructor below sets it from the instance
            /// the debugger hands over.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal explorerOp.EopRename _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields, typeof(explorerOp))]
            [DebuggerNonUserCode]
            public EopRenameDebugView(explorerOp.EopRename obj)
            { _obj = obj; }
        }
    }
    public sealed partial class explorerOpNew : IEquatable<explorerOpNew>, IStructuralEquatable, IComparable<explorerOpNew>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The comparer argument is ignored, and the hash comes from Text alone, with a null Text
        /// counting as 0. Here num stays 0, so the shift term adds nothing. For example, the result
        /// is -1640531527 + Text.GetHashCode(), or just -1640531527 when Text is null. Equal Text
        /// gives equal hashes, which keeps this in line with both Equals overloads.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                string text = this.Text;
                return -1640531527 + ((text == null) ? 0 : text.GetHashCode()) + ((num << 6) + (num >> 2));
            }
            else return 0;
        }

        /// <summary>
        /// Passes the generic comparer along for interface symmetry, but the comparer overload does
        /// not use it.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// The comparer is ignored here as well. Two instances are equal when string.Equals on
        /// their Text is true: an ordinal, case-sensitive match in which two null Texts count as
        /// equal. A null argument or one of another type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
                if (obj is MiscBeforeDb.explorerOpNew objTyped)
                {
                    return string.Equals(this.Text, objTyped.Text);
                }
                else return false;
            else
                return obj is null;
        }
        /// <summary>
        /// A null argument gives false. Otherwise the result is the same ordinal Text comparison as
        /// the comparer overload.
        /// </summary>
        public bool Equals(explorerOpNew obj)
        {
            if (this != null)
                if (!object.ReferenceEquals(obj, null))
                {
                    return string.Equals(this.Text, obj.Text);
                }
                else return false;
            else
                return obj is null;
        }
        /// <summary>
        /// Sends explorerOpNew arguments to the typed Equals. Null and objects of other types give
        /// false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is explorerOpNew objectT)
                return this.Equals(objectT);
            else return false;
        }
    }
}

/*
 * Defines two closed result types built on F# core library helpers. The first reports how an XML
 * read ended: it holds the loaded XElement on success, the Exception when access is refused, or
 * nothing for a corrupt store. The second names one of four double-click actions. The first type's
 * equality and hashing map each instance to a case number (0, 1 or 2) and compare payloads only
 * when those numbers match. The second type keeps one shared instance per case with an integer tag
 * from 0 to 3, and derives equality, ordering and hashing from that tag alone.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Linq;

public static partial class Misc
{
	public abstract partial class xmlReadSuccessFailure : IEquatable<xmlReadSuccessFailure>, IStructuralEquatable
	{
		/// <summary>
		/// Success case, whose payload is the XElement that was read.
		/// </summary>
		[Serializable]
		[DebuggerTypeProxy(typeof(XSuccessDebugView))]
		[SpecialName]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class XSuccess : xmlReadSuccessFailure
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly XElement item;

			[DebuggerNonUserCode]
			internal XSuccess(XElement item)
				: base()
			{
				this.item = item;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			public XElement Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}
		}

		/// <summary>
		/// Failure case for refused access, carrying an Exception whose equality is decided by F#
		/// generic equality on that object.
		/// </summary>
		[Serializable]
		[DebuggerTypeProxy(typeof(XFailureDebugView))]
		[SpecialName]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class XFailureNoAccessRights : xmlReadSuccessFailure
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly Exception item;

			[DebuggerNonUserCode]
			internal XFailureNoAccessRights(Exception item)
				: base()
			{
				this.item = item;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			public Exception Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}
		}

		/// <summary>
		/// Corrupt-store case with no data, so any two instances are equal and hash to 2; being
		/// internal, outside code sees it only as an xmlReadSuccessFailure.
		/// </summary>
		[Serializable]
		[DebuggerTypeProxy(typeof(CorruptDbDebugView))]
		[SpecialName]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		internal class _XFailureCorruptDb : xmlReadSuccessFailure
		{
			[DebuggerNonUserCode]
			internal _XFailureCorruptDb()
				: base()
			{
			}
		}

		/// <summary>
		/// Shown by the debugger in place of XSuccess, exposing the element through Item.
		/// </summary>
		[SpecialName]
		internal class XSuccessDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal XSuccess _obj;

			[DebuggerNonUserCode]
			public XSuccessDebugView(XSuccess obj)
			{
				_obj = obj;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			public XElement Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}
		}

		[SpecialName]
		internal class XFailureDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal XFailureNoAccessRights _obj;

			[DebuggerNonUserCode]
			public XFailureDebugView(XFailureNoAccessRights obj)
			{
				_obj = obj;
			}

			[DebuggerNonUserCode]
			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			public Exception Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}
		}

		[SpecialName]
		internal class CorruptDbDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal _XFailureCorruptDb _obj;

			[DebuggerNonUserCode]
			public CorruptDbDebugView(_XFailureCorruptDb obj)
			{
				_obj = obj;
			}
		}

		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<xmlReadSuccessFailure, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<xmlReadSuccessFailure, string>, Unit, string, string, xmlReadSuccessFailure>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Mixes the case number n into the payload hash as -1640531527 + payloadHash + (n &lt;&lt;
		/// 6) + (n &gt;&gt; 2), wrapping on overflow in the default unchecked context. For XSuccess
		/// n is 0, so the shift term adds nothing. For XFailureNoAccessRights n is 1, so the shift
		/// term is 64; an exception hashing to 10 yields -1640531527 + 10 + 64. The comparer is
		/// passed down so that structural hashing rules reach the payload.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				xmlReadSuccessFailure xmlReadSuccessFailure = this;
				if (xmlReadSuccessFailure is XSuccess)
				{
					XSuccess obj = (XSuccess)this;
					num = 0;
					num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<XElement>(comp, obj.item) + ((num << 6) + (num >> 2)));
					return num;
				}
				if (xmlReadSuccessFailure is XFailureNoAccessRights)
				{
					XFailureNoAccessRights obj2 = (XFailureNoAccessRights)this;
					num = 1;
					num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Exception>(comp, obj2.item) + ((num << 6) + (num >> 2)));
					return num;
				}
				// Cases without a payload hash to their case number, so the corrupt case gives 2.
				int result;
				if (xmlReadSuccessFailure is _XFailureCorruptDb)
				{
					result = 2;
				}
				else if (xmlReadSuccessFailure is XFailureNoAccessRights)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
				return result;
			}
			return 0;
		}

		/// <summary>
		/// Routes through the F# generic equality comparer so the parameterless hash agrees with
		/// both the structural hash and Equals.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// Structural equality with a caller-supplied comparer. obj must be an
		/// xmlReadSuccessFailure with the same case number, and then the payloads are compared
		/// through comp. Two corrupt cases are always equal, and a null or differently typed obj
		/// gives false.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				xmlReadSuccessFailure xmlReadSuccessFailure = obj as xmlReadSuccessFailure;
				if (xmlReadSuccessFailure != null)
				{
					// Case number is 2 for the corrupt case, 1 for no-access and 0 otherwise. For
					// example, XSuccess against XFailureNoAccessRights gives 0 against 1, so the
					// result is false without touching either payload.
					int num = (!(this is _XFailureCorruptDb)) ? ((!(this is XFailureNoAccessRights)) ? 0 : 1) : 2;
					xmlReadSuccessFailure xmlReadSuccessFailure2 = xmlReadSuccessFailure;
					int num2 = (!(xmlReadSuccessFailure2 is _XFailureCorruptDb)) ? ((!(xmlReadSuccessFailure2 is XFailureNoAccessRights)) ? 0 : 1) : 2;
					if (num == num2)
					{
						xmlReadSuccessFailure xmlReadSuccessFailure3 = this;
						if (xmlReadSuccessFailure3 is XSuccess)
						{
							XSuccess obj2 = (XSuccess)this;
							// The matching case numbers are what this cast relies on to be valid.
							XSuccess other = (XSuccess)xmlReadSuccessFailure;
							return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, obj2.item, other.item);
						}
						if (xmlReadSuccessFailure3 is XFailureNoAccessRights)
						{
							XFailureNoAccessRights obj3 = (XFailureNoAccessRights)this;
							XFailureNoAccessRights other2 = (XFailureNoAccessRights)xmlReadSuccessFailure;
							return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, obj3.item, other2.item);
						}
						return true;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Typed equality, called by Equals(object). It applies the same case-number check, then
		/// compares payloads with F# ER-mode generic equality instead of a supplied comparer.
		/// </summary>
		public bool Equals(xmlReadSuccessFailure obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					int num = (!(this is _XFailureCorruptDb)) ? ((!(this is XFailureNoAccessRights)) ? 0 : 1) : 2;
					xmlReadSuccessFailure xmlReadSuccessFailure = obj;
					int num2 = (!(xmlReadSuccessFailure is _XFailureCorruptDb)) ? ((!(xmlReadSuccessFailure is XFailureNoAccessRights)) ? 0 : 1) : 2;
					if (num == num2)
					{
						xmlReadSuccessFailure xmlReadSuccessFailure2 = this;
						if (xmlReadSuccessFailure2 is XSuccess)
						{
							XSuccess obj2 = (XSuccess)this;
							XSuccess obj3 = (XSuccess)obj;
							return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(obj2.item, obj3.item);
						}
						if (xmlReadSuccessFailure2 is XFailureNoAccessRights)
						{
							XFailureNoAccessRights obj4 = (XFailureNoAccessRights)this;
							XFailureNoAccessRights obj5 = (XFailureNoAccessRights)obj;
							return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(obj4.item, obj5.item);
						}
						return true;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Sealed, so every case shares this equality and the matching GetHashCode. Null and values
		/// of any other type are unequal.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			xmlReadSuccessFailure xmlReadSuccessFailure = obj as xmlReadSuccessFailure;
			if (xmlReadSuccessFailure != null)
			{
				return Equals(xmlReadSuccessFailure);
			}
			return false;
		}
	}

	/// <summary>
	/// Four-case action type built as a class. Each case is one shared instance created at type
	/// initialization, tagged 0 (Open), 1 (Close), 2 (Combine) and 3 (Undefined), and every
	/// comparison reads only _tag.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.SumType)]
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public sealed class cosaSuccederebbeAlDoppioClickSulTabble : IEquatable<cosaSuccederebbeAlDoppioClickSulTabble>, IStructuralEquatable, IComparable<cosaSuccederebbeAlDoppioClickSulTabble>, IComparable, IStructuralComparable
	{
		/// <summary>
		/// Case number from 0 to 3; readonly, so an instance never changes case.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly cosaSuccederebbeAlDoppioClickSulTabble _unique_CsaOpen = new cosaSuccederebbeAlDoppioClickSulTabble(0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly cosaSuccederebbeAlDoppioClickSulTabble _unique_CsaClose = new cosaSuccederebbeAlDoppioClickSulTabble(1);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly cosaSuccederebbeAlDoppioClickSulTabble _unique_CsaCombine = new cosaSuccederebbeAlDoppioClickSulTabble(2);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly cosaSuccederebbeAlDoppioClickSulTabble _unique_CsaUndefined = new cosaSuccederebbeAlDoppioClickSulTabble(3);

		/// <summary>
		/// The static properties hand out the four shared instances. Any other instance with the
		/// same tag still compares equal, because equality never uses reference identity.
		/// </summary>
		[DebuggerNonUserCode]
		internal cosaSuccederebbeAlDoppioClickSulTabble(int _tag)
			: base()
		{
			this._tag = _tag;
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static cosaSuccederebbeAlDoppioClickSulTabble CsaOpen
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
			get
			{
				return _unique_CsaOpen;
			}
		}

		/// <summary>
		/// Case tests read Tag, so they work on any instance, not only on the shared ones.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsCsaOpen
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 0;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static cosaSuccederebbeAlDoppioClickSulTabble CsaClose
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
			get
			{
				return _unique_CsaClose;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsCsaClose
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 1;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public static cosaSuccederebbeAlDoppioClickSulTabble CsaCombine
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
			get
			{
				return _unique_CsaCombine;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsCsaCombine
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 2;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public static cosaSuccederebbeAlDoppioClickSulTabble CsaUndefined
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
			get
			{
				return _unique_CsaUndefined;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsCsaUndefined
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 3;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public int Tag
		{
			[DebuggerNonUserCode]
			get
			{
				return _tag;
			}
		}

		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<cosaSuccederebbeAlDoppioClickSulTabble, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<cosaSuccederebbeAlDoppioClickSulTabble, string>, Unit, string, string, cosaSuccederebbeAlDoppioClickSulTabble>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Orders by tag difference, so declaration order is the sort order. For example, CsaOpen
		/// (0) against CsaUndefined (3) returns 0 - 3 = -3. A null argument sorts before any case,
		/// so the result is 1.
		/// </summary>
		public int CompareTo(cosaSuccederebbeAlDoppioClickSulTabble obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if (obj != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Uses a plain cast, so an argument of another type throws InvalidCastException; a null
		/// argument follows the null rule of the typed overload.
		/// </summary>
		public int CompareTo(object obj)
		{
			return CompareTo((cosaSuccederebbeAlDoppioClickSulTabble)obj);
		}

		/// <summary>
		/// Gives the same ordering as the typed overload; comp is never consulted, because tags are
		/// plain integers.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble = (cosaSuccederebbeAlDoppioClickSulTabble)obj;
			if (this != null)
			{
				if (cosaSuccederebbeAlDoppioClickSulTabble != null)
				{
					int tag = _tag;
					int tag2 = cosaSuccederebbeAlDoppioClickSulTabble._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if (cosaSuccederebbeAlDoppioClickSulTabble != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// The hash is the tag itself, 0 to 3, so each case has a distinct hash.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				return _tag;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// Equal only when obj has this type and the same tag; comp is unused.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble = obj as cosaSuccederebbeAlDoppioClickSulTabble;
				if (cosaSuccederebbeAlDoppioClickSulTabble != null)
				{
					int tag = _tag;
					int tag2 = cosaSuccederebbeAlDoppioClickSulTabble._tag;
					return tag == tag2;
				}
				return false;
			}
			return obj == null;
		}

		public bool Equals(cosaSuccederebbeAlDoppioClickSulTabble obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					return tag == tag2;
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Returns false for null or any other type; otherwise it defers to tag equality.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			cosaSuccederebbeAlDoppioClickSulTabble cosaSuccederebbeAlDoppioClickSulTabble = obj as cosaSuccederebbeAlDoppioClickSulTabble;
			if (cosaSuccederebbeAlDoppioClickSulTabble != null)
			{
				return Equals(cosaSuccederebbeAlDoppioClickSulTabble);
			}
			return false;
		}
	}
}

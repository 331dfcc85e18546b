/*
 * Defines the kinds of background task as a tagged union with structural hashing. It also holds
 * the payload record for the XML cache resync and the ordering and equality of fileAndTags
 * entries. Each task case is built by its New* factory, which stores a fixed integer tag. The Is*
 * properties and the hash switch all branch on that tag, so a case's number must match across the
 * factory attribute, the property and the switch. The resync record holds a list of fileAndTags
 * entries and a ProgressBar, and its hash and equality reach into those entries through the
 * fileAndTags members. Every hash here folds fields into an accumulator with the same
 * shift-and-add step.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Windows.Controls;

public static partial class Tabbles_decl
{
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract partial class task : IEquatable<task>, IStructuralEquatable
	{
		/// <summary>
		/// Case number, 0 through 9, set once by the constructor when a case object is built. Tag
		/// exposes it, and every Is* property and GetHashCode branch reads it, so the
		/// CompilationMapping numbers, the Is* checks and the switch cases must stay aligned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;
		/// <summary>
		/// Internal, so only case types in this assembly can derive and choose a tag; callers
		/// create values through the New* factories.
		/// </summary>
		[DebuggerNonUserCode]
		internal task(int _tag)
		{
			this._tag = _tag;
		}
		/// <summary>
		/// Case 0 carries one taskTagFolder payload. The factory returns the base type, so callers
		/// tell cases apart with Tag or the Is* properties rather than by subclass.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static task NewTaTagOrUntagThisFolderWithTheseLabelsRecursively(taskTagFolder item)
		{
			return new TaTagOrUntagThisFolderWithTheseLabelsRecursively(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaTagOrUntagThisFolderWithTheseLabelsRecursively
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 0;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static task NewTaApplyAllRulesToThisFolder(taskRules item)
		{
			return new TaApplyAllRulesToThisFolder(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaApplyAllRulesToThisFolder
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 1;
			}
		}
		/// <summary>
		/// Cases 2, 3 and 4 take loose strings plus a ProgressBar instead of one payload record, so
		/// their hashes fold in each argument separately.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
		public static task NewTaImportOldDb(string item1, ProgressBar item2)
		{
			return new TaImportOldDb(item1, item2);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaImportOldDb
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 2;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
		public static task NewTaMigrateFromTabbles3(string item1, string item2, string item3, ProgressBar item4)
		{
			return new TaMigrateFromTabbles3(item1, item2, item3, item4);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaMigrateFromTabbles3
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 3;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 4)]
		public static task NewTaMigrateFromTabbles4(string item1, string item2, string item3, string item4, ProgressBar item5)
		{
			return new TaMigrateFromTabbles4(item1, item2, item3, item4, item5);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaMigrateFromTabbles4
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 4;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 5)]
		public static task NewTaResyncFiles(taskResyncFiles item)
		{
			return new TaResyncFiles(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaResyncFiles
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 5;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 6)]
		public static task NewTaMoveFolderAndChildren(taskMoveFolderAndChildren2 item)
		{
			return new TaMoveFolderAndChildren(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaMoveFolderAndChildren
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 6;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 7)]
		public static task NewTaResyncXmlCacheOfDb(taskResyncXmlCacheOfDb item)
		{
			return new TaResyncXmlCacheOfDb(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaResyncXmlCacheOfDb
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 7;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 8)]
		public static task NewTaCreateTagsWithFolderNamesAndThenTag(taskCreateTagsWithFolderNamesAndThenTagFolders item)
		{
			return new TaCreateTagsWithFolderNamesAndThenTag(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaCreateTagsWithFolderNamesAndThenTag
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 8;
			}
		}
		[CompilationMapping(SourceConstructFlags.UnionCase, 9)]
		public static task NewTaCreateTagsInBatch(taskCreateTagsInBatch item)
		{
			return new TaCreateTagsInBatch(item);
		}
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsTaCreateTagsInBatch
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 9;
			}
		}
		/// <summary>
		/// Returns the stored case number, which drives every Is* check and the hash switch below.
		/// </summary>
		[DebuggerNonUserCode, DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag
		{
			[DebuggerNonUserCode]
			get
			{
				return _tag;
			}
		}
		/// <summary>
		/// Formats the value with F#'s structural %A printer for the DebuggerDisplay attribute;
		/// ToString uses the same printer with the %+A format.
		/// </summary>
		[SpecialName, DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<task, string>>(new PrintfFormat<FSharpFunc<task, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}
		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<task, string>>(new PrintfFormat<FSharpFunc<task, string>, Unit, string, string, task>("%+A")).Invoke(this);
		}
		/// <summary>
		/// Seeds the accumulator with the case number, so equal payloads in different cases still
		/// hash differently. Each field is then folded in as num = -1640531527 + (fieldHash + (num
		/// &lt;&lt; 6) + (num &gt;&gt; 2)), wrapping on overflow. For case 1 with payload hash h,
		/// seed 1 gives (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64, so the result is h + 64 - 1640531527.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				switch (Tag)
				{
				case 0:
					{
						TaTagOrUntagThisFolderWithTheseLabelsRecursively taTagOrUntagThisFolderWithTheseLabelsRecursively = (TaTagOrUntagThisFolderWithTheseLabelsRecursively)(object)this;
						// With seed 0 both shift terms are 0, so case 0 yields just the payload
						// hash plus the constant.
						num = 0;
						num = -1640531527 + (taTagOrUntagThisFolderWithTheseLabelsRecursively.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 1:
					{
						TaApplyAllRulesToThisFolder taApplyAllRulesToThisFolder = (TaApplyAllRulesToThisFolder)(object)this;
						num = 1;
						num = -1640531527 + (taApplyAllRulesToThisFolder.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 2:
					{
						TaImportOldDb taImportOldDb = (TaImportOldDb)(object)this;
						num = 2;
						// Fields are folded from last to first, the ProgressBar before the string,
						// and reordering these lines changes every hash for this case. The
						// ProgressBar goes through F#'s generic hash with comp, while the string
						// uses its own GetHashCode, ignoring comp, and a null string counts as 0.
						num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, taImportOldDb.item2) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taImportOldDb.item1 == null) ? 0 : taImportOldDb.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
						break;
					}
				case 3:
					{
						TaMigrateFromTabbles3 taMigrateFromTabbles = (TaMigrateFromTabbles3)(object)this;
						num = 3;
						// Same pattern as case 2: the ProgressBar item4 first, then item3 down to
						// item1, each null string adding 0.
						num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, taMigrateFromTabbles.item4) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles.item3 == null) ? 0 : taMigrateFromTabbles.item3.GetHashCode()) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles.item2 == null) ? 0 : taMigrateFromTabbles.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles.item1 == null) ? 0 : taMigrateFromTabbles.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
						break;
					}
				case 4:
					{
						TaMigrateFromTabbles4 taMigrateFromTabbles2 = (TaMigrateFromTabbles4)(object)this;
						num = 4;
						// Five fields are folded from item5 back to item1. With seed 4 the first
						// step adds (4 << 6) + (4 >> 2) = 256 + 1 = 257 to the ProgressBar hash.
						num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, taMigrateFromTabbles2.item5) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles2.item4 == null) ? 0 : taMigrateFromTabbles2.item4.GetHashCode()) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles2.item3 == null) ? 0 : taMigrateFromTabbles2.item3.GetHashCode()) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles2.item2 == null) ? 0 : taMigrateFromTabbles2.item2.GetHashCode()) + ((num << 6) + (num >> 2)));
						num = -1640531527 + (((taMigrateFromTabbles2.item1 == null) ? 0 : taMigrateFromTabbles2.item1.GetHashCode()) + ((num << 6) + (num >> 2)));
						break;
					}
				case 5:
					{
						TaResyncFiles taResyncFiles = (TaResyncFiles)(object)this;
						num = 5;
						num = -1640531527 + (taResyncFiles.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 6:
					{
						TaMoveFolderAndChildren taMoveFolderAndChildren = (TaMoveFolderAndChildren)(object)this;
						num = 6;
						num = -1640531527 + (taMoveFolderAndChildren.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 7:
					{
						TaResyncXmlCacheOfDb taResyncXmlCacheOfDb = (TaResyncXmlCacheOfDb)(object)this;
						num = 7;
						num = -1640531527 + (taResyncXmlCacheOfDb.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 8:
					{
						TaCreateTagsWithFolderNamesAndThenTag taCreateTagsWithFolderNamesAndThenTag = (TaCreateTagsWithFolderNamesAndThenTag)(object)this;
						num = 8;
						num = -1640531527 + (taCreateTagsWithFolderNamesAndThenTag.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				case 9:
					{
						TaCreateTagsInBatch taCreateTagsInBatch = (TaCreateTagsInBatch)(object)this;
						num = 9;
						num = -1640531527 + (taCreateTagsInBatch.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
						break;
					}
				}
				return num;
			}
			return 0;
		}
		/// <summary>
		/// Delegates to the comparer overload with F#'s generic equality comparer, the default when
		/// no comparer is supplied.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
	}
	/// <summary>
	/// Immutable payload for case 7: a list of fileAndTags entries and a ProgressBar. The
	/// constructor sets both fields, and they are exposed only through read-only properties.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class taskResyncXmlCacheOfDb : IEquatable<taskResyncXmlCacheOfDb>, System.Collections.IStructuralEquatable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FSharpList<fileAndTags> _trcFilesInDb;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ProgressBar _trcPb;
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public FSharpList<fileAndTags> trcFilesInDb
		{
			get
			{
				return _trcFilesInDb;
			}
		}
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public ProgressBar trcPb
		{
			get
			{
				return _trcPb;
			}
		}
		public taskResyncXmlCacheOfDb(FSharpList<fileAndTags> trcFilesInDb, ProgressBar trcPb)
		{
			this._trcFilesInDb = trcFilesInDb;
			this._trcPb = trcPb;
		}
		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<taskResyncXmlCacheOfDb, string>>(new PrintfFormat<FSharpFunc<taskResyncXmlCacheOfDb, string>, Unit, string, string, taskResyncXmlCacheOfDb>("%+A")).Invoke(this);
		}
		/// <summary>
		/// Starts at 0, folds in _trcPb first and then the list. If p is the accumulator after the
		/// ProgressBar step, the result is -1640531527 + (listHash + (p &lt;&lt; 6) + (p &gt;&gt;
		/// 2)). The list hash passes comp down to each fileAndTags entry.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ProgressBar>(comp, _trcPb) + ((num << 6) + (num >> 2)));
				num = -1640531527 + (_trcFilesInDb.GetHashCode(comp) + ((num << 6) + (num >> 2)));
				return num;
			}
			return 0;
		}
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		/// <summary>
		/// The file lists must match element by element under comp before the ProgressBar is
		/// compared at all. An obj of any other type, or null, returns false.
		/// </summary>
		public bool Equals(object obj, System.Collections.IEqualityComparer comp)
		{
			if (this != null)
			{
				taskResyncXmlCacheOfDb other = obj as taskResyncXmlCacheOfDb;
				if (other != null)
				{
					if (_trcFilesInDb.Equals(other._trcFilesInDb, comp))
					{
						return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProgressBar>(comp, _trcPb, other._trcPb);
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		/// <summary>
		/// Uses F#'s ER equality for both fields instead of a caller-supplied comparer, and returns
		/// false at the first field that differs.
		/// </summary>
		public bool Equals(taskResyncXmlCacheOfDb obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<fileAndTags>>(_trcFilesInDb, obj._trcFilesInDb))
					{
						return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ProgressBar>(_trcPb, obj._trcPb);
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		/// <summary>
		/// Forwards to the typed overload, so a null or foreign object gives false.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			taskResyncXmlCacheOfDb other = obj as taskResyncXmlCacheOfDb;
			if (other != null)
			{
				return Equals(other);
			}
			return false;
		}
	}
	public sealed partial class fileAndTags : IEquatable<fileAndTags>, System.Collections.IStructuralEquatable, IComparable<fileAndTags>, IComparable, System.Collections.IStructuralComparable
	{
		/// <summary>
		/// Orders by rw first and breaks ties with rx, using F#'s generic comparer for both. A null
		/// argument sorts before this instance, so the method returns 1. Any nonzero rw result, say
		/// -3, is returned as is, without looking at rx.
		/// </summary>
		public int CompareTo(fileAndTags obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					int num = rw.CompareTo(obj.rw, LanguagePrimitives.GenericComparer);
					if (num < 0)
					{
						return num;
					}
					if (num > 0)
					{
						return num;
					}
					return rx.CompareTo(obj.rx, LanguagePrimitives.GenericComparer);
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
		/// The cast throws InvalidCastException when obj is some other type. A null obj casts to a
		/// null fileAndTags and so compares as smaller.
		/// </summary>
		public int CompareTo(object obj)
		{
			return CompareTo((fileAndTags)obj);
		}
		/// <summary>
		/// Same ordering as the typed CompareTo, but the caller's comparer is applied to both
		/// fields. This lets a comparer passed down from an enclosing structure reach both fields.
		/// </summary>
		public int CompareTo(object obj, System.Collections.IComparer comp)
		{
			var val = (fileAndTags)obj;
			if (this != null)
			{
				if ((fileAndTags)obj != null)
				{
					int num = rw.CompareTo(val.rw, comp);
					if (num < 0)
					{
						return num;
					}
					if (num > 0)
					{
						return num;
					}
					return rx.CompareTo(val.rx, comp);
				}
				return 1;
			}
			if ((fileAndTags)obj != null)
			{
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Hashes rx before rw, the reverse of the order Equals and CompareTo check them. Both
		/// fields are included, so entries that are equal field by field get equal hashes.
		/// </summary>
		public int GetHashCode(System.Collections.IEqualityComparer comp)
		{
			if (this != null)
			{
				int num = 0;
				num = -1640531527 + (rx.GetHashCode(comp) + ((num << 6) + (num >> 2)));
				num = -1640531527 + (rw.GetHashCode(comp) + ((num << 6) + (num >> 2)));
				return num;
			}
			return 0;
		}
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}
		/// <summary>
		/// Both rw and rx must be equal under comp, checked in that order; a non-fileAndTags obj
		/// gives false.
		/// </summary>
		public bool Equals(object obj, System.Collections.IEqualityComparer comp)
		{
			if (this != null)
			{
				fileAndTags fileAndTags = obj as fileAndTags;
				if (fileAndTags != null)
				{
					if (rw.Equals(fileAndTags.rw, comp))
					{
						return rx.Equals(fileAndTags.rx, comp);
					}
					return false;
				}
				return false;
			}
			return !(obj != null);
		}
		/// <summary>
		/// Checks rw with its own Equals, then rx with F#'s ER structural equality. Two distinct
		/// instances with equal fields therefore compare equal.
		/// </summary>
		public bool Equals(fileAndTags obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					if (rw.Equals(obj.rw))
					{
						return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<phTag>>(rx, obj.rx);
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}
		/// <summary>
		/// Forwards to the typed overload after a safe cast, so null or another type yields false.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			fileAndTags fileAndTags = obj as fileAndTags;
			if (fileAndTags != null)
			{
				return Equals(fileAndTags);
			}
			return false;
		}
	}
}

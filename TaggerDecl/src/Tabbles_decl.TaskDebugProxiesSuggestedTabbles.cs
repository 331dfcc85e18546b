/*
 * Gives the debugger readable views of the task union's cases and declares the record that holds
 * the output of the suggested-tabbles computation. Each proxy class wraps one case object in _obj.
 * It shows that case's payload as Item, or as Item1 to ItemN, by reading the case's internal
 * fields directly. TaCreateTagsInBatch is the case at index 9, built through an internal
 * constructor that passes 9 to the task base. suggestedTabblesComputationResult holds eight
 * collections set once by its constructor. Its equality and hashing are split between
 * field-by-field checks here and Tabbles_decl helpers that take a comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

public static partial class Tabbles_decl
{
	public abstract partial class task
	{
		public partial class TaCreateTagsWithFolderNamesAndThenTag
		{
			/// <summary>
			/// Returns the stored payload as is; TaCreateTagsWithFolderNamesAndThenTagProxy further
			/// down reads the same item field under the same mapping pair (8, 0).
			/// </summary>
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public taskCreateTagsWithFolderNamesAndThenTagFolders Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}
		}

		/// <summary>
		/// DebuggerTypeProxy makes the debugger expand this case through TaCreateTagsInBatchProxy,
		/// and DebuggerDisplay shows the result of __DebugDisplay() without surrounding quotes (the
		/// nq flag).
		/// </summary>
		[CompilerGenerated]
		[DebuggerTypeProxy(typeof(TaCreateTagsInBatchProxy))]
		[SpecialName]
		[Serializable]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class TaCreateTagsInBatch : task
		{
			/// <summary>
			/// Payload of this case, readonly so only the constructor sets it; hidden from the
			/// debugger so it appears only through Item or the proxy.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal readonly taskCreateTagsInBatch item;

			/// <summary>
			/// In CompilationMapping the two numbers are the union case index (9) and the field's
			/// position within that case (0); the proxy's Item carries the same pair.
			/// </summary>
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
			[CompilerGenerated]
			[DebuggerNonUserCode]
			public taskCreateTagsInBatch Item
			{
				[DebuggerNonUserCode]
				get
				{
					return item;
				}
			}

			/// <summary>
			/// Internal, so only this assembly can build the case; the 9 handed to the base matches
			/// the case index in the mapping attributes.
			/// </summary>
			[DebuggerNonUserCode]
			[CompilerGenerated]
			internal TaCreateTagsInBatch(taskCreateTagsInBatch item) : base(9)
			{
				this.item = item;
			}
		}

		/// <summary>
		/// Debugger view for the case at index 0: the debugger builds it through the one-argument
		/// constructor and lists its public properties in place of the case's own members.
		/// </summary>
		[SpecialName]
		internal class TaTagOrUntagThisFolderWithTheseLabelsRecursivelyProxy
		{
			/// <summary>
			/// The wrapped case, hidden so the debugger lists only Item and not this field beside
			/// it.
			/// </summary>
			[CompilerGenerated]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal TaTagOrUntagThisFolderWithTheseLabelsRecursively _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
			[CompilerGenerated]
			[DebuggerNonUserCode]
			public taskTagFolder Item
			{
				[DebuggerNonUserCode]
				get
				{
					// Reads the case's internal field directly rather than going through a public
					// member of the case.
					return _obj.item;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaTagOrUntagThisFolderWithTheseLabelsRecursivelyProxy(TaTagOrUntagThisFolderWithTheseLabelsRecursively obj)
			{
				// No null check here: with a null case, reading Item would throw a
				// NullReferenceException, while building the proxy still succeeds.
				_obj = obj;
			}
		}

		/// <summary>
		/// Same pattern for case 1, whose single payload is a taskRules value.
		/// </summary>
		[SpecialName]
		internal class TaApplyAllRulesToThisFolderProxy
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal TaApplyAllRulesToThisFolder _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public taskRules Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaApplyAllRulesToThisFolderProxy(TaApplyAllRulesToThisFolder obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 2 carries two fields, a string and a ProgressBar, shown as Item1 and Item2 in the
		/// order of their mapping positions 0 and 1.
		/// </summary>
		[SpecialName]
		internal class TaImportOldDbProxy
		{
			[CompilerGenerated]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal TaImportOldDb _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public string Item1
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item1;
				}
			}

			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
			[DebuggerNonUserCode]
			public ProgressBar Item2
			{
				[DebuggerNonUserCode]
				get
				{
					// Returns the ProgressBar reference itself, not a snapshot; it is a WPF
					// control tied to the thread that created it.
					return _obj.item2;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaImportOldDbProxy(TaImportOldDb obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 3 proxy: three strings at positions 0 to 2, then a ProgressBar at position 3.
		/// </summary>
		[SpecialName]
		internal class TaMigrateFromTabbles3Proxy
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal TaMigrateFromTabbles3 _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public string Item1
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item1;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
			public string Item2
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item2;
				}
			}

			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 2)]
			[DebuggerNonUserCode]
			public string Item3
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item3;
				}
			}

			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 3)]
			[DebuggerNonUserCode]
			public ProgressBar Item4
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item4;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaMigrateFromTabbles3Proxy(TaMigrateFromTabbles3 obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 4 proxy: four strings at positions 0 to 3, then a ProgressBar at position 4.
		/// </summary>
		[SpecialName]
		internal class TaMigrateFromTabbles4Proxy
		{
			[CompilerGenerated]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal TaMigrateFromTabbles4 _obj;

			[DebuggerNonUserCode]
			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
			public string Item1
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item1;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
			public string Item2
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item2;
				}
			}

			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 2)]
			[DebuggerNonUserCode]
			public string Item3
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item3;
				}
			}

			[CompilerGenerated]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 3)]
			[DebuggerNonUserCode]
			public string Item4
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item4;
				}
			}

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 4)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public ProgressBar Item5
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item5;
				}
			}

			[CompilerGenerated]
			[DebuggerNonUserCode]
			public TaMigrateFromTabbles4Proxy(TaMigrateFromTabbles4 obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 5 proxy, which exposes the taskResyncFiles payload as Item.
		/// </summary>
		[SpecialName]
		internal class TaResyncFilesProxy
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal TaResyncFiles _obj;

			[DebuggerNonUserCode]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
			[CompilerGenerated]
			public taskResyncFiles Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaResyncFilesProxy(TaResyncFiles obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 6 proxy; its payload type is taskMoveFolderAndChildren2.
		/// </summary>
		[SpecialName]
		internal class TaMoveFolderAndChildrenProxy
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal TaMoveFolderAndChildren _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
			[CompilerGenerated]
			[DebuggerNonUserCode]
			public taskMoveFolderAndChildren2 Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[CompilerGenerated]
			[DebuggerNonUserCode]
			public TaMoveFolderAndChildrenProxy(TaMoveFolderAndChildren obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 7 proxy, which exposes the taskResyncXmlCacheOfDb payload as Item.
		/// </summary>
		[SpecialName]
		internal class TaResyncXmlCacheOfDbProxy
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[CompilerGenerated]
			internal TaResyncXmlCacheOfDb _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
			[CompilerGenerated]
			[DebuggerNonUserCode]
			public taskResyncXmlCacheOfDb Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[CompilerGenerated]
			[DebuggerNonUserCode]
			public TaResyncXmlCacheOfDbProxy(TaResyncXmlCacheOfDb obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 8 proxy; it reads the same item field that the case's own Item property returns.
		/// </summary>
		[SpecialName]
		internal class TaCreateTagsWithFolderNamesAndThenTagProxy
		{
			[CompilerGenerated]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal TaCreateTagsWithFolderNamesAndThenTag _obj;

			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			public taskCreateTagsWithFolderNamesAndThenTagFolders Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[CompilerGenerated]
			[DebuggerNonUserCode]
			public TaCreateTagsWithFolderNamesAndThenTagProxy(TaCreateTagsWithFolderNamesAndThenTag obj)
			{
				_obj = obj;
			}
		}

		/// <summary>
		/// Case 9 proxy, the type named in the DebuggerTypeProxy attribute on TaCreateTagsInBatch.
		/// </summary>
		[SpecialName]
		internal class TaCreateTagsInBatchProxy
		{
			[CompilerGenerated]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal TaCreateTagsInBatch _obj;

			[CompilerGenerated]
			[DebuggerNonUserCode]
			[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
			public taskCreateTagsInBatch Item
			{
				[DebuggerNonUserCode]
				get
				{
					return _obj.item;
				}
			}

			[DebuggerNonUserCode]
			[CompilerGenerated]
			public TaCreateTagsInBatchProxy(TaCreateTagsInBatch obj)
			{
				_obj = obj;
			}
		}
	}

	/// <summary>
	/// The record has no setters, yet every property returns the live collection, so its contents
	/// can still change after construction.
	/// </summary>
	[Serializable]
	[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
	public sealed class suggestedTabblesComputationResult : IEquatable<suggestedTabblesComputationResult>, IStructuralEquatable
	{
		/// <summary>
		/// The first three fields use logicalTabbleWithInitData throughout: two maps from a node to
		/// a set of nodes, and one flat set of nodes.
		/// </summary>
		[CompilerGenerated]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> _stcrChildrenOf;

		[CompilerGenerated]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> _stcrParentsOfIncludingWs;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CompilerGenerated]
		internal HashSet<logicalTabbleWithInitData> _stcrAllSuggestedNodes;

		/// <summary>
		/// From here the fields are keyed by phTabble; this one mixes the two types, mapping a
		/// phTabble to a set of logicalTabbleWithInitData.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CompilerGenerated]
		internal Dictionary<phTabble, HashSet<logicalTabbleWithInitData>> _stcrParentsOfIncludingWs2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CompilerGenerated]
		internal HashSet<phTabble> _stcrAllSuggestedNodes2;

		[CompilerGenerated]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Dictionary<phTabble, HashSet<phTabble>> _stcrChildrenOf2;

		/// <summary>
		/// Holds one initTabbleElementData per phTabble key, unlike the set-valued maps around it.
		/// </summary>
		[CompilerGenerated]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Dictionary<phTabble, initTabbleElementData> _stcrInitDataOfTabble;

		[CompilerGenerated]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal HashSet<phTabble> _stcrTabblesInWs;

		/// <summary>
		/// Returns the stored reference, so a caller that adds to or removes from this dictionary
		/// changes what the record holds. The same holds for every property below.
		/// </summary>
		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
		public Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> stcrChildrenOf
		{
			get
			{
				return _stcrChildrenOf;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
		public Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> stcrParentsOfIncludingWs
		{
			get
			{
				return _stcrParentsOfIncludingWs;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
		public HashSet<logicalTabbleWithInitData> stcrAllSuggestedNodes
		{
			get
			{
				return _stcrAllSuggestedNodes;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
		public Dictionary<phTabble, HashSet<logicalTabbleWithInitData>> stcrParentsOfIncludingWs2
		{
			get
			{
				return _stcrParentsOfIncludingWs2;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
		public HashSet<phTabble> stcrAllSuggestedNodes2
		{
			get
			{
				return _stcrAllSuggestedNodes2;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
		public Dictionary<phTabble, HashSet<phTabble>> stcrChildrenOf2
		{
			get
			{
				return _stcrChildrenOf2;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
		public Dictionary<phTabble, initTabbleElementData> stcrInitDataOfTabble
		{
			get
			{
				return _stcrInitDataOfTabble;
			}
		}

		[CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
		public HashSet<phTabble> stcrTabblesInWs
		{
			get
			{
				return _stcrTabblesInWs;
			}
		}

		/// <summary>
		/// Stores each argument reference as given, with no null checks or copies. The parameter
		/// order matches the Field indices 0 to 7 on the properties.
		/// </summary>
		public suggestedTabblesComputationResult(Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> stcrChildrenOf, Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>> stcrParentsOfIncludingWs, HashSet<logicalTabbleWithInitData> stcrAllSuggestedNodes, Dictionary<phTabble, HashSet<logicalTabbleWithInitData>> stcrParentsOfIncludingWs2, HashSet<phTabble> stcrAllSuggestedNodes2, Dictionary<phTabble, HashSet<phTabble>> stcrChildrenOf2, Dictionary<phTabble, initTabbleElementData> stcrInitDataOfTabble, HashSet<phTabble> stcrTabblesInWs)
		{
			_stcrChildrenOf = stcrChildrenOf;
			_stcrParentsOfIncludingWs = stcrParentsOfIncludingWs;
			_stcrAllSuggestedNodes = stcrAllSuggestedNodes;
			_stcrParentsOfIncludingWs2 = stcrParentsOfIncludingWs2;
			_stcrAllSuggestedNodes2 = stcrAllSuggestedNodes2;
			_stcrChildrenOf2 = stcrChildrenOf2;
			_stcrInitDataOfTabble = stcrInitDataOfTabble;
			_stcrTabblesInWs = stcrTabblesInWs;
		}

		/// <summary>
		/// Formats the record with the F# %+A structured printer, so the text reflects the
		/// collections' contents at the moment of the call.
		/// </summary>
		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<suggestedTabblesComputationResult, string>, Unit, string, string, suggestedTabblesComputationResult>("%+A")).Invoke(this);
		}

		/// <summary>
		/// The comparer passed in is handed to GetSuggestedTabblesHashCode, so equal records must hash
		/// alike under that same comparer.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				return Tabbles_decl.GetSuggestedTabblesHashCode(comp, this, null);
			}
			return 0;
		}

		/// <summary>
		/// Passes F#'s GenericEqualityComparer, so the parameterless hash goes through the
		/// comparer-taking path above rather than mirroring the field checks in
		/// Equals(suggestedTabblesComputationResult).
		/// </summary>
		public sealed override int GetHashCode()
		{
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// This overload takes the comparer from the caller and hands the work to EqualsSuggestedTabblesResult, while the
		/// typed overload above uses its own field-by-field checks.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				if (obj is suggestedTabblesComputationResult)
				{
					suggestedTabblesComputationResult suggestedTabblesComputationResult = (suggestedTabblesComputationResult)obj;
					return Tabbles_decl.EqualsSuggestedTabblesResult(this, suggestedTabblesComputationResult, comp, null);
				}
				// Any object that is not this record type compares unequal, and comp is never
				// consulted for it.
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Compares the eight fields in declaration order with F# generic equality and returns
		/// false at the first field that differs.
		/// </summary>
		public bool Equals(suggestedTabblesComputationResult obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					// Dictionary and HashSet do not override Equals, so this generic equality
					// compares them by reference. Two records are equal here only when each field
					// holds the same collection instance, or both hold null.
					if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>(_stcrChildrenOf, obj._stcrChildrenOf))
					{
						if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<logicalTabbleWithInitData, HashSet<logicalTabbleWithInitData>>>(_stcrParentsOfIncludingWs, obj._stcrParentsOfIncludingWs))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<logicalTabbleWithInitData>>(_stcrAllSuggestedNodes, obj._stcrAllSuggestedNodes))
							{
								if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<phTabble, HashSet<logicalTabbleWithInitData>>>(_stcrParentsOfIncludingWs2, obj._stcrParentsOfIncludingWs2))
								{
									if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<phTabble>>(_stcrAllSuggestedNodes2, obj._stcrAllSuggestedNodes2))
									{
										if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<phTabble, HashSet<phTabble>>>(_stcrChildrenOf2, obj._stcrChildrenOf2))
										{
											if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<phTabble, initTabbleElementData>>(_stcrInitDataOfTabble, obj._stcrInitDataOfTabble))
											{
												// The last field decides the result once all seven
												// before it have matched.
												return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HashSet<phTabble>>(_stcrTabblesInWs, obj._stcrTabblesInWs);
											}
											return false;
										}
										return false;
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return obj == null;
		}

		/// <summary>
		/// Routes to the typed overload, so equality through object uses the per-field reference
		/// comparison rather than the comparer-based helper.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			if (obj is suggestedTabblesComputationResult)
			{
				return Equals((suggestedTabblesComputationResult)obj);
			}
			// A null argument or any other type yields false.
			return false;
		}
	}
}

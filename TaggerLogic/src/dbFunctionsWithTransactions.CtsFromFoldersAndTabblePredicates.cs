/*
 * Gives the three-case ctsFromFolders union its ordering, hashing and equality, and defines
 * stateless predicate objects over physicalTabbleSet, physicalTabbleWhere and string values. Every
 * comparison first ranks both values by the case index from CaseIndexOf. For the two cases that
 * carry a FSharpList<ctInDbFormat>, it then defers to the list's own comparison, hash or equality,
 * reached through ItemsOf. Each predicate holds no state and can be passed wherever an FSharpFunc
 * of the matching type is expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Linq;
using static Tabbles_decl;

public static partial class dbFunctionsWithTransactions
    {
        public abstract partial class ctsFromFolders : IEquatable<ctsFromFolders>, IStructuralEquatable, IComparable<ctsFromFolders>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Maps each case to a rank: _NonCiSonoCartelleAperte is 2,
            /// CiSonoCartelleAperteMaAncheQUalcosAltro is 1, and everything else, including
            /// CiSonoSoloCartelleAperte, is 0. Ordering, hashing and equality all rely on these
            /// numbers, so changing them changes sort order and hash values.
            /// </summary>
            private static int CaseIndexOf(ctsFromFolders value)
            {
                if (value is _NonCiSonoCartelleAperte)
                {
                    return 2;
                }
                if (value is CiSonoCartelleAperteMaAncheQUalcosAltro)
                {
                    return 1;
                }
                return 0;
            }

            /// <summary>
            /// Precondition: value must not be _NonCiSonoCartelleAperte, which has no list, or the
            /// final cast throws InvalidCastException. Every caller tests for that case first.
            /// </summary>
            private static FSharpList<ctInDbFormat> ItemsOf(ctsFromFolders value)
            {
                var onlyFolders = value as CiSonoSoloCartelleAperte;
                if (onlyFolders != null)
                {
                    return onlyFolders.item;
                }
                return ((CiSonoCartelleAperteMaAncheQUalcosAltro)value).item;
            }

            public int CompareTo(ctsFromFolders obj)
            {
                // Uses F#'s generic comparer, so list elements are compared structurally.
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                // Throws InvalidCastException when obj is not a ctsFromFolders; a null obj casts
                // to null and yields 1.
                return CompareTo((ctsFromFolders)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ctsFromFolders)obj;
                // Any value sorts after null.
                if (other == null)
                {
                    return 1;
                }
                int thisIndex = CaseIndexOf(this);
                int otherIndex = CaseIndexOf(other);
                if (thisIndex != otherIndex)
                {
                    // Different cases order by rank alone, whatever their contents: a
                    // CiSonoSoloCartelleAperte (rank 0) against a
                    // CiSonoCartelleAperteMaAncheQUalcosAltro (rank 1) gives 0 - 1 = -1, so it
                    // sorts first even if its list is larger.
                    return thisIndex - otherIndex;
                }
                if (this is _NonCiSonoCartelleAperte)
                {
                    // Both sides are the list-less case here, so they are always equal.
                    return 0;
                }
                // Same list-carrying case: the result is the F# list comparison of the two lists,
                // element by element, using comp.
                return ItemsOf(this).CompareTo(ItemsOf(other), comp);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int caseIndex = CaseIndexOf(this);
                if (this is _NonCiSonoCartelleAperte)
                {
                    // Every _NonCiSonoCartelleAperte hashes to its rank, 2, which agrees with
                    // Equals treating all of them as equal.
                    return caseIndex;
                }
                // Mixes the rank into the list hash so equal lists in different cases hash
                // differently: rank 1 adds (1 << 6) + (1 >> 2) = 64 and rank 0 adds 0, on top of
                // the fixed constant and the list hash.
                return -1640531527 + (ItemsOf(this).GetHashCode(comp) + ((caseIndex << 6) + (caseIndex >> 2)));
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as ctsFromFolders;
                if (other == null)
                {
                    return false;
                }
                if (CaseIndexOf(this) != CaseIndexOf(other))
                {
                    return false;
                }
                if (this is _NonCiSonoCartelleAperte)
                {
                    return true;
                }
                // Unlike Equals(ctsFromFolders), element equality here goes through the supplied
                // comp.
                return ItemsOf(this).Equals(ItemsOf(other), comp);
            }

            public bool Equals(ctsFromFolders obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (CaseIndexOf(this) != CaseIndexOf(obj))
                {
                    return false;
                }
                if (this is _NonCiSonoCartelleAperte)
                {
                    return true;
                }
                // Uses F#'s equivalence-relation equality, under which a floating-point NaN
                // element equals itself.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ctInDbFormat>>(ItemsOf(this), ItemsOf(obj));
            }

            public sealed override bool Equals(object obj)
            {
                var other = obj as ctsFromFolders;
                // Null and objects of other types are never equal to a ctsFromFolders.
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// List-carrying case ranked 0. The constructor is internal, so only code in this
            /// assembly builds instances, and the readonly field keeps the same list reference
            /// after construction.
            /// </summary>
            [Serializable]
            public class CiSonoSoloCartelleAperte : ctsFromFolders
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<ctInDbFormat> item;

                [DebuggerNonUserCode]
                internal CiSonoSoloCartelleAperte(FSharpList<ctInDbFormat> item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public FSharpList<ctInDbFormat> Item {
                    [DebuggerNonUserCode]
                    get {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// List-carrying case ranked 1; it is built and held the same way as
            /// CiSonoSoloCartelleAperte, but ordering and hashing keep the two apart.
            /// </summary>
            [Serializable]
            public class CiSonoCartelleAperteMaAncheQUalcosAltro : ctsFromFolders
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<ctInDbFormat> item;

                [DebuggerNonUserCode]
                internal CiSonoCartelleAperteMaAncheQUalcosAltro(FSharpList<ctInDbFormat> item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpList<ctInDbFormat> Item {
                    [DebuggerNonUserCode]
                    get {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case with no payload, ranked 2; every instance equals every other and sorts after
            /// both list-carrying cases.
            /// </summary>
            [Serializable]
            internal class _NonCiSonoCartelleAperte : ctsFromFolders
            {
                [DebuggerNonUserCode]
                internal _NonCiSonoCartelleAperte() {
                }
            }
        }

      /// <summary>
      /// True when tabbleSet.Tag is 1; a null argument throws NullReferenceException. A single
      /// shared Instance is enough because the class holds no state.
      /// </summary>
      [Serializable]
      internal sealed class TabbleSetTagOneTest : FSharpFunc<physicalTabbleSet, bool>
      {
          internal TabbleSetTagOneTest() {
          }

          public override bool Invoke(physicalTabbleSet tabbleSet)
          {
              return tabbleSet.Tag == 1;
          }

          internal static readonly TabbleSetTagOneTest Instance = new TabbleSetTagOneTest();
      }

      /// <summary>
      /// Same shape as TabbleSetTagOneTest, matching Tag 2.
      /// </summary>
      [Serializable]
      internal sealed class TabbleSetTagTwoTest : FSharpFunc<physicalTabbleSet, bool>
      {
          internal TabbleSetTagTwoTest() {
          }

          public override bool Invoke(physicalTabbleSet tabbleSet)
          {
              return tabbleSet.Tag == 2;
          }

          internal static readonly TabbleSetTagTwoTest Instance = new TabbleSetTagTwoTest();
      }

      /// <summary>
      /// Same shape as TabbleSetTagOneTest, matching Tag 3.
      /// </summary>
      [Serializable]
      internal sealed class TabbleSetTagThreeTest : FSharpFunc<physicalTabbleSet, bool>
      {
          internal TabbleSetTagThreeTest() {
          }

          public override bool Invoke(physicalTabbleSet tabbleSet)
          {
              return tabbleSet.Tag == 3;
          }

          internal static readonly TabbleSetTagThreeTest Instance = new TabbleSetTagThreeTest();
      }

      /// <summary>
      /// True only for a PtwExtensionIs case whose Item is the LftFolder case. Any other case, and
      /// null, gives false because the as-cast yields null.
      /// </summary>
      [Serializable]
      internal sealed class FolderExtensionIsTest : FSharpFunc<physicalTabbleWhere, bool>
      {
          internal FolderExtensionIsTest() {
          }

          public override bool Invoke(physicalTabbleWhere where)
          {
              var extensionIs = where as physicalTabbleWhere.PtwExtensionIs;
              return extensionIs != null && extensionIs.Item is logicalFileType.LftFolder;
          }

          internal static readonly FolderExtensionIsTest Instance = new FolderExtensionIsTest();
      }

      /// <summary>
      /// Mirror of FolderExtensionIsTest for the PtwExtensionIsNot case; it is also false for null.
      /// </summary>
      [Serializable]
      internal sealed class FolderExtensionIsNotTest : FSharpFunc<physicalTabbleWhere, bool>
      {
          internal FolderExtensionIsNotTest() {
          }

          public override bool Invoke(physicalTabbleWhere where)
          {
              var extensionIsNot = where as physicalTabbleWhere.PtwExtensionIsNot;
              return extensionIsNot != null && extensionIsNot.Item is logicalFileType.LftFolder;
          }

          internal static readonly FolderExtensionIsNotTest Instance = new FolderExtensionIsNotTest();
      }

      /// <summary>
      /// Tests the raw Tag number of where, 5 here; unlike the folder tests, a null where throws
      /// NullReferenceException.
      /// </summary>
      [Serializable]
      internal sealed class WhereTagFiveTest : FSharpFunc<physicalTabbleWhere, bool>
      {
          internal WhereTagFiveTest() {
          }

          public override bool Invoke(physicalTabbleWhere where)
          {
              return where.Tag == 5;
          }

          internal static readonly WhereTagFiveTest Instance = new WhereTagFiveTest();
      }

      /// <summary>
      /// Same as WhereTagFiveTest but matches Tag 4.
      /// </summary>
      [Serializable]
      internal sealed class WhereTagFourTest : FSharpFunc<physicalTabbleWhere, bool>
      {
          internal WhereTagFourTest() {
          }

          public override bool Invoke(physicalTabbleWhere where)
          {
              return where.Tag == 4;
          }

          internal static readonly WhereTagFourTest Instance = new WhereTagFourTest();
      }

      [Serializable]
      internal sealed partial class DefaultPatternTest : FSharpFunc<string, bool>
      {
          internal DefaultPatternTest() {
          }

          public override bool Invoke(string s)
          {
              // Returns false only for the empty string; null returns true, since
              // string.Equals(null, "") is false.
              return !string.Equals(s, "");
          }
      }
    }

/*
 * Formatting, hashing and equality for the SetUserDataFailed exception, and two result types for
 * migration commands: migrateCommandTabbles3Result and migrateCommandTabbles4Result. Each result
 * holds either a success payload or a SqlException. A Tag of 0 marks success and 1 marks the error
 * case. Every hash starts from the Tag and mixes in the item's hash with one shift-and-add step,
 * so equal items in different cases usually hash apart. Structural equality first requires
 * matching Tags, and only then casts both sides to the same case and compares their Items.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Diagnostics;

public static partial class MiscAfterDb
{
    public partial class SetUserDataFailed : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Renders the whole exception, fields included, with F# structured "%+A" printing, rather
        /// than a fixed text.
        /// </summary>
        public override string Message
        {
            get
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SetUserDataFailed, string>>(
                    new PrintfFormat<FSharpFunc<SetUserDataFailed, string>, Unit, string, string, SetUserDataFailed>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Starts from 0 and folds in the Data1 hash, with null counting as 0, then the
        /// comparer-based Data0 hash. With hash 0, the first step gives -1640531527 + messageHash.
        /// The second step shifts that result, so the order of the two fields changes the hash.
        /// Overflow wraps in the default unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            int messageHash = Data1 == null ? 0 : Data1.GetHashCode();
            hash = -1640531527 + (messageHash + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (Data0.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses the F# generic comparer, so it agrees with Equals(object), which also compares
            // Data0 by default equality.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null or any other type. Otherwise Data0 is compared through the
        /// comparer and Data1 by ordinal string equality, where two nulls count as equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as SetUserDataFailed;
            if (other == null)
            {
                return false;
            }
            return Data0.Equals((object)other.Data0, comp) && string.Equals(Data1, other.Data1);
        }

        /// <summary>
        /// Same field comparison as the comparer overload, but Data0 uses its default Equals.
        /// </summary>
        public bool Equals(Exception obj)
        {
            var other = obj as SetUserDataFailed;
            if (other == null)
            {
                return false;
            }
            return Data0.Equals(other.Data0) && string.Equals(Data1, other.Data1);
        }

        /// <summary>
        /// Only Exception instances reach the typed overload, so any other object gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Serializable, with a debugger summary from __DebugDisplay; the nested classes are the
    /// success and error cases.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class migrateCommandTabbles3Result : IEquatable<migrateCommandTabbles3Result>, IStructuralEquatable
    {
        /// <summary>
        /// Internal, so types outside this assembly cannot add further cases.
        /// </summary>
        internal migrateCommandTabbles3Result() { }

        /// <summary>
        /// Factory for the success case, which wraps the export return value.
        /// </summary>
        public static migrateCommandTabbles3Result NewMc3Ok(Db.FromTabbles3.ReturnValueExportDb item)
        {
            return new Tabbles3Succeeded(item);
        }

        public bool IsTabbles3Succeeded
        {
            get { return this is Tabbles3Succeeded; }
        }

        /// <summary>
        /// Factory for the error case, which wraps the SqlException that ended the migration.
        /// </summary>
        public static migrateCommandTabbles3Result NewMc3Err(SqlException item)
        {
            return new Mc3Err(item);
        }

        public bool IsMc3Err
        {
            get { return this is Mc3Err; }
        }

        /// <summary>
        /// Success is 0 and Mc3Err is 1. GetHashCode(IEqualityComparer) and both Equals overloads
        /// rely on this value to tell the cases apart before casting.
        /// </summary>
        public int Tag
        {
            get { return this is Mc3Err ? 1 : 0; }
        }

        /// <summary>
        /// Feeds DebuggerDisplay, formatting this value with the "%+0.8A" F# format string.
        /// </summary>
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<migrateCommandTabbles3Result, string>>(
                new PrintfFormat<FSharpFunc<migrateCommandTabbles3Result, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<migrateCommandTabbles3Result, string>>(
                new PrintfFormat<FSharpFunc<migrateCommandTabbles3Result, string>, Unit, string, string, migrateCommandTabbles3Result>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Seeds the hash with Tag. For an Mc3Err whose item hashes to h, the step gives
        /// -1640531527 + h + ((1 &lt;&lt; 6) + (1 &gt;&gt; 2)) = -1640531527 + h + 64. A success
        /// case gives -1640531527 + h.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = Tag;
            int itemHash;
            var succeeded = this as Tabbles3Succeeded;
            if (succeeded != null)
            {
                itemHash = LanguagePrimitives.GenericHashWithComparer(comp, succeeded.Item);
            }
            else
            {
                itemHash = LanguagePrimitives.GenericHashWithComparer(comp, ((Mc3Err)this).Item);
            }
            hash = -1640531527 + (itemHash + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Sealed, so every case hashes through the comparer-based overload with the F# generic
        /// comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Once the Tags match, the cast of other to the same case as this cannot fail for the two
        /// cases declared here.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as migrateCommandTabbles3Result;
            if (other == null || Tag != other.Tag)
            {
                return false;
            }
            var succeeded = this as Tabbles3Succeeded;
            if (succeeded != null)
            {
                return LanguagePrimitives.GenericEqualityWithComparer(comp, succeeded.Item, ((Tabbles3Succeeded)other).Item);
            }
            return LanguagePrimitives.GenericEqualityWithComparer(comp, ((Mc3Err)this).Item, ((Mc3Err)other).Item);
        }

        /// <summary>
        /// Same steps as the comparer overload, but the Items are compared with GenericEqualityER.
        /// </summary>
        public bool Equals(migrateCommandTabbles3Result obj)
        {
            if (obj == null || Tag != obj.Tag)
            {
                return false;
            }
            var succeeded = this as Tabbles3Succeeded;
            if (succeeded != null)
            {
                return LanguagePrimitives.GenericEqualityER(succeeded.Item, ((Tabbles3Succeeded)obj).Item);
            }
            return LanguagePrimitives.GenericEqualityER(((Mc3Err)this).Item, ((Mc3Err)obj).Item);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as migrateCommandTabbles3Result;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// The debugger shows this case through Tabbles3SucceededProxy, which exposes only Item.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles3SucceededProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Tabbles3Succeeded : migrateCommandTabbles3Result
        {
            internal Tabbles3Succeeded(Db.FromTabbles3.ReturnValueExportDb item)
            {
                Item = item;
            }

            public Db.FromTabbles3.ReturnValueExportDb Item { get; }
        }

        [Serializable]
        [DebuggerTypeProxy(typeof(Tabbles3FailedProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Mc3Err : migrateCommandTabbles3Result
        {
            internal Mc3Err(SqlException item)
            {
                Item = item;
            }

            public SqlException Item { get; }
        }

        /// <summary>
        /// Debugger view of a success case. It hides the wrapped object and shows its Item
        /// directly.
        /// </summary>
        internal class Tabbles3SucceededProxy
        {
            /// <summary>
            /// Hidden so the debugger lists only the Item property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Tabbles3Succeeded _obj;

            public Tabbles3SucceededProxy(Tabbles3Succeeded obj)
            {
                _obj = obj;
            }

            public Db.FromTabbles3.ReturnValueExportDb Item
            {
                get { return _obj.Item; }
            }
        }

        /// <summary>
        /// Debugger view of the Mc3Err case, exposing the wrapped SqlException as Item.
        /// </summary>
        internal class Tabbles3FailedProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Mc3Err _obj;

            public Tabbles3FailedProxy(Mc3Err obj)
            {
                _obj = obj;
            }

            public SqlException Item
            {
                get { return _obj.Item; }
            }
        }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class migrateCommandTabbles4Result : IEquatable<migrateCommandTabbles4Result>, IStructuralEquatable
    {
        /// <summary>
        /// Internal constructor, which keeps the set of result cases inside this assembly.
        /// </summary>
        internal migrateCommandTabbles4Result() { }

        /// <summary>
        /// Builds the success case, MigrationOk, around the export return value.
        /// </summary>
        public static migrateCommandTabbles4Result NewMc4Ok(Db.FromTabbles4.ReturnValueExportDb item)
        {
            return new MigrationOk(item);
        }

        /// <summary>
        /// True for the MigrationOk case, the same case that Tag reports as 0.
        /// </summary>
        public bool IsTabbles4Succeeded
        {
            get { return this is MigrationOk; }
        }

        /// <summary>
        /// Builds the error case around the SqlException.
        /// </summary>
        public static migrateCommandTabbles4Result NewMc4Err(SqlException item)
        {
            return new Mc4Err(item);
        }

        public bool IsMc4Err
        {
            get { return this is Mc4Err; }
        }

        /// <summary>
        /// MigrationOk is 0 and Mc4Err is 1. The hash below is seeded with this value.
        /// </summary>
        public int Tag
        {
            get { return this is Mc4Err ? 1 : 0; }
        }

        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<migrateCommandTabbles4Result, string>>(
                new PrintfFormat<FSharpFunc<migrateCommandTabbles4Result, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<migrateCommandTabbles4Result, string>>(
                new PrintfFormat<FSharpFunc<migrateCommandTabbles4Result, string>, Unit, string, string, migrateCommandTabbles4Result>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Same mixing as the Tabbles3 result: seed with Tag, add the item's comparer-based hash
        /// plus the shifted seed, plus -1640531527.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = Tag;
            int itemHash;
            var succeeded = this as MigrationOk;
            if (succeeded != null)
            {
                itemHash = LanguagePrimitives.GenericHashWithComparer(comp, succeeded.Item);
            }
            else
            {
                itemHash = LanguagePrimitives.GenericHashWithComparer(comp, ((Mc4Err)this).Item);
            }
            hash = -1640531527 + (itemHash + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Sealed so that all hashing of these results goes through the F# generic comparer
        /// overload.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
